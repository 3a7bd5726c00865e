/*
 * Captures map screenshots for the builder and loads stored screenshots from PlayerIO BigDB into
 * menu widgets. ProcessScreenShot hides the builder UI, thins fog, grabs a 2:1 strip of the screen
 * and keeps two JPG sizes in the byte arrays; SaveMapScreenShot sends them to GameManager, taking
 * a new shot first if none is held. The screenshotSaved flag, reset by each capture, set by an
 * upload and set from the database by LoadBuilderMapScreenshots, blocks a second upload for a map.
 * The load methods fetch a record asynchronously and apply it only if the target widget is still
 * there.
 */
using UnityEngine;
using System;
using System.Text;
using PlayerIOClient;

public class ScreenshotController : MonoBehaviour
{
    public static ScreenshotController instance;
    [System.NonSerialized]
    public float currentFogDensity;
    bool _screenshotSaved = false;
    int width, height, heightOffset;
    [System.NonSerialized]
    public byte[] imageByteArrayLarge;
    [System.NonSerialized]
    public byte[] imageByteArraySmall;

    /// <summary>
    /// Marks a duplicate component that destroyed itself in OnEnable, so its OnDisable leaves the
    /// existing instance in place.
    /// </summary>
    bool alreadyExists;

    [System.NonSerialized]
    public bool userTookScreenshot = false;

    public bool screenshotSaved
    {
        get
        {
            return _screenshotSaved;
        }
        set
        {
            if (_screenshotSaved != value)
            {
                _screenshotSaved = value;
            }
        }
    }

    void OnEnable()
    {
        // Only the first enabled controller becomes the instance; later ones destroy their
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            alreadyExists = true;
            Destroy(this.gameObject);
        }
        screenshotSaved = false;
        // Empty arrays rather than null, so SaveMapScreenShot can read Length before any capture.
        imageByteArrayLarge = new byte[0];
        imageByteArraySmall = new byte[0];
    }

    void OnDisable()
    {
        if (!alreadyExists)
        {
            instance = null;
        }
        imageByteArrayLarge = new byte[0];
        imageByteArraySmall = new byte[0];
    }

    public void TakeScreenShot()
    {
        Debug.Log("TakeScreenShot");
        StartCoroutine(ProcessScreenShot(false));
    }

    System.Collections.IEnumerator ProcessScreenShot(bool shouldSaveAfterProccessing, long mapID = 0)
    {
        // The builder UI, fog and placeholder items are changed before waiting so the captured
        // frame shows the bare map; all three are restored after the capture.
        BuilderManager.instance.ShowUIContent(false);

        screenshotSaved = false;

        currentFogDensity = RenderSettings.fogDensity;
        RenderSettings.fogDensity = .0025f;
        QualityManager.placeHolderItemsShow = false;

        yield return new WaitForSeconds(.5f);

        // ReadPixels reads the current render target, so the capture waits until the frame has
        // finished rendering.
        yield return new WaitForEndOfFrame();

        width = Screen.width;
        // Crops a centred strip half as tall as the screen is wide: on 1920x1080, height is 960
        // and heightOffset is (1080-960)/2 = 60.
        height = (int)(Screen.width * .5f);
        heightOffset = (int)((Screen.height - height) * .5f);

        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, heightOffset, width, height), 0, 0);
        // Scaled to 512x256 for the large JPG at quality 85, then the same texture is scaled again
        // to 256x128 for the small one at quality 75.
        TextureScale.Bilinear(tex, 512, 256);
        tex.Apply();
        imageByteArrayLarge = tex.EncodeToJPG(85);
        TextureScale.Bilinear(tex, 256, 128);
        tex.Apply();
        imageByteArraySmall = tex.EncodeToJPG(75);
        // The texture is destroyed once encoded, as only the byte arrays are kept.
        Destroy(tex);

        yield return new WaitForSeconds(.5f);
        QualityManager.placeHolderItemsShow = true;
        RenderSettings.fogDensity = currentFogDensity;

        BuilderManager.instance.ShowUIContent(true);

        if (shouldSaveAfterProccessing)
        {
            SaveMapScreenShot(mapID);
        }
    }

    public void SaveMapScreenShot(long mapID)
    {
        Debug.Log("SaveMapScreenShot screenshotSaved = " + screenshotSaved + " , imageByteArrayLarge.Length = " + imageByteArrayLarge.Length.ToString());
        if (!screenshotSaved)
        {
            // With no capture held (Length 0 after OnEnable), a capture runs first with saving
            // requested, and its end calls this method again with the filled arrays; 10 bytes or
            // fewer counts as no capture.
            if (imageByteArrayLarge.Length > 10)
            {
                // Set before the call so a second request for this map does nothing until a new
                // capture resets it.
                screenshotSaved = true;
                GameManager.instance.SaveMapScreenShot(mapID, imageByteArraySmall, imageByteArrayLarge);
            }
            else
            {
                StartCoroutine(ProcessScreenShot(true, mapID));
            }
        }
        else
        {
            Debug.Log("Screenshot is already saved in the database");
        }
    }

    /// <summary>
    /// width and height here are the parameters, not the capture fields; Texture2D.LoadImage
    /// resizes the texture to the decoded image anyway.
    /// </summary>
    public void LoadMapListMapScreenshot(string table, long customMapID, long objectID, int width, int height)
    {
        // No request is made for map ID 0 or when MapList has no button for objectID.
        if (customMapID != 0 && MapList.instance.listButtons.ContainsKey(objectID))
        {
            GameManager.instance.pioCurrentLoginClient.BigDB.Load(table, customMapID.ToString(), delegate(DatabaseObject result)
            {
                if (result != null)
                {
                    byte[] mapByteArray = result.GetBytes("D");
                    Texture2D screenshotTexture = new Texture2D(width, height, TextureFormat.RGB24, false);
                    screenshotTexture.LoadImage(mapByteArray);
                    // Rechecked inside the callback because the load finishes later and the list
                    // may have been rebuilt or the button destroyed meanwhile; the screenshot then
                    // replaces the default map image.
                    if (MapList.instance.listButtons.ContainsKey(objectID) && MapList.instance.listButtons[objectID] != null)
                    {
                        MapList.instance.listButtons[objectID].GetComponent<ButtonPropertiesServers>().mapScreenshot.gameObject.SetActive(true);
                        MapList.instance.listButtons[objectID].GetComponent<ButtonPropertiesServers>().mapScreenshot.mainTexture = screenshotTexture;
                        MapList.instance.listButtons[objectID].GetComponent<ButtonPropertiesServers>().mapImage.gameObject.SetActive(false);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Same as LoadMapListMapScreenshot but for GameServerList buttons.
    /// </summary>
    public void LoadServerListMapScreenshot(string table, long customMapID, long objectID, int width, int height)
    {
        if (customMapID != 0 && GameServerList.instance.listButtons.ContainsKey(objectID))
        {
            GameManager.instance.pioCurrentLoginClient.BigDB.Load(table, customMapID.ToString(), delegate(DatabaseObject result)
            {
                if (result != null)
                {
                    byte[] mapByteArray = result.GetBytes("D");
                    Texture2D screenshotTexture = new Texture2D(width, height, TextureFormat.RGB24, false);
                    screenshotTexture.LoadImage(mapByteArray);
                    if (GameServerList.instance.listButtons.ContainsKey(objectID) && GameServerList.instance.listButtons[objectID] != null)
                    {
                        GameServerList.instance.listButtons[objectID].GetComponent<ButtonPropertiesServers>().mapScreenshot.gameObject.SetActive(true);
                        GameServerList.instance.listButtons[objectID].GetComponent<ButtonPropertiesServers>().mapScreenshot.mainTexture = screenshotTexture;
                        GameServerList.instance.listButtons[objectID].GetComponent<ButtonPropertiesServers>().mapImage.gameObject.SetActive(false);
                    }
                }
            });
        }
    }

    public void LoadLoadingMapScreenshot(long customMapID, long objectID)
    {
        if (customMapID != 0)
        {
            GameManager.instance.pioCurrentLoginClient.BigDB.Load("MapsCImagesLarge", customMapID.ToString(), delegate(DatabaseObject result)
            {
                if (result != null)
                {
                    byte[] mapByteArray = result.GetBytes("D");
                    Texture2D screenshotTexture = new Texture2D(512, 256, TextureFormat.RGB24, false);
                    screenshotTexture.LoadImage(mapByteArray);
                    // Applied only if the menu is still in the Loading category when the load
                    // returns.
                    if (MenuManager.instance.currentMenuCategory == MenuCategoryTypes.Loading)
                    {
                        LoadingManager.instance.selectedMapProperties.mapScreenshot.gameObject.SetActive(true);
                        LoadingManager.instance.selectedMapProperties.mapScreenshot.mainTexture = screenshotTexture;
                        LoadingManager.instance.selectedMapProperties.mapImage.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Debug.Log("No Screenshot yet");
                }
            });
        }
    }

    public void LoadServerCreatorMapScreenshot(long customMapID, long objectID)
    {
        if (customMapID != 0)
        {
            GameManager.instance.pioCurrentLoginClient.BigDB.Load("MapsCImagesLarge", customMapID.ToString(), delegate(DatabaseObject result)
            {
                if (result != null)
                {
                    byte[] mapByteArray = result.GetBytes("D");
                    Texture2D screenshotTexture = new Texture2D(512, 256, TextureFormat.RGB24, false);
                    screenshotTexture.LoadImage(mapByteArray);
                    // Applied only if the menu is still in the Servers category when the load
                    // returns.
                    if (MenuManager.instance.currentMenuCategory == MenuCategoryTypes.Servers)
                    {
                        ServerCreatorManager.instance.selectedMapProperties.mapScreenshot.gameObject.SetActive(true);
                        ServerCreatorManager.instance.selectedMapProperties.mapScreenshot.mainTexture = screenshotTexture;
                        ServerCreatorManager.instance.selectedMapProperties.mapImage.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Debug.Log("No Screenshot yet");
                }
            });
        }
    }

    /// <summary>
    /// Only checks whether a record exists in MapsCImages and sets screenshotSaved from that, so
    /// SaveMapScreenShot skips maps that already have a stored screenshot.
    /// </summary>
    public void LoadBuilderMapScreenshots(long customMapID)
    {
        if (customMapID != 0)
        {
            GameManager.instance.pioCurrentLoginClient.BigDB.Load("MapsCImages", customMapID.ToString(), delegate(DatabaseObject result)
            {
                if (result != null)
                {
                    screenshotSaved = true;
                }
                else
                {
                    screenshotSaved = false;
                    Debug.Log("No Screenshot yet");
                }
            });
        }
    }
}
