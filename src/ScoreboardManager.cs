/*
 * Rebuilds the in-game scoreboards from GameManager.players. SetCurrentScoreboards splits the
 * players still in the game into two team lists, sorts them, empties the shared ScoreboardProfiles
 * dictionaries and both scoreboard lists, then calls UpdateScoreboard once per board.
 * UpdateScoreboard turns each player into a ScoreboardProfile keyed by player ID and by row
 * position, then asks the ally or enemy list to redraw. In TDM and CTP your own team fills the
 * ally board; in other modes everyone goes to the ally board and the enemy board is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreboardManager : MonoBehaviour {

	public static ScoreboardManager instance;
	
	public UILabel allyTeamLabel;
	public UILabel enemyTeamLabel;
	public GameObject enemyScoreboard;
	public List<PlayerProfile> team1PlayersList = new List<PlayerProfile>();
	public List<PlayerProfile> team2PlayersList = new List<PlayerProfile>();
	public Color defaultButtonColor;
	public Color selfButtonColor;
	public Color clanMemberButtonColor;

	void Awake() {
		instance = this;
	}
	
	
	public void SetScoreboardTitles() {
		if(GameManager.currentGameMode == GameManager.GameModeTypes.TDM || GameManager.currentGameMode == GameManager.GameModeTypes.CTP) {
			if(GameManager.myTeamID == 1) {
				allyTeamLabel.text = GameManagerMenu.thisInstance.team1TitleMessage;
				enemyTeamLabel.text = GameManagerMenu.thisInstance.team2TitleMessage;
			} else {
				allyTeamLabel.text = GameManagerMenu.thisInstance.team2TitleMessage;
				enemyTeamLabel.text = GameManagerMenu.thisInstance.team1TitleMessage;
			}
			
		} else {
			// Outside team modes only the ally title is set; the enemy label is left as it was
			// because its board is hidden.
			allyTeamLabel.text = GameManagerMenu.thisInstance.team1TitleMessage;
		}
	}

	public void SetCurrentScoreboards() {

		SetScoreboardTitles();

		team1PlayersList.Clear();
		team2PlayersList.Clear();
		
		foreach(KeyValuePair<string, PlayerProfile> playerEntry in GameManager.players) {
			if(playerEntry.Value.isInThisGame) {
				// Any teamID other than 1 goes to the second list, so a player with team 0 or 3 is
				// counted with team 2.
				if(playerEntry.Value.teamID == 1) {
					team1PlayersList.Add (playerEntry.Value);
				} else {
					team2PlayersList.Add (playerEntry.Value);
				}
			}
		}
		
		team1PlayersList.Sort(GameManagerMenu.SortByKills);
		team2PlayersList.Sort(GameManagerMenu.SortByKills);
		
		// Both dictionaries and both UI lists are emptied before refilling, since UpdateScoreboard
		// only adds entries and restarts row numbers at 0.
		ScoreboardProfiles.instance.allyScoreboardProfilesByUserID.Clear();
		ScoreboardProfiles.instance.allyScoreboardProfilesByButtonID.Clear();
		
		ScoreboardProfiles.instance.enemyScoreboardProfilesByUserID.Clear();
		ScoreboardProfiles.instance.enemyScoreboardProfilesByButtonID.Clear();
		
		ScoreboardListAlly.instance.ClearList();
		ScoreboardListEnemy.instance.ClearList();
	
		
		if(GameManager.currentGameMode == GameManager.GameModeTypes.TDM || GameManager.currentGameMode == GameManager.GameModeTypes.CTP) {
			
			if(GameManager.myTeamID == 1) {
				UpdateScoreboard(ref team1PlayersList, 1, GameManager.myTeamID);
				UpdateScoreboard(ref team2PlayersList, 2, GameManager.myTeamID);
			} else {
				UpdateScoreboard(ref team2PlayersList, 2, GameManager.myTeamID);
				UpdateScoreboard(ref team1PlayersList, 1, GameManager.myTeamID);
			}
			
			ShowEnemyScoreboard(true);
		} else {
			// Team 2 is appended and the merged list re-sorted; passing myTeamID for both team
			// arguments makes UpdateScoreboard treat everyone as an ally.
			team1PlayersList.AddRange(team2PlayersList);
			team1PlayersList.Sort(GameManagerMenu.SortByKills);
			UpdateScoreboard(ref team1PlayersList, GameManager.myTeamID, GameManager.myTeamID);
			ShowEnemyScoreboard(false);
		}
		
	}
	
	public void ShowEnemyScoreboard(bool showUIElement) {
	
		if(enemyScoreboard.activeSelf != showUIElement) {
			enemyScoreboard.SetActive(showUIElement);
		}
	}
	
	public void UpdateScoreboard(ref List<PlayerProfile> passedTeamPlayersList, int teamID, int myTeamID) {
		// Row numbers restart at 0 on every call, so the ally and enemy boards each number their
		// rows from 0 in sorted order; e.g. three allies get buttonIDs 0, 1 and 2.
		long buttonID = 0;
		bool isAlly = false;
		
		if(teamID == myTeamID) {
			isAlly = true;
		}
		
		foreach(PlayerProfile playerProfile in passedTeamPlayersList) {
			
		ScoreboardProfile newScoreboardProfile = new ScoreboardProfile();
			newScoreboardProfile.buttonID = buttonID;
			
			//And dictionary so we can easily check if anything has been updated
			newScoreboardProfile.playerID = playerProfile.playerID;
			newScoreboardProfile.displayName = ColorUtils.ReplaceSimpleName(playerProfile.playerName);
			newScoreboardProfile.clanTag = playerProfile.playerClanTag;
			newScoreboardProfile.rank = playerProfile.level;
			newScoreboardProfile.kills = playerProfile.kills;
			newScoreboardProfile.deaths = playerProfile.deaths;
			newScoreboardProfile.isGuest = playerProfile.playerIsAGuest;
			
			// Your own row wins over the clan colour, and the clan match also needs a non-empty
			// yourClanID so two players without a clan are not coloured as clanmates.
			if(playerProfile.playerID == GameManager.yourPlayerID) {
				newScoreboardProfile.buttonColor = selfButtonColor;
			} else if(GameManager.yourClanID != string.Empty && playerProfile.playerClanID == GameManager.yourClanID) {
				newScoreboardProfile.buttonColor = clanMemberButtonColor;
			} else {
				newScoreboardProfile.buttonColor = defaultButtonColor;
			}

			
			if(isAlly) {
				ScoreboardProfiles.instance.allyScoreboardProfilesByUserID.Add(playerProfile.playerID, newScoreboardProfile);
				ScoreboardProfiles.instance.allyScoreboardProfilesByButtonID.Add(buttonID, newScoreboardProfile);
			} else {
				ScoreboardProfiles.instance.enemyScoreboardProfilesByUserID.Add(playerProfile.playerID, newScoreboardProfile);
				ScoreboardProfiles.instance.enemyScoreboardProfilesByButtonID.Add(buttonID, newScoreboardProfile);
			}
			
			buttonID++;
		}
		
		// Only the list that just received rows is redrawn, which is why SetCurrentScoreboards
		// calls this once per visible board.
		if(isAlly) {
			ScoreboardListAlly.instance.GetScoreboardList();
		} else {
			ScoreboardListEnemy.instance.GetScoreboardList();
		}
	}
}
