/*
 * Runs a turn's questions. On state entry it takes the turn's fixed tree plus randomly drawn
 * trees, then walks each tree node by node as answers are accepted. Each answer adds its attack
 * powers and stats to running totals and jumps to its linked node; -1 ends the tree and applies
 * the totals to the population or character. Answers with a reaction first show a popup from a
 * random opponent. After the last tree the scene moves to its next state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
public class QuestionsModule : MonoBehaviour
{
    [SerializeField]
    public QuestionsType questionType;

    /// <summary>
    /// Indexed by turn minus one, like randomNodesQuantity, writesIndex and readsIndex; each turn
    /// opens with its own fixed tree.
    /// </summary>
    [SerializeField]
    public List<TreeNode> fixedNodes = new List<TreeNode>();
    /// <summary>
    /// How many random trees each turn draws; Debate ignores this and takes the first two remaining
    /// trees.
    /// </summary>
    [SerializeField]
    public List<int> randomNodesQuantity = new List<int>();
    /// <summary>
    /// Drawn trees are removed, so none repeats across turns while this component lives.
    /// </summary>
    [SerializeField]
    public List<TreeNode> randomUniqueNodes = new List<TreeNode>();
    /// <summary>
    /// Whether the answer index that closes the first tree is saved to
    /// GameManager.questionModuleIndex.
    /// </summary>
    [SerializeField]
    public List<bool> writesIndex = new List<bool>();
    /// <summary>
    /// Whether the first tree starts at that saved value instead of node 0, so one turn's choice
    /// sets a later turn's start.
    /// </summary>
    [SerializeField]
    public List<bool> readsIndex = new List<bool>();


    public List<TreeNode> turnTreeNodes = new List<TreeNode>();

    /// <summary>
    /// Running totals for the tree in progress; ProcessTreeEnd applies them and then clears them.
    /// </summary>
    private AttackPowers currentAttackPower = new AttackPowers();
    private Stats currentInterviewStats = new Stats();

    private SceneManager sceneManager;

    private int currentTreeIndex;
    private int currentNodeIndex;

    private QuestionText questionText;
    private QuestionAnswers questionAnswers;

    [SerializeField] private bool isMarket;
    /// <summary>
    /// In market mode there is one mesh per tree: meshIndex is the visible mesh, and treeMesh == 1
    /// means the next question starts a new tree.
    /// </summary>
    [SerializeField] private GameObject[] meshes;
    private int meshIndex = -1;
    private int treeMesh = 1;

    void Start()
    {
        // Both hooks use +=, so any handlers already set are kept.
        sceneManager = GetComponent<SceneManager>();
        sceneManager.OnEnter += BeginQuestions;
        currentInterviewStats.SetToZero();
        sceneManager.OnStart += Tuto;
    }

    private void Tuto()
    {
        switch (questionType)
        {
            case QuestionsType.Reaction:
                MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(4, true, true);
                MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(5, true, true);
                break;
            case QuestionsType.Interview:
                MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(6, true, true);
                break;
            case QuestionsType.Debate:
                MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(6, true, true);
                break;
            default:
                break;
        }

        // Intro popups show on turn 1 for Reaction and Interview and on turn 2 for market mode;
        // Reaction passes Tuto2 as its callback.
        if (questionType == QuestionsType.Reaction && MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn == 1)
        {
            MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup("Pour être au plus près de la population, tu te dois de réagir à l’actualité. Si la réaction ne te convient pas, tu peux appuyer sur le bouton \"Réécrire\" pour changer ta réaction.", Tuto2);
        }
        else if (questionType == QuestionsType.Interview && MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn == 1)
        {
            MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup("C’est l’heure du grand événement de la semaine ! C’est l’occasion d’atteindre une grande audience, alors choisis bien tes mots.");
        }
        else if (isMarket && MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn == 2)
        {
            MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup("Te voilà parti sur le marché à la rencontre de tes potentiels électeurs et leurs problèmes concrets, ne les déçois pas!");
        }
    }

    private void Tuto2()
    {
        MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup("Pour passer à l’actualité suivante, appuie sur \"Réagir\".");
    }

    private void BeginQuestions()
    {

        questionText = GetComponentInChildren<QuestionText>();
        questionAnswers = GetComponentInChildren<QuestionAnswers>();

        // Cleared on every entry so the previous turn's trees are dropped.
        turnTreeNodes.Clear();
        turnTreeNodes.Add(fixedNodes[MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn - 1]);
        if (questionType == QuestionsType.Debate)
        {
            turnTreeNodes.Add(randomUniqueNodes[0]);
            randomUniqueNodes.RemoveAt(0);
            turnTreeNodes.Add(randomUniqueNodes[0]);
            randomUniqueNodes.RemoveAt(0);

        }
        else
        {
            // Each pick is removed from the pool: with 5 trees left and a quantity of 2, the draws
            // are Range(0, 5) and then Range(0, 4).
            for (int i = 0; i < randomNodesQuantity[MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn - 1]; ++i)
            {
                int randomIndex = UnityEngine.Random.Range(0, randomUniqueNodes.Count);
                turnTreeNodes.Add(randomUniqueNodes[randomIndex]);
                randomUniqueNodes.RemoveAt(randomIndex);
            }
        }


        currentTreeIndex = 0;
        if (readsIndex[MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn - 1])
        {
            currentNodeIndex = MonoBehaviourSingleton<GameManager>.Instance.questionModuleIndex;
        }
        else
        {
            currentNodeIndex = 0;
        }

        ShowNextQuestion();
    }

    private void ShowNextQuestion()
    {

        // On a new tree, hides the previous mesh and shows the next one; setting treeMesh to -1
        // keeps the rest of that tree on the same mesh. On the first call meshIndex is -1, so mesh
        // 0 is shown.
        if (isMarket && treeMesh == 1)
        {
            if (meshIndex >= 0)
                meshes[meshIndex].SetActive(false);
            treeMesh = -1;
            meshIndex++;
            meshes[meshIndex].SetActive(true);
        }
        questionText.ChangeText(turnTreeNodes[currentTreeIndex].Nodes[currentNodeIndex].Question);
        questionAnswers.UpdateAnswers(turnTreeNodes[currentTreeIndex].Nodes[currentNodeIndex]);
        if (questionType == QuestionsType.Interview)
        {
            questionAnswers.ResizeScrollArea(turnTreeNodes[currentTreeIndex].Nodes[currentNodeIndex]);
        }
    }

    public void AcceptAnswer(int index)
    {
        Node currentQuestionNode = turnTreeNodes[currentTreeIndex].Nodes[currentNodeIndex];
        // index is the answer's position in the current node, in the same order QuestionAnswers
        // shows them.
        Answer answer = currentQuestionNode.Answers[index];

        currentAttackPower += answer.AttackPowers;
        currentInterviewStats += answer.Stats;

        // Advanced before any popup; QuestionEnd checks the answer's own LinkedNodeIndex and
        // replaces -1 with 0.
        currentNodeIndex = answer.LinkedNodeIndex;

        if (answer.HasReaction)
        {
            // Redraws until an opponent with a nonzero IntentionVote comes up, so at least one
            // such opponent must exist.
            Opponent chosenOpponent = MonoBehaviourSingleton<OpponentsManager>.Instance.Opponents[UnityEngine.Random.Range(0, MonoBehaviourSingleton<OpponentsManager>.Instance.Opponents.Count)];
            while (chosenOpponent.IntentionVote == 0)
                chosenOpponent = MonoBehaviourSingleton<OpponentsManager>.Instance.Opponents[UnityEngine.Random.Range(0, MonoBehaviourSingleton<OpponentsManager>.Instance.Opponents.Count)];

            bool agree = false;
            // The opponent agrees if any of its axes equals the answer's ReactionAxe.
            for (int i = 0; i < chosenOpponent.Axes.Length; ++i)
            {
                if (chosenOpponent.Axes[i] == answer.ReactionAxe)
                    agree = true;
            }
            if (agree)
            {
                // QuestionEnd runs from the popup callback, so the next question waits for it; the
                // last argument is the opponent's 1-based position.
                MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup(chosenOpponent.Name, answer.AgreeReaction, new Action(
                                                            () =>
                                                            {
                                                                QuestionEnd(answer, index);
                                                            }
                                                            ), MonoBehaviourSingleton<OpponentsManager>.Instance.Opponents.IndexOf(chosenOpponent) + 1);
            }
            else
            {
                MonoBehaviourSingleton<PopupManager>.Instance.GetDialoguePopup(chosenOpponent.Name, answer.DisagreeReaction, new Action(
                                                           () =>
                                                           {
                                                               QuestionEnd(answer, index);
                                                           }
                                                           ), MonoBehaviourSingleton<OpponentsManager>.Instance.Opponents.IndexOf(chosenOpponent) + 1);
            }
        }
        else
        {
            QuestionEnd(answer, index);
        }
    }

    private void QuestionEnd(Answer answer, int index)
    {
        // -1 ends the tree: the totals are applied, then the next tree starts at node 0.
        if (answer.LinkedNodeIndex == -1)
        {
            ProcessTreeEnd(index);
            ++currentTreeIndex;
            currentNodeIndex = 0;
            // After the last tree, reports tutorial entries 4, 5 and 6 with false, false and moves
            // the scene on with a transition.
            if (currentTreeIndex >= turnTreeNodes.Count)
            {
                MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(4, false, false);
                MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(5, false, false);
                MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(6, false, false);
                sceneManager.GoToNextState(true);
                return;
            }
        }
        ShowNextQuestion();
    }

    public void ProcessTreeEnd(int index)
    {
        treeMesh = 1;
        if (writesIndex[MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn - 1])
        {
            // Only the first tree's closing answer is saved, because readsIndex applies the saved
            // value to the first tree alone.
            if (currentTreeIndex == 0)
            {
                MonoBehaviourSingleton<GameManager>.Instance.questionModuleIndex = index;
            }
        }
        // Interview and Debate attack the population with the gathered powers and with stats
        // averaged against the character's; Reaction adds the stats to the character directly.
        switch (questionType)
        {
            case QuestionsType.Interview:
                MonoBehaviourSingleton<PopulationManager>.Instance.AttackPopulation(currentAttackPower, Stats.Average(currentInterviewStats, MonoBehaviourSingleton<CharacterData>.Instance.Stats), 0);
                break;
            case QuestionsType.Reaction:
                MonoBehaviourSingleton<CharacterData>.Instance.Stats += currentInterviewStats;
                break;
            case QuestionsType.Debate:
                MonoBehaviourSingleton<PopulationManager>.Instance.AttackPopulation(currentAttackPower, Stats.Average(currentInterviewStats, MonoBehaviourSingleton<CharacterData>.Instance.Stats), 0);
                break;
            default:
                break;
        }
        currentInterviewStats = new Stats();
        currentInterviewStats.SetToZero();
        currentAttackPower = new AttackPowers();
    }

    public void ShowInfoPopup()
    {
        MonoBehaviourSingleton<TutoManager>.Instance.ClickedOnTuto(5, false, true);
        // Reads the node currently on screen, so this must only be called after BeginQuestions.
        MonoBehaviourSingleton<PopupManager>.Instance.GetBigPopup("Informations", turnTreeNodes[currentTreeIndex].Nodes[currentNodeIndex].Informations);
    }
}
