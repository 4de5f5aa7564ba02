using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class CardSpawner : MonoBehaviourSingleton<CardSpawner>
{
    [SerializeField] private GameObject card;

    [SerializeField] private float cardsSpawnsDelay;
    /// <summary>
    /// Starts at 0, so the first SpawnCards always loads a deck. Turn 1 reads cardsDatas[0], so the
    /// list needs at least CurrentTurn entries.
    /// </summary>
    private int currentTurnDeck;
    
    [SerializeField] private List<DeckData> cardsDatas = new List<DeckData>();

    private List<CardDatas> currentDeck = new List<CardDatas>(); 

    public bool cardsSpawned = false;

    /// <summary>
    /// Initializes the card spawner
    /// </summary>
    private void Start() {
        SceneManager sceneManager = GetComponentInParent<SceneManager>();
        sceneManager.OnExit += ExitCardScene;
    }
    
    /// <summary>
    /// Spawn the specified number of cards
    /// </summary>
    /// <param name="cardCount">The number of cards to spawn</param>
    public void SpawnCards(int cardCount)
    {
        // The deck is reloaded only when the turn changes. A second spawn in the same turn draws
        // from the remaining cards, with no repeats.
        if (currentTurnDeck != MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn)
        {
            // Copied so that removing drawn cards leaves the DeckData's own list untouched.
            currentDeck = new List<CardDatas>(cardsDatas[MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn - 1].cardList);
            currentTurnDeck = MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn;
        }
        
        StartCoroutine(DoSpawnCards(cardCount));
    }

    /// <summary>
    /// Spawn the specified number of cards with a delay
    /// </summary>
    /// <param name="cardCount">The number of cards to spawn</param>
    private IEnumerator DoSpawnCards(int cardCount)
    {
        // Reset so that ValidateCards refuses until every card has appeared.
        cardsSpawned = false;
        WaitForSeconds wait = new WaitForSeconds(cardsSpawnsDelay);
        for (int i = 0; i < cardCount; ++i)
        {
            
            // If the current deck is empty, exit the loop
            if(currentDeck.Count == 0)
                break;
            
            // The int overload of Random.Range excludes the max, so the index is always valid.
            CardDatas newCardData = currentDeck[Random.Range(0, currentDeck.Count)];

            Transform newCard = Instantiate(card).transform;
            newCard.SetParent(transform);
            newCard.localScale = Vector3.one;

            newCard.GetComponent<Card>().Init(newCardData);

            // Drawing without replacement. If the deck empties, the loop ends early, but the
            // tutorial steps and cardsSpawned still follow.
            currentDeck.Remove(newCardData);
            
            yield return wait;
        }
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(0,true);
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(3,true);
        cardsSpawned = true;
    }
    
    /// <summary>
    /// Destroys the cards when the scene is exited
    /// </summary>
    private void ExitCardScene()
    {
        // Covers every Card in the scene, whatever its parent. Each Card's OnDestroy removes its
        // own visual.
        foreach(Card card in FindObjectsOfType<Card>())
        {
            Destroy(card.gameObject);
        }
    }

    public GameObject Card
    {
        get => card;
        set => card = value;
    }

    public List<DeckData> CardsDatas
    {
        get => cardsDatas;
        set => cardsDatas = value;
    }

    public float CardsSpawnsDelay
    {
        get => cardsSpawnsDelay;
        set => cardsSpawnsDelay = value;
    }
}
