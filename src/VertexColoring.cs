/*
 * Recolours mesh vertex colours at Awake, either with one flat colour or by matching existing
 * vertex colours against ReplaceableColor slots. The flat colour is fixed, picked at random from a
 * list, or looked up from a theme manager; matched vertices get theme colours instead. Slots tied
 * to a custom map-object colour write alpha 0.1 as a marker. SwapCustomMOColors then makes each
 * such slot look for its new colour, so UpdateColorMeshFromCustomMOColors can later find those
 * vertices and repaint them from MapObjectProperties. The component's own mesh and each
 * targetMeshList entry go through the same routine.
 */
using UnityEngine;
using System;

/// <summary>
/// colorToReplace is the RGB to look for, and colorIsSet with colorToSet cache one chosen colour
/// per slot; the non-serialized fields start at their defaults on load.
/// </summary>
[System.Serializable]
public class ReplaceableColor {
	public CustomMOColor customMOColor;
	public ThemeTypes themeType;
	[System.NonSerialized]
	public Color colorToReplaceAfterSwap;
	public Color colorToReplace;
	[System.NonSerialized]
	public bool colorIsSet;
	[System.NonSerialized]
	public Color colorToSet;
}

public class VertexColoring : MonoBehaviour {
	public MapObjectProperties mapObjectProperties;
	public ThemeColorManager themeColorManager2;
	
	public ThemeColorTypes selfThemeType;
	public ThemeColorGenerics selfThemeGeneric;
	
	public bool self = false;
	public Color selfColor = Color.white;
	public Color[] colorList;
	public bool selectFromList = false;
	
	public MeshFilter[] targetMeshList;
	
	public ReplaceableColor[] replaceableColors;
	public bool useReplaceableColors = false;
	
	// Temporaries
	private Color vertexColor;
	private Color newColor;
	private Vector3 replaceRGB;
	private Vector3 vertexRGB;
	
	public virtual void Awake() {
		// Needs a theme manager from either the static instance or the assigned field, and the
		// static instance wins when both exist; this object also needs a MeshFilter.
		if (useReplaceableColors && (ThemeColorManager.instance != null || themeColorManager2 != null)) {
			ColorMeshFromReplaceables(GetComponent<MeshFilter>().mesh);
			if (targetMeshList != null) {
				for (int i = 0; (i < targetMeshList.Length); i++) {
					ColorMeshFromReplaceables(targetMeshList[i].mesh);
				}
			}
			// Swapping only after every mesh is coloured keeps all meshes matching the original
			// colorToReplace; swapping earlier would make later meshes look for the new colour.
			SwapCustomMOColors();
		}
		else { // Not using replaceable colors
			// If no list or theme source applies, selfColor keeps its inspector value.
			if (self || targetMeshList != null) {
				// Get color from color list
				if (selectFromList == true && colorList.Length > 0) {
					SelectColorFromList();
				}
				else { // Not selectFromList
					// Get color from theme type
					if (selfThemeType != ThemeColorTypes.None) { // use thme type to get data from theme manager for color
						if (ThemeColorManager.instance != null || themeColorManager2 != null) {
							selfColor = (ThemeColorManager.instance != null ? ThemeColorManager.instance : themeColorManager2).GetColorByType(selfThemeType);
						}
					}
					else if (selfThemeGeneric != ThemeColorGenerics.None) { // use theme generic to get data from theme manager for color
						// Reached only when selfThemeType is None, so a set theme type wins over a
						// generic.
						if (ThemeColorManager.instance != null || themeColorManager2 != null) {
							selfColor = (ThemeColorManager.instance != null ? ThemeColorManager.instance : themeColorManager2).GetColorByGenerics(selfThemeGeneric);
						}
					}
				}
				if (self) {
					// We are using ourself as well
					ColorMesh(GetComponent<MeshFilter>().mesh);
				}
				if (targetMeshList != null) {
					for (int i = 0; i < targetMeshList.Length; i++) {
						ColorMesh(targetMeshList[i].mesh);
					}
				}
			}
		}
	}
	
	public void SelectColorFromList() {
		// Random.Range with int bounds excludes the maximum, so any index from 0 to Length-1 can
		// be picked; for one entry both branches give index 0.
		if (colorList.Length == 1) {
			selfColor = colorList[0];
		}
		else {
			selfColor = colorList[UnityEngine.Random.Range(0,colorList.Length)];
		}
	}
	
	public void ColorMesh(Mesh meshSelf) {
		// Overwrites every vertex, alpha included, with selfColor.
		Color32[] colors = new Color32[meshSelf.vertices.Length];
		for (int i = 0; i < colors.Length; i++) {
			colors[i] = selfColor;
		}
		
		meshSelf.colors32 = colors;
	}
	
	/// <summary>
	/// Slots form the outer loop and vertices the inner one, and only RGB is compared, through
	/// MathUtilsExtended.V3Equal with tolerance 0.03.
	/// </summary>
	public void ColorMeshFromReplaceables(Mesh meshSelf) {
		Color32[] colors = meshSelf.colors32;
		
		for (int j = 0; j < replaceableColors.Length; j++) {
			for (int i = 0; i < colors.Length; i++) {
				vertexColor = colors[i];
				replaceRGB = new Vector3(replaceableColors[j].colorToReplace.r,replaceableColors[j].colorToReplace.g,replaceableColors[j].colorToReplace.b);
				vertexRGB = new Vector3(vertexColor.r,vertexColor.g,vertexColor.b);
				if (MathUtilsExtended.V3Equal(replaceRGB, vertexRGB, 0.03f)) {
					// The first matching vertex picks the slot's colour. Awake never resets
					// colorIsSet, so all later matches, in this mesh and the following meshes,
					// share that colour.
					if (!replaceableColors[j].colorIsSet) {
						replaceableColors[j].colorIsSet = true;
						replaceableColors[j].colorToSet = (ThemeColorManager.instance != null ? ThemeColorManager.instance : themeColorManager2).GetRandomColorByThemeType(replaceableColors[j].themeType);
						if (replaceableColors[j].customMOColor != CustomMOColor.None) {
							replaceableColors[j].colorToReplaceAfterSwap = replaceableColors[j].colorToSet;
						}
					}
					newColor = replaceableColors[j].colorToSet;
					if (replaceableColors[j].customMOColor != CustomMOColor.None) {
						// Alpha 0.1 marks vertices owned by a custom slot;
						// ColorMeshFromCustomMOColors matches only vertices whose alpha is within
						// 0.03 of 0.1.
						newColor.a = 0.1f;
					}
					colors[i] = newColor;
				}
				else if (self) {
					colors[i] = selfColor;
				}
			}
		}
		
		meshSelf.colors32 = colors;
	}

	/// <summary>
	/// Once every mesh is coloured, the match target of each custom slot becomes its new colour, so
	/// a later recolour finds these vertices.
	/// </summary>
	void SwapCustomMOColors() {
		for (int j = 0; j < replaceableColors.Length; j++) {
			if (replaceableColors[j].customMOColor != CustomMOColor.None) {
				replaceableColors[j].colorToReplace = replaceableColors[j].colorToReplaceAfterSwap;
			}
		}
	}

	/// <summary>
	/// Repaints custom-slot vertices after the map object's colours change, under the same
	/// theme-manager condition as Awake, and then swaps the match targets again.
	/// </summary>
	public void UpdateColorMeshFromCustomMOColors() {
		if (useReplaceableColors) {
			if (ThemeColorManager.instance != null || themeColorManager2 != null) {
				ColorMeshFromCustomMOColors(GetComponent<MeshFilter>().mesh);
				if (targetMeshList != null) {
					for (int i = 0; (i < targetMeshList.Length); i++) {
						ColorMeshFromCustomMOColors(targetMeshList[i].mesh);
					}
				}
				SwapCustomMOColors();
			}
		}
	}
	
	public void ColorMeshFromCustomMOColors(Mesh meshSelf) {
		Color32[] colors = meshSelf.colors32;
		
		// Reset replaceables to set based on theme
		for (int i = 0; i < colors.Length; i++) {
			// The nested loop clears every slot once per vertex, which leaves the same result as a
			// single pass; a mesh with no vertices leaves the flags as they were.
			for (int j = 0; j < replaceableColors.Length; j++) {
				replaceableColors[j].colorIsSet = false;
			}
		}
		
		for (int j = 0; j < replaceableColors.Length; j++) {
			for (int i = 0; i < colors.Length; i++) {
				vertexColor = colors[i];
				replaceRGB = new Vector3(replaceableColors[j].colorToReplace.r,replaceableColors[j].colorToReplace.g,replaceableColors[j].colorToReplace.b);
				vertexRGB = new Vector3(vertexColor.r,vertexColor.g,vertexColor.b);
				// Both the RGB match and the 0.1 marker alpha are needed, so only vertices written
				// by a custom slot are repainted.
				if (MathUtilsExtended.V3Equal(replaceRGB, vertexRGB, 0.03f) && MathUtilsExtended.FloatEqual(vertexColor.a,0.1f,0.03f)) {
					if (!replaceableColors[j].colorIsSet) {
						replaceableColors[j].colorIsSet = true;
						
						// One, Two and Three take objectColor1 to objectColor3 from
						// MapObjectProperties, and colorToReplaceAfterSwap keeps that colour for
						// the next swap.
						if (replaceableColors[j].customMOColor == CustomMOColor.One) {
							replaceableColors[j].colorToSet = mapObjectProperties.objectColor1;
						}
						else if (replaceableColors[j].customMOColor == CustomMOColor.Two) {
							replaceableColors[j].colorToSet = mapObjectProperties.objectColor2;
						}
						else if (replaceableColors[j].customMOColor == CustomMOColor.Three) {
							replaceableColors[j].colorToSet = mapObjectProperties.objectColor3;
						}
						
						replaceableColors[j].colorToReplaceAfterSwap = replaceableColors[j].colorToSet;
					}
					newColor = replaceableColors[j].colorToSet;
					if (replaceableColors[j].customMOColor != CustomMOColor.None) {
						newColor.a = 0.1f;
					}
					colors[i] = newColor;
				}
				else if (self) {
					colors[i] = selfColor;
				}
			}
		}
		
		meshSelf.colors32 = colors;
	}
}
