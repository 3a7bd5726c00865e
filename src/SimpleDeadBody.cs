/*
 * Hands the object to Spawner.Destroy once ten seconds have passed since its latest enable.
 */
using UnityEngine;

public class SimpleDeadBody : MonoBehaviour {

    private float spawnTime;
	
	private float lifeTime = 10;

    void OnEnable()
    {
        spawnTime = Time.time;
    }
	
	void Update(){

        if (Time.time > spawnTime + lifeTime)
        {
            Spawner.Destroy(gameObject);
        }
	}
}
