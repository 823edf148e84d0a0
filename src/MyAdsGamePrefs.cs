/*
 * Holds static string keys for the no-ads, rate, share and discount flags, so scripts can refer to
 * each flag by one shared name.
 */
using UnityEngine;

public class MyAdsGamePrefs : MonoBehaviour {

    #region NoAds
    public static string IsNoAds = "IsNoAdsA";
    #endregion

    #region RateDialogPrefs
    public static string IsRate = "IsRateA";
    #endregion RateDialogPrefs

    #region SharePrefs
    public static string IsShare = "IsShareA";
    #endregion SharePrefs

    #region IAP Prefs
    public static string IsDiscount50Purchased = "IsDiscount50PurchasedA";
    public static string IsDiscount75Purchased = "IsDiscoun75tPurchasedB";
    #endregion
}
