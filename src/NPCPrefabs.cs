/*
 * Turns the Inspector-assigned npcPrefabs array into a static lookup keyed by name during Awake.
 * GetNPCPrefab returns null before Awake or for an unknown name.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCPrefabs : MonoBehaviour {
	
	public GameObject[] npcPrefabs;
	static Dictionary<string, GameObject> _npcPrefabs;
	public static NPCPrefabs instance;

	private void Awake(){
				
		_npcPrefabs = new Dictionary<string, GameObject> ();
		
		for (int i = 0; i < npcPrefabs.Length; i++) {
			// Later prefabs with an already-used name are skipped, so the earliest array entry
			// wins.
			if(!_npcPrefabs.ContainsKey(npcPrefabs[i].name)){
				_npcPrefabs.Add(npcPrefabs[i].name, npcPrefabs[i]);
			}
		}
		
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	public static GameObject GetNPCPrefab(string name){
				
		if (_npcPrefabs == null)
			return null;
				
		if (!_npcPrefabs.ContainsKey (name)) {
						return null;
				}
				
		return _npcPrefabs [name];
	}
}
