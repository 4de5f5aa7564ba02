using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the opponents' info panel
/// </summary>
public class VoletInfosOpponentManagerUI : MonoBehaviour
{
    [SerializeField] private Text nameField;
    [SerializeField] private Text axesField;

    /// <summary>
    /// Show the name and the political axes of an opponent
    /// </summary>
    /// <param name="opponent">The opponent</param>
    public void Init(Opponent opponent)
    {
        nameField.text = opponent.Name;
        axesField.text = string.Join(", ", Array.ConvertAll(opponent.Axes, PoliticalAxesTools.Trad));
    }
}
