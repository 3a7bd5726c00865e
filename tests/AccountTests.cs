/*
 * Drives the game's menu through the host's text commands and checks what start, login,
 * registration, password recovery, the save toggles, localization, shader quality, menu
 * navigation, exit and the periodic ad leave behind. The tests run commands with Run or LoginAs,
 * which return the printed text, then assert on that text ("screen:", "popup:", "sent:", "quit")
 * or on the singleton managers' fields. Tests that change process-wide state, the UI culture or a
 * static Chartboost event handler, put it back in a finally block so later tests see the original.
 */
using System;
using System.Globalization;
using ChartboostSDK;
using PlayerIOClient;
using UnityEngine;
using Xunit;

// Start, account, settings, exit.
public class AccountTests : HostTest
{
	[Fact]
	public void StartShowsTheLoginScreenAndAutoLoginLogsStraightIn()
	{
		// Before any command the test expects the login screen, with the login toggle on, the
		// deploy button hidden and the short friends list moved away from the zero position.
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.LoginScreen, Screen);
		Assert.True(MenuManager.instance.loginUIToggle.value);
		Assert.False(MenuManager.instance.deployButton.activeSelf);
		Assert.NotEqual(Vector3.zero, MenuManager.instance.friendsListShort.localPosition);

		// The processing label takes each step's text while it is hidden.
		AccountProcessingManager.instance.processingLabel.gameObject.SetActive(false);
		LoginAs("bob", "secret");
		Assert.Equal("Joining", AccountProcessingManager.instance.processingLabel.text);
		// Turning savePassword on and logging in again stores both fields, so the restarted menu
		// below logs in by itself as bob and goes on to the server list.
		Run("set LoginManager.savePassword true", "call LoginManager.Login");
		// One room in the backend, so the server list that the auto login reaches has exactly the
		// one button that Assert.Single checks.
		Backend.AddRoom("r1", "Game", new System.Collections.Generic.Dictionary<string, string> { { "MapID", "15" }, { "MapName", "The Streets" }, { "GameMode", "0" },
			{ "ServerName", "r1" }, { "ServerCreator", "" }, { "MaxPlayers", "16" }, { "MapVersionNumber", "108" } }, 0);
		// The restart and one frame give the auto login its turn before the asserts read the
		// result.
		Scenes.Start(Scenes.Menu);
		Engine.Frame();

		Assert.Equal("bob", LoginManager.instance.usernameField.value);
		// The player ID is the user name with the prefix simple, so bob becomes simplebob.
		Assert.Equal("simplebob", GameManager.yourPlayerID);
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.ServerList, Screen);
		Assert.Single(GameServerList.instance.listButtons);
	}

	[Fact]
	public void GuestPlaysAndLosesThePremiumButtons()
	{
		// Guest play needs no fields and goes straight to the server list.
		string printed = Run("call LoginManager.InitialPlayButton");

		Assert.Contains("screen: ServerList", printed);
		// A guest gets an ID starting with Guest and joins the info room, and the premium and
		// purchase history buttons are then hidden.
		Assert.StartsWith("Guest", GameManager.yourPlayerID);
		Assert.True(GameManager.isLoggedInAsGuest && GameManager.joinedInfoRoom);
		Assert.False(MenuManager.instance.getPremiumButton.activeSelf);
		Assert.False(MenuManager.instance.purchaseHistoryButton.activeSelf);
	}

	[Fact]
	public void LoginWithTheRightPasswordOnly()
	{
		string printed = LoginAs("bob", "secret");
		Assert.Contains("screen: ServerList", printed);
		Assert.False(GameManager.isLoggedInAsGuest);

		// A fresh menu scene, so this second login starts from the login screen; the wrong
		// password leaves it there and shows a popup.
		Scenes.Start(Scenes.Menu);
		printed = Run("set LoginManager.usernameField bob", "set LoginManager.passwordField wrong", "call LoginManager.Login");
		Assert.Contains("popup: Wrong password", printed);
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.LoginScreen, Screen);

		// The quoted empty string sets the name field to empty, which gets its own popup.
		Assert.Contains("popup: Please enter a user name", Run("set LoginManager.usernameField \"\"", "call LoginManager.Login"));
	}

	[Fact]
	public void RegisterANewNameButNotATakenOne()
	{
		// Registering a free name logs in at once and gives the ID simpleann.
		string printed = Run("set RegisterManager.usernameField ann", "set RegisterManager.passwordField pw", "set RegisterManager.emailField ann@example.com", "call RegisterManager.Register");
		Assert.Contains("screen: ServerList", printed);
		Assert.Equal("simpleann", GameManager.yourPlayerID);

		Scenes.Start(Scenes.Menu);
		// A second registration of ann with another password is refused as taken and stays on the
		// login screen.
		printed = Run("set RegisterManager.usernameField ann", "set RegisterManager.passwordField other", "call RegisterManager.Register");
		Assert.Contains("already taken", printed);
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.LoginScreen, Screen);
	}

	[Fact]
	public void RecoverPasswordForAKnownUserOnly()
	{
		// Recovery accepts a known user's e-mail in the user name field; a value that matches no
		// user gets the No user popup.
		Backend.AddUser("bob", "secret", "bob@example.com");
		Assert.Contains("popup: A password recovery e-mail is on its way.", Run("set RecoverPasswordManager.usernameField bob@example.com", "call RecoverPasswordManager.RecoverPassword"));
		Assert.Contains("popup: No user", Run("set RecoverPasswordManager.usernameField nobody", "call RecoverPasswordManager.RecoverPassword"));
	}

	[Fact]
	public void SaveTogglesDecideWhatTheNextStartFillsIn()
	{
		LoginAs("bob", "secret");
		// The toggles are stored by this login, so the next start fills in the name only, leaves
		// the password empty and stays on the login screen.
		Run("set LoginManager.saveUsername true", "set LoginManager.savePassword false", "call LoginManager.Login");
		Scenes.Start(Scenes.Menu);
		Assert.Equal("bob", LoginManager.instance.usernameField.value);
		Assert.Equal("", LoginManager.instance.passwordField.value);
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.LoginScreen, Screen);

		// Logging in again with saveUsername off leaves the name empty on the next start.
		Run("set LoginManager.passwordField secret", "set LoginManager.saveUsername false", "call LoginManager.Login");
		Scenes.Start(Scenes.Menu);
		Assert.Equal("", LoginManager.instance.usernameField.value);
	}

	[Fact]
	public void FrenchOrTheSystemsLanguageChangesTheLocalizedLabels()
	{
		// French is chosen before the graphics options open, so both the shader label and the play
		// button show French text.
		Run("call LocalizationManager.French", "call MenuTargets.GraphicsOptions");
		Assert.Equal("Élevé", VideoManager.instance.shaderQualityValueLabel.text);
		Assert.Equal("Jouer", PlayManager.instance.playButtonLabel.text);

		// CurrentUICulture is process-wide: the loop sets each culture and restarts the menu so
		// the labels are chosen again, and the finally block restores the original so other tests
		// are unaffected.
		CultureInfo system = CultureInfo.CurrentUICulture;
		try
		{
			foreach (string[] culture in new[] { new[] { "zh-CN", "开始游戏" }, new[] { "zh-TW", "開始遊戲" }, new[] { "vi-VN", "Chơi" } })
			{
				CultureInfo.CurrentUICulture = new CultureInfo(culture[0]);
				Scenes.Start(Scenes.Menu);
				Run("call MenuTargets.GraphicsOptions");
				Assert.Equal(culture[1], PlayManager.instance.playButtonLabel.text);
			}
		}
		finally
		{
			CultureInfo.CurrentUICulture = system;
		}
	}

	[Fact]
	public void ShaderQualityStepChangesItsLabelAndTheEngine()
	{
		// One step down from the starting quality shows Medium and sets the engine's global
		// maximum shader LOD to 250.
		Run("call MenuTargets.GraphicsOptions", "call VideoManager.DecreaseShaderQuality");
		Assert.Equal("Medium", VideoManager.instance.shaderQualityValueLabel.text);
		Assert.Equal(250, Shader.globalMaximumLOD);

		// Two more steps through the login manager's method go from Medium to Very Low, LOD 150.
		Run("call LoginManager.IncreaseAndUpdateShaderQuality", "call LoginManager.IncreaseAndUpdateShaderQuality");
		Assert.Equal("Very Low", LoginManager.instance.shaderQualityValueLabel.text);
		Assert.Equal(150, Shader.globalMaximumLOD);
	}

	[Fact]
	public void MenuHandlersShowTheirScreenAndCategory()
	{
		// After guest play, the friends list screen turns the social toggle on and the servers
		// toggle off, and hides both the HUD and the deploy button.
		Run("call LoginManager.InitialPlayButton", "call MenuTargets.FriendsList");
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.FriendList, Screen);
		Assert.True(MenuManager.instance.socialUIToggle.value);
		Assert.False(MenuManager.instance.serversUIToggle.value);
		Assert.False(HUDManager.instance.hudParent.activeSelf);
		Assert.False(MenuManager.instance.deployButton.activeSelf);

		Run("call MenuTargets.Controls");
		Assert.True(MenuManager.instance.settingsUIToggle.value);

		// Leaving the menu directly sets the screen to None, shows the HUD and hides the menu.
		GameManager.instance.deActivateMenu();
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.None, Screen);
		Assert.True(HUDManager.instance.hudParent.activeSelf);
		Assert.False(MenuManager.instance.menuParent.activeSelf);
	}

	[Fact]
	public void ExitEndsTheProgram()
	{
		// ForceClose prints quit; after a fresh menu scene, the close without ads sets the
		// engine's quit flag instead.
		Assert.Contains("screen: ExitConfirm", Run("call MenuTargets.ExitConfirm"));
		Assert.Contains("quit", Run("call ExitManager.ForceClose"));

		Scenes.Start(Scenes.Menu);
		Run("call ExitManager.ForceCloseWithoutAds");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void PeriodicAdAsksEachPeriodUnlessAdsAreOff()
	{
		// The failed-load event serves as a counter of interstitial requests: with a period of 1,
		// running 3.1 is expected to give exactly three, one for each whole period.
		int asked = 0;
		Action<CBLocation, CBImpressionError> count = (location, error) => asked++;
		Chartboost.didFailToLoadInterstitial += count;
		try
		{
			PeriodicAd ad = NewPeriodicAd();
			Run("run 3.1");
			Assert.Equal(3, asked);

			// With ads disabled, a new component is expected to compare equal to null after a run,
			// as an engine object does once it is destroyed.
			GameManager.instance.disableAds = true;
			ad = NewPeriodicAd();
			Run("run 1");
			Assert.True(ad == null);
		}
		finally
		{
			// The event is static, so without this removal the handler would keep counting in
			// later tests.
			Chartboost.didFailToLoadInterstitial -= count;
		}
	}

	/// <summary>
	/// The component is added to an inactive object so that updateOffset is 1 before the object,
	/// and the component with it, is turned on.
	/// </summary>
	static PeriodicAd NewPeriodicAd()
	{
		GameObject go = new GameObject("PeriodicAd");
		go.SetActive(false);
		PeriodicAd ad = go.AddComponent<PeriodicAd>();
		ad.updateOffset = 1;
		go.SetActive(true);
		return ad;
	}
}
