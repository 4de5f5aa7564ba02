/*
 * Turns the raycast blocker on when the TransitionManager on the same object starts a transition,
 * and off when it raises its hide event.
 */
using UnityEngine;

public class TransitionManagerUI : MonoBehaviour
{
    [SerializeField] GameObject raycastBlocker = default;

    private void Start()
    {
        TransitionManager manager = GetComponent<TransitionManager>();
        manager.OnShowTransition += ShowTransition;
        manager.OnHideTransition += HideTransition;
    }

    void ShowTransition()
    {
        raycastBlocker.SetActive(true);
    }

    void HideTransition()
    {
        raycastBlocker.SetActive(false);
    }
}
