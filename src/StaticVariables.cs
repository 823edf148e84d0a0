/// <summary>
/// State kept across scene loads, the level numbers of each setting and the save keys.
/// </summary>
public static class StaticVariables
{
    // Both 1-based.
    public static int my_levelSelected = 1;
    public static int my_gunSelected = 1;
    public static string LoadScene = string.Empty;
    public static bool Is_LoadedFromMenu, Is_ShowGuns;
    public static bool Once_BulletResume, Once_TimeResume;
    public static bool From_Timer, From_Bullets;
    public static int _iShowUpgrade;

    // Together they cover levels 1 to 50.
    public static int[] VillageLevels = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
    public static int[] CityLevels = { 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25 };
    public static int[] SnowLevels = { 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37 };
    public static int[] DesertLevels = { 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50 };

    // Save keys.
    public static string prefs_Lvls = "prefs_LvlsA";
    public static string SelGun = "SelGunA";
    public static string TotalUnlocked_Gun = "TotalUnlocked_GunA";
    public static string TotalCoins = "TotalCoinsA";
    public static string LevelStarsNew = "LevelStarsNewA";
    public static string HelpIsDone = "HelpIsDoneA";
}
