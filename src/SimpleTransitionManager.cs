/*
 * Handles a transition screen's show and hide through events that the UI scripts subscribe to.
 * Show connects the caller's callbacks to the child's animation events, raises OnShowTransition
 * right away, and raises OnTransitionIsVisible once the animation reports the screen visible. With
 * the tutorial flag set, that visible event waits until two dialogue popups have been closed. Hide
 * raises OnHideTransition.
 */
using UnityEngine;

public class SimpleTransitionManager : MonoBehaviour
{
    #region Fields

    private TransitionAnimationEvents animationsEvents;

    private System.Action onShowTransition;
    private System.Action onTransitionIsVisible;
    protected System.Action onHideTransition;

    private System.Action onEndTuto;

    private bool newWeek;

    #endregion

    #region Properties

    public System.Action OnShowTransition { get => onShowTransition; set => onShowTransition = value; }
    public System.Action OnTransitionIsVisible { get => onTransitionIsVisible; set => onTransitionIsVisible = value; }
    public System.Action OnHideTransition { get => onHideTransition; set => onHideTransition = value; }
	public bool NewWeek { get => newWeek; set => newWeek = value; }

	#endregion

	#region Methods

	/// <summary>
	/// animationsEvents is set only here, so Show must not be called before this Start has run.
	/// </summary>
	private void Start()
    {
        animationsEvents = transform.GetChild(0).GetComponent<TransitionAnimationEvents>();
    }

    public virtual void Show(System.Action onTransitionVisibleCallback = null, System.Action onTransitionInvisibleCallBack = null, bool showTuto = false)
    {
        // Each call replaces OnVisible, so callbacks from an earlier Show are dropped.
        if(showTuto)
        {
            animationsEvents.OnVisible = onTransitionVisibleCallback;
            animationsEvents.OnVisible += () =>
            {
                PopupManager.Instance.GetDialoguePopup("Il te reste huit semaines avant la fin des élections, et il te faut réussir à passer le premier tour si tu veux espérer remporter le second.", Tuto2);
            };
            // The subscribers registered at this moment are kept and run only after the last
            // tutorial dialogue closes, through Tuto2 and then EndTuto.
            onEndTuto = onTransitionIsVisible;
        }
        else
		{
            animationsEvents.OnVisible = onTransitionVisibleCallback;
            animationsEvents.OnVisible += onTransitionIsVisible;
        }

        animationsEvents.OnInvisible = onTransitionInvisibleCallBack;

        // This fires at once and synchronously, before the animation has made the screen visible.
        if (onShowTransition != null)
            onShowTransition();
    }

    private void Tuto2()
	{
        PopupManager.Instance.GetDialoguePopup("Chaque semaine est décomposée en trois étapes. Si tu veux rester dans la course, il faut que tu augmentes tes intentions de vote.", EndTuto);
    }

    private void EndTuto()
	{
        if (onEndTuto != null)
            onEndTuto();
    }

    public void Hide()
    {
        if (onHideTransition != null)
            onHideTransition();
    }

    #endregion
}
