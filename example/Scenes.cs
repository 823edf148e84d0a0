/*
 * Builds the game's four scenes in code and registers each builder with Engine under its scene
 * name. Each builder creates GameObjects through the small helpers and sets the public fields of
 * the game's scripts, the way an editor would fill them. The game scene sets up the shooter, the
 * ground, a break-effect prefab and fifty inactive levels. The level tables for time, bullets and
 * bottles come from the same three formulas that size each level, so each level's row of bottles
 * matches its entry in those tables. Register must run before the first scene is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's four scenes, made from the classes of src/ with the fields an editor would fill.
/// In the game scene the shooter stands at x = -6.7 looking along +z; bottles stand in a row
/// straight ahead (z = 10, 12, ...), the ground's top is at y = -2.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// LevelCount sets the number of level buttons in the menu, the length of GameManager.Levels
    /// and the length of the three per-level value arrays, so all of them stay equal in length.
    /// </summary>
    const int LevelCount = 50;

    /// <summary>
    /// The order of this list fixes the order of the store's product entries and of the price
    /// labels on the coin-packs page, and ids that start with "coins_" are made consumable.
    /// </summary>
    static readonly string[] ProductIds = { "noads", "unlock_levels", "unlock_guns", "unlock_all", "coins_5000", "coins_25000",
        "coins_50000", "coins_100000", "coins_150000", "coins_200000", "discount50_all", "discount75_all" };

    /// <summary>
    /// Bottles pick their colour by index modulo 4, so a row of more than four bottles repeats
    /// these colours in turn.
    /// </summary>
    static readonly Color[] Glass = { new Color(0.2f, 0.6f, 0.2f), new Color(0.55f, 0.3f, 0.1f), new Color(0.3f, 0.5f, 0.9f), new Color(0.9f, 0.9f, 0.9f) };

    public static void Register()
    {
        Application.identifier = "com.example.bottleshooter";
        Application.version = "1.0";
        Application.productName = "Bottle Shooter";
        // These names are the ones other code loads by, such as MenuSceneName, which is set to
        // "MenuScene" in FirstScene.
        Engine.RegisterScene("FirstScene", FirstScene);
        Engine.RegisterScene("MenuScene", MenuScene);
        Engine.RegisterScene("LoadingScene", LoadingScene);
        Engine.RegisterScene("GameScene", GameScene);
    }

    // The levels' targets: 3 bottles, 6 bullets and 30 s at level 1, one bottle and bullet and 3 s more every 5 levels.
    static int Bottles(int level) => 3 + (level - 1) / 5;
    static int Bullets(int level) => Bottles(level) + 3;
    /// <summary>
    /// The integer division steps each value up every five levels. At level 6, (6-1)/5 = 1 gives 4
    /// bottles, 7 bullets and 33 s. At level 50, 49/5 = 9 gives 12 bottles, 15 bullets and 57 s.
    /// </summary>
    static int Seconds(int level) => 30 + 3 * ((level - 1) / 5);

    #region Helpers
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the child's local transform rather than its world transform, so
            // the x, y and z given below are relative to the parent.
            go.transform.SetParent(parent.transform, false);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        // Activity is set after the position, which lets levels, popups and effects be built fully
        // while they stay hidden.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each component gets its own new child object, so two Add calls on one parent never share an
    /// object.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component => Make(name, parent).AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    // A panel with its title as text; a page or popup is one shown and hidden by PageAnimHandler.
    static GameObject Panel(string name, GameObject parent, string title, bool active = false)
    {
        GameObject panel = Make(name, parent, active: active);
        panel.AddComponent<Text>().text = title;
        return panel;
    }

    static GameObject Page(string name, GameObject parent, string title, bool active = false)
    {
        GameObject page = Panel(name, parent, title, active);
        page.AddComponent<PageAnimHandler>();
        return page;
    }

    static GameObject Btn(string name, GameObject parent)
    {
        // The Image is added before the Button, so callers can take a button's Image with
        // GetComponent, as the gun page's next and previous buttons do.
        GameObject button = Add<Image>(name, parent).gameObject;
        button.AddComponent<Button>();
        return button;
    }

    /// <summary>
    /// Parts are spaced one unit apart along local x and centred on the parent. For count 5 the
    /// offset i - 3 gives -2 to 2, for 4 the offset i - 2.5 gives -1.5 to 1.5, and for 2 it gives
    /// -0.5 and 0.5.
    /// </summary>
    static GameObject[] Parts(string name, GameObject parent, int count) =>
        Enumerable.Range(1, count).Select(i => Make(name + i, parent, i - (count + 1) / 2f)).ToArray();

    // Every AudioSource field of the script gets its own source on a child named after the field.
    static void FillSounds(MonoBehaviour script)
    {
        // GetFields() without flags returns only public fields, so a non-public AudioSource field
        // is left unset.
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.FieldType == typeof(AudioSource)))
        {
            field.SetValue(script, Add<AudioSource>(field.Name, script.gameObject));
        }
    }

    /// <summary>
    /// The tag decides the role of a bottle: "Bottle" for the rows that stand still and
    /// "BottleRigid" for the bottles the throwers launch. The scale makes each bottle narrow (0.4
    /// on x and z) and one unit high.
    /// </summary>
    static GameObject Bottle(string name, GameObject parent, string tag, float z, int index)
    {
        GameObject bottle = Make(name, parent, 0, 0, z);
        bottle.tag = tag;
        bottle.transform.localScale = new Vector3(0.4f, 1, 0.4f);
        bottle.AddComponent<MeshRenderer>().material.color = Glass[index % Glass.Length];
        bottle.AddComponent<Collider>();
        return bottle;
    }
    #endregion

    // One object kept across scenes with the ads manager and every service; it goes on to the menu by itself.
    static void FirstScene()
    {
        // This one object carries the ads manager and every service added in the loop below, and
        // they all share one GameObject.
        GameObject ads = Make("MyAdsManager");
        MyAdsManager manager = ads.AddComponent<MyAdsManager>();
        manager.MenuSceneName = "MenuScene";
        manager.GameXMLName = "GameXML";
        manager.MainXMLName = "MainXML";
        // The two XML links come from environment variables, and either one is empty when its
        // variable is not set.
        manager.GameXMLLink = Environment.GetEnvironmentVariable("GAME_XML_LINK") ?? string.Empty;
        manager.MainXMLLink = Environment.GetEnvironmentVariable("MAIN_XML_LINK") ?? string.Empty;
        manager.GameCategorie = MyAdsManager.GameCategories.Action;
        manager.GameOrientation = MyAdsManager.GameOrientations.Landscape;
        manager.ID_AdmobAppId = "ca-app-pub-0000000000000000~0000000000";
        manager.ID_AdmobInterstitial = "ca-app-pub-0000000000000000/0000000001";
        manager.ID_AdMobRewardVideo = "ca-app-pub-0000000000000000/0000000002";
        manager.ID_AdMobBanner = "ca-app-pub-0000000000000000/0000000003";
        manager.BannerAdSize = MyAdsManager.BannerAdSizes.BANNER;
        manager.BannerAdPosition = AdPosition.Bottom;
        manager.ID_UnityVideo = "0000000";
        manager.ID_IronSource = "00000000";
        manager.AdDelay_Interstitial = 30;
        manager.AdBannerRefreshRate = 30;
        manager.IAPPublicKey = "GOOGLE_PLAY_PUBLIC_KEY";
        // Each product id becomes one entry, for example coins_5000 is consumable and noads is
        // not.
        manager.MyIAPProductIds = ProductIds.Select(id => new MyAdsManager.IAPProductID { MyProductId = id, Is_Consumable = id.StartsWith("coins_") }).ToArray();
        // These are ten ids, achievement_1 to achievement_10. AchievementUnlockHandler asks for
        // the numbers 0 to 9, which is one number for each id.
        manager.IDs_Achievements = Enumerable.Range(1, 10).Select(i => "achievement_" + i).ToArray();
        manager.ID_Leaderboard = "leaderboard_best_score";
        manager.SocialReward = 250;
        manager.WatchVideoReward = 100;
        manager.URL_FBLink = "https://www.facebook.com/example";
        manager.URL_InstaLink = "https://www.instagram.com/example";
        manager.URL_TwitLink = "https://twitter.com/example";
        manager.URL_YouTube = "https://www.youtube.com/example";
        foreach (Type service in new[] { typeof(MyAdsReadXML), typeof(GoogleMobileAdsDemoScript), typeof(AdsInit_UnityVideo), typeof(AdsInit_IronSource),
            typeof(IAPManager), typeof(GPGSManager), typeof(MyAdsUtils), typeof(OneSignalHandler), typeof(AchievementUnlockHandler),
            typeof(BtnAct_AdsRelated), typeof(RateSharePopUpHandler) })
        {
            ads.AddComponent(service);
        }

        // MenuAdHandler stands on its own object, and its ad object starts inactive with its image
        // as a child.
        MenuAdHandler menuAd = Make("MenuAdHandler").AddComponent<MenuAdHandler>();
        menuAd.MenuAdObj = Make("MenuAd", menuAd.gameObject, active: false);
        menuAd.Img_MenuAd = Add<Image>("MenuAdImage", menuAd.MenuAdObj);
    }

    static void MenuScene()
    {
        GameObject ui = Make("Canvas");
        // Each row holds a page's object name and its title. The row index matters below: 0 is the
        // main menu, 3 the coin packs, 4 level select and 5 gun select.
        string[,] pages = { { "MenuPage", "Main menu" }, { "SettingsPage", "Settings" }, { "StorePage", "Store" }, { "PacksPage", "Coin packs" },
            { "LevelSelectPage", "Select a level" }, { "GunSelectPage", "Select a gun" }, { "FreeCashPage", "Free coins" }, { "SocialPage", "Follow us" },
            { "PromoCodePage", "Promo code" }, { "RatePage", "Rate us" }, { "RateThanksPage", "Thanks for rating" } };

        MenuHandler menu = Make("MenuHandler").AddComponent<MenuHandler>();
        // Only row 0, the main menu, starts active. Every other page starts hidden.
        menu.Pages_UI = Enumerable.Range(0, pages.GetLength(0)).Select(i => Page(pages[i, 0], ui, pages[i, 1], i == 0)).ToArray();
        menu.WelcomeBonusSel_UI = Page("WelcomeBonus_UI", ui, "Welcome bonus: 500 coins");
        menu.DailyBonus_UI = Page("DailyBonus_UI", ui, "Daily bonus");
        menu.DoubleReward_UI = Page("DoubleReward_UI", ui, "Double your daily bonus");
        menu.D_BonusMatter_Text = Label("DoubleBonus", menu.DoubleReward_UI);
        menu.UnlockGuns_UI = Page("UnlockGuns_UI", ui, "Unlock all guns");
        menu.UnlockLevels_UI = Page("UnlockLevels_UI", ui, "Unlock all levels");
        menu.Fifty_DiscountPopup_UI = Panel("Fifty_DiscountPopup_UI", ui, "50% off everything");
        menu.Seventy_DiscountPopup_UI = Panel("Seventy_DiscountPopup_UI", ui, "75% off everything");
        menu.MenuBlackBg = Add<Image>("MenuBlackBg", ui);
        menu.UpgradeCam_Setup = Make("UpgradeCam_Setup");
        FillSounds(menu);

        CashUpdateManager cash = Make("CashUpdateManager").AddComponent<CashUpdateManager>();
        cash.Cash_Text = Label("Cash", ui);

        // Index 5 is GunSelectPage in the pages table, so reordering that table moves the gun
        // controls to another page.
        GameObject gunPage = menu.Pages_UI[5];
        GunSelectionManger guns = Make("GunSelectionManger").AddComponent<GunSelectionManger>();
        guns.MyCam = Add<Camera>("GunCamera", menu.UpgradeCam_Setup);
        // There are five guns, placed at local x -2 to 2 under the upgrade camera setup. The gun
        // count, the five prices, the five underscore-separated video counts and the three
        // five-value fill arrays all describe the same five guns.
        guns.MyGuns = Parts("Gun", menu.UpgradeCam_Setup, 5);
        guns._Guns_Count = 5;
        guns.Btn_Play = Btn("Btn_Play", gunPage);
        guns.Btn_Buy = Btn("Btn_Buy", gunPage);
        guns.Btn_WatchVideo = Btn("Btn_WatchVideo", gunPage);
        guns.Btn_UnLockAll = Btn("Btn_UnLockAllGuns", gunPage);
        guns.ShareButton = Btn("Btn_Share", gunPage);
        guns.Or_Text = Label("Or", gunPage, "OR").gameObject;
        guns.Btn_Next = Btn("Btn_Next", gunPage).GetComponent<Image>();
        guns.Btn_Prev = Btn("Btn_Prev", gunPage).GetComponent<Image>();
        guns.NewGunUnlocked_UI = Page("NewGunUnlocked_UI", ui, "New gun unlocked");
        guns.GunPrices = new[] { 0, 1000, 2500, 5000, 10000 };
        guns.GunVideoCount = "0_2_3_4_5";
        guns.Text_Price = Label("GunPrice", gunPage);
        guns.Text_VideoCount = Label("GunVideos", gunPage);
        guns.AvailCash_Text = Label("AvailableCash", gunPage);
        guns.im_SpeedFill = Add<Image>("SpeedFill", gunPage);
        guns.im_HandlingFill = Add<Image>("HandlingFill", gunPage);
        guns.im_BrakesFill = Add<Image>("BrakesFill", gunPage);
        guns.mf_Speedval = new[] { 0.2f, 0.4f, 0.6f, 0.8f, 1f };
        guns.mf_Handlingval = new[] { 0.3f, 0.45f, 0.6f, 0.75f, 0.9f };
        guns.mf_BrakesFill = new[] { 0.25f, 0.4f, 0.55f, 0.7f, 0.85f };

        // Each level button: child 0 the lock, child 1 the unlocked face with its number, child 2 its stars.
        GameObject levelPage = menu.Pages_UI[4];
        LevelSelectionManager levels = Make("LevelSelectionManager").AddComponent<LevelSelectionManager>();
        levels.Parent_Levels = Make("LevelButtons", levelPage);
        // The buttons are numbered 1 to LevelCount and are children of LevelButtons. The three
        // lists below start empty.
        for (int i = 1; i <= LevelCount; i++)
        {
            GameObject button = Btn("LevelButton" + i, levels.Parent_Levels);
            Add<Image>("Lock", button);
            Label("Number", Make("Unlocked", button));
            Make("Stars", button);
        }
        levels.Levels_List = new List<GameObject>();
        levels.Numbers_List = new List<Text>();
        levels.Lockobj_List = new List<Image>();
        levels.Btn_UnLockAll = Btn("Btn_UnLockAllLevels", levelPage);
        levels.levelsScrollbar = Add<Scrollbar>("LevelsScrollbar", levelPage);

        // Seven daily amounts are set, from 100 to 1000 coins.
        Make("DailyBonusPage").AddComponent<DailyBonusPage>().DailyCashAmount = new[] { 100, 200, 300, 400, 500, 750, 1000 };

        MiniMoreGamesHandler mini = Make("MiniMoreGamesHandler").AddComponent<MiniMoreGamesHandler>();
        mini.MiniMoreGamesMainObj = Make("MiniMoreGames", menu.Pages_UI[0]);
        // There are four more-games slots at local x -1.5 to 1.5 on the main menu, and each gets a
        // button, an icon and a name label.
        mini.MiniMoreGamesObjs = Parts("MiniGame", mini.MiniMoreGamesMainObj, 4);
        foreach (GameObject game in mini.MiniMoreGamesObjs)
        {
            game.AddComponent<Button>();
            Add<Image>("Icon", game);
            Label("Name", game);
        }
        mini.TextureSize = new Vector2(256, 256);
        mini.IspreserveAspect = true;

        // One price label is made per product id on the coin-packs page, in the same order as
        // ProductIds.
        menu.Pages_UI[3].AddComponent<IAPPrice>().Text_IAPPrice = ProductIds.Select(id => Label("Price_" + id, menu.Pages_UI[3])).ToArray();
    }

    static void LoadingScene()
    {
        LoadingPage loading = Make("LoadingPage").AddComponent<LoadingPage>();
        // _ProgressBarSlider is not public, so it is set by reflection. If that field is renamed,
        // GetField returns null and this line throws.
        typeof(LoadingPage).GetField("_ProgressBarSlider", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loading, Add<Image>("ProgressBar", loading.gameObject));
        loading.txt_Loading = Label("Loading", loading.gameObject);
    }

    static void GameScene()
    {
        GameObject ui = Make("Canvas");
        // GameManager receives one AudioSource child for each of its public AudioSource fields
        // before its other fields are set.
        GameManager game = Make("GameManager").AddComponent<GameManager>();
        FillSounds(game);
        game.Controls_UI = Make("Controls_UI", ui);
        game.BottlesShow_Text = Label("Bottles", game.Controls_UI);
        game.BulletsShow_Text = Label("Bullets", game.Controls_UI);
        game.Aim_CrossHair_Img = Add<Image>("CrossHair", game.Controls_UI);
        // Five blank 64 by 64 sprites, each pivoted at its centre and named CrossHair1 to
        // CrossHair5.
        game.CrossHairs = Enumerable.Range(1, 5).Select(i =>
        {
            Sprite sprite = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
            sprite.name = "CrossHair" + i;
            return sprite;
        }).ToArray();
        TimerScript timer = Make("TimerScript").AddComponent<TimerScript>();
        timer.Timer_Text = Label("Timer", game.Controls_UI);
        CashUpdateManager cash = Make("CashUpdateManager").AddComponent<CashUpdateManager>();
        cash.Cash_Text = Label("Cash", ui);

        game.ChallengeeShow_UI = Panel("Challenge_UI", ui, "Your challenge");
        game.BottValHit_Text = Label("TargetBottles", game.ChallengeeShow_UI);
        game.TimValHit_Text = Label("TargetSeconds", game.ChallengeeShow_UI);
        game.BultValHit_Text = Label("TargetBullets", game.ChallengeeShow_UI);
        game.Pause_UI = Panel("Pause_UI", ui, "Paused");
        // Popups built with Page carry a PageAnimHandler, while those built with Panel, such as
        // challenge, pause and instructions, do not.
        game.TimerResume_UI = Page("TimerResume_UI", ui, "Time is up! Watch a video for more time");
        game.AskTimeResume_Text = Label("ExtraTime", game.TimerResume_UI);
        game.BulletsResume_UI = Page("BulletsResume_UI", ui, "Out of bullets! Watch a video for more");
        game.ResumeBulletsMatter_Text = Label("BulletsNeeded", game.BulletsResume_UI);
        game.RatePopupShow_UI = Page("RatePopup_UI", ui, "Enjoying the game? Rate us");
        game.SharePopupShow_UI = Page("SharePopup_UI", ui, "Share the game with friends");
        game.InstructionsPage_UI = Panel("Instructions_UI", ui, "How to play");
        HelpManager help = game.InstructionsPage_UI.AddComponent<HelpManager>();
        help.HandImage = Add<Image>("Hand", game.InstructionsPage_UI).gameObject;
        help.SwipeCam_Text = Label("SwipeCam_Text", game.InstructionsPage_UI, "Aim at the bottles").gameObject;
        help.Shoot_Text = Label("Shoot_Text", game.InstructionsPage_UI, "Press F to shoot").gameObject;
        help.Time_ = 1;

        game.LevelComp_UI = Page("LevelComplete_UI", ui, "Level complete");
        LevelComplete_Tween complete = Make("LevelComplete_Tween").AddComponent<LevelComplete_Tween>();
        complete.Comp_Condition_Text = Label("Condition", game.LevelComp_UI);
        // There are two condition texts for level complete and three star images, and the fail
        // screen below gets three reason texts.
        complete.MyCondText = new[] { "Perfect! Three stars", "Well done! Two stars" };
        complete.Stars = Enumerable.Range(1, 3).Select(i => Add<Image>("Star" + i, game.LevelComp_UI)).ToArray();
        complete.LevelScore_Text = Label("BottlesReward", game.LevelComp_UI);
        complete.TimeScore_Text = Label("TimeReward", game.LevelComp_UI);
        complete.TotalScore_Text = Label("TotalReward", game.LevelComp_UI);
        complete.ShineImage = Add<Image>("Shine", game.LevelComp_UI).gameObject;
        complete.AnimCoinsScore_Setup = Make("CoinsAnim", game.LevelComp_UI);
        complete.Obj_TweenAnim = Add<Image>("Coin", complete.AnimCoinsScore_Setup).gameObject;
        complete.Obj_TweenAnim.transform.localPosition = new Vector3(91, -41, 0);
        complete.DoubleReward_Btn = Btn("Btn_DoubleReward", game.LevelComp_UI);
        game.LevelFail_UI = Page("LevelFail_UI", ui, "Level failed");
        LevelFail_Tween fail = Make("LevelFail_Tween").AddComponent<LevelFail_Tween>();
        fail.Fail_Condition = Label("FailReason", game.LevelFail_UI);
        fail.MyCondText = new[] { "Time is up", "Out of bullets", "Level failed" };

        // The shooter stands at LineOfFireX. The constant is declared further down, which C#
        // allows for a const.
        GameObject shooter = Make("Main Camera", null, LineOfFireX);
        shooter.AddComponent<Camera>();
        shooter.AddComponent<genericShooter>();

        GameObject effects = Make("Effects");
        game.SnowEffect = Make("SnowEffect", effects, active: false);
        game.G_Leaf = Make("GreenLeaves", effects, active: false);
        game.R_Leaf = Make("RedLeaves", effects, active: false);
        game.Y_Leaf = Make("YellowLeaves", effects, active: false);
        game.RequireTimers_Float = 15;

        // The ground is centred at y -2.5 and z 20 and scaled 200 wide on x and z, so it lies
        // under every level's bottles.
        GameObject ground = Make("Ground", null, 0, -2.5f, 20);
        ground.transform.localScale = new Vector3(200, 1, 200);
        ground.AddComponent<Collider>();
        ground.AddComponent<MissedBottleThrowCollider>();

        // The break effect: six pieces around the centre, blown apart when a copy wakes.
        GameObject breakEffect = Make("BottleBreak");
        GameObject pieces = Make("Pieces", breakEffect);
        for (int i = 0; i < 6; i++)
        {
            // The six pieces sit on a circle of radius 0.3, one every 60°. For example, piece 1 is
            // at (0.3, 0) and piece 2 at about (0.15, 0.26).
            GameObject piece = Make("Piece" + (i + 1), pieces, 0.3f * Mathf.Cos(i * Mathf.PI / 3), 0.3f * Mathf.Sin(i * Mathf.PI / 3));
            piece.transform.localScale = Vector3.one * 0.2f;
            piece.AddComponent<MeshRenderer>();
        }
        breakEffect.AddComponent<PiecesEffect>().Parent_Peices = pieces;
        // The effect is registered as a prefab before GameManager gets it as BreakPrefab.
        Engine.MakePrefab(breakEffect);
        game.BreakPrefab = breakEffect;

        // Levels 2-6 each hold a bottle thrower, 7-19 a row of bottles and a scene prop, the others a row of bottles.
        GameObject levels = Make("Levels", null, LineOfFireX);
        game.Levels = new GameObject[LevelCount];
        for (int n = 1; n <= LevelCount; n++)
        {
            // Each level starts inactive, and it is stored at index n - 1, which is the same index
            // the value tables use.
            GameObject level = game.Levels[n - 1] = Make("Level" + n, levels, active: false);
            if (n >= 2 && n <= 6)
            {
                Thrower(n, level);
                continue;
            }
            // Bottle i stands at z 10 + 2i with colour index i + n, so each level shifts the
            // colours. At level 7 there are four bottles, at z 10, 12, 14 and 16.
            GameObject[] row = Enumerable.Range(0, Bottles(n)).Select(i => Bottle("Bottle" + (i + 1), level, "Bottle", 10 + 2 * i, i + n)).ToArray();
            if (n >= 7 && n <= 19)
            {
                Prop(n, level, row);
            }
        }
        // Entry n - 1 of each table holds level n's value, for example Time_values[0] = 30 and
        // Bullets_Values[0] = 6.
        game.Time_values = Enumerable.Range(1, LevelCount).Select(Seconds).ToArray();
        game.Bullets_Values = Enumerable.Range(1, LevelCount).Select(Bullets).ToArray();
        game.BottlesPerLevels_Values = Enumerable.Range(1, LevelCount).Select(Bottles).ToArray();
    }

    // BottlesThrow puts its bottles back at (-6.7, -1.35, 16.01) in the world, so the line of fire and
    // the levels stand at that x, and every thrower at that place.
    const float LineOfFireX = -6.7f;

    // A thrower under the line of fire, holding the level's target of bottles, throwing each up onto it.
    // Each force acts as a velocity change of force × 0.02 (mass 1). The throwers pass a world axis as a
    // relative force, so it turns twice: turned 45° about y, a thrower's side force pushes along +z, down
    // the line of fire. The thrusts below (for each script's drag) lift a bottle 1.35 m, to the line of
    // fire, in about 0.5 s; it stays on it from about 0.2 s to 0.8 s after the throw, then lands.
    static void Thrower(int level, GameObject parent)
    {
        GameObject thrower = Make("BottlesThrower", parent, 0, -1.35f, 16.01f);
        // Levels 3 and 6 are turned -45° and levels 2, 4 and 5 are turned +45°. This is the turn
        // the comment above uses to make each thrower's side force push along +z.
        thrower.transform.localRotation = Quaternion.Euler(0, level == 3 || level == 6 ? -45 : 45, 0);
        GameObject bottles = Make("Parent_Bottles", thrower);
        // The number of thrown bottles follows the same formula as the rows, for example 3 at
        // level 2 and 4 at level 6.
        for (int i = 0; i < Bottles(level); i++)
        {
            // Every thrown bottle starts at the origin of Parent_Bottles and takes its colour from
            // i alone.
            Bottle("ThrownBottle" + (i + 1), bottles, "BottleRigid", 0, i);
        }
        switch (level)
        {
            case 2:
                BottlesThrow up = thrower.AddComponent<BottlesThrow>();
                up.Parent_Bottles = bottles;
                up.Thrust = 260;
                up.SideForce = 300;
                break;
            case 3:
                BottlesThrowFromLeft fromLeft = thrower.AddComponent<BottlesThrowFromLeft>();
                fromLeft.Parent_Bottles = bottles;
                fromLeft.Thrust = 320;
                fromLeft.SideForce = 800;
                break;
            case 4:
                BottlesThrowFromRight fromRight = thrower.AddComponent<BottlesThrowFromRight>();
                fromRight.Parent_Bottles = bottles;
                fromRight.Thrust = 340;
                fromRight.SideForce = 800;
                break;
            case 5:
                BottleThrowLeftChrist left = thrower.AddComponent<BottleThrowLeftChrist>();
                left.Parent_Bottles = bottles;
                left.Thrust = 320;
                // This script takes its side push from LeftForce, while the other four thrower
                // scripts use SideForce.
                left.LeftForce = 800;
                break;
            case 6:
                BottleThrowRightChrist right = thrower.AddComponent<BottleThrowRightChrist>();
                right.Parent_Bottles = bottles;
                right.Thrust = 320;
                right.SideForce = 800;
                break;
        }
    }

    // One scene prop per level 7-19, to the side of the row of bottles; props have no collider, so they never stop a shot.
    static void Prop(int level, GameObject parent, GameObject[] row)
    {
        // The prop stands 4 m to the side of the line of fire at z 16, beside the far end of the
        // row.
        GameObject prop = Make("Prop", parent, 4, 0, 16);
        switch (level)
        {
            case 7:
                BarrelsRotate barrels = prop.AddComponent<BarrelsRotate>();
                barrels.Obj = Make("Barrel", prop);
                barrels.Init_Pos = new Vector3(-3, 0, 0);
                barrels.EndPos = new Vector3(3, 0, 0);
                barrels.TyreSpeed = 3;
                break;
            case 8:
                BarrigadeRotate barricade = prop.AddComponent<BarrigadeRotate>();
                barricade.Init_Pos = new Vector3(0, -30, 0);
                barricade.EndPos = new Vector3(0, 30, 0);
                barricade.TimmerSpeed = 2;
                break;
            case 9:
                BoatMoveTofro boat = prop.AddComponent<BoatMoveTofro>();
                boat.Obj = Make("Boat", prop);
                boat.Init_Pos = new Vector3(0, 0, -8);
                boat.EndPos = new Vector3(0, 0, 8);
                boat.myvalSpeed = 3;
                break;
            case 10:
                // The bottles themselves bob between y 0 and 0.3, still in the line of fire.
                BottlesMove bob = prop.AddComponent<BottlesMove>();
                bob.Bottles_ = row;
                bob.Init_Pos = Vector3.zero;
                bob.EndPos = new Vector3(0, 0.3f, 0);
                break;
            case 11:
                BoxDoorMove boxDoor = prop.AddComponent<BoxDoorMove>();
                boxDoor.Obj = Make("BoxDoor", prop);
                boxDoor.Init_Pos = Vector3.zero;
                boxDoor.EndPos = new Vector3(0, 2, 0);
                boxDoor.m_Time = 1.5f;
                boxDoor.m_delay = 1;
                boxDoor.ease_Type = iTween.EaseType.linear;
                break;
            case 12:
                DoorsDrag doors = prop.AddComponent<DoorsDrag>();
                doors.X1_Val = 2;
                doors.X2_Val = 6;
                doors.delayVal = 1;
                break;
            case 13:
                // The drone is a child of a mount raised 3 m above the prop.
                Make("Drone", Make("DroneMount", prop, 0, 3, 0)).AddComponent<DroneAction>();
                break;
            case 14:
                DroneMovement drone = prop.AddComponent<DroneMovement>();
                drone.Init_Pos = new Vector3(-6, 3, 16);
                drone.EndPos = new Vector3(6, 3, 16);
                // Four rotors are placed at local x -1.5 to 1.5.
                drone.Tyres = Parts("Rotor", prop, 4);
                drone.TyreSpeed = 10;
                break;
            case 15:
                IncreseAnimlamp lamp = prop.AddComponent<IncreseAnimlamp>();
                // The light is added to the prop object itself, not to a child.
                lamp.My_PointLight = prop.AddComponent<Light>();
                lamp.My_Time_F = 1;
                break;
            case 16:
                MoveHereThere traffic = prop.AddComponent<MoveHereThere>();
                traffic.Obj = Make("Car", prop);
                traffic.Tyres = Parts("Tyre", traffic.Obj, 4);
                traffic.Init_Pos = new Vector3(-8, 0, 16);
                traffic.EndPos = new Vector3(8, 0, 16);
                traffic.TyreSpeed = 5;
                break;
            case 17:
                MoveObject mover = prop.AddComponent<MoveObject>();
                mover.Obj = Make("Crate", prop);
                mover.Init_Pos = Vector3.zero;
                mover.EndPos = new Vector3(0, 0, 4);
                mover.m_Time = 2;
                mover.m_delay = 0.5f;
                mover.ease_Type = iTween.EaseType.linear;
                break;
            case 18:
                RotateAround windmill = prop.AddComponent<RotateAround>();
                windmill.Obj = Make("Windmill", prop);
                windmill.Rot = new Vector3(0, 0, 2);
                break;
            case 19:
                WheelMoveRotate cart = prop.AddComponent<WheelMoveRotate>();
                cart.Obj = Make("Cart", prop);
                // Two wheels are placed at local x -0.5 and 0.5 under the cart.
                cart.Tyres = Parts("Wheel", cart.Obj, 2);
                cart.Init_Pos = new Vector3(-6, 0, 16);
                cart.EndPos = new Vector3(6, 0, 16);
                cart.TyreMoveSpeed = 6;
                cart.TyreRot_Speed = 4;
                break;
        }
    }
}
