/*
 * Enemy side of the scoreboard: Start binds currentScoreboardProfilesByButtonID to the enemy
 * button-ID dictionary, and rows come from the enemy entries keyed by user ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreboardListEnemy : ScoreboardListBase
{
    public static ScoreboardListEnemy instance;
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
        // Same spacing values as ScoreboardListAlly.
        yPositionHeightOffset = 30f;
        yPositionSpacer = 5f;
        currentScoreboardProfilesByButtonID = ScoreboardProfiles.instance.enemyScoreboardProfilesByButtonID;
    }

    public override void AddAllScoreboardProfiles()
    {
        foreach (KeyValuePair<string, ScoreboardProfile> tempScoreboardProfile in ScoreboardProfiles.instance.enemyScoreboardProfilesByUserID)
        {
            AddButtonToList(tempScoreboardProfile.Value.buttonID);
        }
    }
}
