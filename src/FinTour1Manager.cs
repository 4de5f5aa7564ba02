/*
 * Runs the end-of-round-one screen. The callback for when the transition disappears is kept back
 * and passed on only when the player continues to the next transition.
 */
using UnityEngine;

public class FinTour1Manager : SimpleTransitionManager
{
	#region Fields

	[SerializeField]
	private SimpleTransitionManager simpleTransition;

	private System.Action onEndTransition;

	#endregion

	#region Methods

	public override void Show(System.Action onTransitionVisibleCallback = null, System.Action onTransitionInvisibleCallBack = null, bool showTuto = false)
	{
		// The base Show gets only the visible callback, so this screen's own OnInvisible is
		// cleared and showTuto is dropped.
		onEndTransition = onTransitionInvisibleCallBack;
		base.Show(onTransitionVisibleCallback);
	}

	public void Continue()
	{
		// A player ranked third or lower goes nowhere here; FinTour1ManagerUI rewires the button
		// to the lose animation instead.
		if (GetComponent<FinTour1ManagerUI>().IsPlayerFirstOrSecond())
		{
			simpleTransition.Show(Hide, onEndTransition);
		}
	}

	#endregion
}
