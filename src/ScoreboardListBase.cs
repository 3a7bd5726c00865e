/*
 * Common code for scoreboard lists: GetScoreboardList clears the buttons, adds a row for each
 * profile chosen by AddAllScoreboardProfiles, and realigns. Subclasses pick which user-ID
 * dictionary to walk and bind currentScoreboardProfilesByButtonID to the matching button-ID
 * dictionary, from which each row's data is read.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreboardListBase : ListBase
{
    /// <summary>
    /// Empty until a subclass replaces it; every button ID passed to AddButtonToList must be a key
    /// here.
    /// </summary>
    public Dictionary<long, ScoreboardProfile> currentScoreboardProfilesByButtonID = new Dictionary<long, ScoreboardProfile>();

    public void GetScoreboardList()
    {
        ClearList();
        AddAllScoreboardProfiles();
        ReAlignList();
    }

    public virtual void AddAllScoreboardProfiles()
    {
        foreach (KeyValuePair<string, ScoreboardProfile> tempScoreboardProfile in ScoreboardProfiles.instance.allyScoreboardProfilesByUserID)
        {
            AddButtonToList(tempScoreboardProfile.Value.buttonID);
        }
    }

    /// <summary>
    /// Each profile's playerID must also be a key in GameManager.players, because the guest and
    /// clan checks below index that dictionary directly.
    /// </summary>
    public override void AddButtonToList(long passedObjectID)
    {
        GameObject tempButton = Instantiate(buttonPrefab);
        tempButton.transform.parent = targetParent.transform;
        tempButton.transform.localScale = new Vector3(1f, 1f, 1f);
        tempButton.name = "SB: " + currentScoreboardProfilesByButtonID[passedObjectID].displayName;

        ButtonPropertiesScoreboard tempButtonProperties = tempButton.GetComponent<ButtonPropertiesScoreboard>();
        tempButtonProperties.label.text = currentScoreboardProfilesByButtonID[passedObjectID].displayName;
        tempButtonProperties.killsLabel.text = currentScoreboardProfilesByButtonID[passedObjectID].kills.ToString();
        tempButtonProperties.deathsLabel.text = currentScoreboardProfilesByButtonID[passedObjectID].deaths.ToString();
        tempButtonProperties.bgSprite.color = currentScoreboardProfilesByButtonID[passedObjectID].buttonColor;
        tempButtonProperties.buttonPlayerProfileObject.playerID = currentScoreboardProfilesByButtonID[passedObjectID].playerID;
        tempButtonProperties.buttonPlayerProfileObject.profileType = ProfileType.Profile;
        tempButtonProperties.buttonPlayerAddFriend.playerID = currentScoreboardProfilesByButtonID[passedObjectID].playerID;

        // Guest rows get no rank line and no add-friend button; for others, whether the clan tag
        // appears depends on the GameManager.players record, while the tag text comes from the
        // scoreboard profile.
        if (!GameManager.players[currentScoreboardProfilesByButtonID[passedObjectID].playerID].playerIsAGuest)
        {
            if (GameManager.players[currentScoreboardProfilesByButtonID[passedObjectID].playerID].playerClanTag != string.Empty)
            {
                tempButtonProperties.subLabel.text = Localization.Get("Rank") + ": " + currentScoreboardProfilesByButtonID[passedObjectID].rank.ToString() + " [" + currentScoreboardProfilesByButtonID[passedObjectID].clanTag.ToString() + "]";
            }
            else
            {
                tempButtonProperties.subLabel.text = Localization.Get("Rank") + ": " + currentScoreboardProfilesByButtonID[passedObjectID].rank.ToString();
            }

            // The add-friend button is hidden when the local user is a guest, the row is the local
            // player, or the player is already in FriendsObjects' friend list.
            if (GameManager.isLoggedInAsGuest || currentScoreboardProfilesByButtonID[passedObjectID].playerID == GameManager.yourPlayerID || FriendsObjects.instance.objectProfilesByFriendPlayerID.ContainsKey(currentScoreboardProfilesByButtonID[passedObjectID].playerID))
            {
                tempButtonProperties.buttonPlayerAddFriend.gameObject.SetActive(false);
            }
            else
            {
                tempButtonProperties.buttonPlayerAddFriend.gameObject.SetActive(true);
            }
        }
        else
        {
            tempButtonProperties.subLabel.text = string.Empty;
            tempButtonProperties.buttonPlayerAddFriend.gameObject.SetActive(false);
        }

        // Stored under the button ID, replacing any button already held under that key.
        listButtons[passedObjectID] = tempButton;
    }
}
