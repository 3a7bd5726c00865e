/*
 * Stores booleans in PlayerPrefs as the integers 1 and 0.
 */
using UnityEngine;

public class PlayerPrefsX {
	 public static void SetBool(string name, bool booleanValue) {
		PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
	}
	
	// Get a boolean value for the player preference
	public static bool GetBool(string name) {
		// Any stored value other than 1 reads as false, and so does a missing key, because GetInt
		// returns 0 for it.
		return PlayerPrefs.GetInt(name) == 1 ? true : false;
	}
	
	/// <summary>
	/// HasKey separates a missing key from a stored false, so only a missing key returns the
	/// default.
	/// </summary>
	public static bool GetBool(string name, bool defaultValue) {
		if (PlayerPrefs.HasKey(name)) {
			return GetBool(name);
		}
		return defaultValue;
	}
}
