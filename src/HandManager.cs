using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves card transforms between the hand layout, the drag parent and the selection slots.
/// </summary>
public class HandManager : MonoBehaviourSingleton<HandManager>
{
    [Header("Parents")]
    [SerializeField] private Transform selectionParent; // The parent of the selected cards

    [SerializeField] private GridLayoutGroup handLayoutGroup; // The layout of the hand
    [SerializeField] private RectTransform[] selectedSlots; // The slots of the selected cards

    /// <summary>
    /// Select a slot to select the card
    /// </summary>
    /// <param name="selected">The slot to select</param>
    public void Select(Transform selected) {
        // if old parent is a selection zone, deselect the card
        if(selected.parent.GetComponent<CardSelectedSlot>() != null) {
            // Leaving a slot frees it in SelectionManager before the card is reparented for
            // dragging.
            MonoBehaviourSingleton<SelectionManager>.Instance.Deselect(selected.parent.GetComponent<CardSelectedSlot>());
        }

        // Add the card to the new parent
        selected.SetParent(selectionParent);
    }

    /// <summary>
    /// Deselect a slot to deselect the card
    /// </summary>
    /// <param name="deselected">The slot to deselect</param>
    /// <param name="card">The card to deselect</param>
    public void Deselect(Transform deselected, CardDatas card)
    {
        // For all the selected slots, if a card is present, deselect the card
        foreach (RectTransform selectSlot in selectedSlots)
        {
            // If the card is in a selected slot, select the square and put the card in the selected slot
            if (RectTransformUtility.RectangleContainsScreenPoint(selectSlot, Input.mousePosition) && MonoBehaviourSingleton<SelectionManager>.Instance.Select( selectSlot.GetComponent<CardSelectedSlot>(), card))
            {
                // The drop point was inside this slot and SelectionManager accepted the card. The
                // first slot that matches wins.
                deselected.SetParent(selectSlot);
                return;
            }
        }

        // If the card is not in a selected slot, deselect the card
        deselected.SetParent(handLayoutGroup.transform);
        return;
    }
}
