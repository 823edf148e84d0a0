using UnityEngine;

public static class RS_SetPrefsHash
{
    /// <summary>
    /// Saves a first-run default: the value is written only while the key holds nothing.
    /// </summary>
    public static void SetHashPrefs_String(string key, string value)
    {
        if (string.IsNullOrEmpty(PlayerPrefs.GetString(key)))
        {
            PlayerPrefs.SetString(key, value);
        }
    }
}
