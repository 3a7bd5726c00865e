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
		// The username is stored before the connection starts, which appears to be where the
		// recovery login reads it from.
		GameManagerMenu.thisInstance.usernameInputField = usernameField.value;
		MenuManager.instance.ShowAccount(false);
		GameManager.instance.StartLoginConnection(GameManager.pioCurrentRoomConnectionTypes.SimplePasswordRecovery);
	}
}
