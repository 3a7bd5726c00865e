using UnityEngine;

/*
This class is used on created prefabs of the objects available in the Map Builder, 
especially object colliders that will monitor object zone boundaries, or adjust settings accordingly for things such as:
Enabling First Floor Only objects
Enabling Roof Only objects
Enabling Roof Blockers
*/
public class MapObjectProperties : MonoBehaviour
{
	[System.NonSerialized]
    public long objectID = 0;
	public MapObjectSnapType mapObjectSnapType = MapObjectSnapType.Integer;
	public Collider boundaryCollider;
	public Collider boundaryCube;
	public GameObject[] firstFloorOnly;
	public GameObject[] firstFloorExcluded;
	public GameObject[] roofOnly;
	public GameObject[] roofBlockers;
	public bool enableColorPicker1;
	public bool enableColorPicker2;
	public bool enableColorPicker3;
	[System.NonSerialized]
	public Color objectColor1 = Color.white;
	[System.NonSerialized]
	public Color objectColor2 = Color.white;
	[System.NonSerialized]
	public Color objectColor3 = Color.white;
	public VertexColoring[] vertexColoringArray;
	
	/// <summary>
	/// Falls back to a collider on this object; in the builder the boundary collider's object is
	/// switched on so placement can use it.
	/// </summary>
	void Awake() {
		if (boundaryCollider == null) {
			if (gameObject.GetComponent<Collider>() != null) {
				boundaryCollider = gameObject.GetComponent<Collider>();
			}
		}
		if (boundaryCollider != null && BuilderSetIsBuilder.isBuilder) {
			boundaryCollider.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Null entries in the array are skipped.
	/// </summary>
	public void UpdateColorMeshFromCustomMOColors() {
		if (vertexColoringArray != null) {
			for (int i = 0; i < vertexColoringArray.Length; i++) {
				if (vertexColoringArray[i] != null) {
					vertexColoringArray[i].UpdateColorMeshFromCustomMOColors();
				}
			}
		}
	}
	
	/// <summary>
	/// Null entries in these arrays are not skipped, so each slot must be filled in the inspector.
	/// </summary>
	public void EnableFirstFloorOnlyObjects(bool passedEnable) {
		if (firstFloorOnly != null) {
			for (int i = 0; i < firstFloorOnly.Length; i++) {
				firstFloorOnly[i].SetActive(passedEnable);
			}
		}
	}
	
	public void EnableFirstFloorExcludedObjects(bool passedEnable) {
		if (firstFloorExcluded != null) {
			for (int i = 0; i < firstFloorExcluded.Length; i++) {
				firstFloorExcluded[i].SetActive(passedEnable);
			}
		}
	}
	
	public void EnableRoofOnlyObjects(bool passedEnable) {
		if (roofOnly != null) {
			for (int i = 0; i < roofOnly.Length; i++) {
				roofOnly[i].SetActive(passedEnable);
			}
		}
	}
	
	public void EnableRoofBlockers(bool passedEnable) {
		if (roofBlockers != null) {
			for (int i = 0; i < roofBlockers.Length; i++) {
				roofBlockers[i].SetActive(passedEnable);
			}
		}
	}

}
