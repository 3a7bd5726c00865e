/*
 * Static helpers for UI placement: one maps a world point through the game camera's viewport into
 * UI camera space, the others floor components, the UI variant also setting z to 0.
 */
using UnityEngine;

public class NGUIToolsExtended : MonoBehaviour
{
    public static Vector3 UIPositionAtGameObjectPosition(Camera gameCamera, Camera uiCamera, Vector3 gameObjectPosition)
    {
        return uiCamera.ViewportToWorldPoint(gameCamera.WorldToViewportPoint(gameObjectPosition));
    }

    public static Vector3 UIVector3FloorToInt(Vector3 pos)
    {
        pos.x = Mathf.FloorToInt(pos.x);
        pos.y = Mathf.FloorToInt(pos.y);
        pos.z = 0;
        return pos;
    }

    public static Vector3 Vector3FloorToInt(Vector3 pos)
    {
        pos.x = Mathf.FloorToInt(pos.x);
        pos.y = Mathf.FloorToInt(pos.y);
        pos.z = Mathf.FloorToInt(pos.z);
        return pos;
    }
}
