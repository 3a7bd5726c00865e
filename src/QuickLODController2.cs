/*
 * Shows one of two models of a character by its distance to VehicleManager.currentFPSPlayer, hides
 * both beyond GameManager.playerSeeDistance, and records the shown one in currentLodGameObject
 * (null when both are hidden); Awake scales the object uniformly by playerPrefabScale.
 */
using UnityEngine;

public class QuickLODController2 : MonoBehaviour {

    Transform target;

    public bool useLOD = false;

    [System.NonSerialized]
    public GameObject currentLodGameObject;

    int lod0SeeDistanceOrigin;

    public GameObject lod0;
    public GameObject weaponLod0;
    int lod0SeeDistance;
    public GameObject lod1;
    public GameObject weaponLod1;

    float dist;
    float lastTime = -1;

    void Awake()
    {
        transform.localScale = new Vector3(GameManager.instance.playerPrefabScale, GameManager.instance.playerPrefabScale, GameManager.instance.playerPrefabScale);
    }

    void Start()
    {
        // Starts as lod1 whatever useLOD says; with useLOD off, FixedUpdate never touches it or
        // either model.
        currentLodGameObject = lod1;
    }

    void FixedUpdate()
    {
       
        if (useLOD)
        {
            if (Time.time > lastTime)
            {
              

                //Offset distance
                lod0SeeDistance = lod0SeeDistanceOrigin + ((QualityManager.cameraDrawDistanceSelectedID * 20) + 5);

                //Set LOD
                dist = Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, transform.position);

                // lod0SeeDistance is lod0SeeDistanceOrigin, never assigned here so 0, plus index *
                // 20 + 5: at draw distance index 2 lod0 shows within 45 units and lod1 from there
                // to playerSeeDistance.
                if (dist > GameManager.playerSeeDistance)
                {
                    lod0.SetActive(false);
                    lod1.SetActive(false);

                    currentLodGameObject = null;
                }
                else if (dist > lod0SeeDistance)
                {
                    currentLodGameObject = lod1;

                    lod0.SetActive(false);
                    lod1.SetActive(true);

                }
                else
                {
                    currentLodGameObject = lod0;

                    lod0.SetActive(true);
                    lod1.SetActive(false);
                }

                // Throttles the check to once per second of game time: after a pass at 12.3 s the
                // next runs on the first FixedUpdate after 13.3 s.
                lastTime = Time.time + 1;
            }
        }
    }
}
