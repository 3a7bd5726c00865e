/*
 * Graphics settings panel that shows the current choice for each quality option kept as static
 * data on QualityManager. Each option is an array of entries plus a selected index, and its label
 * shows the entry at that index. Every entry except frame rate is passed through Localization.Get
 * first. UpdateValues redraws every label and shows the advanced group only when es3DesktopEnabled
 * is true, while each Increase or Decrease handler changes one index and redraws only that label.
 * Changes that other code makes to QualityManager appear here only after UpdateValues is called
 * again.
 */
using UnityEngine;

public class VideoManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other code can call UpdateValues through VideoManager.instance; it is never
    /// cleared here.
    /// </summary>
    public static VideoManager instance;

    /// <summary>
    /// Each label pairs with one QualityManager array and index, and most share the option's name.
    /// The exceptions are level of detail, which reads cameraDrawDistance, color correction, which
    /// reads toneMappingQuality, and ambient occlusion, which reads ssaoQuality.
    /// </summary>
    public UILabel shaderQualityValueLabel;
    public UILabel textureQualityValueLabel;
    public UILabel antiAliasQualityValueLabel;
    public UILabel frameRateQualityValueLabel;
    public UILabel levelOfDetailQualityValueLabel;
    public UILabel bloomQualityValueLabel;
    public UILabel cloudsQualityValueLabel;
    public UILabel lensFlareQualityValueLabel;
    public UILabel shadowsQualityValueLabel;
    public UILabel lightQualityValueLabel;
    /// <summary>
    /// Shown or hidden only by UpdateValues, not by the handlers below, so a change to
    /// es3DesktopEnabled takes effect here only after UpdateValues runs.
    /// </summary>
    public GameObject advancedGraphicsParent;
    public UILabel colorCorrectionQualityValueLabel;
    public UILabel ambientOcclusionQualityValueLabel;
    public UILabel sunShaftsQualityValueLabel;
    public UILabel reflectionQualityValueLabel;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Fills every label once the panel starts, since each handler only redraws the label it
        // changes.
        UpdateValues();
    }

    public void UpdateValues()
    {
        // The group's active state follows es3DesktopEnabled on every call, so it is hidden again
        // if the flag turns false.
        if (QualityManager.es3DesktopEnabled == true)
        {
            advancedGraphicsParent.SetActive(true);
        }
        else
        {
            advancedGraphicsParent.SetActive(false);
        }
        // The stored entry is a key for Localization.Get, so the label shows its text in the
        // current language.
        shaderQualityValueLabel.text = Localization.Get(QualityManager.shaderQuality[QualityManager.shaderQualitySelectedID]);
        textureQualityValueLabel.text = Localization.Get(QualityManager.textureQuality[QualityManager.textureQualitySelectedID]);
        antiAliasQualityValueLabel.text = Localization.Get(QualityManager.antiAliasQuality[QualityManager.antiAliasQualitySelectedID]);
        // Frame rate entries skip Localization.Get and appear exactly as stored.
        frameRateQualityValueLabel.text = QualityManager.frameRate[QualityManager.frameRateSelectedID];
        levelOfDetailQualityValueLabel.text = Localization.Get(QualityManager.cameraDrawDistance[QualityManager.cameraDrawDistanceSelectedID]);
        bloomQualityValueLabel.text = Localization.Get(QualityManager.bloomQuality[QualityManager.bloomQualitySelectedID]);
        cloudsQualityValueLabel.text = Localization.Get(QualityManager.cloudsQuality[QualityManager.cloudsQualitySelectedID]);
        lensFlareQualityValueLabel.text = Localization.Get(QualityManager.lensFlareQuality[QualityManager.lensFlareQualitySelectedID]);
        shadowsQualityValueLabel.text = Localization.Get(QualityManager.shadowQuality[QualityManager.shadowQualitySelectedID]);
        lightQualityValueLabel.text = Localization.Get(QualityManager.lightQuality[QualityManager.lightQualitySelectedID]);
        // The last four labels are filled the same way whether or not the advanced group is
        // visible.
        colorCorrectionQualityValueLabel.text = Localization.Get(QualityManager.toneMappingQuality[QualityManager.toneMappingQualitySelectedID]);
        ambientOcclusionQualityValueLabel.text = Localization.Get(QualityManager.ssaoQuality[QualityManager.ssaoQualitySelectedID]);
        sunShaftsQualityValueLabel.text = Localization.Get(QualityManager.sunShaftsQuality[QualityManager.sunShaftsQualitySelectedID]);
        reflectionQualityValueLabel.text = Localization.Get(QualityManager.reflectionQuality[QualityManager.reflectionQualitySelectedID]);
    }

    /// <summary>
    /// Each Decrease/Increase pair moves its index by one and then redraws only its own label.
    /// QualityManager's setters wrap the index around past the first or last entry.
    /// </summary>
    public void DecreaseShaderQuality()
    {
        // The index changes before the label is read, so the label shows the entry at the new
        // index; for example, index 2 becomes 1 and the label shows entry 1.
        QualityManager.shaderQualitySelectedID--;
        shaderQualityValueLabel.text = Localization.Get(QualityManager.shaderQuality[QualityManager.shaderQualitySelectedID]);
    }

    public void IncreaseShaderQuality()
    {
        // The same pattern runs upward: index 1 becomes 2 and the label shows entry 2 of
        // shaderQuality.
        QualityManager.shaderQualitySelectedID++;
        shaderQualityValueLabel.text = Localization.Get(QualityManager.shaderQuality[QualityManager.shaderQualitySelectedID]);
    }

    public void DecreaseTextureQuality()
    {
        QualityManager.textureQualitySelectedID--;
        textureQualityValueLabel.text = Localization.Get(QualityManager.textureQuality[QualityManager.textureQualitySelectedID]);
    }

    public void IncreaseTextureQuality()
    {
        QualityManager.textureQualitySelectedID++;
        textureQualityValueLabel.text = Localization.Get(QualityManager.textureQuality[QualityManager.textureQualitySelectedID]);
    }

    /// <summary>
    /// These handlers change only the stored index and its label; nothing in this class applies the
    /// setting to rendering.
    /// </summary>
    public void DecreaseAntiAliasQuality()
    {
        QualityManager.antiAliasQualitySelectedID--;
        antiAliasQualityValueLabel.text = Localization.Get(QualityManager.antiAliasQuality[QualityManager.antiAliasQualitySelectedID]);
    }

    public void IncreaseAntiAliasQuality()
    {
        QualityManager.antiAliasQualitySelectedID++;
        antiAliasQualityValueLabel.text = Localization.Get(QualityManager.antiAliasQuality[QualityManager.antiAliasQualitySelectedID]);
    }

    /// <summary>
    /// Frame rate is the one pair that shows its entry without localizing it.
    /// </summary>
    public void DecreaseFrameRateQuality()
    {
        QualityManager.frameRateSelectedID--;
        frameRateQualityValueLabel.text = QualityManager.frameRate[QualityManager.frameRateSelectedID];
    }

    public void IncreaseFrameRateQuality()
    {
        QualityManager.frameRateSelectedID++;
        frameRateQualityValueLabel.text = QualityManager.frameRate[QualityManager.frameRateSelectedID];
    }

    /// <summary>
    /// Level of detail steps cameraDrawDistanceSelectedID, so the label's name and the
    /// QualityManager field differ.
    /// </summary>
    public void DecreaseLevelOfDetailQuality()
    {
        QualityManager.cameraDrawDistanceSelectedID--;
        levelOfDetailQualityValueLabel.text = Localization.Get(QualityManager.cameraDrawDistance[QualityManager.cameraDrawDistanceSelectedID]);
    }

    public void IncreaseLevelOfDetailQuality()
    {
        QualityManager.cameraDrawDistanceSelectedID++;
        levelOfDetailQualityValueLabel.text = Localization.Get(QualityManager.cameraDrawDistance[QualityManager.cameraDrawDistanceSelectedID]);
    }

    public void DecreaseBloomQuality()
    {
        QualityManager.bloomQualitySelectedID--;
        bloomQualityValueLabel.text = Localization.Get(QualityManager.bloomQuality[QualityManager.bloomQualitySelectedID]);
    }

    public void IncreaseBloomQuality()
    {
        QualityManager.bloomQualitySelectedID++;
        bloomQualityValueLabel.text = Localization.Get(QualityManager.bloomQuality[QualityManager.bloomQualitySelectedID]);
    }

    public void DecreaseCloudsQuality()
    {
        QualityManager.cloudsQualitySelectedID--;
        cloudsQualityValueLabel.text = Localization.Get(QualityManager.cloudsQuality[QualityManager.cloudsQualitySelectedID]);
    }

    public void IncreaseCloudsQuality()
    {
        QualityManager.cloudsQualitySelectedID++;
        cloudsQualityValueLabel.text = Localization.Get(QualityManager.cloudsQuality[QualityManager.cloudsQualitySelectedID]);
    }

    public void DecreaseLensFlareQuality()
    {
        QualityManager.lensFlareQualitySelectedID--;
        lensFlareQualityValueLabel.text = Localization.Get(QualityManager.lensFlareQuality[QualityManager.lensFlareQualitySelectedID]);
    }

    public void IncreaseLensFlareQuality()
    {
        QualityManager.lensFlareQualitySelectedID++;
        lensFlareQualityValueLabel.text = Localization.Get(QualityManager.lensFlareQuality[QualityManager.lensFlareQualitySelectedID]);
    }

    public void DecreaseShadowsQuality()
    {
        QualityManager.shadowQualitySelectedID--;
        shadowsQualityValueLabel.text = Localization.Get(QualityManager.shadowQuality[QualityManager.shadowQualitySelectedID]);
    }

    public void IncreaseShadowsQuality()
    {
        QualityManager.shadowQualitySelectedID++;
        shadowsQualityValueLabel.text = Localization.Get(QualityManager.shadowQuality[QualityManager.shadowQualitySelectedID]);
    }

    public void DecreaseLightQuality()
    {
        QualityManager.lightQualitySelectedID--;
        lightQualityValueLabel.text = Localization.Get(QualityManager.lightQuality[QualityManager.lightQualitySelectedID]);
    }

    public void IncreaseLightQuality()
    {
        QualityManager.lightQualitySelectedID++;
        lightQualityValueLabel.text = Localization.Get(QualityManager.lightQuality[QualityManager.lightQualitySelectedID]);
    }

    /// <summary>
    /// Color correction steps the tone mapping index and shows a toneMappingQuality entry.
    /// </summary>
    public void DecreaseColorCorrectionQuality()
    {
        QualityManager.toneMappingQualitySelectedID--;
        colorCorrectionQualityValueLabel.text = Localization.Get(QualityManager.toneMappingQuality[QualityManager.toneMappingQualitySelectedID]);
    }

    public void IncreaseColorCorrectionQuality()
    {
        QualityManager.toneMappingQualitySelectedID++;
        colorCorrectionQualityValueLabel.text = Localization.Get(QualityManager.toneMappingQuality[QualityManager.toneMappingQualitySelectedID]);
    }

    /// <summary>
    /// Ambient occlusion steps the ssao index and shows an ssaoQuality entry.
    /// </summary>
    public void DecreaseAmbientOcclusionQuality()
    {
        QualityManager.ssaoQualitySelectedID--;
        ambientOcclusionQualityValueLabel.text = Localization.Get(QualityManager.ssaoQuality[QualityManager.ssaoQualitySelectedID]);
    }

    public void IncreaseAmbientOcclusionQuality()
    {
        QualityManager.ssaoQualitySelectedID++;
        ambientOcclusionQualityValueLabel.text = Localization.Get(QualityManager.ssaoQuality[QualityManager.ssaoQualitySelectedID]);
    }

    public void DecreaseSunShaftsQuality()
    {
        QualityManager.sunShaftsQualitySelectedID--;
        sunShaftsQualityValueLabel.text = Localization.Get(QualityManager.sunShaftsQuality[QualityManager.sunShaftsQualitySelectedID]);
    }

    public void IncreaseSunShaftsQuality()
    {
        QualityManager.sunShaftsQualitySelectedID++;
        sunShaftsQualityValueLabel.text = Localization.Get(QualityManager.sunShaftsQuality[QualityManager.sunShaftsQualitySelectedID]);
    }

    /// <summary>
    /// Reflection, like the other advanced options, can be stepped even while
    /// advancedGraphicsParent is hidden, since the handlers never check es3DesktopEnabled.
    /// </summary>
    public void DecreaseReflectionQuality()
    {
        QualityManager.reflectionQualitySelectedID--;
        reflectionQualityValueLabel.text = Localization.Get(QualityManager.reflectionQuality[QualityManager.reflectionQualitySelectedID]);
    }

    public void IncreaseReflectionQuality()
    {
        QualityManager.reflectionQualitySelectedID++;
        reflectionQualityValueLabel.text = Localization.Get(QualityManager.reflectionQuality[QualityManager.reflectionQualitySelectedID]);
    }
}
