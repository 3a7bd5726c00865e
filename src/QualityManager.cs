/*
 * Holds the game's graphics options as static selected indices into parallel arrays of labels and
 * values, readable and settable without a reference to the component. Each index setter wraps an
 * out-of-range value to the other end of its list. It then writes a Unity setting directly
 * (anti-aliasing, shader LOD, texture limit, frame rate and physics step, resolution, realtime
 * reflection probes), raises a static event for listening components, or both. Most setters act
 * only when the value changes, but the draw distance, light quality, building visibility and
 * desktop flag setters act on every assignment. Awake measures the screen, registers the instance
 * and sets the desktop flag from the graphics API, so the resolution tables and
 * lightLayerMaskShowAll depend on it having run.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour
{
    //Instance
    public static QualityManager instance;

    //Delegates
    public delegate void EventHandlerBool(bool e);
    /// <summary>
    /// Event arguments are the new selected index or flag, not the applied value; listeners such as
    /// ReflectionQualityController map the index themselves.
    /// </summary>
    public delegate void EventHandlerInt(int e);

    //Events
    public static event EventHandlerBool UpdateES3DesktopEnabledEvent;
    /// <summary>
    /// Raised on every assignment of cameraDrawDistanceSelectedID, even when the index does not
    /// change.
    /// </summary>
    public static event EventHandlerInt UpdateCameraDrawDistanceEvent;
    public static event EventHandlerBool UpdateBuildingVisibilityEvent;
    public static event EventHandlerInt UpdateShaderQualityEvent;
    public static event EventHandlerInt UpdateResolutionEvent;

    public static event EventHandlerInt UpdateBloomQualityEvent;
    public static event EventHandlerInt UpdateSSAOQualityEvent;
    public static event EventHandlerInt UpdateSunShaftsQualityEvent;
    public static event EventHandlerInt UpdateFogQualityEvent;
    public static event EventHandlerInt UpdateLensFlareQualityEvent;
    public static event EventHandlerInt UpdateToneMappingQualityEvent;
    public static event EventHandlerInt UpdateCloudsQualityEvent;
    public static event EventHandlerInt UpdateReflectionsQualityEvent;

    public static event EventHandlerInt UpdateShadowQualityEvent;
    public static event EventHandlerInt UpdateLightQualityEvent;
    public static event EventHandlerBool UpdateLightLayerMaskEvent;
    public static event EventHandlerBool UpdatePlaceHolderItemsShowEvent;

    //Light Layers
    public LayerMask lightLayerMaskAll;
    public LayerMask lightLayerMaskPlayersOnly;

    /// <summary>
    /// Starts false; Awake sets it true when the graphics device string starts with neither OpenGL
    /// ES 2.0 nor OpenGL ES 3.0, and never sets it false.
    /// </summary>
    private static bool _es3DesktopEnabled = false;

    //Selection
    public static string[] cameraDrawDistance = new string[] { "VeryLow", "Low", "Medium", "High", "VeryHigh", "Ultra" };
    /// <summary>
    /// Draw distance has no value table here; QuickLODController2 turns the index into extra model
    /// distance as index * 20 + 5, e.g. 25 for Low.
    /// </summary>
    static int _cameraDrawDistanceSelectedID = 0;
    private static bool _allowBuildingVisibility = false;
    public static string[] antiAliasQuality = new string[] { "Off", "On" };
    /// <summary>
    /// Parallel to antiAliasQuality: index 0 writes 0 to QualitySettings.antiAliasing (off) and
    /// index 1 writes 4 samples.
    /// </summary>
    public static int[] antiAliasQualityValues = new int[] { 0, 4 };
    static int _antiAliasQualitySelectedID = 0;
    public static string[] shaderQuality = new string[] { "VeryLow", "Low", "Medium", "High" };
    /// <summary>
    /// Written to Shader.globalMaximumLOD, so a higher index lets shaders use subshaders with
    /// higher LOD numbers, up to 300 at High.
    /// </summary>
    public static int[] shaderQualityValues = new int[] { 150, 200, 250, 300 };
    /// <summary>
    /// The default index is only stored; Shader.globalMaximumLOD changes only when the setter runs.
    /// </summary>
    static int _shaderQualitySelectedID = 3;
    public static string[] textureQuality = new string[] { "VeryLow", "Low", "Medium", "High" };
    /// <summary>
    /// Written to QualitySettings.masterTextureLimit, where each step up drops one mip level, so
    /// the table runs backwards: High gives 0, full size, and VeryLow gives 3, one eighth of each
    /// side.
    /// </summary>
    public static int[] textureQualityValues = new int[] { 3, 2, 1, 0 };
    static int _textureQualitySelectedID = 3;

    //Framerate
    public static string[] frameRate = new string[] { "20 FPS", "30 FPS", "60 FPS", "120 FPS" };
    public static int[] frameRateValues = new int[] { 20, 30, 60, -1 }; //-1 = unlimited
    /// <summary>
    /// Physics step per frame-rate index: 0.05 s is 20 steps per second and 0.033333 s about 30;
    /// the 60 FPS and unlimited entries both use 0.02 s, or 50 steps.
    /// </summary>
    public static float[] fixedDeltaTimeValues = new float[] { 0.05f, 0.033333f, 0.02f, 0.02f };
    /// <summary>
    /// Like the other defaults, index 3 is only stored; targetFrameRate and fixedDeltaTime are
    /// written only when the setter moves to a different index.
    /// </summary>
    static int _frameRateSelectedID = 3;

    //Resolution
    public static string[] resolutionQuality = new string[] { "25%", "50%", "75%", "100%" };
    /// <summary>
    /// Awake overwrites all four entries with 25, 50, 75 and 100 percent of Screen.width, and the
    /// heights below the same way, so these numbers hold only before Awake.
    /// </summary>
    public static int[] resolutionWidthValues = new int[] { 1280, 1280, 1280, 1280 };
    public static int[] resolutionHeightValues = new int[] { 720, 720, 720, 720 };
    static int _resolutionSelectedID = 3;

    //Post Processing
    public static string[] bloomQuality = new string[] { "Off", "Low", "High" };
    /// <summary>
    /// Post-processing choices are not applied in this class; each setter stores the index and
    /// raises its event only when the index changes.
    /// </summary>
    private static int _bloomQualitySelectedID = 0;
    public static string[] ssaoQuality = new string[] { "Off", "Low", "Medium", "High" };
    private static int _ssaoQualitySelectedID = 0;
    public static string[] sunShaftsQuality = new string[] { "Off", "Low", "Medium", "High" };
    private static int _sunShaftsQualitySelectedID = 0;
    public static string[] fogQuality = new string[] { "Off", "On" };
    private static int _fogQualitySelectedID = 0;
    public static string[] lensFlareQuality = new string[] { "Off", "On" };
    /// <summary>
    /// Lens flare starts at 1 (On) and clouds at 2 (High); every other post-processing index starts
    /// at 0 (Off).
    /// </summary>
    private static int _lensFlareQualitySelectedID = 1;
    public static string[] toneMappingQuality = new string[] { "Off", "Low", "High" };
    private static int _toneMappingQualitySelectedID = 0;
    public static string[] cloudsQuality = new string[] { "Off", "Low", "High" };
    private static int _cloudsQualitySelectedID = 2;
    public static string[] reflectionQuality = new string[] { "Off", "Low", "High" };
    private static int _reflectionQualitySelectedID = 0;

    //Shadows and lights
    public static string[] shadowQuality = new string[] { "Off", "Low", "Medium", "High", "Ultra" };
    private static int _shadowQualitySelectedID = 0;
    public static string[] lightQuality = new string[] { "Off", "Medium", "High", "VeryHigh", "Ultra" };
    private static int _lightQualitySelectedID = 0;
    /// <summary>
    /// Both flags start true, so assigning true first raises nothing; only a change to false, or
    /// back, reaches listeners.
    /// </summary>
    private static bool _lightLayerMaskShowAll = true;
    private static bool _placeHolderItemsShow = true;

    void Awake()
    {
        // Registers the instance read by lightLayerMaskShowAll; a second QualityManager would
        // overwrite it.
        instance = this;

        //Resolution numbers update
        resolutionWidthValues[0] = (int)(Screen.width * 0.25f);
        // Casts truncate: on a 1920 x 1080 screen the widths become 480, 960, 1440 and 1920, and
        // on a screen 1366 wide the 25% entry is 341, not 341.5.
        resolutionWidthValues[1] = (int)(Screen.width * 0.50f);
        resolutionWidthValues[2] = (int)(Screen.width * 0.75f);
        resolutionWidthValues[3] = Screen.width;

        resolutionHeightValues[0] = (int)(Screen.height * 0.25f);
        resolutionHeightValues[1] = (int)(Screen.height * 0.50f);
        resolutionHeightValues[2] = (int)(Screen.height * 0.75f);
        resolutionHeightValues[3] = Screen.height;

        // Labels are rebuilt from the computed sizes, for example "480 x 270"; the last one reads
        // Screen directly and adds " (Max)".
        resolutionQuality[0] = resolutionWidthValues[0].ToString() + " x " + resolutionHeightValues[0].ToString();
        resolutionQuality[1] = resolutionWidthValues[1].ToString() + " x " + resolutionHeightValues[1].ToString();
        resolutionQuality[2] = resolutionWidthValues[2].ToString() + " x " + resolutionHeightValues[2].ToString();
        resolutionQuality[3] = Screen.width.ToString() + " x " + Screen.height.ToString() + " (Max)";

        // A device string such as "OpenGL ES 3.2" or a Direct3D or Vulkan one passes this test;
        // assigning through the property also raises UpdateES3DesktopEnabledEvent.
        if (!SystemInfo.graphicsDeviceVersion.StartsWith("OpenGL ES 2.0") && !SystemInfo.graphicsDeviceVersion.StartsWith("OpenGL ES 3.0"))
        {
            es3DesktopEnabled = true;
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Every assignment stores the flag and raises the event, even when the value is unchanged.
    /// </summary>
    public static bool es3DesktopEnabled
    {
        get { return _es3DesktopEnabled; }
        set
        {
            _es3DesktopEnabled = value;

            // A static event is null while nothing is subscribed, and invoking it then would
            // throw, so every raise in this class is guarded this way.
            if (UpdateES3DesktopEnabledEvent != null)
                UpdateES3DesktopEnabledEvent(value);
        }
    }

    public static int cameraDrawDistanceSelectedID
    {
        get { return _cameraDrawDistanceSelectedID; }
        set
        {
            // Out-of-range indices wrap rather than clamp, so a UI can step by +1 and -1: -1
            // becomes 5 (Ultra) and 6 becomes 0. The wrap is not modular, so -3 also becomes 5 and
            // 9 becomes 0.
            if (value < 0)
                value = cameraDrawDistance.Length - 1;
            else if (value > cameraDrawDistance.Length - 1)
                value = 0;

            // Unlike most setters here, this one stores and broadcasts even when the index equals
            // the current one.
            _cameraDrawDistanceSelectedID = value;

            if (UpdateCameraDrawDistanceEvent != null)
                UpdateCameraDrawDistanceEvent(value);
        }
    }

    public static bool allowBuildingVisibility
    {
        get { return _allowBuildingVisibility; }
        set
        {
            _allowBuildingVisibility = value;

            if (UpdateBuildingVisibilityEvent != null)
                UpdateBuildingVisibilityEvent(value);
        }
    }

    public static int antiAliasQualitySelectedID
    {
        get { return _antiAliasQualitySelectedID; }
        set
        {
            if (value < 0)
                value = antiAliasQuality.Length - 1;
            else if (value > antiAliasQuality.Length - 1)
                value = 0;

            // Only a real change writes QualitySettings.antiAliasing, and no event is raised for
            // it.
            if (_antiAliasQualitySelectedID != value)
            {
                _antiAliasQualitySelectedID = value;

                QualitySettings.antiAliasing = antiAliasQualityValues[value];
            }
        }
    }

    public static int shaderQualitySelectedID
    {
        get { return _shaderQualitySelectedID; }
        set
        {
            if (value < 0)
                value = shaderQuality.Length - 1;
            else if (value > shaderQuality.Length - 1)
                value = 0;

            // The second test re-applies the level when Shader.globalMaximumLOD no longer matches
            // the table, e.g. setting the current index 3 while the global LOD is not 300 still
            // writes 300 and raises the event.
            if (_shaderQualitySelectedID != value || Shader.globalMaximumLOD != shaderQualityValues[value])
            {
                _shaderQualitySelectedID = value;

                Shader.globalMaximumLOD = shaderQualityValues[value];
                if (UpdateShaderQualityEvent != null)
                    UpdateShaderQualityEvent(value);
            }
        }
    }

    public static int textureQualitySelectedID
    {
        get { return _textureQualitySelectedID; }
        set
        {
            if (value < 0)
                value = textureQuality.Length - 1;
            else if (value > textureQuality.Length - 1)
                value = 0;

            if (_textureQualitySelectedID != value)
            {
                _textureQualitySelectedID = value;

                // When the vendor string equals "Imagination Technologies" the index is still
                // stored but the texture limit is left as it is.
                if (SystemInfo.graphicsDeviceVendor != "Imagination Technologies")
                    if (QualitySettings.masterTextureLimit != textureQualityValues[value])
                        QualitySettings.masterTextureLimit = textureQualityValues[value];
            }
        }
    }

    public static int frameRateSelectedID
    {
        get { return _frameRateSelectedID; }
        set
        {
            if (value < 0)
                value = frameRate.Length - 1;
            else if (value > frameRate.Length - 1)
                value = 0;

            // Frame cap and physics step come from the same index, so they move together: index 1
            // gives 30 FPS and a 0.033333 s step, index 3 gives no cap and 0.02 s.
            if (_frameRateSelectedID != value)
            {
                _frameRateSelectedID = value;

                Application.targetFrameRate = frameRateValues[value];
                Time.fixedDeltaTime = fixedDeltaTimeValues[value];
            }
        }
    }

    public static int resolutionSelectedID
    {
        get { return _resolutionSelectedID; }
        set
        {
            // Wraps against the width table; the height and label tables also have four entries,
            // so the same index is valid for all three.
            if (value < 0)
                value = resolutionWidthValues.Length - 1;
            else if (value > resolutionWidthValues.Length - 1)
                value = 0;

            if (_resolutionSelectedID != value)
            {
                _resolutionSelectedID = value;

                // Always requests fullscreen; index 3 asks for the size Screen reported during
                // Awake, and lower indices for the truncated fractions of it.
                Screen.SetResolution(resolutionWidthValues[value], resolutionHeightValues[value], true);
            }
        }
    }

    //> POST-PROCESSING
    public static int bloomQualitySelectedID
    {
        get { return _bloomQualitySelectedID; }
        set
        {
            if (value < 0)
                value = bloomQuality.Length - 1;
            else if (value > bloomQuality.Length - 1)
                value = 0;

            if (_bloomQualitySelectedID != value)
            {
                _bloomQualitySelectedID = value;

                if (UpdateBloomQualityEvent != null)
                    UpdateBloomQualityEvent(value);
            }
        }
    }

    public static int ssaoQualitySelectedID
    {
        get { return _ssaoQualitySelectedID; }
        set
        {
            if (value < 0)
                value = ssaoQuality.Length - 1;
            else if (value > ssaoQuality.Length - 1)
                value = 0;

            if (_ssaoQualitySelectedID != value)
            {
                _ssaoQualitySelectedID = value;

                if (UpdateSSAOQualityEvent != null)
                    UpdateSSAOQualityEvent(value);
            }
        }
    }

    public static int sunShaftsQualitySelectedID
    {
        get { return _sunShaftsQualitySelectedID; }
        set
        {
            if (value < 0)
                value = sunShaftsQuality.Length - 1;
            else if (value > sunShaftsQuality.Length - 1)
                value = 0;

            if (_sunShaftsQualitySelectedID != value)
            {
                _sunShaftsQualitySelectedID = value;

                if (UpdateSunShaftsQualityEvent != null)
                    UpdateSunShaftsQualityEvent(value);
            }
        }
    }

    public static int fogQualitySelectedID
    {
        get { return _fogQualitySelectedID; }
        set
        {
            if (value < 0)
                value = fogQuality.Length - 1;
            else if (value > fogQuality.Length - 1)
                value = 0;

            if (_fogQualitySelectedID != value)
            {
                _fogQualitySelectedID = value;

                if (UpdateFogQualityEvent != null)
                    UpdateFogQualityEvent(value);
            }
        }
    }

    public static int lensFlareQualitySelectedID
    {
        get { return _lensFlareQualitySelectedID; }
        set
        {
            if (value < 0)
                value = lensFlareQuality.Length - 1;
            else if (value > lensFlareQuality.Length - 1)
                value = 0;

            if (_lensFlareQualitySelectedID != value)
            {
                _lensFlareQualitySelectedID = value;

                if (UpdateLensFlareQualityEvent != null)
                    UpdateLensFlareQualityEvent(value);
            }
        }
    }

    public static int toneMappingQualitySelectedID
    {
        get { return _toneMappingQualitySelectedID; }
        set
        {
            if (value < 0)
                value = toneMappingQuality.Length - 1;
            else if (value > toneMappingQuality.Length - 1)
                value = 0;

            if (_toneMappingQualitySelectedID != value)
            {
                _toneMappingQualitySelectedID = value;

                if (UpdateToneMappingQualityEvent != null)
                    UpdateToneMappingQualityEvent(value);
            }
        }
    }

    public static int cloudsQualitySelectedID
    {
        get { return _cloudsQualitySelectedID; }
        set
        {
            if (value < 0)
                value = cloudsQuality.Length - 1;
            else if (value > cloudsQuality.Length - 1)
                value = 0;

            if (_cloudsQualitySelectedID != value)
            {
                _cloudsQualitySelectedID = value;

                if (UpdateCloudsQualityEvent != null)
                    UpdateCloudsQualityEvent(value);
            }
        }
    }

    public static int reflectionQualitySelectedID
    {
        get { return _reflectionQualitySelectedID; }
        set
        {
            if (value < 0)
                value = reflectionQuality.Length - 1;
            else if (value > reflectionQuality.Length - 1)
                value = 0;

            if (_reflectionQualitySelectedID != value)
            {
                _reflectionQualitySelectedID = value;

                // Index 0 turns realtime reflection probes off for the whole project and any other
                // index turns them on; listeners tell Low from High.
                if (value == 0)
                    QualitySettings.realtimeReflectionProbes = false;
                else
                    QualitySettings.realtimeReflectionProbes = true;

                if (UpdateReflectionsQualityEvent != null)
                    UpdateReflectionsQualityEvent(value);
            }
        }
    }

    //Lights
    public static int shadowQualitySelectedID
    {
        get { return _shadowQualitySelectedID; }
        set
        {
            if (value < 0)
                value = shadowQuality.Length - 1;
            else if (value > shadowQuality.Length - 1)
                value = 0;

            if (_shadowQualitySelectedID != value)
            {
                _shadowQualitySelectedID = value;

                // On the "Imagination Technologies" vendor the new index is stored, but no event
                // is raised.
                if (SystemInfo.graphicsDeviceVendor != "Imagination Technologies")
                    if (UpdateShadowQualityEvent != null)
                        UpdateShadowQualityEvent(value);
            }
        }
    }

    public static int lightQualitySelectedID
    {
        get { return _lightQualitySelectedID; }
        set
        {
            if (value < 0)
                value = lightQuality.Length - 1;
            else if (value > lightQuality.Length - 1)
                value = 0;

            // Stored and raised on every assignment, so assigning the current index again makes
            // listeners re-apply it.
            _lightQualitySelectedID = value;

            if (UpdateLightQualityEvent != null)
                UpdateLightQualityEvent(value);
        }
    }

    public static bool lightLayerMaskShowAll
    {
        get { return _lightLayerMaskShowAll; }
        set
        {
            // Only a change goes further, and a change needs instance set by Awake, since the
            // branch below reads its layer masks.
            if (_lightLayerMaskShowAll != value)
            {
                _lightLayerMaskShowAll = value;

                LayerMask passedLayer;

                if (value)
                    passedLayer = instance.lightLayerMaskAll;
                else
                    passedLayer = instance.lightLayerMaskPlayersOnly;

                if (UpdateLightLayerMaskEvent != null)
                    UpdateLightLayerMaskEvent(value);
            }
        }
    }

    public static bool placeHolderItemsShow
    {
        get { return _placeHolderItemsShow; }
        set
        {
            // Change-only, like the post-processing setters: assigning the current flag raises
            // nothing.
            if (_placeHolderItemsShow != value)
            {
                _placeHolderItemsShow = value;

                if (UpdatePlaceHolderItemsShowEvent != null)
                    UpdatePlaceHolderItemsShowEvent(value);
            }
        }
    }
}
