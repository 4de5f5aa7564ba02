using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popups: dialogues of the campaign director or of an opponent, small and big informations
/// </summary>
public class PopupManager : MonoBehaviourSingleton<PopupManager>
{
    [Header("Dialogue")]
    [SerializeField] private GameObject dialoguePopup;
    [SerializeField] private Text speakerField;
    [SerializeField] private Text dialogueField;
    [SerializeField] private Image speakerImage;
    [SerializeField] private Sprite[] characterIcons; // 0 the campaign director, 1 to 4 the opponents
    [SerializeField] private string directorName;

    [Header("Informations")]
    [SerializeField] private GameObject smallPopup;
    [SerializeField] private Text smallTitleField;
    [SerializeField] private Text smallContentField;
    [SerializeField] private GameObject bigPopup;
    [SerializeField] private Text bigTitleField;
    [SerializeField] private Text bigContentField;
    [SerializeField] private Image bigBackground;

    private Action onCloseDialogue;

    /// <summary>
    /// The campaign director speaks
    /// </summary>
    /// <param name="text">The dialogue</param>
    /// <param name="onClose">Called once the popup is closed</param>
    public void GetDialoguePopup(string text, Action onClose = null)
    {
        GetDialoguePopup(directorName, text, onClose, 0);
    }

    /// <summary>
    /// A character speaks
    /// </summary>
    /// <param name="speakerName">The name of the character</param>
    /// <param name="text">The dialogue</param>
    /// <param name="onClose">Called once the popup is closed</param>
    /// <param name="characterIndex">0 the campaign director, 1 to 4 an opponent</param>
    public void GetDialoguePopup(string speakerName, string text, Action onClose, int characterIndex)
    {
        speakerField.text = speakerName;
        dialogueField.text = text;
        speakerImage.sprite = characterIcons[characterIndex];
        onCloseDialogue = onClose;
        dialoguePopup.SetActive(true);
    }

    /// <summary>
    /// Close the dialogue, then call its callback
    /// </summary>
    public void CloseDialoguePopup()
    {
        dialoguePopup.SetActive(false);
        Action callback = onCloseDialogue;
        onCloseDialogue = null;
        callback?.Invoke();
    }

    public void GetSmallPopup(string title, string content)
    {
        smallTitleField.text = title;
        smallContentField.text = content;
        smallPopup.SetActive(true);
    }

    public void GetBigPopup(string title, string content)
    {
        GetBigPopup(title, content, new Color(1, 1, 1));
    }

    public void GetBigPopup(string title, string content, Color color)
    {
        bigTitleField.text = title;
        bigContentField.text = content;
        bigBackground.color = color;
        bigPopup.SetActive(true);
    }
}
