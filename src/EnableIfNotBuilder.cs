/*
 * At Start, activates the target unless in online builder mode; never deactivates it.
 */
using UnityEngine;


public class EnableIfNotBuilder : MonoBehaviour 
{
	public GameObject targetObject;

	// Use this for initialization
	void Start () 
	{
		if (targetObject != null)
		{
			if (BuilderUtils.IsInBuilderModeOnline() == false)
			{
				targetObject.SetActive(true);
			}
		}		
	}
}
