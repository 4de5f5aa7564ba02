using UnityEngine;
using UnityEngine.UI;

public class CardGameManagerUI : MonoBehaviour
{
    // UI data
    [SerializeField] private Text weekText;
    [SerializeField] private Image playerJauge;
    [SerializeField] private Text budgetField;

    /**
     * Initialize the ui events on the card game manager
     */
    void Start()
    {
        MonoBehaviourSingleton<GameManager>.Instance.OnChangeTurn += ChangeTurn;
        MonoBehaviourSingleton<CharacterData>.Instance.OnChangeIntentionVote += ChangeIntentionVote;
        MonoBehaviourSingleton<CharacterData>.Instance.OnChangeBudget += ChangeBudget;
        
        playerJauge.fillAmount = 0;
        // Placeholder until OnChangeBudget fires. It uses the same thousands format as
        // ChangeBudget.
        budgetField.text = "100 000 €";
    }

    /// <summary>
    /// Change the turn of the game
    /// </summary>
    /// <param name="turn">The turn</param>
    private void ChangeTurn(int turn) {
        weekText.text = "Semaine " + turn;
    }

    /// <summary>
    /// Change the intention vote of the player
    /// </summary>
    /// <param name="amount">The amount (0 to 100)</param>
    private void ChangeIntentionVote(int amount) {
        // A 0 to 100 value maps to a fill of 0 to 1; 45 gives 0.45.
        playerJauge.fillAmount = (amount) / 100f;
    }

    /// <summary>
    /// Change the budget of the player
    /// </summary>
    /// <param name="budget">The budget in thousands</param>
    private void ChangeBudget(int budget) {
        // The budget is in thousands, so 250 is shown as "250 000 €".
        budgetField.text = budget.ToString() + " 000 €";
    }
}
