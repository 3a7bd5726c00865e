/*
 * Holds references to a list button's UI parts; in Awake it takes the label's current color as the
 * normal color.
 */
using UnityEngine;


public class ButtonProperties : MonoBehaviour 
{
	public UIButton button;
	public UILabel label;

	public UIWidget highlight;

	public Color highlightColor = new Color(1f,1f,1f,1f);

	[System.NonSerialized] public Color normalColor = new Color(1f,1f,1f,1f);

	void Awake()
	{
		if (label != null)
		{
			normalColor = label.color;
		}
	}
}
