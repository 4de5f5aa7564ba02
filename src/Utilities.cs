using System.Collections.Generic;
using UnityEngine;

public static class Utilities
{
    private const string NamePlaceholder = "{nom}";

    /// <summary>
    /// Fill the placeholders of a text with the player's name
    /// </summary>
    /// <param name="text">The text</param>
    /// <param name="isArticle">A newspaper article sets the name in bold</param>
    public static string CheckNames(string text, bool isArticle = false)
    {
        return FillNames(text, MonoBehaviourSingleton<CharacterData>.Instance.PlayerName, isArticle);
    }

    /// <summary>
    /// Fill the placeholders of a text with the name of an opponent still in the race, the same all the week
    /// </summary>
    /// <param name="text">The text</param>
    /// <param name="isArticle">A newspaper article sets the name in bold</param>
    public static string InverseCheckNames(string text, bool isArticle = false)
    {
        List<Opponent> inRace = MonoBehaviourSingleton<OpponentsManager>.Instance.Opponents.FindAll(opponent => opponent.IntentionVote > 0);
        return FillNames(text, inRace[MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn % inRace.Count].Name, isArticle);
    }

    private static string FillNames(string text, string name, bool isArticle)
    {
        return text.Replace(NamePlaceholder, isArticle ? "<b>" + name + "</b>" : name);
    }

    public static Vector2 WithY(this Vector2 vector, float y)
    {
        return new Vector2(vector.x, y);
    }

    public static Vector2 XY(this Vector3 vector)
    {
        return new Vector2(vector.x, vector.y);
    }

    public static Transform[] GetChildren(this Transform transform)
    {
        Transform[] children = new Transform[transform.childCount];
        for (int i = 0; i < children.Length; ++i)
            children[i] = transform.GetChild(i);
        return children;
    }
}
