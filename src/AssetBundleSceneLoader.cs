using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene asynchronously. LoadingController polls async for the progress bar and calls
/// LoadSceneFinished once it is done; the callback's name is then sent to GameManager.
/// </summary>
public class AssetBundleSceneLoader : MonoBehaviour
{
	public static AssetBundleSceneLoader thisInstance;

	[System.NonSerialized]
	public AsyncOperation async;

	private string callbackName = string.Empty;

	void Awake()
	{
		thisInstance = this;
	}

	public void LoadScene(string sceneName, string callback)
	{
		Debug.Log("LoadScene " + sceneName + ", callback = " + callback);
		callbackName = callback;
		async = SceneManager.LoadSceneAsync(sceneName);
	}

	/// <summary>
	/// Clears async, so LoadingController calls this once a load.
	/// </summary>
	public void LoadSceneFinished()
	{
		async = null;
		GameManager.instance.gameObject.SendMessage(callbackName);
	}
}
