using UnityEngine;

public class RecoverPasswordManager : MonoBehaviour {
	
	public static RecoverPasswordManager instance;
	public UIInput usernameField;
	
	void Awake()
	{
		instance = this;
	}

	/***************************************************************************************************/
	
	public void RecoverPassword()
	{
		// The username is stored before the connection starts: the recovery reads it from there.
		GameManagerMenu.thisInstance.usernameInputField = usernameField.value;
		MenuManager.instance.ShowAccount(false);
		GameManager.instance.StartLoginConnection(GameManager.pioCurrentRoomConnectionTypes.SimplePasswordRecovery);
	}
}
