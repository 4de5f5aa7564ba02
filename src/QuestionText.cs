/*
 * Sets a question's text after name substitution and runs any RandomDatasUI generator on the same
 * object. Unless isMarket is set, it also fires the Question trigger on the interviewer animators
 * and the Answer trigger on the candidate animators.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuestionText : MonoBehaviour
{
    [SerializeField] private bool isMarket;
    [SerializeField] private Animator[] interviewer;
    [SerializeField] private Animator[] candidats;
    private Text questionText;

    private Action onChangeQuestionText;

    public void Awake()
    {
        questionText = GetComponent<Text>();
        // Hooked once in Awake, so every ChangeText call also regenerates the random data.
        if (GetComponent<RandomDatasUI>() != null)
        {
            onChangeQuestionText += GetComponent<RandomDatasUI>().GenerateRandomDatas;
        }
    }

    public void ChangeText(string newText)
    {

        questionText.text = Utilities.CheckNames(newText);

        if (onChangeQuestionText != null)
            onChangeQuestionText();

        if (!isMarket)
        {
            foreach (var item in interviewer)
            {
                item.SetTrigger("Question");
            }
            foreach (var item in candidats)
            {
                item.SetTrigger("Answer");
            }
        }
     }
}
