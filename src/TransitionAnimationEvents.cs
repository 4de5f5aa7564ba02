using System;
using UnityEngine;



/// <summary>
/// This script is used to trigger events instantaneously during the animation process
/// </summary>
public class TransitionAnimationEvents : MonoBehaviour
{
    #region Fields
    Action onVisible;
    Action onInvisible;
    #endregion

    #region Properties
    /// <summary>
    /// Assigning replaces every handler; subscribers should add theirs with +=.
    /// </summary>
    public Action OnVisible { get => onVisible; set => onVisible = value; }
    public Action OnInvisible { get => onInvisible; set => onInvisible = value; }
    #endregion

    #region Methods
    /// <summary>
    /// triggers OnVisible action if there is one
    /// </summary>
    public void Appear()
    {
        // The property is null when no handler has been added, hence the check.
        if (OnVisible != null) OnVisible();
    }

    /// <summary>
    /// triggers OnInvisible action if there is one
    /// </summary>
    public void Disappear()
    {
        if (OnInvisible != null) OnInvisible();
    }
    #endregion
}
