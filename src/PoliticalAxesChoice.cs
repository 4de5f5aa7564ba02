using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PoliticalAxesChoice : MonoBehaviour
{
    [SerializeField] private int maxAxes;
    [SerializeField] private GameObject axeToggle;

    private bool isValidationEnabled;
    
    // Actions datas
    private Action onValidationIsEnabled;
    private Action onValidationIsDisabled;
    
    /**
     * Initializes the choice of the political axes
     */
    void Start()
    {
        isValidationEnabled = false;

        // One toggle per PoliticalAxe value. Each listener captures its own loop value.
        foreach (PoliticalAxe possibleState in Enum.GetValues(typeof(PoliticalAxe)))
        {
            Transform newPoliticalAxe = Instantiate(axeToggle, transform).transform;
            newPoliticalAxe.localScale = Vector3.one;
            newPoliticalAxe.GetComponentInChildren<Text>().text = PoliticalAxesTools.Trad(possibleState);
            
            Toggle toggle = newPoliticalAxe.GetComponent<Toggle>();
            // Set before the listener is added, so it never reaches ClickButton.
            toggle.isOn = false;
            toggle.onValueChanged.AddListener((bool value) =>
            {
                ClickButton(toggle, possibleState);
            });
        }
    }

    /// <summary>
    /// Click on a button to select a political axe
    /// </summary>
    /// <param name="toggle"></param>
    /// <param name="state"></param>
    private void ClickButton(Toggle toggle, PoliticalAxe state)
    {
        //If the toggle is false, remove the political axe
        if(!toggle.isOn)
        {
            if (MonoBehaviourSingleton<CharacterData>.Instance.PoliticalAxes.Contains(state))
            {
                MonoBehaviourSingleton<CharacterData>.Instance.PoliticalAxes.Remove(state);
            }

            //If the number of political axes is not equal to the max number of political axes, disable the validation
            if (MonoBehaviourSingleton<CharacterData>.Instance.PoliticalAxes.Count != maxAxes)
            {
                EnableValidation(false);
            }
        }
        else //if the toggle is true, add the political axe
        {
            //If the number of political axes is already equal to the max number of political axes, unselect the toggle
            if (MonoBehaviourSingleton<CharacterData>.Instance.PoliticalAxes.Count >= maxAxes)
            {
                // This re-enters ClickButton through onValueChanged. That nested call finds the
                // axis absent and the count still at max, so it changes nothing.
                toggle.isOn = false;
                return;
            }

            MonoBehaviourSingleton<CharacterData>.Instance.PoliticalAxes.Add(state);

            //If the number of political axes is equal to the max number of political axes, enable the validation
            if(MonoBehaviourSingleton<CharacterData>.Instance.PoliticalAxes.Count == maxAxes)
            {
                // Validation is enabled only at exactly maxAxes. The check above stops the count
                // from going higher.
                EnableValidation(true);
            }
        }
    }

    /// <summary>
    /// Enable or disable the validation
    /// </summary>
    /// <param name="enable"></param>
    private void EnableValidation(bool enable)
    {
        // Events fire only on an actual change, never twice in a row for the same state.
        if (isValidationEnabled == enable)
            return;

        isValidationEnabled = enable;
        
        if (isValidationEnabled)
        {
            onValidationIsEnabled?.Invoke();
        }
        else
            onValidationIsDisabled?.Invoke();

    }
    
    // Accessors
    public Action OnValidationIsEnabled {
        get => onValidationIsEnabled;
        set => onValidationIsEnabled = value;
    }

    public Action OnValidationIsDisabled {
        get => onValidationIsDisabled;
        set => onValidationIsDisabled = value;
    }
}
