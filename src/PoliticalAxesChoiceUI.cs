using UnityEngine;

public class PoliticalAxesChoiceUI : MonoBehaviour
{
    [SerializeField] private GameObject validationParent; // The validation button
    
    /**
     * Initializes the ui events on the political axes choice
     */
    void Start()
    {
        PoliticalAxesChoice politicalAxesChoice = GetComponent<PoliticalAxesChoice>();
        politicalAxesChoice.OnValidationIsEnabled += OnValidationEnabled;
        politicalAxesChoice.OnValidationIsDisabled += OnValidationDisabled;
        // Hidden until exactly maxAxes axes are chosen, and shown or hidden only through the
        // choice's events.
        validationParent.SetActive(false);
    }
    
    /**
     * Action called when the validation is enabled
     */
    private void OnValidationEnabled()
    {
        validationParent.SetActive(true);
    }
    
    /**
     * Action called when the validation is disabled
     */
    private void OnValidationDisabled()
    {
        validationParent.SetActive(false);
    }
}
