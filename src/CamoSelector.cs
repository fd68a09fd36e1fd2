/*
 * Restores a sprite index saved in PlayerPrefs under this gun's name at start; SaveCamo stores a
 * new index under that same key.
 */
using UnityEngine;

public class CamoSelector : MonoBehaviour {

public string[] ImePuske = new string[] { "" };

	public int brojPuske;
	public Sprite[] sprites;

	int broj;

	void Start () {
		if (PlayerPrefs.HasKey (ImePuske[brojPuske]))
		{
			broj = PlayerPrefs.GetInt (ImePuske [brojPuske]);
			GetComponent<SpriteRenderer> ().sprite = sprites [broj];
		}
	}

	public void SaveCamo (int broj)
	{
		PlayerPrefs.SetInt(ImePuske[brojPuske],broj);
	}

}
