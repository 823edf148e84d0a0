/*
 * Shows a menu ad image cached in persistent storage and moves to the next scene once the ad is
 * closed or clicked, or straight away when offline. Set_MenuAd loads the file named by
 * MyAdsReadXML into a texture and sprite. OpenMenuAdGame opens the linked URL and logs a click
 * event before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;


public class MenuAdHandler : MonoBehaviour {
    public static MenuAdHandler myScript;

    public GameObject MenuAdObj;
    public Image Img_MenuAd;
    protected internal Texture2D MenuAdTexture;      
    #region Check ScriptExecution
    void Awake()
    {
        myScript = this;
    }
    void Start () {
	
	}
    #endregion
    
    #region Methods
    public void Set_MenuAd()
    {           
        if (MyAdsUtils.Is_NetworkAvail())
        {
            MenuAdObj.gameObject.SetActive(true);
            if(MyAdsManager.myScript.GameOrientation== MyAdsManager.GameOrientations.Portrait)
            {
                MenuAdTexture = new Texture2D(600, 372, TextureFormat.RGB24, false);
            }
            else
            {
                // LoadImage resizes the texture to the decoded image, so these starting dimensions
                // are replaced.
                MenuAdTexture = new Texture2D(600, 372, TextureFormat.RGB24, false);
            }

            MenuAdTexture.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/" + MyAdsReadXML.myScript.MenuAdImgPackageName));
            // The rect covers the whole loaded image, with its pivot at the bottom-left.
            Img_MenuAd.sprite = Sprite.Create(MenuAdTexture, new Rect(0, 0, MenuAdTexture.width, MenuAdTexture.height), Vector2.zero);
            Img_MenuAd.preserveAspect = true;
        }
        else
        {
            // Offline the cached ad is not shown, and the start goes on to the menu.
            MyAdsReadXML.myScript.LoadNextScene();
        }
    }
    public void OpenMenuAdGame()
    {
        Application.OpenURL(string.Empty + MyAdsReadXML.myScript.URL_MenuAdLinkto);
        MyAdsManager.myScript.FabricEvents(MyAdsManager.TrackingEvents.Click_MenuAd, 0);
        // Closing also loads the next scene, so a click advances just as dismissing does.
        CloseMenuAd();
    }
    public void CloseMenuAd()
    {
        MenuAdObj.gameObject.SetActive(false);
        MyAdsReadXML.myScript.LoadNextScene();
    }
    #endregion
}
