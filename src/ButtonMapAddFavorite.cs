/*
 * Favorites a map once per enable: a click sends the favorite to the game manager, tints the
 * highlight and raises the shown count locally, while guests lose this component in Awake.
 */
using UnityEngine;


public class ButtonMapAddFavorite : MonoBehaviour
{
	[System.NonSerialized] public long objectID;
	[System.NonSerialized] public int favoriteTotal;

	public UILabel favoriteTotalLabel;

	public UIWidget highlight;

	public Color highlightColor = new Color(1f,1f,1f,1f);

	public Color normalColor = new Color(1f,1f,1f,1f);

	/// <summary>
	/// Cleared after the first accepted click and reset in OnEnable, so each showing of the button
	/// allows one favorite.
	/// </summary>
	public bool canClick = true;

	void Awake()
	{
		if (GameManager.isLoggedInAsGuest)
		{
			Destroy(this);
		}
	}

	void OnEnable()
	{
		canClick = true;

		if (highlight != null)
		{
			highlight.color = normalColor;
		}
	}

	void OnClick()
	{
		if (!GameManager.isLoggedInAsGuest)
		{	
			// Clicks are ignored while the favorites list itself is displayed.
			if (canClick && MapListManager.instance.currentCustomMapListType != CustomMapListType.FavoriteMaps)
			{
				if (objectID != 0) 
				{
					canClick = false;
					
					GameManager.instance.AddMapFavorite(objectID);
					
					if (highlight != null)
					{
						highlight.color = highlightColor;
					}
					
					favoriteTotal += 1;
					
					favoriteTotalLabel.text = favoriteTotal.ToString();
				}
				else
				{
					Debug.Log("No objectID");
				}
			}
		}
	}
}
