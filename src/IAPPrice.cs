/*
 * Fills each assigned Text with a product price through MyAdsManager, using the array position as
 * the product index. It does nothing without a MyAdsManager instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPPrice : MonoBehaviour {

    public Text[] Text_IAPPrice;

    // Use this for initialization

    void Start ()
    {
        if(!MyAdsManager.myScript)
        {
            return ;
        }
        for (int i=0;i< Text_IAPPrice.Length;i++)
        {
            MyAdsManager.myScript.Get_IAPText(Text_IAPPrice[i], i);
        }
    }
}
