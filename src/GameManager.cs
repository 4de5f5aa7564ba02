using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the campaign: the weeks, the steps of each week and the state of each step
/// </summary>
public class GameManager : MonoBehaviourSingleton<GameManager>
{
    /// <summary>
    /// The states of the game, one for each scene manager
    /// </summary>
    public enum GameState { CharacterCreation = 0, CardGame, Reaction, Interview, Market, Debate }

    private GameState currentState = GameState.CharacterCreation;
    private int currentTurn = 1; // The week, 1 to 8
    private int currentPhase; // The step of the week, 1 to 3
    private List<CardDatas> playedCards = new List<CardDatas>();

    /// <summary>
    /// The index of the first answer of the week's news reaction, for the newspaper
    /// </summary>
    public int questionModuleIndex;

    // Actions datas
    private Action<int> onChangeTurn;
    private Action<GameState> onExitState;
    private Action<GameState> onEnterState;
    private Action<GameState> onStartState;

    /**
     * Starts the game in the character creation
     */
    private void Start()
    {
        onEnterState?.Invoke(currentState);
        onStartState?.Invoke(currentState);
    }

    /// <summary>
    /// Leave the current state, enter the new one when the transition is visible, start it when the transition is gone
    /// </summary>
    /// <param name="newState">The new state</param>
    /// <param name="playTransition">Show a transition between the states</param>
    public void ChangeState(GameState newState, bool playTransition)
    {
        bool newWeek = newState == GameState.CardGame && currentState != GameState.CharacterCreation;
        onExitState?.Invoke(currentState);
        currentState = newState;

        if (!playTransition)
        {
            EnterState(newState, newWeek);
            onStartState?.Invoke(newState);
        }
        else if (newWeek && currentTurn == 8)
        {
            // The second round ends the campaign
            MonoBehaviourSingleton<TransitionManager>.Instance.GetTransition(null, null, TransitionType.Tour);
        }
        else
        {
            TransitionType transitionType = !newWeek ? TransitionType.Simple : currentTurn == 6 ? TransitionType.Tour : TransitionType.Debrief;
            MonoBehaviourSingleton<TransitionManager>.Instance.GetTransition(() => EnterState(newState, newWeek), () => onStartState?.Invoke(newState), transitionType);
        }
    }

    /**
     * Enter a state, a new week begins with the card game
     */
    private void EnterState(GameState state, bool newWeek)
    {
        if (newWeek)
            ++currentTurn;
        currentPhase = Math.Min((int)state, 3);
        if (state == GameState.CardGame)
            onChangeTurn?.Invoke(currentTurn);
        onEnterState?.Invoke(state);
    }

    // Accessors
    public int CurrentTurn => currentTurn;
    public int CurrentPhase => currentPhase;
    public List<CardDatas> PlayedCards => playedCards;

    public Action<int> OnChangeTurn { get => onChangeTurn; set => onChangeTurn = value; }
    public Action<GameState> OnExitState { get => onExitState; set => onExitState = value; }
    public Action<GameState> OnEnterState { get => onEnterState; set => onEnterState = value; }
    public Action<GameState> OnStartState { get => onStartState; set => onStartState = value; }
}
