/*
 * Starts every transition from one entry point. GetTransition fires OnShowTransition, then passes
 * the caller's callbacks to one of four managers, chosen by the transition type and, for tour
 * transitions, by the current turn. The invisible callback handed over always has HideTransition
 * appended, so when that manager calls it, OnHideTransition is raised for listeners such as
 * TransitionManagerUI.
 */
using System;
using UnityEngine;


/// <summary>
/// Système global de gérer les animations au début de chaque semaines
/// </summary>
public class TransitionManager : MonoBehaviourSingleton<TransitionManager>
{
    #region Fields
    [SerializeField] SimpleTransitionManager simpleTransition = default;
    [SerializeField] DebriefManager debriefTransition = default;
    [SerializeField] FinTour1Manager tour1manager = default;
    [SerializeField] FinTour2Manager tour2manager = default;

    Action onShowTransition;
    Action onHideTransition;
    /// <summary>
    /// True until the first GetTransition call of any type, and only the simple transition receives
    /// it.
    /// </summary>
    private bool showTuto = true;
    #endregion

    #region Properties
    public Action OnShowTransition { get => onShowTransition; set => onShowTransition = value; }
    public Action OnHideTransition { get => onHideTransition; set => onHideTransition = value; }
    #endregion
    #region Methodes
    /// <summary>
    /// Start a Transition
    /// </summary>
    /// <param name="onTransitionVisibleCallback"> Called when the transition is visible</param>
    /// <param name="onTransitionInvisibleCallBack"> Called when the transition is no longer visible</param>
    /// <param name="transitionType"> Type of transition </param>
    public void GetTransition(Action onTransitionVisibleCallback = null, Action onTransitionInvisibleCallBack = null, TransitionType transitionType = TransitionType.Simple)
    {
        if (OnShowTransition != null) OnShowTransition();
        switch (transitionType)
        {
            case TransitionType.Simple:
                // Combining a null callback with HideTransition yields HideTransition alone, so
                // callers may omit the invisible callback.
                simpleTransition.Show(onTransitionVisibleCallback, onTransitionInvisibleCallBack + HideTransition, showTuto);
                break;
            case TransitionType.Debrief:
                debriefTransition.Show(onTransitionVisibleCallback, onTransitionInvisibleCallBack + HideTransition, false);
                break;
            case TransitionType.Tour:
                // Turn 8 uses tour2manager; every other turn uses tour1manager.
                if (MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn == 8)
                {
                    tour2manager.Show(onTransitionVisibleCallback, onTransitionInvisibleCallBack + HideTransition, false);

                }
                else
                {
                    tour1manager.Show(onTransitionVisibleCallback, onTransitionInvisibleCallBack + HideTransition, false);
                }
                break;
            default:
                break;
        }
        // Cleared after every call, including one whose type matches no case.
        showTuto = false;
    }

    void HideTransition()
    {
        if (OnHideTransition != null) OnHideTransition();
    }
    #endregion
}
