/*
 * Shows or hides target objects in Awake according to an integer stored in PlayerPrefs under
 * ImeObjekta. SaveGM or the OnOff toggle store new values. Values 1 to 3 activate exactly one of
 * the first three targets; 11 and 112 turn the fifth target on or off; 357 and 77 do the same for
 * the first target.
 */
using UnityEngine;

public class SetActiveObject : MonoBehaviour {

	public string ImeObjekta = "neki go";
	public GameObject[] GmTarget;
	bool isOn;


	void Awake()
	{
		// GetInt returns 0 for a missing key, which falls to default and changes nothing.
		int broj = PlayerPrefs.GetInt(ImeObjekta);
			switch (broj) {
			case 1: 
				if (GmTarget [0] != null) { // mala lopta
					GmTarget [0].SetActive (true);
				}
				if (GmTarget [1] != null) { // velika lopta
					GmTarget [1].SetActive (false);
				}
				if (GmTarget [2] != null) {
					GmTarget [2].SetActive (false);
				}
			break;
			case 2:
				if (GmTarget [0] != null) {
					GmTarget [0].SetActive (false);
				}
				if (GmTarget [1] != null) {
					GmTarget [1].SetActive (true);
				}
				if (GmTarget [2] != null) {
					GmTarget [2].SetActive (false);
				}
			break;
				case 3:
				if (GmTarget [0] != null) { // mala lopta
					GmTarget [0].SetActive (false);
				}
				if (GmTarget [1] != null) { // velika lopta
					GmTarget [1].SetActive (false);
				}
				if (GmTarget [2] != null) { //3 lopta
					GmTarget [2].SetActive (true);
				}
				break;

			case 11:
			if (GmTarget [4] != null) { 
				GmTarget [4].SetActive (true);
			}
			break;
	
			case 112:
				if (GmTarget [4] != null) { 
					GmTarget [4].SetActive (false);
				}
				Debug.Log (PlayerPrefs.GetInt (ImeObjekta));
				break;
			case 357:
				if (GmTarget [0] != null) { 
					GmTarget [0].SetActive (true);
				}
				break;

			case 77:
			if (GmTarget [0] != null) { 
				GmTarget [0].SetActive (false);
			}
				Debug.Log (PlayerPrefs.GetInt (ImeObjekta));
				break;

			default:
				break; 
			}
	}


	public void SaveGM(int broj)
	{
		PlayerPrefs.SetInt(ImeObjekta,broj);
	}


	public void OnOff(GameObject gm)
	{
		// isOn starts false on each load, so the first call always shows gm and stores 1, whatever
		// was saved. The next call hides it and stores 2.
		if (isOn == false) {
			isOn = true;
			gm.SetActive (true);

			PlayerPrefs.SetInt (ImeObjekta,1);
		} else {
			isOn = false;
			gm.SetActive (false);
			PlayerPrefs.SetInt (ImeObjekta, 2);
		}
	}
}
