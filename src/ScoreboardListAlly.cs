/*
 * The ally side of the scoreboard: in Start it shares the ally button-ID dictionary from
 * ScoreboardProfiles and adds one row per ally entry keyed by user ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreboardListAlly : ScoreboardListBase
{
    public static ScoreboardListAlly instance;
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    void Start()
    {
        yPositionHeightOffset = 30f;
        yPositionSpacer = 5f;
        // Assigns the same dictionary object, not a copy, so later changes in ScoreboardProfiles
        // show in the next rebuild.
        currentScoreboardProfilesByButtonID = ScoreboardProfiles.instance.allyScoreboardProfilesByButtonID;
    }

    public override void AddAllScoreboardProfiles()
    {
        foreach (KeyValuePair<string, ScoreboardProfile> tempScoreboardProfile in ScoreboardProfiles.instance.allyScoreboardProfilesByUserID)
        {
            AddButtonToList(tempScoreboardProfile.Value.buttonID);
        }
    }
}
