/*
 * Runs the play/deploy screen: it sets the deploy button text and spawns or resumes the player.
 * MenuManager calls SetMenuSelection when the Play category opens; that call refreshes the
 * favorite button, the 3D character preview and the team buttons, and loads the scoreboards.
 * UpdateDeployText shows a spawn countdown by restarting a short coroutine every 0.1 s until
 * spawning is allowed. OpenPlayMenu first switches to the deploy screen, and a second press while
 * on that screen calls DeployNow.
 */
using UnityEngine;
using System.Collections;

public class PlayManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so the instance is null until this object's first
    /// frame.
    /// </summary>
    public static PlayManager instance;

    [System.NonSerialized]
    public bool checkedIfGuest = false;

    public GameObject redeployTeamsButton;
    public GameObject switchTeamsButton;

    [System.NonSerialized]
    public long customMapID = 0;

    [System.NonSerialized]
    public string customMapName = string.Empty;

    [System.NonSerialized]
    public int favoriteTotal = 0;
    public ButtonMapAddFavorite addFavoriteButton;
    public UILabel favoriteMapNameLabel;
	public UILabel deployButtonLabel;
	public UILabel playButtonLabel;
	public UILabel playButtonHighlight;

    [System.NonSerialized]
    public string deployString;

    public GameObject uiModel3DTarget;

    [System.NonSerialized]
    public bool isCountingDown = false;

	void Start ()
    {
        instance = this;
	}

    /// <summary>
    /// The button is hidden when there is no custom map or the player is a guest. Otherwise it gets
    /// the map ID and favorite count, and the name label shows the map name.
    /// </summary>
    void UpdateFavoriteButton()
    {
        if(customMapID == 0)
        {
            if (addFavoriteButton != null)
            {
                addFavoriteButton.gameObject.SetActive(false);
            }
        }
        else if(GameManager.isLoggedInAsGuest)
        {
            if (addFavoriteButton != null)
            {
                addFavoriteButton.gameObject.SetActive(false);
            }
        }
        else if (addFavoriteButton != null)
        {
            addFavoriteButton.gameObject.SetActive(true);

            addFavoriteButton.objectID = customMapID;
            addFavoriteButton.favoriteTotal = favoriteTotal;
            addFavoriteButton.favoriteTotalLabel.text = favoriteTotal.ToString();

            favoriteMapNameLabel.text = customMapName;
        }
    }

    /// <summary>
    /// If the Play category is already open, this deploys; otherwise it only sets the deploy screen
    /// as the display screen type.
    /// </summary>
    public void OpenPlayMenu()
    {
        if (MenuManager.instance.currentMenuCategory == MenuCategoryTypes.Play)
        {
            DeployNow();
        }
        else
        {
            GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.Deploy;
        }
    }

    public void UpdateAllPlayModules()
    {
       UpdateFavoriteButton();
       Update3DCharacterDisplay();
       UpdateRedeployButton();
       UpdateSwitchTeamsButton();
    }

    /// <summary>
    /// Every play module is refreshed first, and the scoreboards are loaded only when the current
    /// screen is Deploy.
    /// </summary>
    public void SetMenuSelection()
    {
        UpdateAllPlayModules();

        switch (GameManagerMenu.thisInstance.displayScreenType)
        {
            case GameManagerMenu.DisplayScreenTypes.Deploy:

                ScoreboardManager.instance.SetCurrentScoreboards();
                break;

        }
    }

    /// <summary>
    /// The redeploy button is hidden in FFA and shown in every other game mode.
    /// </summary>
    public void UpdateRedeployButton()
    {
        if (GameManager.currentGameMode == GameManager.GameModeTypes.FFA)
        {
            ShowRedeployButton(false);
        }
        else
        {
            ShowRedeployButton(true);
        }
    }

    public void ShowRedeployButton(bool showUIElement)
    {
        if (redeployTeamsButton.activeSelf != showUIElement)
        {
            redeployTeamsButton.SetActive(showUIElement);
        }
    }

    /// <summary>
    /// Switching teams is offered only in TDM and CTP.
    /// </summary>
    public void UpdateSwitchTeamsButton()
    {
        if (GameManager.currentGameMode == GameManager.GameModeTypes.TDM || GameManager.currentGameMode == GameManager.GameModeTypes.CTP)
        {
            ShowSwitchTeamsButton(true);
        }
        else
        {
            ShowSwitchTeamsButton(false);
        }
    }

    public void ShowSwitchTeamsButton(bool showUIElement)
    {
        if (switchTeamsButton.activeSelf != showUIElement)
        {
            switchTeamsButton.SetActive(showUIElement);
        }
    }

    /// <summary>
    /// Both preview calls use the saved character ID, and the model is placed under
    /// uiModel3DTarget.
    /// </summary>
    public void Update3DCharacterDisplay()
    {
        CharacterCustomizer.instance.UpdateUIModel3D(CharacterCustomizer.instance.savedCharacterID, uiModel3DTarget.transform);
        CharacterCustomizer.instance.UpdateCharacterColorPreview(CharacterCustomizer.instance.savedCharacterID, CharacterCustomizer.instance.savedColor);
    }

    /// <summary>
    /// A dead player spawns only when spawning is allowed; otherwise nothing happens. A living
    /// player just resumes: the menu closes and the final scoreboard flag is cleared.
    /// </summary>
    public void DeployNow()
    {
        if (GameManager.instance.playerIsAlive == false)
        {
            if (GameManager.allowedToSpawn == true)
            {
                // Building visibility is turned off before spawning.
                QualityManager.allowBuildingVisibility = false;
                
                // The player becomes a soldier only outside the editor server and when no map win
                // screen exists.
                if (!GameManager.isEditorServer && InGameMapWin.instance == null)
                {
                    GameManager.instance.gameObject.SendMessage("SetVehicleType", VehicleManager.VehicleTypes.Soldier);
                }

                GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.None;
                
                if (InGameMapWin.instance == null)
                {
                    // The spawn request goes by name lookup and SendMessage, so a scene object
                    // named GlobalPlayerHealth with a SpawnPlayer method must exist.
                    GameObject.Find("GlobalPlayerHealth").SendMessage("SpawnPlayer");

                    GameManager.instance.showingFinalScoreboard = false;
                    GameManager.instance.deActivateMenu();
                }
            }
        }
        else
        {
            GameManagerMenu.thisInstance.displayScreenType = GameManagerMenu.DisplayScreenTypes.None;
            GameManager.instance.showingFinalScoreboard = false;
            GameManager.instance.deActivateMenu();
        }
    }

    /// <summary>
    /// The play button text follows state: "DeployNow" when spawning is allowed, "Deploy : time"
    /// while waiting, "Resume" when alive, and "Play" outside the Play category. The deploy button
    /// label is updated only inside that category.
    /// </summary>
    public void UpdateDeployText()
    {
        if (MenuManager.instance.currentMenuCategory == MenuCategoryTypes.Play)
        {
            if (GameManager.instance.playerIsAlive == false)
            {
                if (GameManager.allowedToSpawn == true)
                {
                    deployString = Localization.Get("DeployNow");
                }
                else
                {
                    // "F1" keeps one decimal, so a spawnTimeLeft of 2.345 gives "2.3" after the
                    // localized word. The countdown is then started if one is not already running.
                    deployString = Localization.Get("Deploy") + " : " + GameManager.spawnTimeLeft.ToString("F1");

                    if (isCountingDown == false)
                    {
                        isCountingDown = true;
                        StartCoroutine(CountDown());
                    }
                }
            }
            else
            {
                deployString = Localization.Get("Resume");
            }

            deployButtonLabel.text = deployString;
        }
        else
        {
            deployString = Localization.Get("Play");
        }

        playButtonLabel.text = deployString;
        playButtonHighlight.text = deployString;
    }

    /// <summary>
    /// Waits 0.1 s, clears the guard and recomputes the text. That call starts another wait while
    /// spawning is still blocked, so the text keeps refreshing until spawning is allowed, the
    /// player is alive or the category changes.
    /// </summary>
    public IEnumerator CountDown()
    {
        yield return new WaitForSeconds(0.1f);
        isCountingDown = false;
        UpdateDeployText();

    }

    /// <summary>
    /// Kills the local player only if a GlobalPlayerHealth instance exists.
    /// </summary>
    public void Suicide()
    {
        if(GlobalPlayerHealth.instance != null)
        {
            GlobalPlayerHealth.instance.Die();
        }
    }

    public void SwitchTeams()
    {
        GameManager.instance.SwitchPlayerTeam();
    }

    /// <summary>
    /// Both social methods open a fixed web page through Application.OpenURL.
    /// </summary>
    public void Facebook()
    {
        Application.OpenURL("https://www.facebook.com/examplegamepage");
    }
    public void Twitter()
    {
        Application.OpenURL("https://twitter.com/examplegamepage");
    }

}
