/*
 * At most once per update interval, measures the distance from this object to the player. It sends
 * a "TriggerNear" message to its own GameObject each time the player enters range, and leaving
 * range rearms it. The player is VehicleManager's current player when set, otherwise the object
 * found by tag at Start.
 */
using UnityEngine;

public class TriggerNear : MonoBehaviour
{
    public float distanceToTrigger = 3;
    Transform target;
    float currentDistanceToSee = 3;

	[System.NonSerialized]
    public bool isTriggered = false;
    float dist = 999;

    public float updateFrequency = 1.0f;
    private float updateInterval = 1.0f;
    private float lastTime = -1.0f;

    private string methodToTrigger = "TriggerNear";

    void Start()
    {
        // updateFrequency counts checks per second, so 2.0 gives one check every 0.5 seconds.
        updateInterval = 1 / updateFrequency;

        if (GameObject.FindWithTag("Player") != null)
        {
            target = GameObject.FindWithTag("Player").transform;
        }
        else if (GameObject.FindWithTag("TemporaryPlayer") != null)
        {
            target = GameObject.FindWithTag("TemporaryPlayer").transform;
        }
    }

    void Update()
    {
        if (Time.time > lastTime + updateInterval)
        {
            currentDistanceToSee = distanceToTrigger;

            // VehicleManager's current player takes priority; the tagged target from Start is only
            // the fallback.
            if (VehicleManager.currentFPSPlayer != null)
            {
                dist = Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position,transform.position);
            }
            else 
            {
                dist = Vector3.Distance(target.transform.position,transform.position);
            }

            // The message goes out only on the transition into range, and isTriggered stays true
            // until a check finds the player at or beyond distanceToTrigger.
            if (dist < currentDistanceToSee)
            {
                if (isTriggered == false)
                {
                    isTriggered = true;
                    gameObject.SendMessage(methodToTrigger);
                }
            }
            else if (isTriggered == true)
            {
                isTriggered = false;
            }

            lastTime = Time.time;
        }
    }
}
