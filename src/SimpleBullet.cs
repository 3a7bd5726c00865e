/*
 * Moves the object along its forward axis at 200 units per second and hands it to Spawner.Destroy
 * once a second has passed since its latest enable.
 */
using UnityEngine;

public class SimpleBullet : MonoBehaviour {

    private float spawnTime;

    private Transform transformCache;
	
	private float speed = 200;
	private float lifeTime = 1;
	private float dist = 1000;
	private float despawnTime = 1;

    void OnEnable()
    {
        transformCache = transform;
		despawnTime = Time.time + lifeTime;
    }
	
	void Update(){
        transformCache.position = transformCache.position + transformCache.forward * speed * Time.deltaTime;

        if (Time.time > despawnTime)
        {
            Spawner.Destroy(gameObject);
        }
	}
}
