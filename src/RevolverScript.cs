using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Animation-event targets for the revolver chamber sounds and the cylinder bullet sprites.
/// </summary>
public class RevolverScript : MonoBehaviour {

	public GameObject[] kapisle; // u inspektoru 0 bi morao bit gm 1 itd... do 6, gde je poslednja pozicija kod sprajt 5
	AudioSource bulletIn;
	public Text textColor;
	AudioSource Shelldrop;
	AudioSource revclosechamber;
	AudioSource revOpenchamber;
	// Use this for initialization
	void Start () {
		bulletIn = GameObject.Find("sounds/bullet in").GetComponent<AudioSource>();
		Shelldrop = GameObject.Find("sounds/shell drop").GetComponent<AudioSource>();
		revclosechamber = GameObject.Find("sounds/rev close chamber").GetComponent<AudioSource>();
		revOpenchamber = GameObject.Find("sounds/rev open chamber").GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {
		
	}

	// off svake bullets 
	public void RRbulletsOff () {
		for (int i = 0; i < kapisle.Length; i++) {
			kapisle [i].GetComponent<SpriteRenderer> ().enabled = false;
		}
	}


	// on svake bullets 
	public void  RRbulletsOn (int broj) {
		// broj must be below kapisle.Length. The text colour is also reset to white.
		kapisle [broj].GetComponent<SpriteRenderer> ().enabled = true;
		textColor.color = Color.white;
	}


	// metoda koju okida animacija za zvuk
	public void BulletIn()
	{
		bulletIn.Play ();
	}


	// metoda koju okida animacija za zvuk
	public void revCloseChamber()
	{
		revclosechamber.Play ();
	}


	// metoda koju okida animacija za zvuk
	public void revOpenChamber()
	{
		revOpenchamber.Play ();
	}


	// okida se u animaciji
	public void ShellDrop() 
	{
			// PlayOneShot lets several shell drops overlap instead of restarting a single sound.
			Shelldrop.PlayOneShot (Shelldrop.clip);
	}
}
