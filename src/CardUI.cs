/*
 * Fills a card's small visual from its CardDatas. The card's Category is used as an index into the
 * colors, backgrounds and buttons arrays. The axe icon falls back to the character icon when
 * GetMaxAxe returns -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardUI : MonoBehaviour
{
    [SerializeField] private Text nameField;
    [SerializeField] private Image imageField;
    [SerializeField] private Image backgroundField;
    [SerializeField] private Image buttonField;
    [SerializeField] private Text priceField;
    [SerializeField] private Image maxAxeImage;
    [SerializeField] private Text firstReadingField;

    [SerializeField] private Sprite[] backgrounds, buttons;
    [SerializeField] private Color[] colors;
    
    /// <summary>
    /// Initialize the card UI with the datas
    /// </summary>
    /// <param name="datas"></param>
    public void Init(CardDatas datas) {
        nameField.text = datas.CardName;
        nameField.color = colors[(int)datas.Category];
        // The price is shown as the bare number, without the "K" that the enlarged view adds.
        priceField.text = datas.Price.ToString();
        imageField.sprite = datas.Image;
        firstReadingField.text = datas.FirstReading;
        backgroundField.sprite = backgrounds[(int)datas.Category];
        buttonField.sprite = buttons[(int)datas.Category];
        
        // An index of -1 selects CharacterAxeIcon; any other value must be in range for
        // PoliticalAxesIcons.
        int index = datas.GetMaxAxe();
        if (index != -1)
        {
            maxAxeImage.sprite = MonoBehaviourSingleton<RessourcesManager>.Instance.PoliticalAxesIcons[index];
        }
        else
        {
            maxAxeImage.sprite = MonoBehaviourSingleton<RessourcesManager>.Instance.CharacterAxeIcon;
        }    
    }

    //Accessors
    public Text NameField => nameField;

    public Image ImageField => imageField;

    public Text PriceField => priceField;

    public Text FirstReadingField => firstReadingField;
}
