/*
 * Unity component whose Start callback has an empty body.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviour {

	private void Start ()
	{
	
	}


}
