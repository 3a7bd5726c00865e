/*
 * Blanks this object's TextMesh at Start and records the start time; Update does nothing.
 */
using UnityEngine;

public class chatclear : MonoBehaviour
{
	public float lastupdate;
	public float elapsedtime;

	void Start ()
	{
		transform.GetComponent<TextMesh>().text = "";
		lastupdate = Time.time;
	}

	void Update ()
	{
	}
}
