/*
 * Drives character creation. Start opens two chained intro dialogues. ChangeGender and ChangeName
 * write into CharacterData and report through onCanContinue whether both a name and a gender are
 * set. ValidateCharacter ends the name and gender step: listeners such as the UI switch to the
 * axes panel, and a further tutorial dialogue chain follows. ValidateCharacterAxes then fires
 * onValidateAxis and moves to the next scene state. The four Action events sit behind settable
 * properties so that other components can subscribe with +=.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CharacterCreationManager : MonoBehaviourSingleton<CharacterCreationManager>
{
    [SerializeField] private VoletInfosManagerUI voletInfosManagerUI;

    private SceneManager sceneManager;

    // Actions data
    private Action onValidateGenderAndName;
    private Action onValidateAxis;
    private Action<int> onChangeGender;
    /// <summary>
    /// Receives true only when PlayerName is non-empty and Gender is not -1.
    /// </summary>
    private Action<bool> onCanContinue;

    /**
     * Initializes the character creation manager
     */
    private void Start() {
        sceneManager = GetComponent<SceneManager>();
        MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup("Bonjour et bienvenue ! Je suis ton directeur de campagne pour cette élection présidentielle et j’espère bien la remporter à tes côtés.", Tuto2);
    }
    
    /**
     * Tuto 2 of the intro
     */
    private void Tuto2() {
        MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup("Mais avant de commencer j’ai besoin de quelques informations sur toi !");
    }

    /// <summary>
    /// Validate the character creation and start the game
    /// </summary>
    public void ValidateCharacterAxes()
    {
        // Only the name is checked at this step; with an empty name a popup is shown and the state
        // does not advance.
        if (MonoBehaviourSingleton<CharacterData>.Instance.PlayerName != string.Empty)
        {
            onValidateAxis?.Invoke();

            sceneManager.GoToNextState(true);
        }
        else
        {
            MonoBehaviourSingleton<PopupManager>.Instance.GetSmallPopup("Nom Invalide", "Veuillez renseigner un nom valide pour votre candidat");
        }
    }

    /// <summary>
    /// Validate the character creation, start the tuto
    /// </summary>
    public void ValidateCharacter()
    {
        // If the gender is still -1 or the name is empty, this does nothing and shows no popup.
        if (MonoBehaviourSingleton<CharacterData>.Instance.Gender != -1 && MonoBehaviourSingleton<CharacterData>.Instance.PlayerName != string.Empty)
        {
            // The listener call and the axes dialogue happen only when something has subscribed to
            // this event; otherwise the small popup is shown instead.
            if(OnValidateGenderAndName != null) {
                onValidateGenderAndName?.Invoke();
                MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup("Une personnalité politique se doit d’avoir un programme clair. Choisis donc 3 axes pour ta campagne !", Tuto4);
            }
            else
            {
                MonoBehaviourSingleton<PopupManager>.Instance.GetSmallPopup("Création incomplète", "Veuillez renseigner un sexe valide pour votre candidat");
            }
            
        }
    }
    
    /**
     * Tuto 4 of the intro
     */
    private void Tuto4() {
        MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup("Tâche de toujours t’y tenir pour rester cohérent au risque de perdre des électeurs.");
    }
    
    /// <summary>
    /// Change the gender of the character
    /// </summary>
    /// <param name="gender"></param>
    public void ChangeGender(int gender)
    {
        MonoBehaviourSingleton<CharacterData>.Instance.Gender = gender;
        // Gender was just written above, so listeners that read CharacterData.Icon or Gender see
        // the new value.
        onChangeGender?.Invoke(gender);
        // Only the name needs checking here, because gender was assigned on the line above.
        if(MonoBehaviourSingleton<CharacterData>.Instance.PlayerName != string.Empty)
            onCanContinue?.Invoke(true);
        else
            onCanContinue?.Invoke(false);
    }

    /// <summary>
    /// Change the name of the character
    /// </summary>
    /// <param name="name"></param>
    public void ChangeName(string name)
    {
        // The check below reads PlayerName after SetName, not the raw argument, so it sees
        // whatever SetName stored.
        MonoBehaviourSingleton<CharacterData>.Instance.SetName(name);
        if(MonoBehaviourSingleton<CharacterData>.Instance.PlayerName != string.Empty && MonoBehaviourSingleton<CharacterData>.Instance.Gender != -1)
            onCanContinue?.Invoke(true);
        else
            onCanContinue?.Invoke(false);
    }
    
    // Accessors
    public Action OnValidateGenderAndName {
        get => onValidateGenderAndName;
        set => onValidateGenderAndName = value;
    }

    /// <summary>
    /// Like the other accessors, += through this property reads the field, combines the delegates
    /// and writes the result back; this is how the UI classes subscribe.
    /// </summary>
    public Action OnValidateAxis
    {
        get => onValidateAxis;
        set => onValidateAxis = value;
    }

    public Action<int> OnChangeGender {
        get => onChangeGender;
        set => onChangeGender = value;
    }

    public Action<bool> OnCanContinue {
        get => onCanContinue;
        set => onCanContinue = value;
    }
}
