/*
 * Holds one opponent row on the debrief screen: its name, gauge and percent text, plus the
 * Opponent whose vote DebriefManagerUI reads to fill the gauge.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebriefOpponentManager : MonoBehaviour
{
	#region Fields

	[SerializeField]
	private Text nameField;
	[SerializeField]
	private Image jauge;
    [SerializeField]
    private Text percentText;

    private Opponent opponent;

	#endregion

	#region Properties

	public Image Jauge { get => jauge; set => jauge = value; }
	public Opponent Opponent { get => opponent; }
	public Text PercentText { get => percentText; set => percentText = value; }

	#endregion

	#region Methods

	public void Init(Opponent data)
    {
		nameField.text = data.Name;

		// The gauge starts empty so the first debrief animates it up from zero.
		jauge.fillAmount = 0;
        opponent = data;
    }

    #endregion
}
