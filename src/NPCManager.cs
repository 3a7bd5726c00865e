/*
 * Unity component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class NPCManager : MonoBehaviour {
	
	private void Start () {
	
	}
	
	private void Update () {
	
	}
}
