using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the coins under StaticVariables.TotalCoins and shows them on Cash_Text.
/// </summary>
public class CashUpdateManager : MonoBehaviour
{
    public static CashUpdateManager Instance;
    public Text Cash_Text;

    void Awake()
    {
        Instance = this;
    }

    // A negative amount spends coins.
    public void SetCoins(int _coins)
    {
        AddCoins(_coins);
        UpdateCash();
    }

    public void AddCoins(int _coins)
    {
        PlayerPrefs.SetInt(StaticVariables.TotalCoins, PlayerPrefs.GetInt(StaticVariables.TotalCoins) + _coins);
    }

    public void UpdateCash()
    {
        Cash_Text.text = "" + PlayerPrefs.GetInt(StaticVariables.TotalCoins);
    }
}
