using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's candidate: name, gender, political axes, stats, intention vote and budget
/// </summary>
public class CharacterData : MonoBehaviourSingleton<CharacterData>
{
    [SerializeField] private Sprite[] icons; // By gender
    [SerializeField] private Sprite[] newsPaperIcons; // By gender
    [SerializeField] private Stats stats = new Stats();
    [SerializeField] private int currentBudget = 100; // In thousands of euros

    private string playerName = string.Empty;
    private int gender = -1; // 0 man, 1 woman
    private List<PoliticalAxe> politicalAxes = new List<PoliticalAxe>();
    private int intentionVote; // In percent

    // Actions datas
    private Action<string> onChangePlayerName;
    private Action<int> onChangeIntentionVote;
    private Action<int> onChangeBudget;

    /// <summary>
    /// Name the candidate
    /// </summary>
    /// <param name="newName">The name</param>
    public void SetName(string newName)
    {
        playerName = newName;
        onChangePlayerName?.Invoke(playerName);
    }

    /// <summary>
    /// Pay for a played card
    /// </summary>
    /// <param name="card">The card</param>
    public void PayCard(CardDatas card)
    {
        currentBudget -= card.Price;
        onChangeBudget?.Invoke(currentBudget);
    }

    // Accessors
    public string PlayerName => playerName;
    public int Gender { get => gender; set => gender = value; }
    public Sprite Icon => icons[gender];
    public Sprite NewsPaperIcon => newsPaperIcons[gender];
    public List<PoliticalAxe> PoliticalAxes => politicalAxes;
    public Stats Stats { get => stats; set => stats = value; }
    public int CurrentBudget => currentBudget;

    public int IntentionVote
    {
        get => intentionVote;
        set
        {
            intentionVote = value;
            onChangeIntentionVote?.Invoke(intentionVote);
        }
    }

    public Action<string> OnChangePlayerName { get => onChangePlayerName; set => onChangePlayerName = value; }
    public Action<int> OnChangeIntentionVote { get => onChangeIntentionVote; set => onChangeIntentionVote = value; }
    public Action<int> OnChangeBudget { get => onChangeBudget; set => onChangeBudget = value; }
}
