/*
 * Tracks which cards sit in the child slots and the sum of their prices. It raises events so a
 * view can show that total and a validation control. Select and Deselect change the shared total
 * only through ChangeCurrentBudgetValue, and leaving the scene clears every slot and resets the
 * total to zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectionManager : MonoBehaviourSingleton<SelectionManager>
{
    private Action<bool> onValidationIsEnabled;
    private Action onValidationIsDisabled;
    private Action<int> onCurrentBudgetChangeValue;

    /// <summary>
    /// Sum of the prices of cards added by Select, minus those taken away by Deselect; it is set
    /// only through ChangeCurrentBudgetValue, so listeners hear each change.
    /// </summary>
    private int currentSelectedBudget;

    private List<CardSelectedSlot> slots = new List<CardSelectedSlot>();
    public List<CardSelectedSlot> Slots => slots;

    public Action<bool> OnValidationIsEnabled { get => onValidationIsEnabled; set => onValidationIsEnabled = value; }
    public Action OnValidationIsDisabled { get => onValidationIsDisabled; set => onValidationIsDisabled = value; }
    public Action<int> OnCurrentBudgetChangeValue { get => onCurrentBudgetChangeValue; set => onCurrentBudgetChangeValue = value; }

    private void Start()
    {
        // Only direct children that carry a CardSelectedSlot are kept, in child order; other
        // children are skipped.
        for (int i = 0; i < transform.childCount; i++)
        {   
            if(transform.GetChild(i).GetComponent<CardSelectedSlot>() == null) 
            {
                continue;
            }
            slots.Add(transform.GetChild(i).GetComponent<CardSelectedSlot>());
        }

        SceneManager sceneManager = GetComponentInParent<SceneManager>();
        sceneManager.OnExit += ExitCardScene;

        // Starts the total at zero and announces it to any listener already subscribed.
        ChangeCurrentBudgetValue(0);
    }

    public bool Select(CardSelectedSlot slot, CardDatas card)
    {
        // An occupied slot refuses a second card, and the total stays unchanged.
        if(slot.SelectedData != null)
        {
            return false;
        }

        slot.SelectedData = card;
        ChangeCurrentBudgetValue(currentSelectedBudget + card.Price);

        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(2, false, true);

        // Validation is enabled as soon as any listed slot holds a card; true is returned either
        // way.
        foreach (var item in slots)
        {
            if(item.SelectedData != null)
            {
                EnableValidation(true);
                return true;
            }  
        }

        return true;
    }

    public void Deselect(CardSelectedSlot slot)
    {
        // Expects the slot to hold a card, because its price is read before the slot is cleared.
        ChangeCurrentBudgetValue(currentSelectedBudget - slot.SelectedData.Price);
        slot.SelectedData = null;
        
        // Validation is first refreshed with the lowered total, then turned off only when no
        // listed slot still holds a card.
        EnableValidation(true);

        foreach (var item in slots)
        {
            if(item.SelectedData != null)
            {
                return;
            }  
        }

        EnableValidation(false);
    }

    private void EnableValidation(bool enable)
    {
        if(onValidationIsEnabled != null && enable) {
            // Listeners learn whether the selection fits the character's budget: a total of 300
            // against a budget of 200 passes false, and 200 against 200 passes true.
            onValidationIsEnabled(currentSelectedBudget <= MonoBehaviourSingleton<CharacterData>.Instance.CurrentBudget);
        }

        if(onValidationIsDisabled != null && !enable) {
            onValidationIsDisabled();
        }
    }

    private void ExitCardScene()
    {
        // Leaving hides validation and empties every slot without subtracting prices, then resets
        // the total to zero in one step.
        if(onValidationIsDisabled != null)
        {
            onValidationIsDisabled();
        }
        foreach (var item in slots)
        {
            item.SelectedData = null;
        }

        ChangeCurrentBudgetValue(0);
    }

    private void ChangeCurrentBudgetValue(int value)
    {
        currentSelectedBudget = value;

        if (onCurrentBudgetChangeValue != null) {
            onCurrentBudgetChangeValue(currentSelectedBudget);
        }
    }
}
