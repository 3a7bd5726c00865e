using UnityEngine;

public class LoginManager : MonoBehaviour {

	public static LoginManager instance;

	public UIInput usernameField;
	public UIInput passwordField;
	public UIToggle saveUsername;
	public UIToggle savePassword;

	public UILabel shaderQualityValueLabel;
	public UILabel textureQualityValueLabel;

	public GameObject textureQualityParent;

	public GameObject languageParent;
	public GameObject languageButton;
	public GameObject playArea;
	public GameObject loginArea;

	void Awake () {
		instance = this;

		// On devices with this graphics vendor we hide the texture quality options
		if (SystemInfo.graphicsDeviceVendor == "Imagination Technologies") {
			ShowTextureQualityParent (false);
		}
	}
	
	void Start () {
		UpdateShaderQualityValueText();
		UpdateTextureQualityValueText();

		languageParent.SetActive (false);
		languageButton.SetActive (true);
	}
	
	public void ShowLanguageParent() {
		languageParent.SetActive (true);
		languageButton.SetActive (false);
	}
	
	public void ShowLoginOptions () {
		loginArea.SetActive (true);
		playArea.SetActive (false);
	}

	public void InitialPlayButton () {
		playArea.SetActive (false);
		// InitialPlayButton hides the play area and logs in as a guest straight away.
		instance.LoginAsGuest();
		
	}

	public void UpdateUserInfo() {
		usernameField.value = GameManagerMenu.thisInstance.usernameInputField;
		passwordField.value = GameManagerMenu.thisInstance.passwordInputField;
		saveUsername.value = GameManagerMenu.thisInstance.saveUserName;
		savePassword.value = GameManagerMenu.thisInstance.autoLogin;
	}

	public void Login() {

		// Update the Local Player Object
		GameManagerMenu.thisInstance.usernameInputField = usernameField.value;
		GameManagerMenu.thisInstance.passwordInputField = passwordField.value;

		GameManagerMenu.thisInstance.autoLogin = savePassword.value;

		// Save the Username and Password
		if (savePassword.value) {
			GameManagerMenu.thisInstance.saveUserName = true;
		} else {
			GameManagerMenu.thisInstance.saveUserName = saveUsername.value;
		}

		MenuManager.instance.ShowAccount(false);
		GameManager.instance.StartLoginConnection (GameManager.pioCurrentRoomConnectionTypes.SimpleLogin);
	}

	public void LoginAsGuest() {

		MenuManager.instance.ShowAccount(false);
		GameManager.instance.StartLoginConnection (GameManager.pioCurrentRoomConnectionTypes.GuestLogin);
	}

	// TEXTURE QUALITY - shows or hides the texture quality options
	public void ShowTextureQualityParent(bool showUIElement) {
		// SetActive is only called when the state actually changes.
		if(textureQualityParent.activeSelf != showUIElement) {
			textureQualityParent.SetActive(showUIElement);
		}

	}

	// SHADER QUALITY - Rather than have the object show it, lets handle this in two separate methods
	public void DecreaseAndUpdateShaderQuality() {
		VideoManager.instance.DecreaseShaderQuality ();
		UpdateShaderQualityValueText ();
	}
	
	// SHADER QUALITY - Rather than have the object show it, lets handle this in two separate methods
	public void IncreaseAndUpdateShaderQuality() {
		VideoManager.instance.IncreaseShaderQuality ();
		UpdateShaderQualityValueText ();
	}
	
	// SHADER QUALITY - Rather than have the object show it, lets handle this in two separate methods
	public void UpdateShaderQualityValueText() {
		// The label shows the localized name at the selected quality index, so the index must stay
		// within the array.
		shaderQualityValueLabel.text = Localization.Get (QualityManager.shaderQuality [QualityManager.shaderQualitySelectedID]);
	}

	
	// TEXTURE QUALITY - Rather than have the object show it, lets handle this in two separate methods
	public void DecreaseAndUpdateTextureQuality() {
		VideoManager.instance.DecreaseTextureQuality ();
		UpdateTextureQualityValueText ();
	}
	
	// TEXTURE QUALITY - Rather than have the object show it, lets handle this in two separate methods
	public void IncreaseAndUpdateTextureQuality() {
		VideoManager.instance.IncreaseTextureQuality ();
		UpdateTextureQualityValueText ();
	}
	
	// TEXTURE QUALITY - Rather than have the object show it, lets handle this in two separate methods
	public void UpdateTextureQualityValueText() {
		textureQualityValueLabel.text = Localization.Get (QualityManager.textureQuality [QualityManager.textureQualitySelectedID]);
	}

}
