/*
 * Fills the round-one result screen when FinTour1Manager shows it. It ranks the player and the
 * opponents by vote into the containers and prepares the lose panel with the leading opponent. If
 * the player is not in the top two, the continue button is rewired to the lose animation. On hide,
 * it trims the opponents for round two and clears the debrief gauges of eliminated ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FinTour1ManagerUI : MonoBehaviour
{
	#region Fields

	[SerializeField]
	private FinTour1CandidatContainer[] containers;
	[SerializeField]
	private GameObject continueButton;
	[SerializeField]
	private Animator loseAnimator;
	[SerializeField]
	private LooseManager looseManager;

	private Animator animator;

	#endregion

	#region Methods

	void Start()
	{
		var manager = GetComponent<FinTour1Manager>();

		manager.OnShowTransition += ShowTransition;
		manager.OnTransitionIsVisible += TransitionIsVisible;
		manager.OnHideTransition += HideTransition;
		animator = transform.GetChild(0).GetComponent<Animator>();
	}

	private void ShowTransition()
	{
		UpdateValues(); 

		// The index is GetBestOpponent() - 1, so that method's result is used as a 1-based
		// position in Opponents.
		var opp = OpponentsManager.Instance.Opponents[OpponentsManager.Instance.GetBestOpponent() - 1];
		looseManager.Init(opp.Name, "Vous Avez Perdu", opp.newspaper);

		continueButton.SetActive(false);
		animator.SetBool("show", true);
	}

	private void HideTransition()
	{
		animator.SetBool("show", false);
		continueButton.SetActive(false);

		// This must run before SetDeadToZero, which zeroes the gauges of opponents whose vote is
		// then 0.
		OpponentsManager.Instance.RemoveOpponentsForSecondTurn();
		DebriefManagerUI.Instance.SetDeadToZero();
	}

	private void TransitionIsVisible()
	{
		continueButton.SetActive(true);
	}

	private void UpdateValues()
	{
		// Key 0 is the player, and key k is Opponents[k - 1], so each key maps back to its list
		// position.
		var fieldsDictionnary = new Dictionary<int, int>();
		int index = 0;

		fieldsDictionnary.Add(index, CharacterData.Instance.IntentionVote);

		foreach (var opp in OpponentsManager.Instance.Opponents)
		{
			index++;
			fieldsDictionnary.Add(index, (int)opp.IntentionVote);
		}

		// Takes the lowest remaining vote each time and fills the containers from the last one
		// back, so containers[0] ends up with the highest. For example, player 30 against
		// opponents 25 and 45 gives 45, then 30, then 25.
		for (int i = 0; i < containers.Length; i++)
		{
			int minKey = 0;
			int minValue = int.MaxValue;

			foreach (var value in fieldsDictionnary)
			{
				if (value.Value < minValue)
				{
					minKey = value.Key;
					minValue = value.Value;
				}
			}

			if (minKey == 0)
			{
				containers[containers.Length - 1 - i].UpdateFields(CharacterData.Instance.PlayerName, minValue.ToString() + "%");
			}
			else
			{
				containers[containers.Length - 1 - i].UpdateFields(OpponentsManager.Instance.Opponents[minKey - 1].Name, minValue.ToString() + "%");
			}

			fieldsDictionnary.Remove(minKey);
		}

		if(!IsPlayerFirstOrSecond())
		{
            continueButton.GetComponent<Button>().onClick.RemoveAllListeners();
			continueButton.GetComponent<Button>().onClick.AddListener(() =>
			{
				ContinueButton();
			});
		}
	}

	private void ContinueButton()
	{
		loseAnimator.SetTrigger("ShowLose");
	}

	/// <summary>
	/// Counts the opponents with a strictly higher vote, so ties favour the player. A player on 30
	/// against 45 and 40 gets false; against 45 and 30 gets true.
	/// </summary>
	public bool IsPlayerFirstOrSecond()
	{
		var secondCount = 0;

		for (int i = 0; i < OpponentsManager.Instance.Opponents.Count; i++)
		{
			if (CharacterData.Instance.IntentionVote < OpponentsManager.Instance.Opponents[i].IntentionVote)
				secondCount++;
		}

		if (secondCount >= 2)
			return false;

		return true;
	}

	#endregion
}
