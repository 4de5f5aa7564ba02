using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tree of questions: the answers lead from node to node
/// </summary>
[Serializable]
public class TreeNode
{
    [SerializeField] private List<Node> nodes = new List<Node>();

    public List<Node> Nodes => nodes;
}

/// <summary>
/// A question and its answers
/// </summary>
[Serializable]
public class Node
{
    [SerializeField, TextArea] private string question;
    [SerializeField] private List<Answer> answers = new List<Answer>();
    [SerializeField, TextArea] private string informations;

    public string Question => question;
    public List<Answer> Answers => answers;
    public string Informations => informations;
}

/// <summary>
/// An answer, its effects and the node it leads to (-1 ends the tree)
/// </summary>
[Serializable]
public class Answer
{
    [SerializeField, TextArea] private string text;
    [SerializeField] private AttackPowers attackPowers = new AttackPowers();
    [SerializeField] private Stats stats = new Stats();
    [SerializeField] private int linkedNodeIndex = -1;

    [Header("Reaction of an opponent")]
    [SerializeField] private bool hasReaction;
    [SerializeField] private PoliticalAxe reactionAxe;
    [SerializeField, TextArea] private string agreeReaction;
    [SerializeField, TextArea] private string disagreeReaction;

    public string Text => text;
    public AttackPowers AttackPowers => attackPowers;
    public Stats Stats => stats;
    public int LinkedNodeIndex => linkedNodeIndex;
    public bool HasReaction => hasReaction;
    public PoliticalAxe ReactionAxe => reactionAxe;
    public string AgreeReaction => agreeReaction;
    public string DisagreeReaction => disagreeReaction;
}
