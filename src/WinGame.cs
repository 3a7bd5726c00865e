/*
 * Responds to TriggerNear's message by making the player die through GlobalPlayerHealth, when
 * present, and showing the win screen.
 */
using UnityEngine;

public class WinGame : MonoBehaviour
{
	public void TriggerNear ()
	{
		if (GlobalPlayerHealth.instance != null) {
            GlobalPlayerHealth.instance.SendMessage("Die");
		}
		GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.WinScreen;
	}

}
