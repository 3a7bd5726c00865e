using UnityEngine;

public class ReflectionQualityController : MonoBehaviour {

    public ReflectionProbe reflectionProbe;

    /// <summary>
    /// Applies the current setting right away because setters fire only on change. Without a
    /// GameManager it uses High (2).
    /// </summary>
    void OnEnable()
    {
        QualityManager.UpdateReflectionsQualityEvent += UpdateReflectionQuality;
        QualityManager.UpdateShaderQualityEvent += UpdateShaderQuality;

        if(GameManager.instance != null)
        UpdateReflectionQuality(QualityManager.reflectionQualitySelectedID);
        else
            UpdateReflectionQuality(2);
    }

    void OnDisable()
    {
        QualityManager.UpdateReflectionsQualityEvent -= UpdateReflectionQuality;

        QualityManager.UpdateShaderQualityEvent -= UpdateShaderQuality;
    }

    public void UpdateReflectionQuality(int passedInt)
    {
        if (reflectionProbe != null)
        {
            // 0 disables the probe. 2 adds box projection. Any nonzero value re-renders the probe
            // once.
            if (passedInt == 0)
        {
            reflectionProbe.enabled = false;
        }
        else
        {
            if (passedInt == 2)
                reflectionProbe.boxProjection = true;
            else
                reflectionProbe.boxProjection = false;

            reflectionProbe.enabled = true;
            reflectionProbe.RenderProbe();
        }

        }

        
    }

    public void UpdateShaderQuality(int passedInt)
    {
        if (reflectionProbe == null)
            return;

        // Shader ID 3 gives intensity 2, ID 2 gives 0.75, and IDs 0 and 1 give 0.5. This runs only
        // on the event, not on enable.
        if (passedInt > 2)
            reflectionProbe.intensity = 2f;
        else if (passedInt == 2)
            reflectionProbe.intensity = 0.75f;
        else
            reflectionProbe.intensity = 0.5f;
    }
}
