/*
 * Copies the registration form into GameManagerMenu's login fields, then hides the account screen
 * and only after that starts a register-and-login connection through GameManager.
 */
using UnityEngine;

public class RegisterManager : MonoBehaviour {
	
	public static RegisterManager instance;
	
	public UIInput usernameField;
	public UIInput passwordField;
	public UIInput emailField;
	public UIToggle saveUsername;
	public UIToggle savePassword;
	
	void Awake() {
		instance = this;
	}
	
	public void Register() {
		GameManagerMenu.thisInstance.usernameInputField = usernameField.value;
		GameManagerMenu.thisInstance.passwordInputField = passwordField.value;
		GameManagerMenu.thisInstance.emailInputField = emailField.value;
		// autoLogin follows the save-password toggle alone, and the username toggle only decides
		// saveUserName when the password toggle is off.
		GameManagerMenu.thisInstance.autoLogin = savePassword.value;

		//If they are remembering their password, they will also want to remember their username
		if(savePassword.value) {
			GameManagerMenu.thisInstance.saveUserName = true;
		} else {
			GameManagerMenu.thisInstance.saveUserName = saveUsername.value;
		}
		
		MenuManager.instance.ShowAccount(false);
		
		GameManager.instance.StartLoginConnection(GameManager.pioCurrentRoomConnectionTypes.SimpleRegisterLogin);
	}

}
