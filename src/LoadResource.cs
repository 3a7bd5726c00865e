using UnityEngine;

/// <summary>
/// Loads a prefab from Resources and puts a copy of it into the scene.
/// </summary>
public class LoadResource
{
	/// <summary>
	/// Returns the new instance, or null (logged) when nothing is found at the path.
	/// </summary>
	public static T Load<T>(string path) where T : UnityEngine.Object
	{
		T loaded = Resources.Load<T>(path);
		if (loaded == null)
		{
			Debug.Log("LoadResource: nothing to load at " + path);
			return null;
		}
		return UnityEngine.Object.Instantiate<T>(loaded);
	}
}
