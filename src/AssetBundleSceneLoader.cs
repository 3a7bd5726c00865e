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
	/// Acts once a load: later calls find async cleared and do nothing.
	/// </summary>
	public void LoadSceneFinished()
	{
		if (async == null)
			return;
		async = null;

		if (GameManager.instance != null && !string.IsNullOrEmpty(callbackName))
		{
			GameManager.instance.gameObject.SendMessage(callbackName);
		}
		else
		{
			Debug.Log("LoadSceneFinished: no GameManager or callback for " + callbackName);
		}
	}
}
