/*
 * Fills the end-of-game newspaper panel with a title, a content line and a newspaper sprite; the
 * result screens call it before triggering its animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class LooseManager : MonoBehaviour
{
    #region Fields
    [SerializeField]
    private Text title;
    [SerializeField]
    private Text content;
    [SerializeField]
    private Image newsPaperImage;

	#endregion

	#region Methods

	public void Init(string newTitle, string newContent, Sprite newBackground)
	{
		title.text = newTitle;
		content.text = newContent;
		newsPaperImage.sprite = newBackground;
	}

	#endregion
}
