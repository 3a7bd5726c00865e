/*
 * Opens another player's profile: a click copies the profile and report types to
 * PlayerProfileManager, switches the menu to the net profile screen with a processing message,
 * then requests the profile.
 */
using UnityEngine;


public class ButtonPlayerProfileObject : MonoBehaviour 
{
	[System.NonSerialized] public ProfileType profileType;
	[System.NonSerialized] public ReportType reportType;
	[System.NonSerialized] public string playerID = string.Empty;

	void OnClick()
	{
		if (playerID != string.Empty) 
		{
			PlayerProfileManager.instance.profileType = profileType;
			PlayerProfileManager.instance.reportType = reportType;

			GameManagerMenu.thisInstance.loginTitleMessage = "Processing Player Profile Request";
			
			GameManager.showProfiles = false;
			GameManagerMenu.thisInstance.netPlayerProfileID = playerID;
			GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.NetPlayerProfile;
			// Called last, so the manager's types and the target ID are already set when the
			// request starts.
			NetDataManager.instance.GetPlayerProfile(playerID);
		}
		else
		{
			Debug.Log("No objectID");
		}
	}
}
