using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    static MyAdsManager Ads => MyAdsManager.myScript;

    // The lines printed with one of the prefixes since the mark.
    string[] Lines(int mark, params string[] prefixes) =>
        Output.Substring(mark).Split('\n').Select(l => l.TrimEnd('\r')).Where(l => prefixes.Any(l.StartsWith)).ToArray();

    [Fact]
    public void Job_24_Social_and_store_buttons_open_their_addresses_and_share_the_text()
    {
        ToMenu();
        int mark = Output.Length;
        Ads.Call_FbLike();
        Ads.Call_InstaFollow();
        Ads.Call_TwitterFollow();
        Ads.Call_YoutubeSubscribe();
        Ads.Call_RateGame();
        Ads.Call_MoreGames();
        Ads.Call_ShareGame();
        Ads.Call_NativeShareGame();
        Ads.Call_NativeShareGameScore(1200);
        string store = "OpenURL: https://play.google.com/store/apps/details?id=com.example.bottleshooter";
        Assert.Equal(new[]
        {
            "OpenURL: https://www.facebook.com/example", "OpenURL: https://www.instagram.com/example", "OpenURL: https://twitter.com/example",
            "OpenURL: https://www.youtube.com/example", store, "OpenURL: https://play.google.com/store/apps/developer?id=Example+Game+Studio", store,
            "Share: Bottle Shooter | Here is a Best Game to Play, Get it for Free!!!", "Share: Bottle Shooter | Beat My Score : 1200 !",
        }, Lines(mark, "OpenURL: ", "Share: "));
    }

    [Fact]
    public void Job_25_Play_Games_signs_in_unlocks_each_achievement_once_and_posts_the_best_score()
    {
        ToMenu();
        Assert.True(Social.localUser.authenticated);
        Ads.UnlockAch(3);
        Ads.UnlockAch(3);
        Ads.UnlockAch(10);
        Ads.PushLeaderboard(900);
        Ads.PushLeaderboard(400);
        Engine.Run(1.1f);
        Assert.Equal(900, PlayerPrefs.GetInt(MyAdsManager.LeaderBoardScore));
        GPGSManager.myScript.ShowAchievementsUI();
        GPGSManager.myScript.ShowLeaderboardUI();
        GPGSManager.myScript.CaptureScreenshot();
        GPGSManager.myScript.SignOut();
        Assert.False(Social.localUser.authenticated);
        GPGSManager.myScript.ShowLeaderboardUI();
        Ads.UnlockAch(4);
        Assert.Equal(new[]
        {
            "Play Games: achievement achievement_4 at 100%", "Play Games: score 900 on leaderboard_best_score (best 900)",
            "Play Games: achievements UI", "Play Games: leaderboard UI leaderboard_best_score",
        }, Lines(0, "Play Games: a", "Play Games: sc", "Play Games: l"));
        Assert.Contains("Captured screen", Output);
    }

    [Fact]
    public void Job_26_Each_analytics_event_is_logged()
    {
        ToMenu();
        int mark = Output.Length;
        var events = Enum.GetValues<MyAdsManager.TrackingEvents>().Where(e => e != MyAdsManager.TrackingEvents.IAP).ToArray();
        foreach (var e in events) Ads.FabricEvents(e, 7);
        string[] logged = Lines(mark, "Answers: ");
        Assert.Equal(events.Length, logged.Length);
        Assert.All(events.Zip(logged), p => Assert.StartsWith(p.First == MyAdsManager.TrackingEvents.ReachedLevel ? "Answers: level end ReachedLevleNo : 7" : "Answers: " + p.First + " {", p.Second));
    }

    [Fact]
    public void Job_27_The_update_check_says_whether_the_app_is_the_live_version()
    {
        ToMenu();
        Assert.True(Ads.Check_GameUpdate());
        Application.version = "0.9";
        Assert.False(Ads.Check_GameUpdate());
    }

    [Fact]
    public void Job_28_Push_messages_start_with_the_main_configs_id_for_the_games_category()
    {
        ToMenu();
        Assert.Contains("OneSignal: started 3f6c2a1e-8b4d-4e7a-9c21-5d0b7e9a4f12", Output);
    }

    [Fact]
    public void Job_29_Unlock_all_opens_every_gun_over_the_saved_ones_and_all_50_levels()
    {
        ToMenuClaimed();
        Assert.Equal("10000", PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun));
        MenuHandler.Instance.GunsUnlocked_Success();
        MenuHandler.Instance.LevelUnlocked_Success();
        Assert.Equal("11111", PlayerPrefs.GetString(StaticVariables.TotalUnlocked_Gun));
        Assert.False(GunSelectionManger.Instance.Btn_UnLockAll.activeSelf || LevelSelectionManager.Instance.Btn_UnLockAll.activeSelf);
        for (int gun = 2; gun <= 5; gun++)
        {
            GunSelectionManger.Instance.Next_Pressed();
            Assert.True(GunSelectionManger.Instance.Btn_Play.activeSelf, "gun " + gun + " is not owned");
        }
        LevelSelectionManager.Instance.LevelSelected(50);
        RunUntil(() => Engine.ActiveSceneName == "GameScene", 10);
        Assert.Equal(50, GameManager.Level_Present);
    }
}
