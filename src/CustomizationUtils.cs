/*
 * Paints every vertex of a mesh with one colour by building a full-length Color32 array and
 * assigning it in one step.
 */
using UnityEngine;

public class CustomizationUtils : MonoBehaviour {

    public static void VertexColorMesh(Mesh passedMesh, Color32 passedColor) {
        Color32[] colors = new Color32[passedMesh.vertices.Length];
        for (int i = 0; i < colors.Length; i++) {
            colors[i] = passedColor;
        }
            
        passedMesh.colors32 = colors;
    }
}
