using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The opponents of the player
/// </summary>
public class OpponentsManager : MonoBehaviourSingleton<OpponentsManager>
{
    [SerializeField] private List<Opponent> opponents = new List<Opponent>();

    private Action<Opponent> onCreateOpponent;

    /**
     * Announces the opponents, once every Awake has run
     */
    private void Start()
    {
        foreach (Opponent opponent in opponents)
            onCreateOpponent?.Invoke(opponent);
    }

    /// <summary>
    /// The index, from 1, of the opponent with the highest intention vote
    /// </summary>
    public int GetBestOpponent()
    {
        int best = 0;
        for (int i = 1; i < opponents.Count; ++i)
        {
            if (opponents[i].IntentionVote > opponents[best].IntentionVote)
                best = i;
        }
        return best + 1;
    }

    /// <summary>
    /// Only the best opponent stays in the race for the second round
    /// </summary>
    public void RemoveOpponentsForSecondTurn()
    {
        int best = GetBestOpponent();
        for (int i = 0; i < opponents.Count; ++i)
        {
            if (i != best - 1)
                opponents[i].IntentionVote = 0;
        }
        MonoBehaviourSingleton<PopulationManager>.Instance.GetIntentionVote();
    }

    // Accessors
    public List<Opponent> Opponents => opponents;
    public Action<Opponent> OnCreateOpponent { get => onCreateOpponent; set => onCreateOpponent = value; }
}
