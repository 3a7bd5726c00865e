/*
 * On click, shows the chosen character in the customizer and highlights its list button; a zero
 * objectID only logs.
 */
using UnityEngine;


public class ButtonCharacterObject : MonoBehaviour 
{
	public UILabel label;
	public long objectID;
	public ButtonProperties buttonProperties;

	void OnClick()
	{
		if (objectID != 0) 
		{
			CharacterCustomizer.instance.SetCharacter(objectID);
			CharacterList.instance.SetSelectedButton(objectID);
		}
		else
		{
			Debug.Log("No objectID");
		}
	}
}
