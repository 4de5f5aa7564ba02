using UnityEngine;

public class CardSelectedSlot : MonoBehaviour
{
    /// <summary>
    /// Null means the slot is empty, and ValidateCards skips such slots.
    /// </summary>
    private CardDatas selectedData;

    /// <summary>
    /// The selected card data
    /// </summary>
    public CardDatas SelectedData {
        get => selectedData;
        set => selectedData = value;
    }
}
