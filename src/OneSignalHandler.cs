/*
 * Starts the OneSignal SDK with MyAdsManager's ID when Init_OneSignal is called. Awake only
 * publishes the instance.
 */
using UnityEngine;
using MySystem;

public class OneSignalHandler : MonoBehaviour
{
    public static OneSignalHandler myScript;

    void Awake()
    {
        myScript = this;
    }

    public void Init_OneSignal()
    {
        OneSignal.StartInit(MyAdsManager.myScript.ID_OneSignal).EndInit();
        MyDebug.Log("OneSignal : Init : " + MyAdsManager.myScript.ID_OneSignal);
    }
}
