using System;
using UnityEngine;

/// <summary>
/// The qualities of a candidate or of an action (1 is neutral)
/// </summary>
[Serializable]
public class Stats
{
    [SerializeField] private float charisma = 1;
    [SerializeField] private float credibility = 1;
    [SerializeField] private float notoriety = 1;

    /// <summary>
    /// How much the qualities scale an attack on the population
    /// </summary>
    public float Influence => (charisma + credibility + notoriety) / 3f;

    /// <summary>
    /// The average of two stats
    /// </summary>
    public static Stats Average(Stats a, Stats b)
    {
        return new Stats
        {
            charisma = (a.charisma + b.charisma) / 2f,
            credibility = (a.credibility + b.credibility) / 2f,
            notoriety = (a.notoriety + b.notoriety) / 2f
        };
    }

    /// <summary>
    /// Adds the stats quality by quality
    /// </summary>
    public static Stats operator +(Stats a, Stats b)
    {
        return new Stats
        {
            charisma = a.charisma + b.charisma,
            credibility = a.credibility + b.credibility,
            notoriety = a.notoriety + b.notoriety
        };
    }

    public void SetToZero()
    {
        charisma = 0;
        credibility = 0;
        notoriety = 0;
    }
}
