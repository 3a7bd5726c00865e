/*
 * Keeps only the scene object tree that belongs to the current game mode. PackageInitializer
 * destroys the packages of every other mode, then activates the matching one, then runs
 * GameManager.instance.SceneSetup. SurvivalMMO and COOPSurvivalMMO share the MMO package, and FFA
 * uses referenceBRPackage. Awake publishes the component in the static thisInstance and OnDestroy
 * clears it.
 */
using UnityEngine;

public class ScenePackageManager : MonoBehaviour
{

    //Instance
    public static ScenePackageManager thisInstance;

    //References
    public GameObject referenceMMOPackage;
    public GameObject referenceTDMPackage;
    public GameObject referenceCTPPackage;
    public GameObject referenceBRPackage;

    void Awake()
    {
        //Instance this
        thisInstance = this;
    }

    void Start()
    {

    }

    void OnDestroy()
    {
        //Clear instance this
        thisInstance = null;
    }

    public void PackageInitializer()
    {

        // Removal and enabling use the same mode tests, so the matching package is never
        // destroyed; a mode outside these five would lose all four packages and enable none.
        PackageRemover();
        PackageEnabler();

        GameManager.instance.SceneSetup();
    }

    void PackageEnabler()
    {
        //Enable the package of the current game mode
            if (GameManager.currentGameMode == GameManager.GameModeTypes.SurvivalMMO || GameManager.currentGameMode == GameManager.GameModeTypes.COOPSurvivalMMO)
            {
                EnablePackage(referenceMMOPackage);
            }
            else if (GameManager.currentGameMode == GameManager.GameModeTypes.TDM)
            {
                EnablePackage(referenceTDMPackage);
            }
            else if (GameManager.currentGameMode == GameManager.GameModeTypes.CTP)
            {
                EnablePackage(referenceCTPPackage);
            }
            else if (GameManager.currentGameMode == GameManager.GameModeTypes.FFA)
            {
                EnablePackage(referenceBRPackage);
            }
    }

    void EnablePackage(GameObject passedPackageGameObject)
    {
        // Null references are skipped, so a scene can leave any mode's package unassigned.
        if (passedPackageGameObject != null) passedPackageGameObject.SetActive(true);
    }

    void PackageRemover()
    {
        //Remove the packages of other game modes
            if (GameManager.currentGameMode != GameManager.GameModeTypes.SurvivalMMO && GameManager.currentGameMode != GameManager.GameModeTypes.COOPSurvivalMMO)
            {
                RemovePackage(referenceMMOPackage);
            }
            if (GameManager.currentGameMode != GameManager.GameModeTypes.TDM)
            {
                RemovePackage(referenceTDMPackage);
            }
            if (GameManager.currentGameMode != GameManager.GameModeTypes.CTP)
            {
                RemovePackage(referenceCTPPackage);
            }
            if (GameManager.currentGameMode != GameManager.GameModeTypes.FFA)
            {
                RemovePackage(referenceBRPackage);
            }
    }

    void RemovePackage(GameObject passedPackageGameObject)
    {
        // Object.Destroy is deferred until after the current frame's update, so the removed
        // packages still exist while SceneSetup runs in the same call.
        if (passedPackageGameObject != null) Destroy(passedPackageGameObject);
    }
}
