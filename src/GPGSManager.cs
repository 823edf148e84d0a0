/*
 * Handles Google Play Games sign-in, achievement reporting, leaderboard score posting and a
 * full-screen capture for a Unity scene. Awake publishes the instance through a static field, and
 * Start signs in once per run and then flushes queued achievement increments. Increments build up
 * in a dictionary until FlushAchievements sends them while signed in; unlocks are remembered so
 * each id is reported once per instance. Authenticate must run before SignOut and
 * FlushAchievements, because it activates PlayGamesPlatform, and those methods cast Social.Active
 * to that type.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

using MySystem;
public class GPGSManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so other scripts reach the most recently awakened instance.
    /// </summary>
    public static GPGSManager myScript;

    //=================================================//
    private int mLevel = 0;
    /// <summary>
    /// True from the start of a sign-in until its callback runs, so overlapping Authenticate calls
    /// are refused.
    /// </summary>
    private bool mAuthenticating = false;
    /// <summary>
    /// Highest score sent from this instance. Because it starts at 0, a score of 0 or less is never
    /// posted.
    /// </summary>
    private int mHighestPostedScore = 0;

    /// <summary>
    /// Only read by AuthProgressMessage; no code in this class changes it.
    /// </summary>
    private string mAuthProgressMessage = "SignIn";

    #region Saving

    private bool mSaving = false;
    private string mAutoSaveName;

    #endregion

    #region Achievements

    /// <summary>
    /// Achievement ids already reported as complete. Only the presence of the key is checked, and
    /// the value is always true.
    /// </summary>
    private Dictionary<string, bool> mUnlockedAchievements = new Dictionary<string, bool>();
    /// <summary>
    /// Steps queued per achievement id, summed across calls until a flush succeeds in sending them.
    /// </summary>
    private Dictionary<string, int> mPendingIncrements = new Dictionary<string, int>();

    #endregion

    #region Screenshot Share

    private Texture2D mScreenImage = null;

    #endregion

    #region Get Debug Message
    void Awake()
    {
        myScript = this;
    }
    #endregion

    void Start()
    {
        // The flag is static, so it survives this object being recreated and automatic sign-in is
        // attempted only once per run.
        if (sAutoAuthenticate)
        {
            Authenticate();
            sAutoAuthenticate = false;
        }
        // Sign-in is asynchronous, so it may not have finished here; in that case the queue is
        // kept for a later flush.
        FlushAchievements();
    }

    static bool sAutoAuthenticate = true;
    
    private void ReportAllProgress()
    {
        FlushAchievements();
    }

    public void CaptureScreenshot()
    {
        // Frees the previous capture so repeated calls do not pile up textures.
        if (mScreenImage != null)
        {
            Destroy(mScreenImage);
        }
        mScreenImage = new Texture2D(Screen.width, Screen.height);
        // Copies the whole screen, starting at the bottom-left corner, into the texture; Apply
        // then uploads the changed pixels.
        mScreenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        mScreenImage.Apply();

        MyDebug.Log("Captured screen: " + mScreenImage);
    }

    //Achievements
    #region Achievement
    #region Unlock Achievement
    public void UnlockAchievement(string achId)
    {
        // When the player is not signed in, nothing is reported or recorded, so a later call made
        // after sign-in still reports.
        if ((Authenticated) && (!mUnlockedAchievements.ContainsKey(achId)))
        {
            // 100 marks the achievement as complete. The callback result is ignored and the id is
            // recorded straight away, so a failed report is not retried by this method.
            Social.ReportProgress(achId, 100, (success) =>
            {
            });

            mUnlockedAchievements[achId] = true;
        }
    }
    #endregion

    #region Increment Achievement
    public void IncrementAchievement(string achId, int steps)
    {
        // For example, calls with 2 and then 3 steps for the same id leave 5 queued.
        if (mPendingIncrements.ContainsKey(achId))
        {
            steps += mPendingIncrements[achId];
        }
        mPendingIncrements[achId] = steps;
    }
    #endregion

    #region Flush Achievment
    public void FlushAchievements()
    {
        if (Authenticated)
        {
                // Each id's summed total is sent in a single increment call.
                foreach (string pkey in mPendingIncrements.Keys)
                {
                   PlayGamesPlatform myGPGS = (PlayGamesPlatform)Social.Active;
                   myGPGS.IncrementAchievement(pkey, mPendingIncrements[pkey], (success) => {
                });
            }
            // The queue is cleared after sending, whatever the callbacks later report; while
            // signed out it is left untouched.
            mPendingIncrements.Clear();
        }
    }
    #endregion
    #endregion

    //Implimentations
    #region Authenticate
    public void Authenticate()
    {
        // Calls are ignored while a sign-in is in progress or already done.
        if (Authenticated || mAuthenticating)
        {
            MyDebug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }


        // Enable / disable logs as needed.
        PlayGamesPlatform.DebugLogEnabled = true;

        // Create client configuration.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();

        // Initialize and activate the platform.
        PlayGamesPlatform.InitializeInstance(config);
        // After this, Social.Active is the PlayGamesPlatform instance that the casts below and
        // elsewhere in the class rely on.
        PlayGamesPlatform.Activate();

        PlayGamesPlatform myGPGS = (PlayGamesPlatform)Social.Active;
        // The leaderboard id comes from MyAdsManager.myScript, which must already exist when
        // Authenticate runs.
        myGPGS.SetDefaultLeaderboardForUI(MyAdsManager.myScript.ID_Leaderboard);
        mAuthenticating = true;
        Social.localUser.Authenticate((success) =>
        {
            // Cleared on both success and failure, so a failed sign-in can be retried.
            mAuthenticating = false;
            if (success)
            {
                MyDebug.Log("Login successful!");
            }
            else
            {
                MyDebug.LogWarning("Failed to sign in with Google Play Games.");
            }
        });
    }

    public bool Authenticating
    {
        get
        {
            return mAuthenticating;
        }
    }

    public bool Authenticated
    {
        get
        {
            // Asks the platform each time instead of keeping a cached value.
            return Social.Active.localUser.authenticated;
        }
    }

    public void SignOut()
    {
        // Sign out of play games
        ((PlayGamesPlatform)Social.Active).SignOut();
    }
    #endregion

    public string AuthProgressMessage
    {
        get
        {
            return mAuthProgressMessage;
        }
    }

    

    //Leader Board
    #region Leader Board
    public void ShowLeaderboardUI()
    {
        if (Authenticated)
        {
            Social.ShowLeaderboardUI();
        }
    }
    #endregion

    //Achievement Board
    #region Achievement Board
    public void ShowAchievementsUI()
    {
        if (Authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }
    #endregion

    //Post Score From Leader Board
    #region Post Score
    public void PostToLeaderboard(int _score)
    {
        // For example, after posting 50, a score of 40 or 50 is only logged and not sent, while 60
        // is sent.
        if (Authenticated && _score > mHighestPostedScore)
        {
            Social.ReportScore(_score, MyAdsManager.myScript.ID_Leaderboard, (bool success) =>
            {
            });
            // Recorded before the report's result arrives, so a failed post still raises the bar.
            mHighestPostedScore = _score;
        }
        else
        {
            MyDebug.LogWarning("Not reporting score, auth = "
                + Authenticated + " " + _score + " <= " + mHighestPostedScore);
        }
    }
    #endregion
}
