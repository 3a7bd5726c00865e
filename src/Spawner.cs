using UnityEngine;

/// <summary>
/// Removes spawned objects (bullets, dead bodies) from the scene.
/// </summary>
public class Spawner
{
	public static void Destroy(GameObject go)
	{
		Object.Destroy(go);
	}
}
