/*
 * Keeps one tutorial hand per index, and all hands start hidden. ClickedOnTuto shows or hides one
 * hand. Hiding it with dontShowAgain marks it done, so later calls for that index are ignored.
 */
using UnityEngine;

public class TutoManager : MonoBehaviourSingleton<TutoManager>
{
    [Header("Wala tu oubli pas les deux font la même taille")]
    [SerializeField] GameObject[] tutoHandsObjects;
    bool[] tutoDoneStates;


    private void Start()
    {
        System.Array.Resize<bool>(ref tutoDoneStates, tutoHandsObjects.Length);
        foreach (GameObject handmove in tutoHandsObjects)
        {
            handmove.SetActive(false);
        }
    }

    public void ClickedOnTuto(int index,bool state = true, bool dontShowAgain = true)
    {
        if (tutoDoneStates[index])
            return;
        tutoHandsObjects[index].SetActive(state);
        if (!state)
            tutoDoneStates[index] = dontShowAgain;
    }
}
