/*
 * Adds one info panel under opponentSpawnParent for each opponent that the OpponentsManager
 * announces.
 */
using UnityEngine;

public class VoletInfosManager : MonoBehaviour
{
    [SerializeField] GameObject opponentInfosUI;
    [SerializeField] Transform opponentSpawnParent;

    private void Awake()
    {
        MonoBehaviourSingleton<OpponentsManager>.Instance.OnCreateOpponent += CreateOpponent;
    }

    void CreateOpponent(Opponent opponent)
    {
        GameObject ui = Instantiate(opponentInfosUI, opponentSpawnParent);
        // Scale is reset to one after parenting, then the panel is filled from the opponent.
        ui.transform.localScale = Vector3.one;

        ui.GetComponent<VoletInfosOpponentManagerUI>().Init(opponent);
    }
}
