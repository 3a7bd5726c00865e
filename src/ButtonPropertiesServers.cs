/*
 * Server-list row parts: text labels, map sprite and screenshot, an overlay, and per-tab totals
 * and buttons.
 */
using UnityEngine;


public class ButtonPropertiesServers : ButtonProperties 
{
	public UILabel serverName;
	public UILabel gameMode;
	public UILabel mapName;
	public UILabel ping;
	public UILabel playerCount;
	public UILabel friendName;
	public UILabel serverAvailability;

	public UISprite mapImage;

	public UITexture mapScreenshot;

	public UISprite overlayImage;

	/// <summary>
	/// The row's join handler; its objectID is the server that a click joins.
	/// </summary>
	public ButtonServerSelect buttonServerSelect;

	// Favorite + Delete TAB

	public UILabel favoriteTotal;

	public GameObject favoriteButton;
	public GameObject deleteButton;

	// Played TAB

	public UILabel playedTotal;
	
	public GameObject playedButton;
}
