using UnityEngine;

/// <summary>
/// Logical card that lives in the hand or a slot. A separate visual copy, parented under
/// CardVisualManager, follows its position smoothly.
/// </summary>
public class Card : MonoBehaviour
{
    [SerializeField] private GameObject cardVisual; // The card prefab

    private CardDatas cardDatas;

    [SerializeField][Range(0, 1)] private float lerpSpeed;
    private float currentLerpSpeed;
    
    private Transform myVisual;

    private DragableAndDropable dragAndDrop;

    /// <summary>
    /// Initialize the card with its datas
    /// </summary>
    /// <param name="newCardDatas">The datas of the card</param>
    public void Init(CardDatas newCardDatas)
    {
        // Must run before Start, which hands cardDatas to the visual. CardSpawner calls it in the
        // same frame as Instantiate.
        cardDatas = newCardDatas;
    }

    /**
     * Initializes the drag and drop component
     */
    private void Start()
    {
        dragAndDrop = GetComponent<DragableAndDropable>();
        dragAndDrop.OnGrab += Grab;
        dragAndDrop.OnDrop += Drop;
        
        dragAndDrop.OnFastClick += FastClick;

        //Instantiate the visual card
        myVisual = Instantiate(cardVisual, MonoBehaviourSingleton<CardVisualManager>.Instance.SpawnPosition.position, Quaternion.identity).transform;
        myVisual.SetParent(MonoBehaviourSingleton<CardVisualManager>.Instance.transform);
        myVisual.localScale = Vector3.one;
        
        //Initialize the visual card
        myVisual.GetComponent<CardUI>().Init(cardDatas);
    }

    /**
     * Update the position of the visual card
     */
    private void Update()
    {
        // currentLerpSpeed starts at 0 and grows by deltaTime up to lerpSpeed, so a new visual
        // eases out of the spawn point. With lerpSpeed 0.3 at 60 fps, the cap is reached after
        // about 18 frames.
        myVisual.position = Vector3.Lerp(myVisual.position, transform.position, currentLerpSpeed);
        if(currentLerpSpeed < lerpSpeed) {
            currentLerpSpeed += Time.deltaTime;
            if (currentLerpSpeed > lerpSpeed)
                currentLerpSpeed = lerpSpeed;
        }
    }
    
    /// <summary>
    /// Show the card in a bigger size
    /// </summary>
    private void FastClick()
    {
        MonoBehaviourSingleton<BigCardManager>.Instance.ShowBigCard(cardDatas);
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(0,false);
    }

    /**
     * Destroy the visual card
     */
    private void OnDestroy()
    {
        // The visual has another parent, so it is not destroyed along with this card.
        Destroy(myVisual.gameObject);
    }

    /**
     * Grab the card and bring its visual to the front
     */
    private void Grab()
    {
        MonoBehaviourSingleton<HandManager>.Instance.Select(transform);
        // An index past the last child moves the visual to the end, so it draws on top.
        myVisual.SetSiblingIndex(myVisual.parent.childCount);
    }

    /**
     * Drop the card in a slot or back in the hand
     */
    private void Drop()
    {
        MonoBehaviourSingleton<HandManager>.Instance.Deselect(transform, cardDatas);
    }
}
