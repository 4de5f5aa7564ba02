using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows its first child only while the game is in selfState, and forwards GameManager's events for
/// that state to its callbacks.
/// </summary>
[Serializable]
public class SceneManager : MonoBehaviour
{
	//Gamestate reactif a ceui la c'est designed pour
	[SerializeField] private GameManager.GameState selfState;

	[SerializeField] private List<GameManager.GameState> nextStates = new List<GameManager.GameState>();

	//garde la reference de l'ui du gameobject
	private GameObject gameRoot;

	/// <summary>
	/// Callback d'entrée de l'état
	/// </summary>
	private Action onEnter;

	/// <summary>
	/// Callback de sortie de l'état
	/// </summary>
	private Action onExit;

	/// <summary>
	/// Callback de départ d'un état (quand le jeu vient de passer en cet état)
	/// </summary>
	private Action onStart;

	private void Awake()
	{
		gameRoot = transform.GetChild(0).gameObject;
		gameRoot.SetActive(false);
		MonoBehaviourSingleton<GameManager>.Instance.OnExitState += OnExitState;
		MonoBehaviourSingleton<GameManager>.Instance.OnEnterState += OnEnterState;
		MonoBehaviourSingleton<GameManager>.Instance.OnStartState += OnStartState;
	}

	public void GoToNextState(bool playTransition = false)
	{

		// The next state depends on the turn, so turn 3 uses nextStates[2].
		MonoBehaviourSingleton<GameManager>.Instance.ChangeState(nextStates[MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn -1], playTransition);
	}

	private void OnExitState(GameManager.GameState oldState)
	{
		if (oldState != selfState)
			return;

		// onExit runs while the UI is still active, and the UI is hidden afterwards.
		if (onExit != null)
			onExit();
		gameRoot.SetActive(false);
	}

	private void OnEnterState(GameManager.GameState newState)
	{
		if (newState != selfState)
			return;

		// Activated before onEnter so handlers can find active children.
		gameRoot.SetActive(true);

		if (onEnter != null)
			onEnter();
	}

	private void OnStartState(GameManager.GameState newState)
	{
		// onStart leaves the UI visibility unchanged.
		if (newState != selfState)
			return;
		if (onStart != null)
			onStart();
	}

	#region Properties

	public GameManager.GameState SelfState
	{
		get
		{
			return selfState;
		}
		set
		{
			selfState = value;
		}
	}

	public List<GameManager.GameState> NextStates
	{
		get
		{
			return nextStates;
		}
		set
		{
			nextStates = value;
		}
	}

	public Action OnEnter
	{
		get
		{
			return onEnter;
		}
		set
		{
			onEnter = value;
		}
	}

	public Action OnExit
	{
		get
		{
			return onExit;
		}
		set
		{
			onExit = value;
		}
	}

	public Action OnStart
	{
		get
		{
			return onStart;
		}
		set
		{
			onStart = value;
		}
	}

	#endregion
}
