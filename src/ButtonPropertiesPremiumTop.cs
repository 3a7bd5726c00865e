/*
 * Button parts with a value label and a profile-opening button.
 */
using UnityEngine;


public class ButtonPropertiesPremiumTop : ButtonProperties 
{
	public UILabel valueLabel;
	public ButtonPlayerProfileObject buttonPlayerProfileObject;
}
