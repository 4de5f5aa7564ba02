/*
 * Animates the round-two result once FinTour2Manager's transition is visible. It compares the
 * player with one opponent and puts the winner on the left, with the loser on the right. Both
 * gauges fill and both labels fade in. The lose panel is set up for the winner, and finally the
 * continue button opens that panel.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class FinTour2ManagerUI : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private Image leftJauge;
    [SerializeField]
    private Image rightJauge;
    [SerializeField]
    private FinTour1CandidatContainer leftContainer;
    [SerializeField]
    private FinTour1CandidatContainer rightContainer;
    [SerializeField]
    private GameObject continueButton;
    [SerializeField]
    private Animator loseAnimator;
    [SerializeField]
    private LooseManager looseManager;

    private Animator animator;

    private Coroutine updateValuesRoutine;

    #endregion

    #region Methods
    private void Start()
    {
        var manager = GetComponent<FinTour2Manager>();

        manager.OnShowTransition += ShowTransition;
        manager.OnTransitionIsVisible += UpdateValues;
        animator = transform.GetChild(0).GetComponent<Animator>();
    }

    private void ShowTransition()
    {
        // The gauges and labels are reset on each show, so the animation always starts from empty
        // and invisible.
        leftJauge.fillAmount = 0f;
        rightJauge.fillAmount = 0f;
        leftContainer.GetComponentInChildren<CanvasGroup>().alpha = 0f;
        rightContainer.GetComponentInChildren<CanvasGroup>().alpha = 0f;

        continueButton.SetActive(false);
        animator.SetBool("show", true);
    }

    private void UpdateValues()
    {
        if (updateValuesRoutine != null)
            StopCoroutine(updateValuesRoutine);

        updateValuesRoutine = StartCoroutine(DoUpdateValues());
    }

    private IEnumerator DoUpdateValues()
    {
        var cadence = 0.02f;
        WaitForSeconds wait = new WaitForSeconds(cadence);

        Opponent bestOpp = OpponentsManager.Instance.Opponents[0];

        // The chosen opponent is the last one in the list with a vote above 0, or Opponents[0] if
        // none has one.
        foreach (var opp in OpponentsManager.Instance.Opponents)
            if (opp.IntentionVote > 0)
                bestOpp = opp;

        int opponentIntention = (int)bestOpp.IntentionVote;
        int playerIntention = CharacterData.Instance.IntentionVote;
        bool playerWin = true;

        // A tie counts as a win for the player.
        if (opponentIntention > playerIntention)
            playerWin = false;

        float timer = 0;

        if (playerWin)
        {
            // The "00" format pads single digits, for example 7 becomes "07", and 0 is given as
            // "0%" instead of "00%".
            leftContainer.UpdateFields(CharacterData.Instance.PlayerName, playerIntention == 0 ? "0%" : playerIntention.ToString("00") + "%");
            rightContainer.UpdateFields(bestOpp.Name, opponentIntention == 0 ? "0%" : opponentIntention.ToString("00") + "%");
            looseManager.Init(CharacterData.Instance.PlayerName, "Félicitations!", CharacterData.Instance.NewsPaperIcon);
        }
        else
        {
            rightContainer.UpdateFields(CharacterData.Instance.PlayerName, playerIntention == 0 ? "0%" : playerIntention.ToString("00") + "%");
            leftContainer.UpdateFields(bestOpp.Name, opponentIntention == 0 ? "0%" : opponentIntention.ToString("00") + "%");
            looseManager.Init(bestOpp.Name, "Vous Avez Perdu", bestOpp.newspaper);
        }

        // Each 0.02 s step adds 0.01 to a gauge while it is below its target, so over about 100
        // steps any value up to 100 can be reached. A vote of 45 stops after about 45 steps.
        while (timer < 2f)
        {
            if(playerWin)
            {
                if (leftJauge.fillAmount * 100 < playerIntention) leftJauge.fillAmount += cadence / 2f;
                if (rightJauge.fillAmount * 100 < opponentIntention) rightJauge.fillAmount += cadence / 2f;
            }
            else
            {
                if (rightJauge.fillAmount * 100 < playerIntention) rightJauge.fillAmount += cadence / 2f;
                if (leftJauge.fillAmount * 100 < opponentIntention) leftJauge.fillAmount += cadence / 2f;
            }

            timer += cadence;
            yield return wait;
        }

        var leftGroup = leftContainer.GetComponentInChildren<CanvasGroup>();
        var rightGroup = rightContainer.GetComponentInChildren<CanvasGroup>();
        timer = 0f;

        // The alpha follows the timer, fading both labels in over about one second.
        while (timer < 1f)
        {
            leftGroup.alpha = timer;
            rightGroup.alpha = timer;
            timer += cadence;
            yield return wait;
        }

        continueButton.SetActive(true);

        // The old listeners are removed first, so only the handler for this result runs.
        continueButton.GetComponent<Button>().onClick.RemoveAllListeners();
        if (playerWin)
		{
            continueButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                Win();
            });
        }
		else
		{
            continueButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                Loose();
            });
        }

        updateValuesRoutine = null;
    }

    private void Win()
    {
        loseAnimator.SetTrigger("ShowLose");
    }

    private void Loose()
    {
        loseAnimator.SetTrigger("ShowLose");

    }

    #endregion
}
