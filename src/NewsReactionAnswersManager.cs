/*
 * Shows one of five answer panels at a time, taken from the CanvasGroups under the second child.
 * ResetAnswers returns to panel 0, and ShowNextAnswer cycles forward to the next panel whose
 * object is active in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsReactionAnswersManager : MonoBehaviour
{
    private int currentIndex;

    private CanvasGroup[] groups = new CanvasGroup[5];

    // Use this for initialization
    void Start()
    {
        currentIndex = 0;
        groups[0] = transform.GetChild(1).GetChild(0).GetComponent<CanvasGroup>();
        groups[1] = transform.GetChild(1).GetChild(1).GetComponent<CanvasGroup>();
        groups[2] = transform.GetChild(1).GetChild(2).GetComponent<CanvasGroup>();
        groups[3] = transform.GetChild(1).GetChild(3).GetComponent<CanvasGroup>();
        groups[4] = transform.GetChild(1).GetChild(4).GetComponent<CanvasGroup>();
        ResetAnswers();
    }

    public void ShowNextAnswer()
    {
        HideAll();
        GetNextAnswer();
        // HideAll runs first, so exactly one panel is visible, interactable and blocks raycasts.
        groups[currentIndex].alpha = 1;
        groups[currentIndex].interactable = true;
        groups[currentIndex].blocksRaycasts = true;
    }

    public void ResetAnswers()
    {
        currentIndex = 0;
        HideAll();
        groups[0].alpha = 1;
        groups[0].interactable = true;
        groups[0].blocksRaycasts = true;
    }

    private void HideAll()
    {
        for (int i = 0; i < groups.Length; ++i)
        {
            groups[i].alpha = 0;
            groups[i].interactable = false;
            groups[i].blocksRaycasts = false;
        }
    }

    private void GetNextAnswer()
    {
        // Reports a click on tutorial entry 4 each time the player moves to another answer.
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(4, false, true);
        bool findNext = false;
        // Wraps past the last panel to 0 and skips inactive ones; for example, from 3 with panel 4
        // inactive, the index goes to 4 and then to 0. At least one panel must be active, or the
        // loop never ends.
        while (!findNext)
        {
            ++currentIndex;
            if (currentIndex >= groups.Length)
            currentIndex = 0;
            if (transform.GetChild(1).GetChild(currentIndex).gameObject.activeInHierarchy)
                findNext = true;
        }
    }
}
