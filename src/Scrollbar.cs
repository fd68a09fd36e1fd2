/*
 * On start, gives the scroll rect an upward velocity and restores the saved scrollbar value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scrollbar : MonoBehaviour {

	public UnityEngine.UI.Scrollbar ScrllBar;
	public UnityEngine.UI.ScrollRect ScrllRect;

	void Start () {
		ScrllRect.velocity = new Vector2 (0, 1000);
		ScrllBar.value = PlayerPrefs.GetFloat ("ScrollBar");
	}
}
