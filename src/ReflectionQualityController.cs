/*
 * Keeps one reflection probe in line with the quality settings: it listens to the reflection and
 * shader quality events only while enabled, and on enable applies the current reflection index, or
 * index 2 when GameManager.instance is null.
 */
using UnityEngine;

public class ReflectionQualityController : MonoBehaviour {

    public ReflectionProbe reflectionProbe;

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

    public void UpdateReflectionQuality(int passedQualityID)
    {
        if (reflectionProbe != null)
        {
            // Index 0 disables the probe; 2 also turns on box projection, and every nonzero index
            // re-renders the probe at once.
            if (passedQualityID == 0)
        {
            reflectionProbe.enabled = false;
        }
        else
        {
            if (passedQualityID == 2)
                reflectionProbe.boxProjection = true;
            else
                reflectionProbe.boxProjection = false;

            reflectionProbe.enabled = true;
            reflectionProbe.RenderProbe();
        }

        }

        
    }

    public void UpdateShaderQuality(int passedQualityID)
    {
        if (reflectionProbe == null)
            return;

        // Shader index 3 gives intensity 2, index 2 gives 0.75, and 0 or 1 give 0.5.
        if (passedQualityID > 2)
            reflectionProbe.intensity = 2f;
        else if (passedQualityID == 2)
            reflectionProbe.intensity = 0.75f;
        else
            reflectionProbe.intensity = 0.5f;
    }
}
