using UnityEngine;

/// <summary>
/// Loads a prefab from Resources and puts a copy of it into the scene.
/// </summary>
public class LoadResource
{
	/// <summary>
	/// Returns the new instance.
	/// </summary>
	public static T Load<T>(string path) where T : UnityEngine.Object
	{
		return UnityEngine.Object.Instantiate<T>(Resources.Load<T>(path));
	}
}
