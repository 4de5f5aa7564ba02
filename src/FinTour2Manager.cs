/*
 * Shows the round-two result screen, passing on only the visible callback; the invisible callback
 * and the tutorial flag are ignored.
 */
using UnityEngine;

public class FinTour2Manager : SimpleTransitionManager
{
	#region Methods

	public override void Show(System.Action onTransitionVisibleCallback = null, System.Action onTransitionInvisibleCallBack = null, bool showTuto = false)
	{
		base.Show(onTransitionVisibleCallback);
	}

	public void Continue()
	{
		
	}

	#endregion
}
