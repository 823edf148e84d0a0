/*
 * Holds static data shared by every script in the process: string fields with fixed text values,
 * integers for match selections and running scores, and fixed lookup tables of countries, teams,
 * overs, stadiums, weather and pitches. None of the fields is readonly, so any script can reassign
 * them. Because they are static, their values are not tied to any instance of this component and
 * persist for as long as the process runs.
 */
using UnityEngine;

public class MyGamePrefs : MonoBehaviour { 

	public static string Is_Rated = "Is_RatedA";
	public static string Is_Shared = "Is_SharedB";
	public static string Is_RewardShared = "Is_RewardSharedC";

	public static string TotalCoins = "TotalCoinsB";
	public static string Selected_GameMode = "Selected_GameModeB";
	public static string Selected_Stadium = "Selected_StadiumA";
	public static string Selected_DayMode = "Selected_DayModeB";

	public static string Unlckd_CCMatches = "Unlckd_CCMatchesA";
	public static string Unlckd_TWCMatches = "Unlckd_TWCMatchesA";
	public static string MatchesT20WC_QF = "MatchesT20WC_QF";
	public static string Unlocked_Overs = "Unlocked_Overs";

	public static string Count_MatchesWon = "Count_MatchesWonA";
	public static string Count_HitSix = "Count_HitSixB";
	public static string Count_HitFour = "Count_HitFourC";
	public static string Count_BowledWickets = "Count_BowledWicketsD";
	public static string Count_SpinWickets = "Count_SpinWicketsD";
	public static string Count_FastWickets = "Count_FastWicketsD";
	public static string Count_TotalRuns = "Count_TotalRunsE";
	public static string Count_Total100s = "Count_Total100sS";
	public static string Count_Total50s = "Count_Total50sS";
	public static string Count_DuckOuts = "Count_DuckOutsS";
	public static string Count_T20WonMatches = "Count_T20WonMatchesS";
	public static string Count_ODIWonMatches = "Count_ODIWonMatchesS";
	public static string Count_LC = "Count_LCC";
    public static string ODISeries = "ODISeriesA";


	public static string LoadingScene = "CS_Loading";
	public static string PracticeScene = "Cricket_Practice";
	/// <summary>
	/// Starts empty and stays empty until some caller assigns it.
	/// </summary>
	public static string CameFrom = string.Empty;
	public static int LevelFailTimes = 0;
	public static string Level_FailsCount = "Level_FailsCountAA";

	//For Match
	public static int Sel_CountryPlayer = 0;
	public static int Sel_CountryOpponent = 0;
	public static int Sel_GameMode = 0;
	public static int Sel_Stadium = 0;
	public static int Sel_DayMode = 0;
	public static int Sel_Pitch = 0;
	public static int Sel_Overs = 0;

	public static int Sel_TournamentType = 0;
	public static int Sel_NationalTeam = 0;

	/// <summary>
	/// Scores, wicket counts and over and ball tallies all start at 0, while Innings starts at 1,
	/// unlike the other counters.
	/// </summary>
	public static int PlayerScore = 0;
	public static int PlayerWicketDown = 0;
	public static int OpponentScore = 0;
	public static int OpponentWicketDown = 0;
	public static int Overs_PlayerPlayed = 0;
	public static int Balls_PlayerPlayed = 0;
	public static int Overs_OpponentPlayed = 0;
	public static int Balls_OpponentPlayed = 0;
	public static int InnigsFinished = 0;
	public static int Innings = 1;
	/// <summary>
	/// Eleven zeros joined by underscores, so splitting on '_' gives eleven entries.
	/// </summary>
	public static string BatsManOutList = "0_0_0_0_0_0_0_0_0_0_0";


	/// <summary>
	/// Index-aligned with PlayerCountryListShortName: both hold ten entries, so index 0 pairs India
	/// with IND and index 9 pairs Zimbabwe with ZIM.
	/// </summary>
	public static string[] PlayerCountryList = new string[]{"India","Pakistan","Srilanka","South Africa","West Indies","New Zealand","Australia","Bangladesh","England","Zimbabwe"};
	public static string[] PlayerCountryListShortName = new string[]{"IND","PAK","SL","SA","WI","NZ","AUS","BAN","ENG","ZIM"};

	public static string[] NationalTeamList = new string[]{"Hyderabad","Delhi","Gujarat","Panjab","Kolkata","Mumbai","Pune","Bangalore"};
	/// <summary>
	/// Both overs tables hold ten ascending values, but the same index gives different overs: index
	/// 2 is 5 here and 15 in OversList_Test.
	/// </summary>
	public static int[] OversList = new int[]{2,3,5,10,15,20,25,30,40,50};
	public static int[] OversList_Test = new int[]{5,10,15,20,25,30,35,40,45,50};
	public static string[] StadiumList = new string[]{"Hyderabad","Kolkata","Mumbai"};
	public static string[] WeatherList = new string[]{"Day","Cloudy","Evening","Nights"};
	public static string[] PitchList = new string[]{"Dry","Dusty","Green"};


	/// <summary>
	/// Index-aligned with StadiumList: each holds three entries, so index 1 pairs Kolkata with Eden
	/// Gardens.
	/// </summary>
	public static  string[] StadiumNames = new string[]{"Rajiv Gandhi International Cricket Stadium","Eden Gardens","Wankhede Stadium"};



}
