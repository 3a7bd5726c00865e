/*
 * On click, removes a map from favorites and hides its own button; guests lose this component in
 * Awake, so their clicks do nothing.
 */
using UnityEngine;


public class ButtonMapDeleteFavorite : MonoBehaviour
{
	[System.NonSerialized] public long objectID;

	void Awake()
	{
		if (GameManager.isLoggedInAsGuest)
		{
			Destroy(this);
		}
	}

	void OnClick()
	{
		if (!GameManager.isLoggedInAsGuest)
		{	
			if (objectID != 0) 
			{
				GameManager.instance.DeleteMapFavorite(objectID);
				this.gameObject.SetActive(false);
			}
			else
			{
				Debug.Log("No objectID");
			}
		}
	}
}
