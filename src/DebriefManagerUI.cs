/*
 * Builds the debrief screen that shows the player's and each opponent's vote gauge, plus three
 * newspaper front pages. Opponent rows are created as OpponentsManager announces opponents, and
 * the player name follows CharacterData. The sibling DebriefManager drives the screen through
 * events: on show it fills the newspapers and plays the open animation, once visible it animates
 * the gauges, and on hide it closes everything. The continue button stays hidden until the gauge
 * animation has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebriefManagerUI : MonoBehaviourSingleton<DebriefManagerUI>
{
    #region Fields

    /// <summary>
    /// One entry per turn, read at index CurrentTurn - 1; each entry's lists are indexed by the
    /// question module.
    /// </summary>
    [Header("Reactions Actu")]
    [SerializeField]
    private List<ReactionNewspaperData> rectionsDatas = new List<ReactionNewspaperData>();

    [Header("Parameters")]
    [SerializeField]
    private float transitionDuration;

    [Header("References")]
    [SerializeField]
    private Text playerNameField;
    [SerializeField]
    private Image playerJauge;
    [SerializeField]
    private Text playerPercent;
    [SerializeField]
    private GameObject opponentObject;
    [SerializeField]
    private Transform opponentParent;
    /// <summary>
    /// One animator per newspaper, opened one at a time by ShowActu and all closed together by
    /// HideActu.
    /// </summary>
    [SerializeField]
    private Animator[] actuAnimators;
    [SerializeField]
    private Text[] newsPaperTitles;
    [SerializeField]
    private Text[] newsPaperArticles;
    [SerializeField]
    private GameObject continueButton;
    [SerializeField]
    private DeckData masterDeck;

    private Animator animator;

    private List<DebriefOpponentManager> opponentList = new List<DebriefOpponentManager>();
    private Coroutine updateValuesRoutine;
    /// <summary>
    /// Makes the tutorial dialogue appear only on the first UpdateValues call.
    /// </summary>
    private bool showTuto = true;

	#endregion

	/// <summary>
	/// Subscribes to the two singletons here, so an opponent created before this point gets no row.
	/// </summary>
	public override void Awake()
    {
        base.Awake();

        OpponentsManager.Instance.OnCreateOpponent += CreateOpponent;
        CharacterData.Instance.OnChangePlayerName += ChangeName;
	}

	#region Methods
	/// <summary>
	/// The animator used for the show flag is taken from the first child, so the prefab must keep
	/// the animated panel as child 0.
	/// </summary>
	void Start()
	{
        var manager = GetComponent<DebriefManager>();

        manager.OnShowTransition += ShowTransition;
        manager.OnTransitionIsVisible += UpdateValues;
        manager.OnHideTransition += HideTransition;
        manager.OnShowActu += ShowActu;
        animator = transform.GetChild(0).GetComponent<Animator>();
    }

    public void SetPlayerValues()
    {
        // IntentionVote is a 0–100 percentage mapped to a 0–1 fill; the text rounds it, so a vote
        // of 45.6 gives fill 0.456 and "46%".
        playerJauge.fillAmount = CharacterData.Instance.IntentionVote / 100f;
        playerPercent.text = (playerJauge.fillAmount * 100f).ToString("0") + "%";
    }

    public void SetOpponentValues()
    {
        for (int i = 0; i < opponentList.Count; i++)
        {
            opponentList[i].Jauge.fillAmount = opponentList[i].Opponent.IntentionVote / 100f;
            opponentList[i].PercentText.text = (opponentList[i].Jauge.fillAmount * 100f).ToString("0") + "%";
        }
    }

    /// <summary>
    /// Rows are appended in creation order, which is the order DoUpdateValues animates them in;
    /// Init starts each gauge at zero.
    /// </summary>
    private void CreateOpponent(Opponent newOpponent)
    {
        GameObject opponentGo = Instantiate(opponentObject, opponentParent);
        opponentGo.transform.localScale = Vector3.one;
        opponentGo.GetComponent<DebriefOpponentManager>().Init(newOpponent);

        opponentList.Add(opponentGo.GetComponent<DebriefOpponentManager>());
    }

    private void ChangeName(string newName)
    {
        playerNameField.text = newName;
    }

	private void ShowTransition()
    {
        // Random.Range with ints excludes the upper bound, so any played card can be picked; this
        // needs at least one played card.
        int newsIndex = Random.Range(0, GameManager.Instance.PlayedCards.Count);

        newsPaperTitles[0].text = Utilities.CheckNames(GameManager.Instance.PlayedCards[newsIndex].PressTitle);
        newsPaperArticles[0].text = Utilities.CheckNames(GameManager.Instance.PlayedCards[newsIndex].PressArticle, true);
        // Removing the card stops the third newspaper from repeating the same story.
        GameManager.Instance.PlayedCards.RemoveAt(newsIndex);

        // The reaction for turn 1 comes from rectionsDatas[0], at the entry for the current
        // question module.
        newsPaperTitles[1].text = Utilities.CheckNames(rectionsDatas[GameManager.Instance.CurrentTurn - 1].Title[GameManager.Instance.questionModuleIndex]);
        newsPaperArticles[1].text = Utilities.CheckNames(rectionsDatas[GameManager.Instance.CurrentTurn - 1].Actu[GameManager.Instance.questionModuleIndex], true);

        // Draws from the master deck in one case out of three, or whenever no played cards are
        // left after the removal above.
        if (UnityEngine.Random.Range(0, 3) == 0 || GameManager.Instance.PlayedCards.Count == 0)
		{
            var index = Random.Range(0, masterDeck.cardList.Count);

            newsPaperTitles[2].text = Utilities.InverseCheckNames(masterDeck.cardList[index].PressTitle);
            newsPaperArticles[2].text = Utilities.InverseCheckNames(masterDeck.cardList[index].PressArticle, true);
		}
		else
		{
            var index = Random.Range(0, GameManager.Instance.PlayedCards.Count);

            newsPaperTitles[2].text = Utilities.CheckNames(GameManager.Instance.PlayedCards[index].PressTitle);
            newsPaperArticles[2].text = Utilities.CheckNames(GameManager.Instance.PlayedCards[index].PressArticle, true);
        }


        // The continue button reappears only when DoUpdateValues has finished.
        continueButton.SetActive(false);
        animator.SetBool("show", true);
    }

    private void HideTransition()
    {
        //Anim hide
        animator.SetBool("show", false);

        HideActu();

        continueButton.SetActive(false);
    }

    private void ShowActu(int actuIndex)
    {
        actuAnimators[actuIndex].SetBool("show", true);
    }

    public void HideActu()
    {
        foreach (Animator anim in actuAnimators)
        {
            anim.SetBool("show", false);
        }
    }

    /// <summary>
    /// On the first call, a dialogue opens with UpdateValues as its callback and the gauges still
    /// start animating. When the dialogue closes, the second call stops the running animation and
    /// restarts it from the current fills.
    /// </summary>
    private void UpdateValues()
    {
        if (showTuto)
        {
            showTuto = false;
            MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup("Regarde, les journaux parlent de toi ! Il est temps d’observer ta progression par rapport à celle de tes adversaires.", UpdateValues);
        }

        if (updateValuesRoutine != null)
            StopCoroutine(updateValuesRoutine);

        updateValuesRoutine = StartCoroutine(DoUpdateValues());
    }

    /// <summary>
    /// Animates each opponent in turn, then the player, stepping every 0.02 s. Each step adds delta
    /// × cadence / duration, so with a 1 s duration a rise from 0.30 to 0.40 takes about 50 steps
    /// of 0.002.
    /// </summary>
    private IEnumerator DoUpdateValues()
    {
        var cadence = 0.02f;
        WaitForSeconds wait = new WaitForSeconds(cadence);

        for (int i = 0; i < opponentList.Count; i++)
        {
            float opponentMax = opponentList[i].Opponent.IntentionVote / 100f;
            float opponentDelta = opponentMax - opponentList[i].Jauge.fillAmount;
            float opponentTimer = 0f;

            // A gauge already at its target takes no time, so the next one starts at once.
            if (opponentDelta == 0)
                continue;

            while (opponentTimer < transitionDuration)
            {
                opponentList[i].Jauge.fillAmount += opponentDelta * (cadence / transitionDuration);
                opponentList[i].PercentText.text = (opponentList[i].Jauge.fillAmount * 100f).ToString("0") + "%";
                opponentTimer += cadence;
                yield return wait;
            }
        }

        float max = CharacterData.Instance.IntentionVote / 100f;
        float delta = max - playerJauge.fillAmount;
        float timer = 0f;

        if(delta != 0)
        {
            while (timer < transitionDuration)
            {
                playerJauge.fillAmount += delta * (cadence / transitionDuration);
                playerPercent.text = (playerJauge.fillAmount * 100f).ToString("0") + "%";
                timer += cadence;
                yield return wait;
            }
        }

        // Clearing the handle lets a later UpdateValues start without stopping a finished routine.
        continueButton.SetActive(true);

        updateValuesRoutine = null;
    }

    /// <summary>
    /// Snaps the rows of opponents whose vote is exactly 0 to an empty gauge and "0%" without
    /// animating them.
    /// </summary>
    public void SetDeadToZero()
	{
        for (int i = 0; i < opponentList.Count; i++)
        {
            if(opponentList[i].Opponent.IntentionVote == 0)
			{
                opponentList[i].Jauge.fillAmount = 0f;
                opponentList[i].PercentText.text = "0%";
			}
        }
    }

    #endregion
}

[System.Serializable]
public class ReactionNewspaperData
{
    #region Fields

    [SerializeField, TextArea]
    private List<string> title = new List<string>();
    [SerializeField, TextArea]
    private List<string> actu = new List<string>();

	#endregion

	#region Properties

	public List<string> Title { get => title; set => title = value; }
	public List<string> Actu { get => actu; set => actu = value; }

	#endregion
}
