/*
 * Each frame, shows the first child only while the game manager's current turn is listed in
 * turnActive, and hides it otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivateOnlyDuringTurn : MonoBehaviour
{
	public List<int> turnActive = new List<int>();
		
	void Update ()
	{
		if (turnActive.Contains(MonoBehaviourSingleton<GameManager>.Instance.CurrentTurn))
            transform.GetChild(0).gameObject.SetActive(true);
        else
            transform.GetChild(0).gameObject.SetActive(false);
	}
}
