/*
 * Pushes this object's inspector choice into QualityManager.lightLayerMaskShowAll during Awake,
 * but only when a QualityManager instance already exists.
 */
using UnityEngine;

public class SetLightLayerMask : MonoBehaviour {

    //Inspector
    public bool lightLayerMaskAll = true;

    void Awake()
    {
        if (QualityManager.instance != null)
        {
            QualityManager.lightLayerMaskShowAll = lightLayerMaskAll;
        }
    }
}
