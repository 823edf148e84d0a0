/*
 * Fills a row of cross-promotion slots with images and names listed by MyAdsReadXML, and opens the
 * matching link on click. Start skips loading when all ads are turned off. Slots beyond the list
 * are hidden, and slots within it are filled only when the network is available, with images read
 * from persistent storage. If no slot gets filled, the whole panel is hidden and
 * Is_MiniMoreGamesAvailable is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class MiniMoreGamesHandler : MonoBehaviour {
    /// <summary>
    /// Backing field for myScript, which falls back to FindObjectOfType while this is unset.
    /// </summary>
    public static MiniMoreGamesHandler _myScript;
    public GameObject MiniMoreGamesMainObj;
    public GameObject[] MiniMoreGamesObjs;
    protected internal Texture2D[] MiniMoreGamesTextures;
    public Vector2 TextureSize;
    public bool IspreserveAspect;

    /// <summary>
    /// Starts true and is only ever set to false in this class, when a load fills no slot.
    /// </summary>
    public static bool Is_MiniMoreGamesAvailable = true;
    /// <summary>
    /// Number of slots filled by the latest load; it is reset at the start of each load.
    /// </summary>
    int _gamecount;
    #region Instance
    public static MiniMoreGamesHandler myScript
    {
        get
        {
            if (_myScript == null)
            {
                _myScript = FindObjectOfType<MiniMoreGamesHandler>();
            }
            return _myScript;
        }
    }
    #endregion
	// Use this for initialization
	void Start ()
    {
        if(MyAdsReadXML.Is_TurnOffAllAds)
        {
            MiniMoreGamesMainObj.gameObject.SetActive(false);
        }
        else
        {
            LoadMiniMoreGames();
        }
	}

    public void LoadMiniMoreGames()
    {
        _gamecount = 0;
        if (MyAdsManager.myScript)
        {
            if (MyAdsReadXML.myScript.IsMiniMoreGamesNeed_MainXML || MyAdsReadXML.myScript.IsMiniMoreGamesNeed_GameXML)
            {
                if (!MyAdsReadXML.Is_TurnOffAllAds)
                {
                    // Sized by the number of packages rather than slots; the i < length check
                    // below keeps the index in range.
                    MiniMoreGamesTextures = new Texture2D[MyAdsReadXML.myScript.AllMiniMoreGamesPackageNames.Length];
                    for (int i = 0; i < MiniMoreGamesObjs.Length; i++)
                    {
                        if (i < MyAdsReadXML.myScript.AllMiniMoreGamesPackageNames.Length)
                        {
                            // When offline, slots within the list are left as they were and not
                            // counted, so the panel ends up hidden.
                            if (MyAdsUtils.Is_NetworkAvail())
                            {
                                MiniMoreGamesObjs[i].gameObject.SetActive(true);
                                MiniMoreGamesTextures[i] = new Texture2D((int)TextureSize.x, (int)TextureSize.y, TextureFormat.RGB24, false);
                                MiniMoreGamesTextures[i].LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/" + MyAdsReadXML.myScript.AllMiniMoreGamesPackageNames[i]));
                                // Each slot must have an Image as child 0 and a Text as child 1.
                                MiniMoreGamesObjs[i].transform.GetChild(0).GetComponent<Image>().sprite = Sprite.Create(MiniMoreGamesTextures[i], new Rect(0, 0, MiniMoreGamesTextures[i].width, MiniMoreGamesTextures[i].height), Vector2.zero);
                                MiniMoreGamesObjs[i].transform.GetChild(0).GetComponent<Image>().preserveAspect = IspreserveAspect;
                                MiniMoreGamesObjs[i].transform.GetChild(1).GetComponent<Text>().text = string.Empty + MyAdsReadXML.myScript.AllMiniMoreGameNames[i];
                                _gamecount++;
                            }
                        }
                        else
                        {
                            MiniMoreGamesObjs[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        else
        {
            MiniMoreGamesMainObj.gameObject.SetActive(false);
        }
        // Also reached when MyAdsManager is missing. For example, 3 listed packages while offline
        // leave the count at 0, so the panel is hidden and the flag is set to false.
        if (_gamecount <= 0)
        {
            MiniMoreGamesMainObj.gameObject.SetActive(false);
            Is_MiniMoreGamesAvailable = false;
        }
    }
    public void Call_MiniMoreGame(int _index)
    {
        for (int i = 0; i < MyAdsReadXML.myScript.URL_AllMiniGamesLinksTo.Length; i++)
        {
            // Matches links on the part of the package name before the first '_'; for a name like
            // x_y, that is x. Every link containing it is opened and logged, so several matches
            // open several URLs.
            if (MyAdsReadXML.myScript.URL_AllMiniGamesLinksTo[i].Contains(MyAdsReadXML.myScript.AllMiniMoreGamesPackageNames[_index].Split('_')[0]))
            {
                Application.OpenURL(MyAdsReadXML.myScript.URL_AllMiniGamesLinksTo[i]);
                MyAdsManager.myScript.FabricEvents(MyAdsManager.TrackingEvents.Click_MiniMoreGames, 0);
            }
        }
    }
}
