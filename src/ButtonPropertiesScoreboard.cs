/*
 * Scoreboard row parts: sub, kill and death labels, background sprite, and profile and add-friend
 * buttons.
 */
using UnityEngine;


public class ButtonPropertiesScoreboard : ButtonProperties 
{
	public UILabel subLabel;
	
	public UILabel killsLabel;
	public UILabel deathsLabel;
	
	public UISprite bgSprite;

	public ButtonPlayerProfileObject buttonPlayerProfileObject;
	public ButtonPlayerAddFriend buttonPlayerAddFriend;
}
