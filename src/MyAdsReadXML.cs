/*
 * Loads two XML ad configs one after the other and turns their attributes into flags, lists and
 * timings that the ad manager and menu screens read. Start fetches the per-game config first. Its
 * reader requests ads and then starts the fetch of the shared main config, so ReadData_MainXML can
 * rely on MyGameXML and on flags the game config has already set. Each fetch falls back to a
 * bundled resource. Menu-ad and mini-games settings from the game config take precedence, and the
 * main config fills them only when the game config leaves them off. Image downloads finish on
 * WebClient callbacks that only set flags, and Update acts on those flags on the main thread,
 * ending in either showing the menu ad or loading the next scene.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Xml;
using MySystem;
using UnityEngine;

public class MyAdsReadXML : MonoBehaviour
{
	public static MyAdsReadXML _myScript;

	/// <summary>
	/// Replaced with a new XmlDocument on each load of the main config.
	/// </summary>
	internal static XmlDocument MyMainXML;

	/// <summary>
	/// Replaced on each load of the game config, and ReadData_MainXML also reads it, so the game
	/// config must be loaded first.
	/// </summary>
	internal static XmlDocument MyGameXML;

	/// <summary>
	/// Set from the game config and left true only when its appver attribute matches
	/// Application.version. When true, ReadData_MainXML skips the menu ad and goes straight to the
	/// next scene.
	/// </summary>
	public static bool Is_TurnOffAllAds;

	public static bool Is_MyDebug;

	[HideInInspector]
	public bool Is_AdRotationInterstital;

	[HideInInspector]
	public int[] AdCanShowPages;

	[HideInInspector]
	public int[] AdRotaionOrder_Interstitial;

	[HideInInspector]
	public int[] AdRotaionOrder_RewardVideo;

	[HideInInspector]
	public bool Is_AdRotationVideo;

	public static bool Is_NeedBannerAd;

	[HideInInspector]
	public bool Is_MainMenuAd;

	/// <summary>
	/// When the game config turns the menu ad on, ReadData_MainXML leaves the menu-ad lists that
	/// the game config filled untouched.
	/// </summary>
	[HideInInspector]
	public bool Is_GameMenuAd;

	/// <summary>
	/// Set by DownloadFileCompleted outside the main thread and consumed by Update, as is
	/// Is_LoadNextSceneForcefully below.
	/// </summary>
	[HideInInspector]
	public bool Is_MenuAdImgDownloaded;

	[HideInInspector]
	public bool Is_LoadNextSceneForcefully;

	/// <summary>
	/// Parallel to URL_AllMenuAdLinksto: image i goes with link i. Each link has any text after its
	/// first underscore removed.
	/// </summary>
	[HideInInspector]
	public string[] URL_AllMenuAdImgs;

	[HideInInspector]
	public string[] URL_AllMenuAdLinksto;

	/// <summary>
	/// File name under persistentDataPath for the cached menu image, built from the last
	/// dot-separated segment of the target package plus .jpg.
	/// </summary>
	[HideInInspector]
	public string MenuAdImgPackageName;

	[HideInInspector]
	public string URL_MenuAdImg;

	[HideInInspector]
	public string URL_MenuAdLinkto;

	[HideInInspector]
	public bool Is_Discount50;

	[HideInInspector]
	public bool Is_Discount75;

	[HideInInspector]
	public bool Is_PromoCode;

	[HideInInspector]
	public string[] Promocodes;

	[HideInInspector]
	public string[] PromoRewards;

	/// <summary>
	/// Compared with the value stored under MenuAdVersionprefs. A mismatch discards the cached
	/// image and downloads it again.
	/// </summary>
	public static string MenuAdVersion;

	public static string[] MenuAdDisabledGames;

	public static string[] MiniMoreGamesDisabledGames;

	[HideInInspector]
	public string Text_Discount50 = string.Empty;

	[HideInInspector]
	public string Text_Discount75 = string.Empty;

	[HideInInspector]
	public int[] RateLevels;

	[HideInInspector]
	public int[] ShareLevels;

	[HideInInspector]
	public bool IsNeedRatePopUp;

	[HideInInspector]
	public bool IsNeedSharePopUp;

	[HideInInspector]
	public string RateText;

	[HideInInspector]
	public string ShareText;

	[HideInInspector]
	public int RateReward;

	[HideInInspector]
	public int ShareReward;

	/// <summary>
	/// Compared with the value stored under MiniMoreGamesVerprefs, in the same way as
	/// MenuAdVersion.
	/// </summary>
	public static string MiniMoreGamesVer;

	public static bool Is_AdSizeMain;

	[HideInInspector]
	public bool IsMiniMoreGamesNeed_GameXML;

	[HideInInspector]
	public bool IsMiniMoreGamesNeed_MainXML;

	[HideInInspector]
	public string[] URL_AllMiniGameAdImgs;

	[HideInInspector]
	public string[] URL_AllMiniGamesLinksTo;

	[HideInInspector]
	public string[] AllMiniMoreGamesPackageNames;

	[HideInInspector]
	public string[] AllMiniMoreGameNames;

	/// <summary>
	/// Delays in seconds, parsed with the invariant culture. AdtoAddelay also becomes
	/// MyAdsManager's interstitial delay.
	/// </summary>
	public static float AdtoAddelay;

	public static float AdDelay_LC;

	public static float AdDelay_LF;

	public static string LiveVersion;

	private string tempimgname;

	/// <summary>
	/// Set by the mini-games download callback outside the main thread and cleared by
	/// SavePrefs_MiniMoreGames, which Update calls.
	/// </summary>
	private bool Is_MiniMoreGamesSave;

	/// <summary>
	/// Starts at -1, so the first saved download writes the name at index 0.
	/// </summary>
	private int _savedMiniIndex = -1;

	/// <summary>
	/// Count of menu-ad targets skipped by the latest Check_CurrentMenuAd.
	/// </summary>
	private int _skippedMenuAds;

	/// <summary>
	/// PlayerPrefs keys under which the last handled versions are stored.
	/// </summary>
	public static string MenuAdVersionprefs = "MenuAdVersion";

	public static string MiniMoreGamesVerprefs = "MiniMoreGamesVer";

	/// <summary>
	/// Returns the cached instance and searches the scene with FindObjectOfType only while the
	/// cache is null. A destroyed object compares equal to null in Unity, so it triggers a new
	/// search.
	/// </summary>
	public static MyAdsReadXML myScript
	{
		get
		{
			if (_myScript == null)
			{
				_myScript = FindObjectOfType<MyAdsReadXML>();
			}
			return _myScript;
		}
	}

	private void Start()
	{
		// Only the game config is loaded here. ReadData_GameXML starts the main config load when
		// it finishes.
		StartCoroutine("Load_GameXMLData");
	}

	/// <summary>
	/// Fetches the shared main config from MainXMLLink. If there is no network, the request
	/// returns an error or its body is not XML, it uses the bundled copy instead.
	/// </summary>
	public IEnumerator Load_MainXMLData()
	{
		if (MyAdsUtils.Is_NetworkAvail())
		{
			// The request is yielded, so the coroutine resumes once it completes. A null error
			// means the body can be parsed.
			WWW www = new WWW(MyAdsManager.myScript.MainXMLLink);
			yield return www;
			if (www.error == null)
			{
				MyMainXML = new XmlDocument();
				try
				{
					// LoadXml throws XmlException for a body that is not well-formed XML, for
					// example an HTML page returned without an error.
					MyMainXML.LoadXml(www.text);
				}
				catch (XmlException ex)
				{
					MyDebug.Log("Xml Exception : " + ex.Message);
					LoadLocal_MainXMLData();
					// The fallback has already called ReadData_MainXML, so stopping here keeps the
					// data from being read a second time.
					yield break;
				}
				ReadData_MainXML();
			}
			else
			{
				LoadLocal_MainXMLData();
			}
		}
		else
		{
			LoadLocal_MainXMLData();
		}
	}

	private void LoadLocal_MainXMLData()
	{
		try
		{
			MyMainXML = new XmlDocument();
			// Resources.Load takes a path without extension, so Config.xml becomes Config. The
			// trimmed name is written back to MyAdsManager, so later calls skip this step.
			if (MyAdsManager.myScript.MainXMLName.EndsWith(".xml"))
			{
				MyAdsManager.myScript.MainXMLName = MyAdsManager.myScript.MainXMLName.Substring(0, MyAdsManager.myScript.MainXMLName.Length - 4);
			}
			TextAsset textAsset = (TextAsset)Resources.Load(MyAdsManager.myScript.MainXMLName);
			MyMainXML.LoadXml(textAsset.text);
		}
		catch (XmlException ex)
		{
			MyDebug.Log("Xml Exception : " + ex.Message);
		}
		catch (Exception ex)
		{
			MyDebug.Log("Exception : " + ex.Message);
		}
		// Runs even when loading failed. Both catches only log, so the reader works on whatever
		// the document holds.
		ReadData_MainXML();
	}

	public void ReadData_MainXML()
	{
		// A menu ad turned on by the game config wins. The main config's menu ad is read only when
		// the game config left it off.
		if (!Is_GameMenuAd)
		{
			// An isneed attribute counts as on only for the exact string 1.
			Is_MainMenuAd = ((MyMainXML.SelectNodes("myadscontroler/menuad")[0].Attributes.GetNamedItem("isneed").Value == "1") ? true : false);
			if (Is_MainMenuAd)
			{
				if (MyAdsManager.myScript.GameOrientation == MyAdsManager.GameOrientations.Landscape)
				{
					URL_AllMenuAdImgs = MyMainXML.SelectNodes("myadscontroler/menuad")[0].Attributes.GetNamedItem("menuadimglink_land").Value.Split(',');
				}
				else
				{
					URL_AllMenuAdImgs = MyMainXML.SelectNodes("myadscontroler/menuad")[0].Attributes.GetNamedItem("menuadimglink_port").Value.Split(',');
				}
				MenuAdVersion = MyMainXML.SelectNodes("myadscontroler/menuad")[0].Attributes.GetNamedItem("menuadversion").Value;
				URL_AllMenuAdLinksto = new string[URL_AllMenuAdImgs.Length];
				for (int i = 0; i < URL_AllMenuAdImgs.Length; i++)
				{
					URL_AllMenuAdLinksto[i] = MyMainXML.SelectNodes("myadscontroler/menuad")[0].Attributes.GetNamedItem("imglinkto").Value.Split(',')[i].Split('_')[0];
				}
				Check_CurrentMenuAd();
			}
		}
		MenuAdDisabledGames = MyMainXML.SelectNodes("myadscontroler/menuad")[0].Attributes.GetNamedItem("menuaddisabledgames").Value.Split(',');
		Is_Discount50 = ((MyMainXML.SelectNodes("myadscontroler/discount50")[0].Attributes.GetNamedItem("isneed").Value == "1") ? true : false);
		Is_Discount75 = ((MyMainXML.SelectNodes("myadscontroler/discount75")[0].Attributes.GetNamedItem("isneed").Value == "1") ? true : false);
		// The id is read from the attribute named OneSignalId_ plus the game category. An empty
		// value skips initialisation.
		MyAdsManager.myScript.ID_OneSignal = MyMainXML.SelectNodes("myadscontroler/OneSignalIds")[0].Attributes.GetNamedItem("OneSignalId_" + MyAdsManager.myScript.GameCategorie).Value;
		if (!string.IsNullOrEmpty(MyAdsManager.myScript.ID_OneSignal))
		{
			OneSignalHandler.myScript.Init_OneSignal();
		}
		// Promo codes come from the game config even here, which is another reason this method
		// must run after ReadData_GameXML. Codes and rewards are split separately and pair up only
		// by index.
		Is_PromoCode = ((MyGameXML.SelectNodes("myadscontroler/promocode")[0].Attributes.GetNamedItem("isneed").Value == "1") ? true : false);
		if (Is_PromoCode)
		{
			Promocodes = MyGameXML.SelectNodes("myadscontroler/promocode")[0].Attributes.GetNamedItem("promocodes").Value.Split(',');
			PromoRewards = MyGameXML.SelectNodes("myadscontroler/promocode")[0].Attributes.GetNamedItem("promorewards").Value.Split(',');
		}
		if (Is_Discount50)
		{
			Text_Discount50 = MyMainXML.SelectNodes("myadscontroler/discount50")[0].Attributes.GetNamedItem("popuptext").Value;
		}
		if (Is_Discount75)
		{
			Text_Discount75 = MyMainXML.SelectNodes("myadscontroler/discount75")[0].Attributes.GetNamedItem("popuptext").Value;
		}
		if (!IsMiniMoreGamesNeed_GameXML)
		{
			// Main-config mini games are read only when the game config did not turn them on.
			IsMiniMoreGamesNeed_MainXML = ((MyMainXML.SelectNodes("myadscontroler/minimoregames")[0].Attributes.GetNamedItem("isneed").Value == "1") ? true : false);
			if (IsMiniMoreGamesNeed_MainXML)
			{
				MiniMoreGamesDisabledGames = MyMainXML.SelectNodes("myadscontroler/minimoregames")[0].Attributes.GetNamedItem("mmgdisabledgames").Value.Split(',');
				// If Application.identifier is in the disabled list, the main-config mini games
				// are turned off for this app.
				if (!MyAdsUtils.IsStringContainInArray(MiniMoreGamesDisabledGames, Application.identifier))
				{
					Is_AdSizeMain = ((MyMainXML.SelectNodes("myadscontroler/minimoregames")[0].Attributes.GetNamedItem("adsize").Value == "1") ? true : false);
					MiniMoreGamesVer = MyMainXML.SelectNodes("myadscontroler/minimoregames")[0].Attributes.GetNamedItem("minimoregamesversion").Value;
					URL_AllMiniGameAdImgs = MyMainXML.SelectNodes("myadscontroler/minimoregames")[0].Attributes.GetNamedItem("imglinks").Value.Split(',');
					URL_AllMiniGamesLinksTo = MyMainXML.SelectNodes("myadscontroler/minimoregames")[0].Attributes.GetNamedItem("imglinksto").Value.Split(',');
					Download_MiniMoreGames();
				}
				else
				{
					MyDebug.Log("MMG DISABLES FOR THIS GAME");
					IsMiniMoreGamesNeed_MainXML = false;
				}
			}
		}
		// From here on, each early return first calls LoadNextScene. The remaining paths either
		// show a cached image, or start a download and leave the next step to Update.
		if (Is_TurnOffAllAds)
		{
			LoadNextScene();
			return;
		}
		// Requires an exact, case-sensitive match with Application.identifier.
		foreach (string disabledGame in MenuAdDisabledGames)
		{
			if (disabledGame.Equals(Application.identifier))
			{
				LoadNextScene();
				return;
			}
		}
		// Stays empty when Check_CurrentMenuAd has found no candidate.
		if (!string.IsNullOrEmpty(URL_MenuAdImg))
		{
			// The target package is the text after the first equals sign, so
			// ...?id=com.example.game gives com.example.game.
			string packageName = URL_MenuAdLinkto.Split('=')[1];
			if (MyAdsUtils.myScript.Is_GameInstalled(packageName) || Application.identifier == packageName)
			{
				LoadNextScene();
				return;
			}
			// For example, com.example.game gives game.jpg.
			MenuAdImgPackageName = packageName.Substring(packageName.LastIndexOf('.') + 1) + ".jpg";
			// A new version deletes the old file and stores the version before downloading. If
			// that download fails, Update deletes the file, so the next run downloads again
			// through the missing-file branch.
			if (PlayerPrefs.GetString(MenuAdVersionprefs) != MenuAdVersion)
			{
				if (File.Exists(Application.persistentDataPath + "/" + MenuAdImgPackageName))
				{
					File.Delete(Application.persistentDataPath + "/" + MenuAdImgPackageName);
				}
				PlayerPrefs.SetString(MenuAdVersionprefs, MenuAdVersion);
				DownloadMenuAd();
			}
			else if (File.Exists(Application.persistentDataPath + "/" + MenuAdImgPackageName))
			{
				// A cached image of the current version is shown without a network request.
				MenuAdHandler.myScript.Set_MenuAd();
			}
			else
			{
				DownloadMenuAd();
			}
		}
		else
		{
			LoadNextScene();
		}
	}

	public void Download_MiniMoreGames()
	{
		// The first pass counts the entries that will be shown: a non-empty image whose target is
		// neither installed nor this app. Both arrays are sized to that count.
		int gamesToShow = 0;
		for (int i = 0; i < URL_AllMiniGameAdImgs.Length; i++)
		{
			if (!string.IsNullOrEmpty(URL_AllMiniGameAdImgs[i]))
			{
				MyDebug.Log("[MMG] : Download_MiniMoreGames : " + URL_AllMiniGamesLinksTo[i].Split('=')[1]);
				string packageName = URL_AllMiniGamesLinksTo[i].Split('=')[1];
				if (!MyAdsUtils.myScript.Is_GameInstalled(packageName) && Application.identifier != packageName)
				{
					gamesToShow++;
				}
			}
		}
		AllMiniMoreGamesPackageNames = new string[gamesToShow];
		AllMiniMoreGameNames = new string[gamesToShow];
		int shownIndex = -1;
		int entryIndex = -1;
		for (int j = 0; j < URL_AllMiniGameAdImgs.Length; j++)
		{
			// entryIndex goes up before the empty-image skip, so it stays equal to j and indexes
			// gamenames by the original position.
			entryIndex++;
			if (string.IsNullOrEmpty(URL_AllMiniGameAdImgs[j]))
			{
				continue;
			}
			MyDebug.Log("Download_MiniMoreGames : " + URL_AllMiniGamesLinksTo[j].Split('=')[1]);
			string packageName = URL_AllMiniGamesLinksTo[j].Split('=')[1];
			// gamenames comes from whichever config turned the mini games on. With imglinks a,,c
			// and neither target installed, the third entry uses gameNames[2] but is stored at
			// shownIndex 1.
			string[] gameNames = (IsMiniMoreGamesNeed_GameXML ? MyGameXML : MyMainXML).SelectNodes("myadscontroler/minimoregames")[0].Attributes.GetNamedItem("gamenames").Value.Split(',');
			if (!MyAdsUtils.myScript.Is_GameInstalled(packageName) && Application.identifier != packageName)
			{
				shownIndex++;
				// For example, com.example.puzzle gives puzzle_mini.jpg.
				AllMiniMoreGamesPackageNames[shownIndex] = packageName.Substring(packageName.LastIndexOf('.') + 1) + "_mini.jpg";
				AllMiniMoreGameNames[shownIndex] = gameNames[entryIndex];
				// A new version deletes each cached mini image and downloads it again.
				if (PlayerPrefs.GetString(MiniMoreGamesVerprefs) != MiniMoreGamesVer)
				{
					if (File.Exists(Application.persistentDataPath + "/" + AllMiniMoreGamesPackageNames[shownIndex]))
					{
						File.Delete(Application.persistentDataPath + "/" + AllMiniMoreGamesPackageNames[shownIndex]);
						MyDebug.Log("File Deleted Here");
					}
					// The new mini games version is stored when the last entry that is shown is
					// handled.
					if (shownIndex >= gamesToShow - 1)
					{
						PlayerPrefs.SetString(MiniMoreGamesVerprefs, MiniMoreGamesVer);
						MyDebug.Log("[MMG] : STORED CURRENT MMG VERSION");
					}
					Download_MiniMoreMG(URL_AllMiniGameAdImgs[j], AllMiniMoreGamesPackageNames[shownIndex]);
				}
				else if (File.Exists(Application.persistentDataPath + "/" + AllMiniMoreGamesPackageNames[shownIndex]))
				{
					// With a current version and an existing file, a zero-length file counts as a
					// broken download: it is deleted and fetched again. The name check makes sure
					// only the exact file is handled.
					foreach (FileInfo fileInfo in new DirectoryInfo(Application.persistentDataPath).GetFiles(AllMiniMoreGamesPackageNames[shownIndex]))
					{
						if (AllMiniMoreGamesPackageNames[shownIndex].Equals(fileInfo.Name) && fileInfo.Length <= 0)
						{
							File.Delete(Application.persistentDataPath + "/" + fileInfo.Name);
							Download_MiniMoreMG(URL_AllMiniGameAdImgs[j], AllMiniMoreGamesPackageNames[shownIndex]);
							MyDebug.Log("File Size Found Zero");
						}
					}
					MyDebug.Log("File Already Exist");
				}
				else
				{
					Download_MiniMoreMG(URL_AllMiniGameAdImgs[j], AllMiniMoreGamesPackageNames[shownIndex]);
				}
			}
		}
	}

	private void Download_MiniMoreMG(string _imgurl, string _imgname)
	{
		// Each download gets its own WebClient, disposed in the completion handler, and writes
		// straight into persistentDataPath under the given name.
		WebClient webClient = new WebClient();
		webClient.DownloadFileCompleted += Download_FileCompletedMiniMoreMG;
		webClient.DownloadFileAsync(new Uri(_imgurl), Application.persistentDataPath + "/" + _imgname);
		tempimgname = _imgname;
	}

	/// <summary>
	/// WebClient raises this event outside Unity's main thread, so the handler frees its client, sets
	/// a flag and does not call Unity APIs.
	/// </summary>
	private void Download_FileCompletedMiniMoreMG(object sender, AsyncCompletedEventArgs e)
	{
		((WebClient)sender).Dispose();
		if (e.Error == null)
		{
			// A failed download leaves the flag unset, so no PlayerPrefs entry is written for it.
			Is_MiniMoreGamesSave = true;
		}
	}

	public void SavePrefs_MiniMoreGames()
	{
		// Each call that sees the flag advances _savedMiniIndex by one and stores True under the
		// file name at that index. Names are therefore marked in array order, one for each time
		// the flag is seen.
		if (Is_MiniMoreGamesSave)
		{
			_savedMiniIndex++;
			Is_MiniMoreGamesSave = false;
			PlayerPrefs.SetString(AllMiniMoreGamesPackageNames[_savedMiniIndex], "True");
		}
	}

	/// <summary>
	/// Entry point. Fetches the per-game config, falling back to the bundled copy on no network, an
	/// error or a body that is not XML.
	/// </summary>
	public IEnumerator Load_GameXMLData()
	{
		if (MyAdsUtils.Is_NetworkAvail())
		{
			WWW www = new WWW(MyAdsManager.myScript.GameXMLLink);
			yield return www;
			if (www.error == null)
			{
				MyGameXML = new XmlDocument();
				try
				{
					MyGameXML.LoadXml(www.text);
				}
				catch (XmlException ex)
				{
					MyDebug.Log("Xml Exception : " + ex.Message);
					LoadLocal_GameXMLData();
					// Same fetch-or-fallback flow as Load_MainXMLData, using GameXMLLink. The
					// fallback has already read the data.
					yield break;
				}
				ReadData_GameXML();
			}
			else
			{
				LoadLocal_GameXMLData();
			}
		}
		else
		{
			LoadLocal_GameXMLData();
		}
	}

	private void LoadLocal_GameXMLData()
	{
		try
		{
			MyGameXML = new XmlDocument();
			// Same extension trimming as for the main config, written back to GameXMLName.
			if (MyAdsManager.myScript.GameXMLName.EndsWith(".xml"))
			{
				MyAdsManager.myScript.GameXMLName = MyAdsManager.myScript.GameXMLName.Substring(0, MyAdsManager.myScript.GameXMLName.Length - 4);
			}
			TextAsset textAsset = (TextAsset)Resources.Load(MyAdsManager.myScript.GameXMLName);
			MyGameXML.LoadXml(textAsset.text);
		}
		catch (XmlException ex)
		{
			MyDebug.Log("Xml Exception : " + ex.Message);
		}
		catch (Exception ex)
		{
			MyDebug.Log("Exception : " + ex.Message);
		}
		// Runs even after a failed load, on whatever the document holds.
		ReadData_GameXML();
	}

	public void ReadData_GameXML()
	{
		// Read before the main config. It sets the flags ReadData_MainXML checks:
		// Is_TurnOffAllAds, Is_GameMenuAd and IsMiniMoreGamesNeed_GameXML.
		Is_TurnOffAllAds = ((MyGameXML.SelectNodes("myadscontroler/adstatus")[0].Attributes.GetNamedItem("isturnoffallads").Value == "1") ? true : false);
		Is_MyDebug = ((MyGameXML.SelectNodes("myadscontroler/debug")[0].Attributes.GetNamedItem("isneed").Value == "1") ? true : false);
		SetDebugState(Is_MyDebug);
		if (Is_TurnOffAllAds)
		{
			// Ads are turned off only for the build named in appver. appver 1.4 turns them off on
			// version 1.4 but not on 1.5.
			if (MyGameXML.SelectNodes("myadscontroler/adstatus")[0].Attributes.GetNamedItem("appver").Value == Application.version)
			{
				Is_TurnOffAllAds = true;
			}
			else
			{
				Is_TurnOffAllAds = false;
			}
		}
		LiveVersion = MyGameXML.SelectNodes("myadscontroler/update")[0].Attributes.GetNamedItem("appver").Value;
		Is_AdRotationInterstital = ((MyGameXML.SelectNodes("myadscontroler/adrotation")[0].Attributes.GetNamedItem("isneed").Value == "1") ? true : false);
		Is_AdRotationVideo = ((MyGameXML.SelectNodes("myadscontroler/adrotation")[0].Attributes.GetNamedItem("videorotaionisneed").Value == "1") ? true : false);
		Is_NeedBannerAd = ((MyGameXML.SelectNodes("myadscontroler/bannerad")[0].Attributes.GetNamedItem("isneed").Value == "1") ? true : false);
		if (Is_NeedBannerAd)
		{
			// int.Parse throws on a refresh rate that is not an integer.
			MyAdsManager.myScript.AdBannerRefreshRate = int.Parse(MyGameXML.SelectNodes("myadscontroler/bannerad")[0].Attributes.GetNamedItem("bannerrfreshrate").Value);
		}
		Is_GameMenuAd = ((MyGameXML.SelectNodes("myadscontroler/menuad")[0].Attributes.GetNamedItem("isneed").Value == "1") ? true : false);
		if (Is_GameMenuAd)
		{
			if (MyAdsManager.myScript.GameOrientation == MyAdsManager.GameOrientations.Landscape)
			{
				URL_AllMenuAdImgs = MyGameXML.SelectNodes("myadscontroler/menuad")[0].Attributes.GetNamedItem("menuadimglink_land").Value.Split(',');
			}
			else
			{
				URL_AllMenuAdImgs = MyGameXML.SelectNodes("myadscontroler/menuad")[0].Attributes.GetNamedItem("menuadimglink_port").Value.Split(',');
			}
			MenuAdVersion = MyGameXML.SelectNodes("myadscontroler/menuad")[0].Attributes.GetNamedItem("menuadversion").Value;
			URL_AllMenuAdLinksto = new string[URL_AllMenuAdImgs.Length];
			for (int i = 0; i < URL_AllMenuAdImgs.Length; i++)
			{
				URL_AllMenuAdLinksto[i] = MyGameXML.SelectNodes("myadscontroler/menuad")[0].Attributes.GetNamedItem("imglinkto").Value.Split(',')[i].Split('_')[0];
			}
			Check_CurrentMenuAd();
		}
		// showpages is separated by underscores and split here before conversion. The two rotation
		// orders are passed as whole strings.
		AdCanShowPages = TypeCasting.StrinArrayToIntArray(MyGameXML.SelectNodes("myadscontroler/adcanshow")[0].Attributes.GetNamedItem("showpages").Value.Split('_'));
		AdRotaionOrder_Interstitial = TypeCasting.StringToIntArray(MyGameXML.SelectNodes("myadscontroler/adrotation")[0].Attributes.GetNamedItem("adrotationorder_interstitial").Value);
		AdRotaionOrder_RewardVideo = TypeCasting.StringToIntArray(MyGameXML.SelectNodes("myadscontroler/adrotation")[0].Attributes.GetNamedItem("adrotationorder_rewardvideo").Value);
		// Both requests are made here, before the delay values further down are read.
		MyAdsManager.myScript.Request_InterstitialWithDelay();
		MyAdsManager.myScript.Request_RewardVideo();
		// Setting this before Load_MainXMLData runs makes ReadData_MainXML skip the main-config
		// mini games.
		IsMiniMoreGamesNeed_GameXML = ((MyGameXML.SelectNodes("myadscontroler/minimoregames")[0].Attributes.GetNamedItem("isneed").Value == "1") ? true : false);
		if (IsMiniMoreGamesNeed_GameXML)
		{
			Is_AdSizeMain = ((MyGameXML.SelectNodes("myadscontroler/minimoregames")[0].Attributes.GetNamedItem("adsize").Value == "1") ? true : false);
			MiniMoreGamesVer = MyGameXML.SelectNodes("myadscontroler/minimoregames")[0].Attributes.GetNamedItem("minimoregamesversion").Value;
			URL_AllMiniGameAdImgs = MyGameXML.SelectNodes("myadscontroler/minimoregames")[0].Attributes.GetNamedItem("imglinks").Value.Split(',');
			URL_AllMiniGamesLinksTo = MyGameXML.SelectNodes("myadscontroler/minimoregames")[0].Attributes.GetNamedItem("imglinksto").Value.Split(',');
			Download_MiniMoreGames();
		}
		IsNeedRatePopUp = ((MyGameXML.SelectNodes("myadscontroler/popup_rate")[0].Attributes.GetNamedItem("isneed").Value == "1") ? true : false);
		IsNeedSharePopUp = ((MyGameXML.SelectNodes("myadscontroler/popup_share")[0].Attributes.GetNamedItem("isneed").Value == "1") ? true : false);
		// Levels, text and reward are read only for a popup that is turned on. Otherwise they keep
		// their earlier values.
		if (IsNeedRatePopUp)
		{
			RateLevels = TypeCasting.StrinArrayToIntArray(MyGameXML.SelectNodes("myadscontroler/popup_rate")[0].Attributes.GetNamedItem("ratelevels").Value.Split('_'));
			RateText = MyGameXML.SelectNodes("myadscontroler/popup_rate")[0].Attributes.GetNamedItem("ratetext").Value;
			RateReward = int.Parse(MyGameXML.SelectNodes("myadscontroler/popup_rate")[0].Attributes.GetNamedItem("raterreward").Value);
		}
		if (IsNeedSharePopUp)
		{
			ShareLevels = TypeCasting.StrinArrayToIntArray(MyGameXML.SelectNodes("myadscontroler/popup_share")[0].Attributes.GetNamedItem("sharelevels").Value.Split('_'));
			ShareText = MyGameXML.SelectNodes("myadscontroler/popup_share")[0].Attributes.GetNamedItem("sharetext").Value;
			ShareReward = int.Parse(MyGameXML.SelectNodes("myadscontroler/popup_share")[0].Attributes.GetNamedItem("sharereward").Value);
		}
		// The config writes decimals with a dot whatever the device's locale.
		AdtoAddelay = float.Parse(MyGameXML.SelectNodes("myadscontroler/addelay")[0].Attributes.GetNamedItem("adtoaddelay").Value, CultureInfo.InvariantCulture);
		AdDelay_LC = float.Parse(MyGameXML.SelectNodes("myadscontroler/addelay")[0].Attributes.GetNamedItem("addelay_lc").Value, CultureInfo.InvariantCulture);
		AdDelay_LF = float.Parse(MyGameXML.SelectNodes("myadscontroler/addelay")[0].Attributes.GetNamedItem("addelay_lf").Value, CultureInfo.InvariantCulture);
		// For example, adtoaddelay 30 gives a 30-second interstitial delay and a last-shown time
		// of -30.
		MyAdsManager.myScript.AdDelay_Interstitial = AdtoAddelay;
		// As in MyAdsManager.Awake, the last-shown time goes one delay in the past, so the first
		// interstitial is not held back.
		MyAdsManager.myScript.InterstialShownAtTime = -AdtoAddelay;
		// The main config is loaded only now, after every game setting is in place.
		StartCoroutine("Load_MainXMLData");
	}

	/// <summary>
	/// Picks the first menu ad whose target is not installed and is not this app. If every target
	/// is installed, URL_MenuAdImg keeps its earlier value, and _skippedMenuAds counts the targets
	/// that were skipped.
	/// </summary>
	public void Check_CurrentMenuAd()
	{
		_skippedMenuAds = 0;
		for (int i = 0; i < URL_AllMenuAdLinksto.Length; i++)
		{
			// Same first-equals-sign split as in ReadData_MainXML. The chosen link and image share
			// index i.
			string packageName = URL_AllMenuAdLinksto[i].Split('=')[1];
			if (MyAdsUtils.myScript.Is_GameInstalled(packageName) || Application.identifier == packageName)
			{
				_skippedMenuAds++;
				continue;
			}
			URL_MenuAdLinkto = URL_AllMenuAdLinksto[i];
			URL_MenuAdImg = URL_AllMenuAdImgs[i];
			break;
		}
	}

	private void DownloadMenuAd()
	{
		// Writes into MenuAdImgPackageName, which ReadData_MainXML sets before calling this.
		WebClient webClient = new WebClient();
		webClient.DownloadFileCompleted += DownloadFileCompleted;
		webClient.DownloadFileAsync(new Uri(URL_MenuAdImg), Application.persistentDataPath + "/" + MenuAdImgPackageName);
	}

	/// <summary>
	/// Runs outside Unity's main thread. It frees its client and only sets flags, and Update shows
	/// the ad or moves on to the next scene.
	/// </summary>
	private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
	{
		((WebClient)sender).Dispose();
		if (e.Error == null)
		{
			Is_MenuAdImgDownloaded = true;
		}
		else
		{
			Is_LoadNextSceneForcefully = true;
		}
	}

	private void Update()
	{
		// Update polls the flags the download callbacks set, so the Unity calls they lead to run
		// on the main thread.
		if (Is_MenuAdImgDownloaded)
		{
			Is_MenuAdImgDownloaded = false;
			// The file is checked again before the ad is shown.
			if (File.Exists(Application.persistentDataPath + "/" + MenuAdImgPackageName))
			{
				MenuAdHandler.myScript.Set_MenuAd();
			}
		}
		else if (Is_LoadNextSceneForcefully)
		{
			// The file from a failed download is removed, so the next run downloads it again
			// instead of showing it.
			File.Delete(Application.persistentDataPath + "/" + MenuAdImgPackageName);
			LoadNextScene();
			Is_LoadNextSceneForcefully = false;
		}
		// Handles one saved mini image per frame.
		if (Is_MiniMoreGamesSave)
		{
			SavePrefs_MiniMoreGames();
		}
	}

	public void LoadNextScene()
	{
		// MenuAdHandler may be absent from the scene, so its ad object is hidden only when it is
		// present.
		if (MenuAdHandler.myScript != null)
		{
			MenuAdHandler.myScript.MenuAdObj.SetActive(false);
		}
		// Unity's Invoke calls LoadMenu on MyAdsManager by name after 0.25 seconds.
		MyAdsManager.myScript.Invoke("LoadMenu", 0.25f);
	}

	public void SetDebugState(bool _state)
	{
		// Stores the string true or false, not a bool, under the islog key.
		if (_state)
		{
			PlayerPrefs.SetString("islog", "true");
		}
		else
		{
			PlayerPrefs.SetString("islog", "false");
		}
	}
}
