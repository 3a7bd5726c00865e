/*
 * While enabled, listens to QualityManager's placeholder-show event and turns on or off every
 * Renderer on this object and all its descendants to match the event's value. Because it
 * subscribes in OnEnable and unsubscribes in OnDisable, disabled objects ignore the event.
 */
using UnityEngine;

public class PlaceHolderController : MonoBehaviour
{
	public Renderer cachedRenderer;
	
	private void OnEnable ()
	{
		QualityManager.UpdatePlaceHolderItemsShowEvent += UpdatePlaceHolderItemsShow;
	}

	private void OnDisable ()
	{
		QualityManager.UpdatePlaceHolderItemsShowEvent -= UpdatePlaceHolderItemsShow;
	}

	public void UpdatePlaceHolderItemsShow (bool value)
	{
		Debug.Log("UpdatePlaceHolderItemsShow = " + value);
		UpdateRendererEnabled(gameObject, value);
	}

    private void UpdateRendererEnabled (GameObject passedGameObject, bool value)
    {
		cachedRenderer = passedGameObject.GetComponent<Renderer>();
		if (cachedRenderer != null)
		{
			cachedRenderer.enabled = value;
		}
		if (passedGameObject.transform.childCount > 0)
		{
			for (int i = 0; i < passedGameObject.transform.childCount; i++)
			{
				UpdateRendererEnabled(passedGameObject.transform.GetChild(i).gameObject, value);
			}
		}
	}
}
