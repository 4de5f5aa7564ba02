/*
 * On each mouse press, spawns a copy of FX under this transform at the cursor, offset from the
 * screen centre, and destroys it two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class MegaFXManager : MonoBehaviour
{
	[SerializeField] private GameObject FX;

	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			GameObject tmpFX = Instantiate(FX, transform);
			tmpFX.transform.localScale = Vector3.one;
			tmpFX.GetComponent<RectTransform> ().anchoredPosition = Input.mousePosition.XY() - new Vector2(Screen.currentResolution.width / 2, Screen.currentResolution.height / 2);
			Destroy (tmpFX, 2);
		}
	}
}
