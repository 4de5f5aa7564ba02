/*
 * Displays the character creation screens by listening to the CharacterCreationManager on the same
 * GameObject. It starts on the name and gender panel with the axes panel hidden. Gender changes
 * swap the toggle sprites and the silhouette, and also copy the character's icon. Validation
 * switches to the axes panel and writes the player's name, one word per line, into two text
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterCreationManagerUI : MonoBehaviour
{
    [SerializeField] private GameObject genderNameRoot;
    [SerializeField] private GameObject axesRoot;
    
    [SerializeField] private Image maleToggle, femaleToggle;
    [SerializeField] private Sprite maleOn, maleOff, femaleOn, femaleOff;

    [SerializeField] private GameObject validateButton;

    [SerializeField] private Sprite maleShadow, femaleShadow;
    [SerializeField] private Image genderImage;
    
    [SerializeField] private Image tweetReactionIcon;

    [SerializeField] private Text playerfield;
    [SerializeField] private Text playerfield2;
    
    /// <summary>
    /// Initializes the ui events on the character creation manager
    /// </summary>
    void Start()
    {
        // Requires CharacterCreationManager on this same GameObject; the subscriptions exist only
        // once this Start has run.
        CharacterCreationManager characterCreationManager = GetComponent<CharacterCreationManager>();
        characterCreationManager.OnChangeGender += ChangeGender;
        characterCreationManager.OnCanContinue += CanContinue;
        characterCreationManager.OnValidateGenderAndName += ValidateCharacter;
        
        genderNameRoot.SetActive(true);
        axesRoot.SetActive(false);
    }

    /// <summary>
    /// Change the gender of the character
    /// </summary>
    /// <param name="gender"></param>
    private void ChangeGender(int gender) {
        // Only 0 takes the male branch; every other value, including -1, shows the female sprites.
        if (gender == 0)
        {
            femaleToggle.sprite = femaleOff;
            maleToggle.sprite = maleOn;
            genderImage.sprite = maleShadow;
        }
        else
        {
            femaleToggle.sprite = femaleOn;
            maleToggle.sprite = maleOff;
            genderImage.sprite = femaleShadow;
        }

        // The manager sets CharacterData.Gender before raising this event, so the icon read here
        // reflects the new gender.
        tweetReactionIcon.sprite = MonoBehaviourSingleton<CharacterData>.Instance.Icon;
    }

    /// <summary>
    /// Change the state of the validate button
    /// </summary>
    /// <param name="can"></param>
    private void CanContinue(bool can) {
        if(can)
            validateButton.SetActive(true);
        else
            validateButton.SetActive(false);
    }

    /// <summary>
    /// Validate the character creation, start the choice of the political axes
    /// </summary>
    public void ValidateCharacter()
    {
        genderNameRoot.SetActive(false);
        axesRoot.SetActive(true);

        string text = MonoBehaviourSingleton<CharacterData>.Instance.PlayerName;
        string endText = string.Empty;

        // Each space starts a new line, so "Jean Paul" becomes "Jean\nPaul\n", with a trailing
        // newline; two spaces in a row produce an empty line.
        string[] words = text.Split(' ');
        foreach(string s in words)
        {
            endText += s + "\n";
        }

        playerfield.text = endText;
        playerfield2.text = endText;
    }
}
