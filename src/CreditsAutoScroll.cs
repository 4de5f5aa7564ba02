/*
 * Moves a credits rect upward at creditsSpeed per second, pausing while mouse button 0 is held;
 * ResetMe snaps it back to the start.
 */
using UnityEngine;

public class CreditsAutoScroll : MonoBehaviour
{
    public float creditsSpeed;

    private RectTransform scroll;

    // Use this for initialization
    void Start ()
    {
        scroll = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (!Input.GetMouseButton(0))
        scroll.transform.Translate(Vector3.up * Time.deltaTime * creditsSpeed);
	}

    public void ResetMe()
    {
        // Halting the grandparent ScrollRect's inertia before zeroing y keeps the content from
        // drifting on afterwards.
        transform.parent.parent.GetComponent<UnityEngine.UI.ScrollRect>().StopMovement();
        RectTransform tmp = GetComponent<RectTransform>();
        tmp.anchoredPosition = tmp.anchoredPosition.WithY(0);
    }
}
