using UnityEngine;

using DG.Tweening;

/// <summary>
/// Like a map object with content, but not linked to an actual map object.  Just makes an example of available content.
/// </summary>
public class SubMapObject {
    /// <summary>
    /// The game object in the scene.
    /// </summary>
    public GameObject subMapObject = null;

    /// <summary>
    /// The transform of the map object.
    /// </summary>
    public Transform subMapObjectTransform = null;

    /// <summary>
    /// The properties of this map object, like cost, image, and so forth.
    /// </summary>
    public MapObjectProperties mapObjectProperties = null;

    /// <summary>
    /// The level of this map object.  Level 1 indicates the initial level.
    /// </summary>
    public int level = 1;
}
