/*
 * Has no behaviour of its own; Start and Update are empty.
 */
using UnityEngine;

public class ColliderAllowDrag : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}
}
