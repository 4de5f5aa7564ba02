using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The kind of an action card: the index of its colour, background and button
/// </summary>
public enum CardCategory { Media = 0, Field, Program }

/// <summary>
/// The datas of an action card
/// </summary>
[Serializable]
public class CardDatas
{
    [SerializeField] private string cardName;
    [SerializeField] private CardCategory category;
    [SerializeField] private int price; // In thousands of euros
    [SerializeField] private Sprite image;
    [SerializeField, TextArea] private string firstReading; // The text on the card
    [SerializeField, TextArea] private string secondReading; // The text of the info popup
    [SerializeField] private AttackPowers atkPowers = new AttackPowers();
    [SerializeField] private Stats stats = new Stats();
    [SerializeField] private string pressTitle;
    [SerializeField, TextArea] private string pressArticle;

    // Accessors
    public string CardName => cardName;
    public CardCategory Category => category;
    public int Price => price;
    public Sprite Image => image;
    public string FirstReading => firstReading;
    public string SecondReading => secondReading;
    public AttackPowers AtkPowers => atkPowers;
    public Stats Stats => stats;
    public string PressTitle => pressTitle;
    public string PressArticle => pressArticle;

    /// <summary>
    /// The index of the political axe with the highest positive power, -1 if none
    /// </summary>
    public int GetMaxAxe()
    {
        int maxIndex = -1;
        for (int i = 0; i < atkPowers.Powers.Length; ++i)
        {
            if (atkPowers.Powers[i] > 0 && (maxIndex == -1 || atkPowers.Powers[i] > atkPowers.Powers[maxIndex]))
                maxIndex = i;
        }
        return maxIndex;
    }
}

/// <summary>
/// A deck of action cards
/// </summary>
[Serializable]
public class DeckData
{
    public List<CardDatas> cardList = new List<CardDatas>();
}
