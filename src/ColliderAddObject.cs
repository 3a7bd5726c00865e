/*
 * On a UI click, casts a ray from the touch point into the scene and places the builder's selected
 * prefab type where the ray hits, with x and z snapped by that prefab's snap type. If a
 * GameManager exists, the add is sent as a request through it. Otherwise the object is added
 * locally, with an id taken from BuilderActions' counter. In both cases the next added object is
 * flagged to be selected.
 */
using UnityEngine;

public class ColliderAddObject : MonoBehaviour 
{
	public LayerMask rayLayerMask;
	public Camera rayCamera;
	[System.NonSerialized]
	public Color newObjectColor1 = new Color(0.929f, 0.879f, 0.776f);

	private void OnClick ()
	{
		if (BuilderManager.instance != null)
		{
			// Passes when there is no GameManager at all, or when the menu is showing the builder
			// screen.
			if (GameManager.instance == null || (GameManager.instance != null && GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.instance_BUILDER))
			{
				if (BuilderManager.instance.selectedPrefabTypeIDToAdd != 0)
				{
					if (rayCamera != null)
					{
						// This object's own collider is switched off during the raycast so the ray
						// is not stopped by the click surface, and it is switched back on
						// afterwards.
						gameObject.GetComponent<Collider>().enabled = false;
						RaycastHit hit = new RaycastHit();
						Ray ray = rayCamera.ScreenPointToRay(UICamera.currentTouch.pos);
				        if (Physics.Raycast(ray, out hit, 2000.0f, rayLayerMask))
				        {
							if (GameManager.instance != null)
							{
								GameManager.instance.RequestAddMapObjectDetailed(BuilderManager.instance.selectedPrefabTypeIDToAdd, BuilderObjects.mapObjectPrefabsDictionary[BuilderManager.instance.selectedPrefabTypeIDToAdd].displayName, false, 1, true, MathUtilsExtended.GetFloatBySnapType(hit.point.x, BuilderObjects.mapObjectPrefabsDictionary[BuilderManager.instance.selectedPrefabTypeIDToAdd].mapObjectSnapType), hit.point.y, MathUtilsExtended.GetFloatBySnapType(hit.point.z, BuilderObjects.mapObjectPrefabsDictionary[BuilderManager.instance.selectedPrefabTypeIDToAdd].mapObjectSnapType), 0.0f, 0.0f, ColorUtils.ColorToHex(newObjectColor1));
								BuilderActions.instance.selectNextObjectAdded = true;
							}
							else
							{
								// The counter is incremented before it is read, so each local
								// object gets a fresh id; a counter at 7 gives id 8 and a name of
								// the display name followed by 8.
								BuilderActions.instance.mapObjectsUniqueIDCounter++;
								long newUID = BuilderActions.instance.mapObjectsUniqueIDCounter;
								string newName = BuilderObjects.mapObjectPrefabsDictionary[BuilderManager.instance.selectedPrefabTypeIDToAdd].displayName + BuilderActions.instance.mapObjectsUniqueIDCounter.ToString();
								BuilderActions.instance.AddMapObject(newUID, newName, BuilderManager.instance.selectedPrefabTypeIDToAdd, false, 1, true, MathUtilsExtended.GetFloatBySnapType(hit.point.x, BuilderObjects.mapObjectPrefabsDictionary[BuilderManager.instance.selectedPrefabTypeIDToAdd].mapObjectSnapType), hit.point.y, MathUtilsExtended.GetFloatBySnapType(hit.point.z, BuilderObjects.mapObjectPrefabsDictionary[BuilderManager.instance.selectedPrefabTypeIDToAdd].mapObjectSnapType), 0.0f, 0.0f, ColorUtils.ColorToHex(newObjectColor1));
								BuilderActions.instance.selectNextObjectAdded = true;
							}
				        }
						gameObject.GetComponent<Collider>().enabled = true;
					}
				}
				else
				{
					Debug.Log("No selectedUniqueObjectTypeID in EditorManager");
				}
			}
		}
		else
		{
			Debug.Log("No EditorManager instance");
		}
	}
}
