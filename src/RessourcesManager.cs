using UnityEngine;

/// <summary>
/// The shared art of the game
/// </summary>
public class RessourcesManager : MonoBehaviourSingleton<RessourcesManager>
{
    [SerializeField] private Sprite[] politicalAxesIcons; // By political axe
    [SerializeField] private Sprite characterAxeIcon;

    // Accessors
    public Sprite[] PoliticalAxesIcons => politicalAxesIcons;
    public Sprite CharacterAxeIcon => characterAxeIcon;
}
