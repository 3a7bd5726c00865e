/*
 * Turns static quality selections into settings on the active terrain. The selected IDs index the
 * label arrays and also drive the numbers: Awake applies them once through UpdateTerrain. An
 * optional tree light is switched on only when tree distance is above its lowest step.
 */
using UnityEngine;

public class TerrainQualityController : MonoBehaviour {

    // --------- REFERENCES ----------

    public static TerrainQualityController thisInstance;
    public Light treeLight;


    // --------- VARIABLES ----------

    public static bool allowTerrainSettings = false;


    public static string[] terrainQuality = new string[]{"LOW","MEDIUM","HIGH","ULTRA"};
    public static int terrainQualitySelectedID = 0;

    public static string[] treeDistance = new string[]{"VERY LOW","LOW","MEDIUM","HIGH","VERY HIGH","ULTRA"};
    public static int treeDistanceSelectedID = 0;

    public static string[] detailObjectDistance = new string[]{"OFF","LOW","MEDIUM","HIGH","VERY HIGH","ULTRA"};
    public static int detailObjectDistanceSelectedID = 0;


    // --------- INITIALIZATION ----------

    public void Awake () {
        UpdateTerrain ();
    }

    public void Start () {
        // thisInstance is assigned in Start, so it is still unset while any Awake runs, including
        // this one.
        thisInstance = this;
    }
	
    // --------- UPDATE TERRAIN ----------

    public void UpdateTerrain () {
        // Both values scale with twice the detail index: index 0 gives density 0 and distance 0,
        // and index 5 ("ULTRA") gives density 2.0 and distance 100.
        Terrain.activeTerrain.detailObjectDensity = (0.2f*(detailObjectDistanceSelectedID*2));
        Terrain.activeTerrain.detailObjectDistance = (10*(detailObjectDistanceSelectedID*2));

        Terrain.activeTerrain.treeBillboardDistance = treeDistanceSelectedID*20;
        // Index 0 gives billboard distance 0, tree distance 250 and full-LOD count 0, while index
        // 5 gives 100, 1250 and 25.
        Terrain.activeTerrain.treeDistance = 250+(treeDistanceSelectedID*200);
        Terrain.activeTerrain.treeMaximumFullLODCount = treeDistanceSelectedID*treeDistanceSelectedID;

        // The basemap distance follows the tree index, not the terrain quality index: 256 at index
        // 0 and 1536 at index 5.
        Terrain.activeTerrain.basemapDistance = 256+(treeDistanceSelectedID*256);

        if (treeLight != null) {
            if (treeDistanceSelectedID > 0) {
                if (treeLight.enabled == false) {
                    treeLight.enabled = true;
                }
            }
            else if (treeLight.enabled == true) {
                treeLight.enabled = false;
            }
        }

    }


}
