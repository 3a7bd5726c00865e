/*
 * Holds the map profiles and name cache that MapListManager clears and refills, shared through a
 * static instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapListObjects : MonoBehaviour {

	public static MapListObjects instance;
	
	//HOOKUPS
	public Dictionary<long, MapProfile> mapListObjectsByID = new Dictionary<long, MapProfile>();
	public Dictionary<string, string> nameCache = new Dictionary<string, string>();
	
	void Awake() {
		instance = this;
	}
	
	void OnDestroy() {
		instance = null;
	}
	
}
