/*
 * Plays levels through GameTest and checks setup, shooting, scoring, stars, resume offers, pause
 * and retry. The helpers look up the current GameManager every time, since Retry and Home load a
 * new scene. AimAway makes shots miss to drain bullets, and Resume accepts an offer by index.
 * FinishLevel20 breaks every bottle at a chosen time and checks the reward arithmetic.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Looked up on each use, since Retry and Home load a scene with a new GameManager.
    /// </summary>
    static GameManager Game => Find<GameManager>();

    static string FailReason => Find<LevelFail_Tween>().Fail_Condition.text;

    // The player turns the camera off the row of bottles, so shots miss.
    static void AimAway() => genericShooter.Instance.transform.Rotate(0, 90, 0);

    /// <summary>
    /// Offer 0 accepts the bullets resume and 1 the timer resume, as the tests use them.
    /// </summary>
    static void Resume(int offer)
    {
        Game.Success_ResumePopups_M(offer);
        Engine.Run(1);
    }

    // Retry from the pause or level-end screen: the same level again, its challenge dismissed.
    static void Retry()
    {
        GameManager old = Game;
        old.RetryBtnPauseLoadScene();
        // A different GameManager means the scene has reloaded.
        RunUntil(() => Game != null && Game != old, 2);
        Engine.Run(0.5f);
        Game.ShowChallengesGo_M();
        Engine.Run(0.5f);
    }

    // Breaks level 20's six bottles at once when its 39 s timer reaches timeLeft; the win is checked 0.5 s later.
    static char FinishLevel20(float timeLeft, int wholeSeconds)
    {
        // Uses RunUntil's default limit of 30 s of game time.
        RunUntil(() => TimerScript.myScript.TimeInSec <= timeLeft);
        int coins = Coins;
        // All six shots land in one frame, with no frame between them.
        for (int i = 0; i < 6; i++)
        {
            Game.Shoot_Now();
        }
        Engine.Run(3);
        LevelComplete_Tween complete = Find<LevelComplete_Tween>();
        // For 18 whole seconds: 6 × 50 + 18 × 20 = 660.
        int reward = 6 * 50 + wholeSeconds * 20;
        Assert.Equal("300", complete.LevelScore_Text.text);
        Assert.Equal((wholeSeconds * 20).ToString(), complete.TimeScore_Text.text);
        Assert.Equal(reward.ToString(), complete.TotalScore_Text.text);
        Assert.Equal(coins + reward, Coins);
        // 39 / 2 is 19 in integer arithmetic, so three stars need at least 19 whole seconds left.
        bool three = wholeSeconds >= 39 / 2;
        Assert.Equal(three ? "Perfect! Three stars" : "Well done! Two stars", complete.Comp_Condition_Text.text);
        // The third star's scale, to two decimals, shows whether it was awarded.
        Assert.Equal(three ? 1f : 0f, complete.Stars[2].transform.localScale.x, 2);
        // Character 19 holds level 20's stars.
        return PlayerPrefs.GetString(StaticVariables.LevelStarsNew)[19];
    }

    [Fact]
    public void Job_08_a_level_is_set_up_and_shots_break_bottles_up_to_the_target()
    {
        // Level 27 with gun 2: a target of 8 bottles, 45 s and 11 bullets, with snow, and the
        // challenge popup shown before the controls.
        ToLevel(27, gun: 2);
        GameManager game = Game;
        Assert.True(game.ChallengeeShow_UI.activeSelf && !game.Controls_UI.activeSelf);
        Assert.Equal("8", game.BottValHit_Text.text);
        Assert.Equal("45", game.TimValHit_Text.text);
        Assert.Equal("11", game.BultValHit_Text.text);
        Assert.Single(game.Levels, level => level.activeSelf);
        Assert.True(game.Levels[26].activeSelf && game.SnowEffect.activeSelf);
        Assert.Equal("CrossHair2", game.Aim_CrossHair_Img.sprite.name);

        game.ShowChallengesGo_M();
        // 1.5 s off 45 s shows as 43.
        Engine.Run(1.5f);
        Assert.True(game.Controls_UI.activeSelf);
        Assert.Equal("43", TimerScript.myScript.Timer_Text.text);
        // The F key fires: the first bottle hides, pieces spawn and one bullet is spent.
        Engine.PressKey(KeyCode.F);
        Engine.Frame();
        Assert.False(game.Levels[26].transform.GetChild(0).gameObject.activeSelf);
        Assert.NotNull(Find<PiecesEffect>());
        Assert.Equal("1/8", game.BottlesShow_Text.text);
        Assert.Equal("10", game.BulletsShow_Text.text);
        // Seven more shots break the rest and complete the level.
        Shoot(7);
        Assert.Equal("8/8", game.BottlesShow_Text.text);
        Assert.Equal(GameManager.GameStates.LevelComplete, game.Check_GameState);
    }

    [Fact]
    public void Job_09_level_complete_pays_saves_stars_unlocks_and_doubles_by_video()
    {
        // Eleven shots break all bottles; the total is 11 × 50 = 550 plus 20 per second left.
        Play(45);
        Shoot(11);
        Engine.Run(0.5f);
        LevelComplete_Tween complete = Find<LevelComplete_Tween>();
        int total = int.Parse(complete.TotalScore_Text.text);
        Assert.True(Game.LevelComp_UI.activeSelf);
        Assert.Equal(550 + TimerScript.myScript.Sec * 20, total);
        // Paid as the level completes, before the coins' tween, so a quick Next keeps it.
        Assert.Equal(500 + total, Coins);
        Engine.Run(3);
        Assert.Equal(500 + total, Coins);
        // Index 44 is level 45, with three stars, and level 46 unlocks.
        Assert.Equal('3', PlayerPrefs.GetString(StaticVariables.LevelStarsNew)[44]);
        Assert.Equal(46, PlayerPrefs.GetInt(StaticVariables.prefs_Lvls));

        // The video doubles the total and pays the second half as well.
        complete.DoubleScore_Reward_M();
        Engine.Run(2);
        Assert.Equal((2 * total).ToString(), complete.TotalScore_Text.text);
        Assert.Equal(500 + 2 * total, Coins);
    }

    [Fact]
    public void Job_10_running_out_offers_a_resume_a_video_resumes_and_closing_fails()
    {
        Play(1);
        // Six misses use up the bullets, and the popup asks for 3 more.
        AimAway();
        Shoot(6);
        Assert.True(Game.BulletsResume_UI.activeSelf);
        Assert.Equal("You need 3 Bullet(s) to complete your target", Game.ResumeBulletsMatter_Text.text);
        // The bullets resume gives back 3 bullets and returns to play.
        Resume(0);
        Assert.False(Game.BulletsResume_UI.activeSelf);
        Assert.True(Game.Controls_UI.activeSelf);
        Assert.Equal(3, genericShooter.Instance.currentammo);
        Assert.Equal(GameManager.GameStates.InGame, Game.Check_GameState);

        // When time then runs out, the timer resume offers 15 s, and closing it fails the level.
        RunUntil(() => Game.TimerResume_UI.activeSelf);
        Assert.Equal("15 Sec", Game.AskTimeResume_Text.text);
        Game.CloseBtn_ResumePopups_M();
        Engine.Run(1);
        Assert.True(Game.LevelFail_UI.activeSelf && !Game.TimerResume_UI.activeSelf);
        Assert.Equal(GameManager.GameStates.LevelFail, Game.Check_GameState);
    }

    [Fact]
    public void Job_11_pause_freezes_the_level_retry_reloads_it_and_home_goes_to_the_menu()
    {
        Play(1);
        GameManager game = Game;
        // While paused, F fires nothing and the timer stands still.
        game.PuaseCome_M();
        float left = TimerScript.myScript.TimeInSec;
        Engine.PressKey(KeyCode.F);
        Engine.Run(1);
        Assert.Equal(6, genericShooter.Instance.currentammo);
        Assert.True(game.Pause_UI.activeSelf && !game.Controls_UI.activeSelf);
        Assert.Equal(left, TimerScript.myScript.TimeInSec);
        game.PuaseGo_M();
        Engine.Run(1);
        Assert.True(!game.Pause_UI.activeSelf && game.Controls_UI.activeSelf);
        // After unpausing, a second of play takes more than 0.9 s off the clock.
        Assert.True(TimerScript.myScript.TimeInSec < left - 0.9f);

        Shoot(1);
        // Retry brings back level 1 with its first bottle and a zero count.
        Retry();
        Assert.Equal("GameScene", Engine.ActiveSceneName);
        Assert.True(Game.Levels[0].activeSelf && Game.Levels[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, Game.ShotBottlesCount);

        Game.HomeBtnPause_Pressed();
        RunUntil(() => Engine.ActiveSceneName == "MenuScene", 5);
    }

    [Fact]
    public void Resume_is_offered_once_per_kind_and_again_on_a_retried_level()
    {
        Play(1);
        // With the bullets resume used, three more misses fail the level with no second offer.
        AimAway();
        Shoot(6);
        Resume(0);
        Shoot(3);
        Assert.True(Game.LevelFail_UI.activeSelf && !Game.BulletsResume_UI.activeSelf);
        Assert.True(StaticVariables.From_Bullets);
        Assert.Equal("Out of bullets", FailReason);

        // After Retry both offers return: the timer one first, then the bullets one.
        Retry();
        RunUntil(() => Game.TimerResume_UI.activeSelf);
        Resume(1);
        AimAway();
        Shoot(6);
        Assert.True(Game.BulletsResume_UI.activeSelf);
        Resume(0);
        // The timer resume is already used, so running out of time fails the level within 16 s.
        RunUntil(() => Game.LevelFail_UI.activeSelf, 16);
        Assert.False(Game.TimerResume_UI.activeSelf);
        Assert.True(StaticVariables.From_Timer);
        Assert.Equal("Time is up", FailReason);
    }

    [Fact]
    public void Stars_need_half_the_time_left_never_drop_and_the_reward_counts_whole_seconds()
    {
        PlayerPrefs.SetString(StaticVariables.TotalUnlocked_Gun, "10101");
        Play(20);
        // 19.4 s, checked 0.5 s later, leaves 18 whole seconds for two stars, and 19.6 leaves 19
        // for three; a later two-star win keeps the saved 3.
        Assert.Equal('2', FinishLevel20(19.4f, 18));
        Retry();
        Assert.Equal('3', FinishLevel20(19.6f, 19));
        Retry();
        Assert.Equal('3', FinishLevel20(19.4f, 18));
        // 20 levels beaten earn achievements 0, 1, 3 and 5; the 3rd and 5th gun 2 and 6; each reported once.
        string[] reported = Output.Split('\n').Where(l => l.StartsWith("Play Games: achievement ")).Select(l => l.Split(' ')[3]).ToArray();
        Assert.Equal(new[] { 1, 2, 4, 6, 3, 7 }.Select(n => "achievement_" + n), reported);
    }
}
