using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles the magazine. The first accepted touch ejects it and the next one inserts it. isOpen
/// picks the direction, and disableM blocks another toggle for 0.6 s.
/// </summary>
public class Reload: MonoBehaviour {

	public string imePuske;
	Prebacaj prebacaj;
	Repertir repertir;
	GameObject magBullet;			// bullet koji stoji u magazinu
	Animation anim;					//animacije
	bool isOpen;					//boolean koji nam govori da li je otvoren magazin il ine
	/// <summary>
	/// Static, so it is shared by every Reload instance. While it is true, both Update and
	/// magazineClick ignore input.
	/// </summary>
	public static bool isOptions;	//da li smo se kliknuli na neki drugi item
	public GameObject dugme;		//dugme kojim se otvara magazin u slucaju ako ga nema na pusci

	AudioSource MagSoundOut;		
	AudioSource MagSoundIn;
	GlobalTime myglobalTime;
	Text TextBulletInfo;
	bool disableM;	//disable magazine deifinise da nemoze se klikne odmah nakon 0.6 sekundi dok ne zavrsi akcija

	// Use this for initialization
	void Start () {
		prebacaj = GameObject.FindGameObjectWithTag ("ok").GetComponent<Prebacaj> ();
		imePuske = prebacaj.ImePuske;
		isOptions = false;
		disableM = false;
		anim = GetComponent<Animation>();
		MagSoundIn = GameObject.Find("sounds/mag in").GetComponent<AudioSource>();
		MagSoundOut = GameObject.Find("sounds/mag out").GetComponent<AudioSource>();
		magBullet = GameObject.FindGameObjectWithTag ("magazin bullet");
		myglobalTime = GameObject.FindGameObjectWithTag ("ok").GetComponent<GlobalTime>();
		repertir = GameObject.FindGameObjectWithTag ("rep").GetComponent<Repertir> ();
		TextBulletInfo = GameObject.FindGameObjectWithTag ("text").GetComponent<Text> ();
	}

	// Update is called once per frame
	void Update () {

		// da li smo se kliknuli na neki drugi item okida se i potom se okida metoda Magazine Click
		// onda se prvo ovaj ispod metod okine, pa magazin
		if (!isOptions) { // ova metod funkcionise ako nismo se kliknuli na neki drugi item 
			for (int x = 0; x < Input.touches.Length; x++) {
				Touch touch = Input.touches [x];
				Ray rays = Camera.main.ScreenPointToRay (touch.position);
				RaycastHit hit = new RaycastHit ();

				if (Physics.Raycast (rays, out hit, 1000)) {
					// dugme must be assigned. Touching either this weapon or that button counts as
					// a toggle.
					if (hit.collider.gameObject == this.gameObject || hit.collider.gameObject == dugme.gameObject) {
						switch (touch.phase) {
						case TouchPhase.Began:
							if (disableM == false) {

								if (isOpen == false) {
									Disable ();
								} else {
									StartCoroutine (Enable ());
								}
							}
							break;
						}
					}
				}
			}
		}
	} // kraj update metode

	public void Disable()
	{
		isOpen = true;
		// Speed and time are reset because Enable leaves this clip reversed and at its end.
		// Without the reset, the next eject would not play forward from the start.
		anim[imePuske+"SanzerOut"].speed =1;
		anim[imePuske+"SanzerOut"].time = 0;
		anim.Play (imePuske+"SanzerOut");
		// Repertir and Prebacaj read these flags. With outMagazin set, a slide pull ejects the
		// chambered round instead of chambering a new one.
		Repertir.outMagazin = true;
		Prebacaj.magOut = true;
		StartCoroutine (DisableClick ());
	}
		
	public void magazineClick() // poziva se kad se na pusci klikne dugme za otvanja magazina
	{
		if (isOptions == false) {
			if (disableM == false) {
				
				if (isOpen == false) {
					Disable ();
				} else {
					StartCoroutine (Enable ());
				}
			}
		}
	}
		
	//help metod za enumerator
	public IEnumerator Enable()
	{
		disableM = true;
		isOpen = false;
		// Speed -1 with time at the clip length makes SanzerOut run backward. SanzerIn is then
		// played on top of it.
		anim[imePuske+"SanzerOut"].speed =  -1;
		anim[imePuske+"SanzerOut"].time = anim[imePuske+"SanzerOut"].length;
		anim.Play (imePuske+"SanzerIn");
		// The flags and counter are restored only after 0.5 s, so the magazine still counts as out
		// during the insert animation.
		yield return new WaitForSeconds (0.5f);
		Prebacaj.countt = myglobalTime.Count;
		Repertir.outMagazin = false;
		Prebacaj.magOut = false;
		// The counter is refilled from GlobalTime.Count and shown as "x N".
		TextBulletInfo.text = "x " + myglobalTime.Count.ToString ();
		StartCoroutine (DisableClick ());
	}
		
	// enumerator za disejblovanje klika
	IEnumerator DisableClick ()
	{
		// Each toggle holds a 0.6 s lockout. Enable locks from its start and runs this after the
		// 0.5 s wait, so an insert blocks input for about 1.1 s.
		disableM = true;
		yield return new WaitForSeconds (0.6f);
			disableM = false;
	}
		
	// metoda koju okida animacija mag in za zvuk
	public void PlaySoundIn()
	{
		MagSoundIn.Play ();
	}
		

	//metoda koju okida animacija mag out za zvuk
	public void PlaySoundOut()
	{
		MagSoundOut.Play ();
	}
		
	//disajbluje klik na puskicu i na startpozu na klik na replay dugme
	public void DisableTouch(bool setBool)
	{
		Reload.isOptions = setBool;
	}

	// check za count - vidi da li je magazin prazan
	public void CheckForCount() // okida se na mag out play
	{
		// Called from the mag out animation. An empty magazine hides its top bullet and clears
		// firstTimeRep, so the next pull neither ejects nor decrements.
		if (Prebacaj.countt == 0) {
			magBullet.SetActive (false);
			Repertir.firstTimeRep = false;
		}
	}

	//okida se kad se magazin ubaci i otvori
	public void SetActive()
	{
		magBullet.SetActive (true);
	}
}
