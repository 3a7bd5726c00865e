/*
 * Each frame builds the processing message, adding the scene load percentage when GameManagerMenu
 * asks for progress, and calls LoadSceneFinished once the async load reports it is done.
 */
using UnityEngine;

public class LoadingController : MonoBehaviour {

	private float percentCurrent = 0;
	private string processingMessageCombined = string.Empty;

	void Update () {

		if (GameManagerMenu.thisInstance.showProcessingMessageProgress) {

			if (AssetBundleSceneLoader.thisInstance.async != null) {

				percentCurrent = AssetBundleSceneLoader.thisInstance.async.progress * 100f;

				// With N0 the percent is rounded to a whole number, so a progress of 0.456 shows
				// as "46%".
				GameManagerMenu.thisInstance.processingMessageProgress = string.Format ("{0:N0}%", percentCurrent);

				if (AssetBundleSceneLoader.thisInstance.async.isDone) {
					// LoadSceneFinished clears async, so progress is read before it.
					AssetBundleSceneLoader.thisInstance.LoadSceneFinished();
				}
			}

			processingMessageCombined = GameManagerMenu.thisInstance.processingMessage + " " + GameManagerMenu.thisInstance.processingMessageProgress;
		} else {
			processingMessageCombined = GameManagerMenu.thisInstance.processingMessage;
		}
		
		// The bar is updated only while a load is running and the truncated percent is below 100.
		// At 99.6, for example, the cast gives 99, so an update still goes out.
		if (LoadingManager.instance != null && AssetBundleSceneLoader.thisInstance != null && AssetBundleSceneLoader.thisInstance.async != null && (int)percentCurrent != 100) {
			LoadingManager.instance.UpdateLoadingPercent (percentCurrent, processingMessageCombined);
		}
	}

}
