/*
 * Drives the menu scene through its handler's button entry point and public methods, and checks
 * after each step which pages and popups are active, what coins and saved preferences hold, and
 * which scene loads. Click passes a button name to OnBtnClick and then runs the engine for one
 * step, so every page check sees the result of the switch. ShownPages joins the names of the
 * active pages, so one string comparison catches both a wrong page and two pages open at once.
 * Saved state such as coins, unlocked guns, level progress and the daily-bonus record is written
 * to PlayerPrefs before the menu scene starts.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Calls Find on every access instead of caching, so after a LoadScene the next use searches
    /// again.
    /// </summary>
    static MenuHandler Menu => Find<MenuHandler>();

    /// <summary>
    /// An empty string means no page is active, as while the daily bonus popup is up; two active
    /// pages come out comma separated in Pages_UI order.
    /// </summary>
    static string ShownPages() => string.Join(",", Menu.Pages_UI.Where(p => p.activeSelf).Select(p => p.name));

    static void Click(string button)
    {
        Menu.OnBtnClick(button);
        // One engine step lets the page switch take effect before the caller inspects the pages.
        Engine.Run(1);
    }

    // A later start of the menu with the daily bonus last taken on the given day at the given entry.
    static void VisitMenu(string lastDay, int index)
    {
        PlayerPrefs.SetString("DailyBonusDay", lastDay);
        PlayerPrefs.SetInt("DailyBonusIndex", index);
        // Reloading the scene after writing both keys lets the test check how the menu reacts to
        // them when it starts again.
        SceneManager.LoadScene("MenuScene");
        Engine.Run(1);
    }

    /// <summary>
    /// Gives dates in the yyyy-MM-dd form that is written to and compared with DailyBonusDay;
    /// Day(0) is today and Day(1) is yesterday.
    /// </summary>
    static string Day(int daysAgo) => DateTime.Today.AddDays(-daysAgo).ToString("yyyy-MM-dd");

    [Fact]
    public void Job_02_buttons_open_their_pages_back_returns_and_popups_show()
    {
        ToMenuClaimed();
        Assert.Equal("MenuPage", ShownPages());
        Click("Btn_Settings");
        Assert.Equal("SettingsPage", ShownPages());
        Click("Btn_Packs");
        Assert.Equal("PacksPage", ShownPages());
        // Back from Packs is expected to return to the page that opened it: Settings here, then
        // the menu, then gun select in the later rounds.
        Click("Btn_PacksBack");
        Assert.Equal("SettingsPage", ShownPages());
        Click("Btn_Back_To_Menu");
        Click("Btn_Packs");
        Click("Btn_PacksBack");
        Assert.Equal("MenuPage", ShownPages());
        Click("Btn_Play");
        // Back from level select is expected to return to gun select, so Packs opened afterwards
        // must come back there too.
        Click("Btn_LevelSelect");
        Click("Btn_LSBack");
        Click("Btn_Packs");
        Click("Btn_PacksBack");
        Assert.Equal("GunSelectPage", ShownPages());

        Click("Btn_LevelSelect");
        Assert.Equal("LevelSelectPage", ShownPages());
        Assert.False(Menu.UnlockLevels_UI.activeSelf);
        // A second Btn_LevelSelect click while already on level select is expected to open the
        // unlock-levels popup instead of changing page.
        Click("Btn_LevelSelect");
        Assert.True(Menu.UnlockLevels_UI.activeSelf);

        // Unlock popup 1 shows the guns popup; after unlock 3 and discount 2 neither unlock popup
        // is active and the seventy discount popup is, which discount 3 then hides.
        Menu.UnlockPopups_Method(1);
        Engine.Run(1);
        Assert.True(Menu.UnlockGuns_UI.activeSelf);
        Menu.UnlockPopups_Method(3);
        Menu.DiscountPopups_Method(2);
        Engine.Run(1);
        Assert.False(Menu.UnlockGuns_UI.activeSelf || Menu.UnlockLevels_UI.activeSelf);
        Assert.True(Menu.Seventy_DiscountPopup_UI.activeSelf);
        Menu.DiscountPopups_Method(3);
        // No engine step runs before this check, so the popup must close within the call itself.
        Assert.False(Menu.Seventy_DiscountPopup_UI.activeSelf);
    }

    [Fact]
    public void Job_03_welcome_bonus_pays_500_once_and_is_not_shown_again()
    {
        ToMenu();
        Assert.True(Menu.WelcomeBonusSel_UI.activeSelf);
        Menu.Claim_WelcomeBonus();
        Engine.Run(1);
        // Starting from zero, the welcome bonus gives 500 coins, and after one step the cash label
        // shows the same amount.
        Assert.Equal(500, Coins);
        Assert.Equal("500", Find<CashUpdateManager>().Cash_Text.text);
        Assert.False(Menu.WelcomeBonusSel_UI.activeSelf);
        Assert.Equal("MenuPage", ShownPages());

        // Reloading the menu checks that the bonus is remembered as taken: the popup stays hidden
        // and the 500 is not paid again.
        SceneManager.LoadScene("MenuScene");
        Engine.Run(1);
        Assert.False(Menu.WelcomeBonusSel_UI.activeSelf);
        Assert.Equal(500, Coins);
    }

    [Fact]
    public void Job_04_daily_bonus_shows_and_a_video_pays_it_double()
    {
        // The once-show key is set to Off before the menu starts, and the test then expects the
        // daily bonus popup with no page active behind it.
        PlayerPrefs.SetString(MenuHandler.OnceShowString, "Off");
        ToMenu();
        Assert.True(Menu.DailyBonus_UI.activeSelf);
        Assert.Equal("", ShownPages());
        Click("Call_DB");
        Assert.True(Menu.DoubleReward_UI.activeSelf);
        // This player's daily entry is 100 coins, and the video doubles it to the 200 checked
        // after the claim.
        Assert.Equal("2x100 = 200 Coins", Menu.D_BonusMatter_Text.text);

        Menu.Claim_DoubleBonus();
        Engine.Run(1);
        Assert.Equal(200, Coins);
        Assert.False(Menu.DoubleReward_UI.activeSelf || Menu.DailyBonus_UI.activeSelf);
        Assert.Equal("MenuPage", ShownPages());
    }

    [Fact]
    public void Job_05_guns_are_browsed_unlocked_by_videos_bought_and_selected()
    {
        // The claimed menu start leaves a fresh player with 500 coins (see the last test), so 2500
        // + 500 = 3000, less the 2500 price, leaves the 500 checked after the purchase.
        PlayerPrefs.SetInt(StaticVariables.TotalCoins, 2500);
        ToMenuClaimed();
        Click("Btn_Play");
        GunSelectionManger guns = Find<GunSelectionManger>();
        Assert.Equal("GunSelectPage", ShownPages());
        Assert.True(guns.MyGuns[0].activeSelf && guns.Btn_Play.activeSelf);

        guns.Next_Pressed();
        Assert.True(guns.MyGuns[1].activeSelf && !guns.MyGuns[0].activeSelf && !guns.Btn_Play.activeSelf);
        Assert.Equal("2", guns.Text_VideoCount.text);
        guns.Call_RewardVideo(1);
        Engine.Run(1);
        guns.Call_RewardVideo(1);
        Engine.Run(1);
        // TotalUnlocked_Gun holds one digit per gun, with 1 meaning owned: 10000 at the start,
        // 11000 after two videos for the second gun, and 11100 once the third is bought.
        Assert.Equal("11000", PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun));

        guns.Next_Pressed();
        Assert.Equal("2500", guns.Text_Price.text);
        guns.Check_Buy();
        Engine.Run(1);
        Assert.Equal("11100", PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun));
        Assert.Equal(500, Coins);
        Assert.True(guns.NewGunUnlocked_UI.activeSelf && guns.Btn_Play.activeSelf);

        guns.Prev_Pressed();
        guns.GunSelected();
        // Selecting the second gun, index 1 in MyGuns, stores 2, so SelGun and my_gunSelected
        // count guns from one.
        Assert.Equal(2, PlayerPrefs.GetInt(StaticVariables.SelGun));
        Assert.Equal(2, StaticVariables.my_gunSelected);

        // Browsed to the last gun and back through the menu, Play shows the last owned gun (3) with both arrows open.
        guns.Next_Pressed();
        guns.Next_Pressed();
        guns.Next_Pressed();
        // After three Next presses from the second gun the fifth gun is shown, and the next button
        // is no longer interactable.
        Assert.False(guns.Btn_Next.GetComponent<UnityEngine.UI.Button>().interactable);
        Click("Btn_Back_To_Menu");
        Click("Btn_Play");
        Assert.True(guns.MyGuns[2].activeSelf);
        Assert.True(guns.Btn_Next.GetComponent<UnityEngine.UI.Button>().interactable && guns.Btn_Prev.GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void Job_06_level_buttons_follow_saved_progress_and_an_open_level_loads()
    {
        // With progress 20, levels 1 to 20 are open: index 19 shows "20" with no lock and child 1
        // active, and index 20, level 21, shows its lock.
        PlayerPrefs.SetInt(StaticVariables.prefs_Lvls, 20);
        ToMenuClaimed();
        LevelSelectionManager levels = Find<LevelSelectionManager>();
        Assert.Equal(50, levels.Levels_List.Count);
        Assert.Equal("20", levels.Numbers_List[19].text);
        Assert.False(levels.Lockobj_List[19].gameObject.activeSelf);
        Assert.True(levels.Levels_List[19].transform.GetChild(1).gameObject.activeSelf);
        Assert.True(levels.Lockobj_List[20].gameObject.activeSelf);
        Assert.False(levels.Levels_List[20].transform.GetChild(1).gameObject.activeSelf);

        levels.HighLight();
        Engine.Run(2);
        // The expected scroll value is index 19 times 1.1 over 50 levels, 20.9 / 50 = 0.418,
        // compared to three decimals.
        Assert.Equal(19 * 1.1f / 50, levels.levelsScrollbar.value, 3);

        levels.LevelSelected(20);
        Engine.Frame();
        Assert.Equal(20, StaticVariables.my_levelSelected);
        // Choosing an open level stores it and names GameScene as the target, and the loading
        // scene is expected to open first.
        Assert.Equal("GameScene", StaticVariables.LoadScene);
        RunUntil(() => Engine.ActiveSceneName == "LoadingScene", 1);
    }

    [Fact]
    public void Job_07_loading_screen_shows_progress_then_opens_the_chosen_scene()
    {
        ToMenuClaimed();
        Find<LevelSelectionManager>().LevelSelected(1);
        RunUntil(() => Engine.ActiveSceneName == "LoadingScene", 1);
        LoadingPage loading = Find<LoadingPage>();
        Engine.Frame();
        // On its first frame the label reads "0 %"; it later switches to a Loading text before
        // GameScene opens with the first level object active.
        Assert.Equal("0 %", loading.txt_Loading.text);
        RunUntil(() => loading.txt_Loading.text.StartsWith("Loading "), 3);
        RunUntil(() => Engine.ActiveSceneName == "GameScene", 1);
        Assert.True(Find<GameManager>().Levels[0].activeSelf);
    }

    [Fact]
    public void Daily_bonus_moves_on_over_consecutive_days_and_starts_over_otherwise()
    {
        PlayerPrefs.SetString(MenuHandler.OnceShowString, "Off");
        ToMenu();
        // Yesterday at entry 2 counts as a consecutive day, so the entry moves to 3 and today's
        // date is stored.
        VisitMenu(Day(1), 2);
        Assert.Equal(3, DailyBonusPage.OuterIndex);
        Assert.Equal(3, PlayerPrefs.GetInt("DailyBonusIndex"));
        Assert.Equal(Day(0), PlayerPrefs.GetString("DailyBonusDay"));
        Assert.True(Menu.DailyBonus_UI.activeSelf);

        // A second visit on the same day keeps entry 3 and does not show the popup again.
        SceneManager.LoadScene("MenuScene");
        Engine.Run(1);
        Assert.False(Menu.DailyBonus_UI.activeSelf);
        Assert.Equal(3, DailyBonusPage.OuterIndex);

        // A two-day gap resets the entry to 0.
        VisitMenu(Day(2), 4);
        Assert.Equal(0, DailyBonusPage.OuterIndex);
        // Yesterday at entry 6 also gives 0, so a consecutive day after entry 6 is expected to
        // start over instead of reaching 7.
        VisitMenu(Day(1), 6);
        Assert.Equal(0, DailyBonusPage.OuterIndex);
        Assert.True(Menu.DailyBonus_UI.activeSelf);
        Menu.BonusPopups_CloseBtn();
        Engine.Run(1);
        Assert.False(Menu.DailyBonus_UI.activeSelf);
        Assert.Equal("MenuPage", ShownPages());
    }

    [Fact]
    public void Locked_levels_and_guns_beyond_the_coins_are_refused()
    {
        ToMenuClaimed();
        // For a fresh player level 2 is locked, so choosing it leaves the menu scene active,
        // my_levelSelected at 1 and LoadScene empty.
        Find<LevelSelectionManager>().LevelSelected(2);
        Engine.Run(1);
        Assert.Equal("MenuScene", Engine.ActiveSceneName);
        Assert.Equal(1, StaticVariables.my_levelSelected);
        Assert.Equal("", StaticVariables.LoadScene);

        Click("Btn_Play");
        GunSelectionManger guns = Find<GunSelectionManger>();
        guns.Next_Pressed();
        // With 500 coins the second gun cannot be bought; the test expects the packs page, and the
        // gun string, the coins and the new-gun popup stay as they were.
        guns.Check_Buy();
        Engine.Run(1);
        Assert.Equal("PacksPage", ShownPages());
        Assert.Equal("10000", PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun));
        Assert.Equal(500, Coins);
        Assert.False(guns.NewGunUnlocked_UI.activeSelf);
    }
}
