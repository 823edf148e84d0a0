/*
 * Exercises the game's ad and store layer: remote configs, rate and share popups, interstitials,
 * reward videos, the banner, promo codes, discounts, purchases, the menu ad and promoted games.
 * Remote loads a bundled config, changes attributes and saves it in a per-test temporary folder.
 * It then points GAME_XML_LINK or MAIN_XML_LINK at that file as a URI, which the game reads on
 * boot. Dispose puts back the variables captured at construction and deletes the folder. Most
 * checks count lines in the printed output; Wait covers download threads in real time, whereas
 * RunUntil counts game time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using UnityEngine;
using Xunit;
using States = MyAdsManager.GameStates;

public class AdsTests : GameTest, IDisposable
{
    /// <summary>
    /// A fresh folder per test instance; Dispose deletes it with everything Remote and Image wrote
    /// into it.
    /// </summary>
    readonly string dir = Directory.CreateTempSubdirectory("ads-tests").FullName;
    /// <summary>
    /// The links as they were before the test, since Remote and several tests overwrite these
    /// process-wide variables.
    /// </summary>
    readonly string[] links = { Environment.GetEnvironmentVariable("GAME_XML_LINK"), Environment.GetEnvironmentVariable("MAIN_XML_LINK") };

    /// <summary>
    /// Hides GameTest.Dispose, but because this class lists IDisposable again, xUnit's interface
    /// call reaches this method. The links and folder are cleaned up before the base checks run, so
    /// cleanup happens even if those checks fail.
    /// </summary>
    public new void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_XML_LINK", links[0]);
        Environment.SetEnvironmentVariable("MAIN_XML_LINK", links[1]);
        Directory.Delete(dir, true);
        base.Dispose();
    }

    static MyAdsManager Ads => MyAdsManager.myScript;

    /// <summary>
    /// A file URI for a name in the temporary folder, which the game fetches as it would a web
    /// link.
    /// </summary>
    string Link(string name) => new Uri(Path.Combine(dir, name)).AbsoluteUri;

    /// <summary>
    /// A store page for a made-up package: Store("alpha") ends in id=com.other.alpha.
    /// </summary>
    static string Store(string game) => "https://play.google.com/store/apps/details?id=com.other." + game;

    string Image(string name)
    {
        // Writes 64 bytes, 0 to 63, as the image; BootWithMiniGames waits for exactly this length
        // to know a download is complete.
        File.WriteAllBytes(Path.Combine(dir, name), Enumerable.Range(0, 64).Select(i => (byte)i).ToArray());
        return Link(name);
    }

    // Points the config's link at a copy of the bundled config with attributes changed (node, attribute, value, ...).
    void Remote(string config, params string[] changes)
    {
        XmlDocument xml = new XmlDocument();
        // Starts from the config copied beside the test binaries, so only the named attributes
        // differ from the bundled one.
        xml.Load(Path.Combine(AppContext.BaseDirectory, "Resources", config + ".xml"));
        // Changes come in threes: a node path under the myadscontroler root, an attribute and its
        // new value. A path that matches nothing leaves a null element, and SetAttribute then
        // throws.
        for (int i = 0; i < changes.Length; i += 3)
        {
            ((XmlElement)xml.SelectSingleNode("myadscontroler/" + changes[i])).SetAttribute(changes[i + 1], changes[i + 2]);
        }
        xml.Save(Path.Combine(dir, config + ".xml"));
        // GameXML sets the game link; any other name sets the main link.
        Environment.SetEnvironmentVariable(config == "GameXML" ? "GAME_XML_LINK" : "MAIN_XML_LINK", Link(config + ".xml"));
    }

    /// <summary>
    /// Turns the menu ad on with the given landscape image, version 1 and a click link to
    /// Store("game"); the cache test relies on that version matching the saved one.
    /// </summary>
    void MenuAd(string image) =>
        Remote("GameXML", "menuad", "isneed", "1", "menuad", "menuadimglink_land", image, "menuad", "menuadversion", "1", "menuad", "imglinkto", Store("game"));

    // Waits in real time for what a download thread does, running frames or not.
    static void Wait(Func<bool> done, bool frames)
    {
        // Measures wall-clock time, up to 10 s in 5 ms naps; without frames the scene does not
        // advance meanwhile.
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < 10000)
        {
            if (frames) Engine.Frame();
            Thread.Sleep(5);
        }
        Assert.True(done(), "not done in 10 s");
    }

    /// <summary>
    /// Counts matches in everything printed since the test began, Restart included, so counts never
    /// fall within a test.
    /// </summary>
    int Count(string pattern) => Regex.Matches(Output, pattern).Count;

    /// <summary>
    /// A network's 'interstitial shown' line and Unity's 'show video ' line each count as one shown
    /// ad.
    /// </summary>
    int Shown => Count("interstitial shown|show video ");

    /// <summary>
    /// One of the two groups is empty in each match, so joining them gives the network name, in the
    /// order the ads showed.
    /// </summary>
    string[] Networks => Regex.Matches(Output, "(AdMob|ironSource): interstitial shown|(Unity) Ads: show video ").Select(m => m.Groups[1].Value + m.Groups[2].Value).ToArray();

    [Fact]
    public void Boot_reads_a_remote_config_from_its_link_and_the_bundled_one_when_the_link_fails_or_is_not_XML()
    {
        // The game link gets a changed version and promo codes while the main link names a missing
        // file, so the two configs come from different sources.
        Remote("GameXML", "update", "appver", "2.0", "promocode", "promocodes", "remote1,remote2");
        Environment.SetEnvironmentVariable("MAIN_XML_LINK", Link("missing.xml"));
        ToMenu();
        Assert.Equal("2.0", MyAdsReadXML.LiveVersion);
        Assert.Equal(new[] { "remote1", "remote2" }, MyAdsReadXML.myScript.Promocodes);
        Assert.True(MyAdsReadXML.myScript.Is_Discount50);
        Assert.Equal("Limited offer: 50% OFF on all packs!", MyAdsReadXML.myScript.Text_Discount50);

        // Both links now return plain text, not XML; after Restart the version is back to the
        // bundled 1.0 and the discount still holds.
        File.WriteAllText(Path.Combine(dir, "page.html"), "Service unavailable");
        Environment.SetEnvironmentVariable("GAME_XML_LINK", Link("page.html"));
        Environment.SetEnvironmentVariable("MAIN_XML_LINK", Link("page.html"));
        Restart();
        ToMenu();
        Assert.Equal("1.0", MyAdsReadXML.LiveVersion);
        Assert.True(MyAdsReadXML.myScript.Is_Discount50);
    }

    [Fact]
    public void Job_15_Rate_popup_after_a_configured_level_then_rate_and_share_pay_once()
    {
        // The rate popup is expected on level 10 within 3 s of the fourth shot.
        Play(10);
        Shoot(4);
        Engine.Run(3);
        GameManager game = GameManager.Instance;
        Assert.True(game.RatePopupShow_UI.activeSelf && !game.SharePopupShow_UI.activeSelf);
        int coins = Coins;
        // Two clicks log two Click_Rate events but pay 100 coins only once.
        Ads.Rate_Success();
        Ads.Rate_Success();
        Engine.Run(2.5f);
        Assert.Equal(coins + 100, Coins);
        Assert.Equal(2, Count("Answers: Click_Rate"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.bottleshooter", Output);
        // Once rated, asking again at level 10 leaves the rate popup hidden.
        game.CallOut_RateShare_PopUps(1);
        Engine.Run(0.5f);
        Ads.CheckFor_Rate(10);
        Engine.Run(0.5f);
        Assert.False(game.RatePopupShow_UI.activeSelf);
        // Sharing likewise pays 100 once, for 200 in all over the starting coins.
        Ads.Share_Success();
        Ads.Share_Success();
        Engine.Run(2.5f);
        Assert.Equal(coins + 200, Coins);
        Assert.Contains("Share: Bottle Shooter | Here is a Best Game to Play, Get it for Free!!!", Output);
    }

    [Fact]
    public void Job_16_Interstitials_show_on_the_configured_pages_only()
    {
        // Pages 1_3_5 with a 1 s gap between ads; reaching the menu already shows the first one.
        Remote("GameXML", "adcanshow", "showpages", "1_3_5", "addelay", "adtoaddelay", "1");
        ToMenuClaimed();
        Assert.Equal(1, Shown);
        int[] shown = new[] { States.Menu, States.Upgrade, States.LevelSelection, States.LC, States.LF }.Select(state =>
        {
            // Waiting 1.1 s before each call clears the 1 s gap, so a zero comes from the page
            // list and not from the delay.
            Engine.Run(1.1f);
            int before = Shown;
            Ads.Call_Interistial(state);
            Engine.Run(1.5f);
            return Shown - before;
        }).ToArray();
        // Of Menu, Upgrade, LevelSelection, LC and LF, only the first, third and fifth show an ad.
        Assert.Equal(new[] { 1, 0, 1, 0, 1 }, shown);
    }

    [Fact]
    public void Interstitials_wait_out_the_delay_and_try_the_networks_in_the_configured_order()
    {
        // A delay above the scene's 30 s does not hold back the first interstitial.
        Remote("GameXML", "adrotation", "adrotationorder_interstitial", "210", "addelay", "adtoaddelay", "45");
        ToMenuClaimed();
        // The first interstitial shows within 0.1 s, although 45 s have not passed.
        Ads.Call_Interistial(States.LevelSelection);
        Engine.Run(0.1f);
        Assert.Equal(1, Shown);
        // Each round waits the whole 45 s gap before the LevelSelection call, giving two more
        // shows.
        for (int i = 0; i < 2; i++)
        {
            Ads.Call_Interistial(States.InGame);
            Engine.Run(45);
            Ads.Call_Interistial(States.LevelSelection);
            Engine.Run(0.1f);
        }
        // All three shows, the first included, follow the order set by rotation 210.
        Assert.Equal(new[] { "ironSource", "Unity", "AdMob" }, Networks);
    }

    [Fact]
    public void Job_17_Reward_videos_in_the_menu_pay_coins_a_gun_video_and_the_double_daily_bonus()
    {
        // After the welcome bonus the wallet holds 500, so video 0 brings it to 600.
        ToMenuClaimed();
        BtnAct_AdsRelated.myScript.BtnAct_CallRewardVideo(0);
        Assert.Equal(600, Coins);
        Assert.Contains("Toast: Reward Video Success, 100 Coins are added Successfully", Output);
        // Video 4 pays 200, giving 800.
        BtnAct_AdsRelated.myScript.BtnAct_CallRewardVideo(4);
        Assert.Equal(800, Coins);
        // After Next_Pressed, video 1 changes the saved gun video counts and pays no coins.
        Find<GunSelectionManger>().Next_Pressed();
        BtnAct_AdsRelated.myScript.BtnAct_CallRewardVideo(1);
        Assert.Equal("0_1_3_4_5", PlayerPrefs.GetString(GunSelectionManger.GunVideoCountPref));
        Assert.Equal(800, Coins);

        // With all ads turned off no video was requested, and the first network in the rotation still pays.
        Remote("GameXML", "adstatus", "isturnoffallads", "1");
        Restart();
        ToMenuClaimed();
        BtnAct_AdsRelated.myScript.BtnAct_CallRewardVideo(0);
        Assert.Equal(600, Coins);
    }

    [Fact]
    public void Job_18_The_banner_is_requested_once_per_refresh_period_and_hidden()
    {
        ToMenuClaimed();
        // A second show call while a banner is up requests nothing new.
        Ads.ShowBannerAd(true);
        Ads.ShowBannerAd(true);
        Assert.Equal(1, Count("AdMob: banner loaded"));
        // After the 30 s refresh period one more banner loads.
        Engine.Run(30.1f);
        Assert.Equal(2, Count("AdMob: banner loaded"));
        Ads.ShowBannerAd(false);
        Assert.Contains("Destroying Banner", Output);
        // While hidden, no refresh loads a banner; showing it again loads one at once.
        Engine.Run(30.1f);
        Assert.Equal(2, Count("AdMob: banner loaded"));
        Ads.ShowBannerAd(true);
        Assert.Equal(3, Count("AdMob: banner loaded"));
    }

    [Fact]
    public void Job_19_A_promo_code_pays_once_then_says_used_and_a_wrong_code_says_so()
    {
        ToMenuClaimed();
        // Codes match regardless of case, so the lower-case repeat is the same, already used code.
        Ads.CheckFor_PromoCode("BOTTLES100");
        Assert.Equal(600, Coins);
        Assert.Contains("Toast: 100 Coins are added Successfully", Output);
        Ads.CheckFor_PromoCode("bottles100");
        Assert.Equal(600, Coins);
        Assert.Contains("Toast: PromoCode Used Already", Output);
        // No 'Incorrect' line yet, so the one counted below comes from the wrong code alone.
        Assert.Equal(0, Count("Incorrect"));
        Ads.CheckFor_PromoCode("bottles");
        Assert.Equal(600, Coins);
        Assert.Equal(1, Count("Toast: PromoCode Entered Incorrect"));
    }

    [Fact]
    public void Job_20_The_configured_discount_is_reported_until_bought()
    {
        // StandInPays makes purchases go through as paid; Job_21 leaves it off and sees 'not
        // paid'.
        UnityEngine.Purchasing.UnityPurchasing.StandInPays = true;
        ToMenuClaimed();
        Ads.CheckFor_Discount50();
        Ads.CheckFor_Discount75();
        // Only the 50% offer is reported, once; the 75% check prints nothing.
        Assert.Equal(1, Count("Discount"));
        Assert.Contains("Call Discount 50% Is Here : PopUpText : Limited offer: 50% OFF on all packs!", Output);
        // The noads key is written once the store is ready, at about 4 s of game time, as Job_21
        // checks.
        RunUntil(() => PlayerPrefs.HasKey("noads"), 5);
        IAPManager.myScript.BuyProductID(1);
        // With product 1 bought, the discount is no longer reported.
        Ads.CheckFor_Discount50();
        Assert.Equal(1, Count("Discount"));
    }

    [Fact]
    public void Job_21_The_store_opens_after_4_s_with_prices_and_an_unpaid_purchase_grants_nothing()
    {
        ToMenuClaimed();
        RunUntil(() => PlayerPrefs.HasKey("noads"), 5);
        Assert.InRange(Time.time, 4, 4.1f);
        MenuHandler.Instance.OnBtnClick("Btn_Packs");
        Engine.Run(0.1f);
        Assert.All(Find<IAPPrice>().Text_IAPPrice, t => Assert.Equal("Buy", t.text));
        // Product 4 is coins_5000 and product 0 the no-ads pack; unpaid, neither grants anything.
        IAPManager.myScript.BuyProductID(4);
        IAPManager.myScript.BuyProductID(0);
        Assert.Equal(500, Coins);
        Assert.Equal(string.Empty, PlayerPrefs.GetString(MyAdsGamePrefs.IsNoAds));
        Assert.Contains("Purchasing: coins_5000 not paid", Output);
    }

    [Fact]
    public void Each_paid_product_grants_what_it_sells()
    {
        UnityEngine.Purchasing.UnityPurchasing.StandInPays = true;
        ToMenuClaimed();
        RunUntil(() => PlayerPrefs.HasKey("noads"), 5);
        // Coins granted per product index; indices 4 to 9 sell coins only.
        int[] coins = { 0, 0, 0, 0, 5000, 25000, 50000, 100000, 150000, 200000, 0, 0 };
        for (int i = 0; i < coins.Length; i++)
        {
            // Levels go back to 1, guns to 10000 and no-ads off before each buy, so each grant is
            // seen on its own.
            PlayerPrefs.SetInt(StaticVariables.prefs_Lvls, 1);
            PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Gun, "10000");
            PlayerPrefs.DeleteKey(MyAdsGamePrefs.IsNoAds);
            MyAdsManager.AdsFreeGame = false;
            int before = Coins;
            IAPManager.myScript.BuyProductID(i);
            // Products 1, 3 and 10 on unlock all levels, and 2, 3 and 10 on all guns; product 3,
            // for example, gives both and no coins.
            bool levels = i == 1 || i == 3 || i >= 10, guns = i == 2 || i == 3 || i >= 10;
            Assert.Equal(i == 0, MyAdsManager.AdsFreeGame && PlayerPrefs.GetString(MyAdsGamePrefs.IsNoAds) == "True");
            Assert.Equal(levels ? 50 : 1, PlayerPrefs.GetInt(StaticVariables.prefs_Lvls));
            // The lock at index 49 must hide once levels unlock.
            Assert.True(!levels || !LevelSelectionManager.Instance.Lockobj_List[49].gameObject.activeSelf);
            Assert.Equal(guns ? "11111" : "10000", PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun));
            Assert.Equal(before + coins[i], Coins);
        }
    }

    [Fact]
    public void Job_22_The_menu_ad_is_fetched_and_shown_and_opening_it_goes_to_its_store_page_then_the_menu()
    {
        // The menu ad's image is served from the temporary folder.
        MenuAd(Image("ad.png"));
        Engine.LoadFirstScene();
        MenuAdHandler ad = MenuAdHandler.myScript;
        // The image arrives on a download thread, so this waits in real time while running frames.
        Wait(() => ad.MenuAdObj.activeSelf, true);
        Assert.NotNull(ad.Img_MenuAd.sprite);
        // A second later, the ad still holds the start on the first scene.
        Engine.Run(1);
        Assert.Equal("FirstScene", Engine.ActiveSceneName);
        // Opening the ad hides it, opens its store page and lets the menu load within a second.
        ad.OpenMenuAdGame();
        Assert.False(ad.MenuAdObj.activeSelf);
        Assert.Contains("OpenURL: " + Store("game"), Output);
        RunUntil(() => Engine.ActiveSceneName == "MenuScene", 1);
    }

    [Fact]
    public void A_menu_ad_of_an_unchanged_version_is_shown_from_the_cache_and_offline_the_start_goes_on()
    {
        foreach (bool online in new[] { true, false })
        {
            // Each pass starts clean, then saves a cached image and version 1, which matches the
            // config's, while the image link points at a missing file.
            Restart();
            MenuAd(Link("gone.png"));
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "game.jpg"), new byte[64]);
            PlayerPrefs.SetString(MyAdsReadXML.MenuAdVersionprefs, "1");
            Engine.LoadFirstScene();
            if (online)
            {
                // Online, the ad still shows, from the cached file.
                RunUntil(() => MenuAdHandler.myScript.MenuAdObj.activeSelf, 1);
                Assert.NotNull(MenuAdHandler.myScript.Img_MenuAd.sprite);
                continue;
            }
            // The network goes while the main config is on its way.
            RunUntil(() => MyAdsReadXML.LiveVersion != null, 1);
            // Cutting reachability after the main config arrived must not stop the start; the menu
            // loads within 2 s.
            Application.internetReachability = NetworkReachability.NotReachable;
            RunUntil(() => Engine.ActiveSceneName == "MenuScene", 2);
        }
    }

    // Boots with two promoted games listed in the config and lets their images arrive before the menu opens.
    MiniMoreGamesHandler BootWithMiniGames(string config)
    {
        string mini = "minimoregames";
        // Two 64-byte images, two store links and two names, comma-separated in matching order.
        Remote(config, mini, "isneed", "1", mini, "adsize", "1", mini, "minimoregamesversion", "1", mini, "imglinks", Image("a.png") + "," + Image("b.png"),
            mini, "imglinksto", Store("alpha") + "," + Store("beta"), mini, "gamenames", "Alpha,Beta");
        Engine.LoadFirstScene();
        // Waits until the config that lists the games has been read.
        RunUntil(() => MyAdsReadXML.myScript.AllMiniMoreGamesPackageNames != null, 1);
        // Real-time wait without frames until alpha_mini.jpg and beta_mini.jpg both hold all 64
        // bytes, so a partly written file does not count.
        Wait(() => new[] { "alpha", "beta" }.All(g => new FileInfo(Path.Combine(Application.persistentDataPath, g + "_mini.jpg")) is var f && f.Exists && f.Length == 64), false);
        RunUntil(() => Engine.ActiveSceneName == "MenuScene", 1);
        Engine.Run(0.1f);
        return Find<MiniMoreGamesHandler>();
    }

    [Fact]
    public void Job_23_Promoted_games_are_listed_with_images_and_names_and_a_click_opens_the_store_page()
    {
        GameObject[] games = BootWithMiniGames("GameXML").MiniMoreGamesObjs;
        // Four slots, of which only the two listed games are shown.
        Assert.Equal(new[] { true, true, false, false }, games.Select(g => g.activeSelf));
        // In each slot, child 1 holds the game's name and child 0 its image.
        Assert.Equal(new[] { "Alpha", "Beta" }, games.Take(2).Select(g => g.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text));
        Assert.All(games.Take(2), g => Assert.NotNull(g.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite));
        // Index 1 is the second game, so Beta's store page opens.
        Find<MiniMoreGamesHandler>().Call_MiniMoreGame(1);
        Assert.Contains("OpenURL: " + Store("beta"), Output);
    }

    [Fact]
    public void Promo_codes_rate_share_and_promoted_games_turned_off_in_the_configs_stay_off()
    {
        Remote("GameXML", "promocode", "isneed", "0", "popup_rate", "isneed", "0", "popup_share", "isneed", "0");
        // The main config lists this game's own package, com.example.bottleshooter, among the
        // disabled games, and the promoted games panel must stay hidden.
        Remote("MainXML", "minimoregames", "isneed", "1", "minimoregames", "mmgdisabledgames", "com.other.game,com.example.bottleshooter");
        ToMenuClaimed();
        Assert.False(Find<MiniMoreGamesHandler>().MiniMoreGamesMainObj.activeSelf);
        Ads.CheckFor_PromoCode("bottles100");
        Ads.CheckFor_Rate(2);
        Ads.CheckFor_Share(3);
        Engine.Run(1);
        // Nothing is paid, so coins stay at the welcome bonus's 500, and no step logs an error.
        Assert.Equal(500, Coins);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Promoted_games_listed_in_the_main_config_take_their_names_from_it()
    {
        // Same setup, but the games are listed in the main config.
        GameObject[] games = BootWithMiniGames("MainXML").MiniMoreGamesObjs;
        Assert.Equal(new[] { "Alpha", "Beta" }, games.Where(g => g.activeSelf).Select(g => g.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text));
    }
}
