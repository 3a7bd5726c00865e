/*
 * Button parts plus the sprite that shows a character's image.
 */
using UnityEngine;


public class ButtonPropertiesCharacter : ButtonProperties 
{
	public UISprite characterImage;
}
