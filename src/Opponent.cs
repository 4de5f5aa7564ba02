using System;
using UnityEngine;

/// <summary>
/// An opponent of the player in the election
/// </summary>
[Serializable]
public class Opponent
{
    [SerializeField] private string name;
    [SerializeField] private float intentionVote; // In percent, 0 once out of the race; at first, its strength in its axes
    [SerializeField] private PoliticalAxe[] axes;

    public Sprite newspaper;

    // Accessors
    public string Name => name;
    public float IntentionVote { get => intentionVote; set => intentionVote = value; }
    public PoliticalAxe[] Axes => axes;
}
