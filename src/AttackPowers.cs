using System;
using UnityEngine;

/// <summary>
/// The power of an action on each political axe
/// </summary>
[Serializable]
public class AttackPowers
{
    [SerializeField] private int[] powers = new int[Enum.GetValues(typeof(PoliticalAxe)).Length];

    // Accessors
    public int[] Powers => powers;

    /// <summary>
    /// Adds the powers axe by axe
    /// </summary>
    public static AttackPowers operator +(AttackPowers a, AttackPowers b)
    {
        AttackPowers sum = new AttackPowers();
        for (int i = 0; i < sum.powers.Length; ++i)
            sum.powers[i] = a.powers[i] + b.powers[i];
        return sum;
    }
}
