/*
 * Keeps the hand's cards within a fixed width. When there are more cards than fit, it makes the
 * grid spacing negative so the cards overlap.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandManagerUI : MonoBehaviour
{
    private GridLayoutGroup layoutGroup;

    private int maxCardCount;

    private float usableCardWidth;
    private float baseSpacing;
    
    /// <summary>
    /// Initializes the hand
    /// </summary>
    void Start() {
        layoutGroup = GetComponent<GridLayoutGroup>();
        // Counts how many whole cells fit in the width: 450 / 100 gives 4.
        maxCardCount = (int)(GetComponent<RectTransform>().sizeDelta.x / layoutGroup.cellSize.x);

        float cardsWidth = layoutGroup.cellSize.x * maxCardCount;
        float spacingWidth = layoutGroup.spacing.x * (maxCardCount - 1);
        usableCardWidth = cardsWidth + spacingWidth;
        baseSpacing = layoutGroup.spacing.x;
    }

    void Update()
    {
        if(transform.childCount <= maxCardCount) {
            layoutGroup.spacing = new Vector2(baseSpacing, 0);
            return;
        }

        // Spreads the overflow across the gaps. With cells of 100, a usable width of 430 (4 cells
        // plus 3 gaps of 10) and 6 cards, the spacing is -(600-430)/5 = -34, so the cards again
        // span 430.
        float newX = -(layoutGroup.cellSize.x * transform.childCount - usableCardWidth) / (transform.childCount - 1);
        layoutGroup.spacing = new Vector2(newX, 0);
    }
}
