/*
 * Steps a debrief through stages: Show resets the stage to 0, the first three Continue calls pass
 * stages 0, 1 and 2 to OnShowActu, and the fourth starts the new-week transition instead.
 */
using UnityEngine;
using System;

public class DebriefManager : SimpleTransitionManager
{
    [SerializeField] SimpleTransitionManager simpleTransition;

    private Action<int> onShowActu;

    private Action onEndTransition;

    private int debriefState;

    public override void Show(Action onTransitionVisibleCallback = null, Action onTransitionInvisibleCallBack = null, bool showTuto = false)
    {
        debriefState = 0;
        // Held back from base.Show so the caller's callback fires only at the end of the new-week
        // transition.
        onEndTransition = onTransitionInvisibleCallBack;
        base.Show(onTransitionVisibleCallback,null,false);
    }

    public void Continue()
    {
        if (debriefState == 3)
        {
            simpleTransition.NewWeek = true;
            // Hide goes in as the visible callback and the stored callback as the invisible one.
            simpleTransition.Show(Hide, onEndTransition);
            return;
        }
        if (onShowActu != null)
            onShowActu(debriefState);
        ++debriefState;
    }

    public Action<int> OnShowActu
    {
        set
        {
            onShowActu = value;
        }
        get
        {
            return onShowActu;
        }
    }
}
