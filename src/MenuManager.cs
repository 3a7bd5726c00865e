/*
 * Drives the main menu's UI state from the screen type held by GameManagerMenu. UpdateScreen reads
 * that screen type, maps it to a menu category and calls SetMenuParentAndCategory. That method
 * shows or hides the menu parent, offsets the top button rows, syncs the deploy button and selects
 * the matching tab toggle. It also asks the relevant manager to refresh its view. Panels are
 * mostly hidden by moving them off to the side rather than deactivating them. After the category
 * is applied, UpdateScreen also updates the HUD, the deploy text, friend-list polling and ad
 * buttons.
 */
using UnityEngine;
using ChartboostSDK;


public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other managers that use MenuManager.instance only get a value once
    /// this object has woken.
    /// </summary>
    public static MenuManager instance;

    /// <summary>
    /// Reset to None at the start of every UpdateScreen and then set by SetMenuParentAndCategory;
    /// PlayManager reads it to decide whether the play button deploys or opens the deploy screen.
    /// </summary>
    public MenuCategoryTypes currentMenuCategory;

    /// <summary>
    /// Mirrors the popup's requested visibility; only ShowPopUp writes it.
    /// </summary>
    public bool popupIsOpen = false;
    bool showUI;
    /// <summary>
    /// Only the None screen type sets this to true, so the HUD is shown only while no menu screen
    /// is displayed.
    /// </summary>
    bool showHUD;
    /// <summary>
    /// Reset to true at the start of each SetMenuParentAndCategory call and cleared by the screens
    /// that must hide the short friends list; read once at the end of that method.
    /// </summary>
    bool showFriendsListShort;

    public GameObject popUpUI;
    public UILabel popUpDescription;
    GameObject currentSubMenu;
    GameObject currentContent;
    public GameObject menuParent;
    public GameObject mainMenu;
    public GameObject background;

    public GameObject deployButton;
    public Transform friendsListShort;

    public UIToggle loginUIToggle;
    public UIToggle serversUIToggle;
    public UIToggle buildMapUIToggle;
    public UIToggle exitUIToggle;
    public UIToggle socialUIToggle;
    public UIToggle customizeUIToggle;
    public UIToggle settingsUIToggle;
    public UIToggle inventoryUIToggle;
    public UIToggle deployUIToggle;
    public UIToggle loadingUIToggle;
    public UIToggle playerProfileUIToggle;
    /// <summary>
    /// Holds the last toggle that SetMenuCategory switched on.
    /// </summary>
    UIToggle currentUIToggle;

    public GameObject deploySubMenu;

    public GameObject deploy;

    public GameObject customizeSubMenu;

    public GameObject customizeCharacter;
    public GameObject customizePurchaseHistory;
    public GameObject customizePremiumCurrency;

    public GameObject getPremiumButton;
    public GameObject purchaseHistoryButton;

    public GameObject socialSubMenu;

    public GameObject exitContent;

    public GameObject loginSubMenu;

    public GameObject loginContent;

    public GameObject serversGameSubMenu;
    public GameObject serversBuilderSubMenu;


    public Transform leftButtons;
    public Transform middleButtons;
    public Transform rightButtons;

    /// <summary>
    /// Publishes the singleton before anything else, then starts in the account state: the login
    /// toggle is on and the button rows are raised.
    /// </summary>
    void Awake()
    {
        instance = this;
        HideCurrentSubMenu();
        HideCurrentContent();

        ShowAccount(true);
    }

	/// <summary>
	/// HUDManager.instance is used here without the null check that UpdateScreen applies, so it
	/// must already be assigned when this Start runs.
	/// </summary>
	void Start ()
    {
        HUDManager.instance.ShowHUDParent(false);
    }

    /// <summary>
    /// Hides the premium purchase and history buttons for guest logins; nothing here turns them
    /// back on for other logins.
    /// </summary>
    public void CheckForGuest2()
    {
        if(GameManager.isLoggedInAsGuest)
        {
            getPremiumButton.SetActive(false);
            purchaseHistoryButton.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the whole menu from the current display screen type. Any screen type that is not
    /// listed falls through to default and closes the menu without showing the HUD.
    /// </summary>
    public void UpdateScreen()
    {
        showUI = true;
        showHUD = false;

        currentMenuCategory = MenuCategoryTypes.None;

        // Several screen types share one category, for example Audio, Controls and GraphicsOptions
        // all select Settings; GraphicsOptions also reloads the video values.
        switch (GameManagerMenu.thisInstance.displayScreenType)
        {
            //SERVERS
            case GameManagerMenu.DisplayScreenTypes.ServerCreatorMaps:
            case GameManagerMenu.DisplayScreenTypes.ServerCreatorOptions:
            case GameManagerMenu.DisplayScreenTypes.ServerList:

                SetMenuParentAndCategory(true, MenuCategoryTypes.Servers);
                break;

            //BUILD
            case GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorMaps:
            case GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorOptions:
            case GameManagerMenu.DisplayScreenTypes.BuilderServerList:

                SetMenuParentAndCategory(true, MenuCategoryTypes.BuildMap);
                break;

            //PLAY
            case GameManagerMenu.DisplayScreenTypes.Deploy:

                SetMenuParentAndCategory(true, MenuCategoryTypes.Play);
                // Leaving for the deploy screen discards the map list's screenshots.
                MapList.instance.DestroyMapScreenshots();
                
                break;

            //CUSTOMIZE
            case GameManagerMenu.DisplayScreenTypes.CustomizeCharacter:
            case GameManagerMenu.DisplayScreenTypes.CustomizeWeapon:
            case GameManagerMenu.DisplayScreenTypes.PurchaseHistory:
            case GameManagerMenu.DisplayScreenTypes.PremiumCurrency:

                SetMenuParentAndCategory(true, MenuCategoryTypes.Customize);

                break;

            //Social
            case GameManagerMenu.DisplayScreenTypes.SocialMenu:
            case GameManagerMenu.DisplayScreenTypes.FriendList:
                SetMenuParentAndCategory(true, MenuCategoryTypes.SocialSubMenu);
                break;

            //Player Profile
            case GameManagerMenu.DisplayScreenTypes.NetPlayerProfile:
                SetMenuParentAndCategory(true, MenuCategoryTypes.PlayerProfile);
                break;

            //SETTINGS
            case GameManagerMenu.DisplayScreenTypes.SettingsMenu:
                SetMenuParentAndCategory(true, MenuCategoryTypes.Settings);
                break;
            case GameManagerMenu.DisplayScreenTypes.GraphicsOptions:
                SetMenuParentAndCategory(true, MenuCategoryTypes.Settings);
                VideoManager.instance.UpdateValues();
                break;
            case GameManagerMenu.DisplayScreenTypes.Audio:
                SetMenuParentAndCategory(true, MenuCategoryTypes.Settings);
                break;

            case GameManagerMenu.DisplayScreenTypes.Controls:
                SetMenuParentAndCategory(true, MenuCategoryTypes.Settings);
                break;

            //Inventory
            case GameManagerMenu.DisplayScreenTypes.Inventory:
                SetMenuParentAndCategory(true, MenuCategoryTypes.Inventory);
                break;

            //Exit Game
            case GameManagerMenu.DisplayScreenTypes.ExitConfirm:
                SetMenuParentAndCategory(true, MenuCategoryTypes.Exit);
                break;
            case GameManagerMenu.DisplayScreenTypes.LoadingMapProcessingScreen:
            case GameManagerMenu.DisplayScreenTypes.JoinRoomProcessingScreen:
			case GameManagerMenu.DisplayScreenTypes.RequestPlayerProfileProcessingScreen:
				SetMenuParentAndCategory(true, MenuCategoryTypes.Loading);

                break;

            //Login
            case GameManagerMenu.DisplayScreenTypes.LoginScreen:
            case GameManagerMenu.DisplayScreenTypes.RegisterScreen:
            case GameManagerMenu.DisplayScreenTypes.PasswordRecoveryScreen:
                // Login screens pass false for showMainMenu, so the button rows are moved up by
                // 50; ShowAccount then forces the login toggle on.
                SetMenuParentAndCategory(true, MenuCategoryTypes.Login, false);
                ShowAccount(true);
                break;

            case GameManagerMenu.DisplayScreenTypes.LoginProcessingScreen:
                SetMenuParentAndCategory(true, MenuCategoryTypes.Login, false);
                ShowAccount(true);
                // The processing screen uses the same login layout and also switches on the
                // account processing indicator.
                AccountProcessingManager.instance.processingUIToggle.value = true;
                break;

            // None is the in-game state: it closes the menu parent and is the only case that shows
            // the HUD.
            case GameManagerMenu.DisplayScreenTypes.None:
                SetMenuParentAndCategory(false, MenuCategoryTypes.None);
                showHUD = true;
                break;
            default:
                SetMenuParentAndCategory(false, MenuCategoryTypes.None);
                break;
        }

        // These managers may not exist yet, for example PlayManager assigns its instance in Start,
        // so each one is checked before use.
        if (HUDManager.instance != null)
        {
            HUDManager.instance.ShowHUDParent(showHUD);
        }

        if (PlayManager.instance != null)
        {
            PlayManager.instance.UpdateDeployText();
        }

        // Friend polling and ad set-up only run once the info room has been joined.
        if(GameManager.joinedInfoRoom)
        {
            // Friend polling is skipped while a login is still being processed.
            if (GameManagerMenu.thisInstance.displayScreenType != GameManagerMenu.DisplayScreenTypes.LoginProcessingScreen)
            {
                FriendsManager.instance.UpdateFriendsListTimed(30);//Max is every 30 seconds
            }

            if(GameManager.instance.canShowAds)
            {
                Chartboost.cacheRewardedVideo(CBLocation.IAPStore);
            }
            
            // Unity Ads
            if (UnityEngine.Advertisements.Advertisement.isReady() && GameManager.instance.canShowAds)
            {
                PremiumCurrencyManager.instance.ShowGooglePremiumVideoButtonsUnityAds(true);// Note, unibill uses Unity ads, not the actual Advertisement object
            }
            else
            {
                PremiumCurrencyManager.instance.ShowGooglePremiumVideoButtonsUnityAds(false);// Note, unibill uses Unity ads, not the actual Advertisement object
            }
        }
    }

    /// <summary>
    /// Opens the popup first and then replaces any earlier message text.
    /// </summary>
    public void NewPopUp(string popUpMessage)
    {
        ShowPopUp(true);

        popUpDescription.text = popUpMessage;
    }

    /// <summary>
    /// The flag is always updated, but SetActive is called only when the active state actually
    /// differs.
    /// </summary>
    public void ShowPopUp(bool showUIElement)
    {
        popupIsOpen = showUIElement;

        if (popUpUI.activeSelf != showUIElement)
        {
            popUpUI.SetActive(showUIElement);
        }
    }

    public void ShowMenuParent(bool showUIElement)
    {
        if (menuParent.activeSelf != showUIElement)
        {
            menuParent.SetActive(showUIElement);
        }
    }

    /// <summary>
    /// The three button rows stay active: true moves them to their local origin, and false shifts
    /// them up 50 units.
    /// </summary>
    public void ShowMainMenu(bool showUIElement)
    {
        if (showUIElement)
        {
            leftButtons.localPosition = new Vector3(0f, 0f, 0f);
            middleButtons.localPosition = new Vector3(0f, 0f, 0f);
            rightButtons.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            leftButtons.localPosition = new Vector3(0f, 50f, 0f);
            middleButtons.localPosition = new Vector3(0f, 50f, 0f);
            rightButtons.localPosition = new Vector3(0f, 50f, 0f);
        }
    }

    /// <summary>
    /// Hides the list by moving it to x = -1000. Guest logins always get the hidden position, even
    /// when true is passed.
    /// </summary>
    public void ShowFriendsListShort(bool showUIElement)
    {
        if (showUIElement && !GameManager.isLoggedInAsGuest)
        {
            friendsListShort.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            friendsListShort.localPosition = new Vector3(-1000f, 0f, 0f);
        }
    }

    public void ShowBackground(bool showUIElement)
    {
        if (background.activeSelf != showUIElement)
        {
            background.SetActive(showUIElement);
        }
    }

    /// <summary>
    /// The deploy button is active exactly while GameManager.joinedroom is true; SetActive is
    /// skipped when the button is already in that state.
    /// </summary>
    public void CheckDeployButton()
    {
        if (GameManager.joinedroom)
        {
            if (!deployButton.activeSelf)
            {
                deployButton.SetActive(true);
            }
        }
        else
        {
            if (deployButton.activeSelf)
            {
                deployButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Applies one category in a fixed order: parent visibility, button row position, deploy
    /// button, tab toggle and manager refresh, and finally the short friends list. showMainMenu
    /// defaults to true, and only the login screens pass false.
    /// </summary>
    public void SetMenuParentAndCategory(bool showParent, MenuCategoryTypes menuCategoryType, bool showMainMenu = true)
    {
        showFriendsListShort = true;

        if (showParent)
        {
            ShowMenuParent(true);
        }
        else
        {
            ShowMenuParent(false);
        }

        ShowMainMenu(showMainMenu);

        CheckDeployButton();

        currentMenuCategory = menuCategoryType;

        if (currentMenuCategory == MenuCategoryTypes.Servers)
        {
            SetMenuCategory(ref serversUIToggle, true);
            ServerManager.instance.SetMenuSelection();

            // On the server creator options screen, the server sub menu and the short friends list
            // are both moved out of view.
            if (GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.ServerCreatorOptions)
            {
                showFriendsListShort = false;
                ShowSubMenu(ref serversGameSubMenu, false);
            }
            else
            {
                ShowSubMenu(ref serversGameSubMenu, true);
            }

        }
        else if (currentMenuCategory == MenuCategoryTypes.BuildMap)
        {
            SetMenuCategory(ref buildMapUIToggle, true);
            ServerManager.instance.SetMenuSelection();


            // This mirrors the Servers branch for the builder server screens.
            if (GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.BuilderServerCreatorOptions)
            {
                showFriendsListShort = false;
                ShowSubMenu(ref serversBuilderSubMenu, false);
            }
            else
            {
                ShowSubMenu(ref serversBuilderSubMenu, true);
            }
        }
        else if (currentMenuCategory == MenuCategoryTypes.Login)
        {
            // Login never shows the short friends list, and the login sub menu is hidden only
            // while a login is being processed.
            showFriendsListShort = false;
            SetMenuCategory(ref loginUIToggle, true);

            if (GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.LoginProcessingScreen)
            {
                ShowSubMenu(ref loginSubMenu, false);
            }
            else
            {
                ShowSubMenu(ref loginSubMenu, true);
            }
        }
        else if (currentMenuCategory == MenuCategoryTypes.Play)
        {
            SetMenuCategory(ref deployUIToggle, true);
            PlayManager.instance.SetMenuSelection();
        }
        else if (currentMenuCategory == MenuCategoryTypes.Customize)
        {
            SetMenuCategory(ref customizeUIToggle, true);
            CustomizeManager.instance.SetMenuSelection();
            CustomizeManager.instance.ShowGetCoinsButton(GameManager.instance.canShowIAP);
        }
        else if (currentMenuCategory == MenuCategoryTypes.SocialSubMenu)
        {
            SetMenuCategory(ref socialUIToggle, true);

            // The social tab refreshes the friends list only on the FriendList screen, not on
            // SocialMenu.
            if(GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.FriendList)
            {
                FriendsManager.instance.SetMenuSelection();
                FriendsManager.instance.UpdateFriendsList();
            }
        }
        else if (currentMenuCategory == MenuCategoryTypes.Settings)
        {
            SetMenuCategory(ref settingsUIToggle, true);
        }
        else if (currentMenuCategory == MenuCategoryTypes.Inventory)
        {
            SetMenuCategory(ref inventoryUIToggle, true);
        }
        else if (currentMenuCategory == MenuCategoryTypes.Loading)
        {
            showFriendsListShort = false;
            SetMenuCategory(ref loadingUIToggle, true);
        }
        else if (currentMenuCategory == MenuCategoryTypes.Exit)
        {
            SetMenuCategory(ref exitUIToggle, true);
        }
        else if (currentMenuCategory == MenuCategoryTypes.PlayerProfile)
        {
            SetMenuCategory(ref playerProfileUIToggle, true);
            PlayerProfileManager.instance.UpdateAll();
        }
        else if (currentMenuCategory == MenuCategoryTypes.None)
        {

        }

        // This is applied once at the end so that a false set by any branch above takes effect.
        ShowFriendsListShort(showFriendsListShort);   
    }

    /// <summary>
    /// The toggle is taken by ref but only its value is set. Turning a toggle on also records it as
    /// currentUIToggle, while turning it off leaves currentUIToggle unchanged.
    /// </summary>
    public void SetMenuCategory(ref UIToggle passedUIToggle, bool showUIElement)
    {
        passedUIToggle.value = showUIElement;
        if (showUIElement)
        {
            currentUIToggle = passedUIToggle;
        }
    }

    /// <summary>
    /// Sub menus are hidden by moving them to x = -1000 and shown by moving them back to their
    /// local origin; they are never deactivated.
    /// </summary>
    public void ShowSubMenu(ref GameObject passedSubMenu, bool showUIElement)
    {
        if (showUIElement)
        {
            passedSubMenu.transform.localPosition = new Vector3(0f, 0f, 0f);
            passedSubMenu.transform.localPosition = new Vector3(0f, 0f, 0f);
            passedSubMenu.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            passedSubMenu.transform.localPosition = new Vector3(-1000f, 0f, 0f);
            passedSubMenu.transform.localPosition = new Vector3(-1000f, 0f, 0f);
            passedSubMenu.transform.localPosition = new Vector3(-1000f, 0f, 0f);
        }
    }

    /// <summary>
    /// Showing the account view turns on the login toggle and raises the button rows. Hiding it
    /// only lowers the rows and leaves the toggle as it is.
    /// </summary>
    public void ShowAccount(bool showUIElement)
    {
        if (showUIElement)
        {
            loginUIToggle.value = true;
        }

        if (!showUIElement)
        {
            ShowMainMenu(true);
        }
        else
        {
            ShowMainMenu(false);
        }

    }

    /// <summary>
    /// The condition reduces to "none is set, or a different one is passed". In that case the
    /// current sub menu is hidden before the new one is recorded, and passing the current one again
    /// does nothing.
    /// </summary>
    public void CheckCurrentSubMenu(ref GameObject passedSubMenu)
    {
        if (currentSubMenu == null || (currentSubMenu != null && currentSubMenu != passedSubMenu))
        {
            HideCurrentSubMenu();
            currentSubMenu = passedSubMenu;
        }
    }

    public void HideCurrentSubMenu()
    {
    }

    /// <summary>
    /// This uses the same replacement rule as CheckCurrentSubMenu, applied to the content panel.
    /// </summary>
    public void CheckCurrentContent(ref GameObject passedContent)
    {
        if (currentContent == null || (currentContent != null && currentContent != passedContent))
        {
            HideCurrentContent();
            currentContent = passedContent;
        }
    }

    public void HideCurrentContent()
    {
    }
}
