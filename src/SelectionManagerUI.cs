/*
 * Shows the state of the SelectionManager on the same object. The validation button appears when
 * validation is enabled and can be clicked only when the selection fits the budget, while the text
 * shows the character budget with the selected cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionManagerUI : MonoBehaviour
{
    [SerializeField]
    private Button validationButton;

    [SerializeField]
    private Text budgetField;

    private void Start()
    {
        SelectionManager selManager = GetComponent<SelectionManager>();
        selManager.OnValidationIsEnabled += OnValidationEnabled;
        selManager.OnValidationIsDisabled += OnValidationDisabled;
        selManager.OnCurrentBudgetChangeValue += OnChangeCardBudget;

        // The button stays hidden until the first enable event.
        validationButton.gameObject.SetActive(false);
    }

    private void OnValidationEnabled(bool validBudget)
    {
        validationButton.gameObject.SetActive(true);
        validationButton.interactable = validBudget;
    }

    private void OnValidationDisabled()
    {
        validationButton.gameObject.SetActive(false);
    }

    private void OnChangeCardBudget(int budgetValue)
    {
        // The appended literal shows both values in thousands; with the "###" format a budget of 0
        // prints no digits.
        budgetField.text = MonoBehaviourSingleton<CharacterData>.Instance.CurrentBudget.ToString("###") + " 000 €";

        // A cost of 1500 appends "- 1 500 000 €" in rich-text colour; a zero cost shows the budget
        // alone.
        if (budgetValue != 0)
        {
            budgetField.text += " <color=#E34871FF>- " + budgetValue.ToString("## ###") + " 000 €</color>";
        }
    }
}
