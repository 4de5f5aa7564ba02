/*
 * Fills the answer buttons from a Node. Every button is hidden first, then one button per answer
 * is labelled, after name substitution, and shown in order; the scroll area can be sized to fit
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuestionAnswers : MonoBehaviour
{
    private Transform[] answerButtons;
    private RectTransform scrollArea;

    private int currentAnswerCount;

    public int CurrentAnswerCount
    {
        get
        {
            return currentAnswerCount;
        }
    }

    private void Awake()
    {
        answerButtons = transform.GetChild(1).GetChildren();
        scrollArea = transform.GetChild(0).GetComponent<RectTransform>();
    }

    public void UpdateAnswers(Node node)
    {
        foreach (Transform child in answerButtons)
            child.gameObject.SetActive(false);
        // Needs at least as many button children as the node has answers.
        for (int i = 0; i < node.Answers.Count; ++i)
        {
            answerButtons[i].GetChild(0).GetComponentInChildren<Text>().text = Utilities.CheckNames(node.Answers[i].Text);
            answerButtons[i].gameObject.SetActive(true);
        }
        currentAnswerCount = node.Answers.Count;
    }

    public void ResizeScrollArea(Node node)
    {
        // Width is 630 per answer minus 30, so three answers give 1860 by 265; the area is also
        // scrolled back to the origin.
        scrollArea.sizeDelta = new Vector2((630 * node.Answers.Count)-30,265);
        scrollArea.anchoredPosition = Vector2.zero;
    }
}
