using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The voters, grouped by political axe, and the support of each candidate in each group
/// </summary>
public class PopulationManager : MonoBehaviourSingleton<PopulationManager>
{
    private float[,] supports; // [candidate, political axe]: the player is the candidate 0, the opponents 1 to 4

    /**
     * The opponents start strong in their own axes, the player at 0
     */
    private void Start()
    {
        List<Opponent> opponents = MonoBehaviourSingleton<OpponentsManager>.Instance.Opponents;
        supports = new float[opponents.Count + 1, Enum.GetValues(typeof(PoliticalAxe)).Length];
        for (int i = 0; i < opponents.Count; ++i)
        {
            foreach (PoliticalAxe axe in opponents[i].Axes)
                supports[i + 1, (int)axe] = opponents[i].IntentionVote;
        }
        GetIntentionVote();
    }

    /// <summary>
    /// An action of a candidate: its power raises its support in the groups of its own axes,
    /// its power on other axes makes it lose voters in its groups
    /// </summary>
    /// <param name="attackPowers">The power on each axe</param>
    /// <param name="stats">The stats that scale the power</param>
    /// <param name="candidate">0 the player, 1 to 4 an opponent</param>
    public void AttackPopulation(AttackPowers attackPowers, Stats stats, int candidate)
    {
        List<PoliticalAxe> ownAxes = candidate == 0 ? MonoBehaviourSingleton<CharacterData>.Instance.PoliticalAxes
            : new List<PoliticalAxe>(MonoBehaviourSingleton<OpponentsManager>.Instance.Opponents[candidate - 1].Axes);
        for (int axe = 0; axe < attackPowers.Powers.Length; ++axe)
        {
            float power = attackPowers.Powers[axe] * stats.Influence;
            if (ownAxes.Contains((PoliticalAxe)axe))
            {
                supports[candidate, axe] += power;
                continue;
            }
            foreach (PoliticalAxe ownAxe in ownAxes)
                supports[candidate, (int)ownAxe] = Math.Max(0, supports[candidate, (int)ownAxe] - power / ownAxes.Count);
        }
        GetIntentionVote();
    }

    /// <summary>
    /// Computes the intention votes of the candidates still in the race, writes them and returns the player's
    /// </summary>
    /// <returns>The player's intention vote in percent</returns>
    public int GetIntentionVote()
    {
        List<Opponent> opponents = MonoBehaviourSingleton<OpponentsManager>.Instance.Opponents;
        float[] shares = new float[opponents.Count + 1];
        float total = 0;
        for (int candidate = 0; candidate < shares.Length; ++candidate)
        {
            if (!InRace(candidate))
                continue;
            for (int axe = 0; axe < supports.GetLength(1); ++axe)
                shares[candidate] += supports[candidate, axe];
            total += shares[candidate];
        }

        int playerVote = (int)Math.Round(100 * shares[0] / total);
        for (int i = 0; i < opponents.Count; ++i)
        {
            if (InRace(i + 1))
                opponents[i].IntentionVote = shares[i + 1] / (total - shares[0]) * (100 - playerVote);
        }
        MonoBehaviourSingleton<CharacterData>.Instance.IntentionVote = playerVote;
        return playerVote;
    }

    private bool InRace(int candidate)
    {
        return candidate == 0 || MonoBehaviourSingleton<OpponentsManager>.Instance.Opponents[candidate - 1].IntentionVote > 0;
    }
}
