/*
 * Runs the card-choosing phase of each turn. Start subscribes to the SceneManager on the same
 * GameObject: entering the scene shows the info panel, and starting the state deals cards. On turn
 * 1, StartState first chains two dialogue popups and only then calls Launch. On other turns it
 * calls Launch directly. ValidateCards resolves every filled slot against the population and the
 * budget, records the played cards, and then moves to the next scene state.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardGameManager : MonoBehaviourSingleton<CardGameManager>
{
    private SceneManager sceneManager;

    [SerializeField] private Canvas infoPanelCanvas;

    private int occurences = 0;
                            
    /**
     * Initialize the card game manager
     */
    private void Start() {
        sceneManager = GetComponent<SceneManager>();

        sceneManager.OnStart += StartState;
        sceneManager.OnEnter += ShowInfo;
    }

    /**
     * Show the info panel
     */
    private void ShowInfo()
    {
        infoPanelCanvas.enabled = true;
    }

    /**
     * Validate the choice of the cards
     */
    public void ValidateCards()
    {
        // cardsSpawned is false while the spawner coroutine is still dealing, so validating in the
        // middle of a deal does nothing.
        if(!MonoBehaviourSingleton<CardSpawner>.Instance.cardsSpawned) {
            return;
        }

        // Cleared first so that PlayedCards holds only the cards played this turn.
        MonoBehaviourSingleton<GameManager>.Instance.PlayedCards.Clear();
        //go to the next gaming state
        foreach (CardSelectedSlot slot in MonoBehaviourSingleton<SelectionManager>.Instance.Slots)
        {
            // If the slot is empty do nothing
            if (slot.SelectedData == null)
                continue;

            // The attack uses the average of the card's stats and the character's stats, for
            // example Stats.Average(cardStats, playerStats).
            MonoBehaviourSingleton<PopulationManager>.Instance.AttackPopulation(slot.SelectedData.AtkPowers, Stats.Average(slot.SelectedData.Stats, MonoBehaviourSingleton<CharacterData>.Instance.Stats), 0);
            MonoBehaviourSingleton<CharacterData>.Instance.PayCard(slot.SelectedData);
            MonoBehaviourSingleton<GameManager>.Instance.PlayedCards.Add(slot.SelectedData);
        }
        
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(0,false,false);
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(3,false,false);
        
        sceneManager.GoToNextState(true);
    }
    
    /**
     * Start the state
     */
    private void StartState() {
        occurences++;
        if(MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn == 1)
        {
            // Tuto2 is passed as this popup's callback, and Tuto2 in turn passes Launch, so cards
            // are dealt only at the end of the two-message chain.
            MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup("C’est le moment de planifier ta semaine. Chaque carte représente une action. Si tu veux avoir des détails sur une action, appuie sur la carte.", Tuto2);
        }else 
        {
            Launch();
        }
    }
    
    /**
     * Tuto 2 of the card game
     */
    void Tuto2() {
        MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup("Si tu penses que l’action est compatible avec ton programme, place la carte au centre de l’écran. Mais attention, tu as un budget à respecter.", Launch);
    }

    void Launch() {
        // The spawner deals up to 6 cards and stops early if this turn's deck runs out.
        MonoBehaviourSingleton<CardSpawner>.Instance.SpawnCards(6);
    }
}
