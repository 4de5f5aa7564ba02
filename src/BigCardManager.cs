/*
 * Runs the enlarged card view that opens when a card is fast-clicked. Start hides the first child
 * of this object, which holds the whole view, and ShowBigCard reveals it. ShowBigCard fills the
 * texts and sprites from a CardDatas, using the card's Category as an index into the colors,
 * backgrounds and buttons arrays. It also replaces the info button's listeners. Both ShowBigCard
 * and CloseBigCard step the tutorial through TutoManager, and CloseBigCard also passes the
 * canCloseTuto flag that DisableTuto sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigCardManager : MonoBehaviourSingleton<BigCardManager>
{
    [SerializeField] private Text nameField;
    [SerializeField] private Text priceField;
    [SerializeField] private Image imageField;
    [SerializeField] private Image backgroundField;
    [SerializeField] private Image buttonImage;
    [SerializeField] private Text firstReadingField;

    [SerializeField] private Button infoButton;
    
    [SerializeField] private Image axeIcon;
    
    [SerializeField] private Sprite[] backgrounds, buttons;
    [SerializeField] private Color[] colors;
    
    private GameObject bigCardRoot;
    
    private bool canCloseTuto;
    
    /// <summary>
    /// Initializes the big card manager
    /// </summary>
    void Start()
    {
        // ShowBigCard and CloseBigCard use this root, so neither may run before Start has set it.
        bigCardRoot = transform.GetChild(0).gameObject;
        bigCardRoot.SetActive(false);
    }

    /// <summary>
    /// Show the selected big card
    /// </summary>
    /// <param name="card"></param>
    public void ShowBigCard(CardDatas card)
    {
        bigCardRoot.SetActive(true);

        nameField.text = card.CardName;
        // Category is cast to an index, so colors, backgrounds and buttons each need an entry for
        // every Category value.
        nameField.color = colors[(int)card.Category];
        // The price gets a "K" suffix here, so 12 shows as "12K"; the small card shows the bare
        // number.
        priceField.text = card.Price + "K";
        imageField.sprite = card.Image;
        firstReadingField.text = card.FirstReading;

        // GetMaxAxe gives -1 when the character icon should be used; any other value must be a
        // valid index into PoliticalAxesIcons.
        int index = card.GetMaxAxe();
        if (index != -1)
        {
            axeIcon.sprite = MonoBehaviourSingleton<RessourcesManager>.Instance.PoliticalAxesIcons[index];
        }
        else
        {
            axeIcon.sprite = MonoBehaviourSingleton<RessourcesManager>.Instance.CharacterAxeIcon;
        }        

        backgroundField.sprite = backgrounds[(int)card.Category];
        buttonImage.sprite = buttons[(int)card.Category];

        // Without this clear, each opening would add another popup listener, and one click would
        // open popups for earlier cards too.
        infoButton.onClick.RemoveAllListeners();
        // The lambda captures this card, so the popup shows this card's name and SecondReading, in
        // its category colour.
        infoButton.onClick.AddListener(() => MonoBehaviourSingleton<PopupManager>.Instance.GetBigPopup(card.CardName, card.SecondReading, colors[(int)card.Category]));
        
        // Added after the popup listener, so a click opens the popup and then sets canCloseTuto.
        infoButton.onClick.AddListener(DisableTuto);
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(1);
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(2,false,false);
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(3,false,false);
    }

    /// <summary>
    /// Close the big card
    /// </summary>
    public void CloseBigCard()
    {
        bigCardRoot.SetActive(false);
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(1,false,canCloseTuto);
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(2,true,false);
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(3);
    }

    /**
     * Disable the tuto
     */
    private void DisableTuto()
    {
        // Nothing shown here resets the flag, so every later CloseBigCard also passes true for
        // step 1.
        canCloseTuto = true;
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(1, false, canCloseTuto);
    }
}
