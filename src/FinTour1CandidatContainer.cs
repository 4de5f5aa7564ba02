/*
 * Shows one candidate's name and vote percentage; both end-of-round screens use it for their
 * result rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinTour1CandidatContainer : MonoBehaviour
{
	#region Fields

	[SerializeField]
	private Text nameField;
	[SerializeField]
	private Text percentField;

	#endregion

	#region Methods

	public void UpdateFields(string newName, string percent)
	{
		nameField.text = newName;
		percentField.text = percent;
	}

	#endregion
}
