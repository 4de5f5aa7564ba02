/*
 * Drives the on-screen part of a simple transition by listening to the SimpleTransitionManager on
 * the same object. It toggles the child animator's "show" flag as the transition opens and closes,
 * and runs a value update once the transition is visible. The update first moves the vote gauge to
 * the PopulationManager figure, then slides the cursor to the next marker. stepCounter is the
 * shared progress index into cursorsPos and dots, and it grows by one per finished update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class SimpleTransitionManagerUI : MonoBehaviourSingleton<SimpleTransitionManagerUI>
{
    #region Fields
    [Header("Parameters")]
    [SerializeField] float transitionDuration = default;

    [Header("References")]
    [SerializeField] Image cursor = default;
    /// <summary>
    /// Marker images in step order; the cursor starts from entry stepCounter and moves to entry
    /// stepCounter + 1.
    /// </summary>
    [SerializeField] Image[] cursorsPos = default;
    /// <summary>
    /// Indexed by stepCounter like cursorsPos, with one dot faded per step, so it needs at least
    /// cursorsPos.Length - 1 entries.
    /// </summary>
    [SerializeField] Image[] dots = default;
    [SerializeField] Image intentionVoteImage = default;
    [SerializeField] Text intentionVoteText = default;
    [SerializeField] GameObject hideButton = default;
    [SerializeField] Animator weekAnimator = default;

    Animator animator;
    int stepCounter = 0;
    Coroutine updateValuesRoutine = null;
    #endregion

    #region Methods
    private void Start()
    {
        SimpleTransitionManager manager = GetComponent<SimpleTransitionManager>();
        manager.OnShowTransition += ShowTransition;
        manager.OnTransitionIsVisible += UpdateValues;
        manager.OnHideTransition += HideTransition;
        animator = transform.GetChild(0).GetComponent<Animator>();

        Init();
    }

    void Init()
    {
        cursor.GetComponent<RectTransform>().anchoredPosition = cursorsPos[stepCounter].GetComponent<RectTransform>().anchoredPosition;
        cursor.color = cursorsPos[stepCounter].color;
        // Keeps the marker's colour but forces it fully opaque.
        cursor.color = new Color(cursor.color.r, cursor.color.g, cursor.color.b, 1);

        intentionVoteText.text = "0%";
        intentionVoteImage.fillAmount = 0f;
    }

    public void SetValues(float value)
    {
        // value is a percentage: 45 gives a fill of 0.45 and the label "45%", and "##0" rounds to
        // a whole number with at least one digit.
        intentionVoteImage.fillAmount = value / 100f;
        intentionVoteText.text = (intentionVoteImage.fillAmount * 100f).ToString("##0") + "%";
    }

    void ShowTransition()
    {
        animator.SetBool("show", true);
    }

    void HideTransition()
    {
        animator.SetBool("show", false);
        hideButton.SetActive(false);
    }

    void UpdateValues()
    {
        // On the first phase of the first turn nothing is animated, and the button that closes the
        // transition just appears.
        if (MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn == 1 && MonoBehaviourSingleton<GameManager>.Instance.CurrentPhase == 1)
        {
            hideButton.SetActive(true);
            return;
        }
        // A running update is stopped before a new one starts, so the stopped one never reaches
        // the stepCounter increment or the NewWeek reset.
        if (updateValuesRoutine != null) StopCoroutine(updateValuesRoutine);
        updateValuesRoutine = StartCoroutine(DoUpdateValues());
    }

    IEnumerator DoUpdateValues()
    {
        // Once the cursor sits on the last marker, no animation runs and the routine only
        // re-enables the hide button.
        if (stepCounter + 1 < cursorsPos.Length)
        {
            cursor.GetComponent<RectTransform>().anchoredPosition = cursorsPos[stepCounter].GetComponent<RectTransform>().anchoredPosition;
            cursor.color = cursorsPos[stepCounter].color;
            cursor.color = new Color(cursor.color.r, cursor.color.g, cursor.color.b, 1);

            Vector2 deltaPosition = cursorsPos[stepCounter + 1].GetComponent<RectTransform>().anchoredPosition;
            Color BaseColor = cursorsPos[stepCounter].color;
            BaseColor = new Color(BaseColor.r, BaseColor.g, BaseColor.b, 1);
            Color destinationColor = cursorsPos[stepCounter + 1].color;
            destinationColor = new Color(destinationColor.r, destinationColor.g, destinationColor.b, 1);
            deltaPosition -= cursor.GetComponent<RectTransform>().anchoredPosition;

            // This is the fill change still needed. With a gauge at 0.20 and a vote of 45 it is
            // 0.25, added as 0.25 × cadence / transitionDuration per 0.02 s tick, which is 0.005
            // per tick for a 1 s duration.
            float deltaIntentionVote = MonoBehaviourSingleton<PopulationManager>.Instance.GetIntentionVote() / 100f - intentionVoteImage.fillAmount;

            float cadence = 0.02f;
            WaitForSeconds wait = new WaitForSeconds(cadence);

            Image dot = dots[stepCounter];

            float timer = 0;
            
            if (deltaIntentionVote != 0)
            {
                while (timer < transitionDuration)
                {
                    intentionVoteImage.fillAmount += deltaIntentionVote * (cadence / transitionDuration);
                    intentionVoteText.text = (intentionVoteImage.fillAmount * 100f).ToString("##0") + "%";
                    timer += cadence;
                    yield return wait;
                }
                // Reset so the cursor phase gets a full transitionDuration of its own.
                timer = 0;
            }

            if(GetComponent<SimpleTransitionManager>().NewWeek)
            {
                weekAnimator.SetTrigger("show");
            }

            while (timer < transitionDuration)
            {
                cursor.GetComponent<RectTransform>().anchoredPosition += deltaPosition * (cadence / transitionDuration);
                cursor.color = Color.Lerp(BaseColor, destinationColor, timer / transitionDuration);
                // Lowers the dot's alpha by cadence / transitionDuration each tick, so it fades
                // out over one duration.
                dot.color -= new Color(dot.color.r / 255, dot.color.g / 255, dot.color.b / 255, cadence / transitionDuration);
                timer += cadence;
                yield return wait;
            }
            stepCounter++;
        }        

        hideButton.SetActive(true);
        GetComponent<SimpleTransitionManager>().NewWeek = false;
        updateValuesRoutine = null;
    }
    #endregion
}
