using UnityEngine;

/// <summary>
/// Records whether a press began on this collider, until the click on it completes.
/// </summary>
public class ColliderSafeSelectionArea : MonoBehaviour
{
	public static ColliderSafeSelectionArea instance;
	public LayerMask rayLayerMask;
	public Camera rayCamera;
	[System.NonSerialized]
	public bool clickIsInSafeArea = false;
	
	void Awake ()
	{
		instance = this;
	}
	
	void OnDestroy ()
	{
		instance = null;	
	}
	
	/// <summary>
	/// Set on press and cleared on release or click, so it stays true only while a press that
	/// started here is still held.
	/// </summary>
	private void OnPress (bool isPressed)
	{
		Debug.Log("clickIsInSafeArea " + isPressed);
		clickIsInSafeArea = isPressed;
	}
	
	private void OnClick ()
	{
		Debug.Log("clickIsInSafeArea false");
		clickIsInSafeArea = false;
	}
}
