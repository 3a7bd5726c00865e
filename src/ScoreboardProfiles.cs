/*
 * Shared holder, through the static instance, of scoreboard profiles for each team kept twice: by
 * user ID for walking a team and by button ID for filling one row. The list classes walk the
 * user-ID dictionary and look each buttonID up in the button-ID one, so every entry of the first
 * needs a matching key in the second.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreboardProfiles : MonoBehaviour
{
    public static ScoreboardProfiles instance;
    public Dictionary<string, ScoreboardProfile> allyScoreboardProfilesByUserID = new Dictionary<string, ScoreboardProfile>();
    public Dictionary<string, ScoreboardProfile> enemyScoreboardProfilesByUserID = new Dictionary<string, ScoreboardProfile>();

    public Dictionary<long, ScoreboardProfile> allyScoreboardProfilesByButtonID = new Dictionary<long, ScoreboardProfile>();
    public Dictionary<long, ScoreboardProfile> enemyScoreboardProfilesByButtonID = new Dictionary<long, ScoreboardProfile>();

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }
}

[System.Serializable]
public class ScoreboardProfile
{
    public long buttonID;
    public int rank;
    public int kills;
    public int deaths;
    public bool isGuest;
    public Color buttonColor;

    public string playerID = string.Empty;
    public string displayName = string.Empty;
    public string clanTag = string.Empty;
}
