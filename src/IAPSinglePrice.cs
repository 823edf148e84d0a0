/*
 * Shows one product's price, selected by IAPIndex, in a Text through MyAdsManager, or "Buy" when
 * no MyAdsManager instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPSinglePrice : MonoBehaviour
{
    public Text Text_IAPPrice;
    public int IAPIndex;
    // Use this for initialization

    void Start()
    {
        if (!MyAdsManager.myScript)
        {
            Text_IAPPrice.text = "Buy";
            return;
        }
        MyAdsManager.myScript.Get_IAPText(Text_IAPPrice,IAPIndex);
    }
}
