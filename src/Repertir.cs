/*
 * Drives a gun's slide, or a revolver's hammer, when it is touched. A touch that hits this object
 * starts a pull unless input is locked. Non-revolvers lerp the object left along X and back,
 * ejecting and rechambering the visible bullet and updating the round count. Revolvers instead
 * rotate this object and the object tagged ok toward target rotations. Static flags (isOptions,
 * outMagazin, firstTimeRep, lockedTouch) are shared by all instances, reset in Start, and also
 * read or written by Reload and Prebacaj.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Repertir : MonoBehaviour {

	public float horizontalLimitSet;
	public float bulletInValue;

	public static float horizontalLimit;
	public static float horizontalLimitDefault;

	AudioSource repPull;
	AudioSource repRealease;
	bool repPullBool = false;
	bool repRealeaseBool = true;
	Vector3 pointA;
	Vector3 pointB;
	bool isTouching = true;
	public bool isShotgun;
	public GlobalTime myglobalTime;
	GameObject bullet;
	public static bool lockedTouch = false; // povezana sa bullet fired i count clickom - drugarog se namesta na false u toj skripti - u jednoj i drugoj fju rep
	GameObject ejectBullet;
	GameObject ejectShell;
	public static bool firstTimeRep;
	Prebacaj prebacaj;
	Text text;
	Vector3 startPos;
	Vector3 EndPos;
	public static bool isOptions;
	public static bool outMagazin;

	//revolver rep
	public bool isMachineGun;
	public bool isRevolver;
	GameObject ok;
	float clampedz;
	AudioSource hammerPull;
	Quaternion rotateTo;
	Quaternion rotateFrom;
	Transform from;
	public  Transform to;
	Transform fromOk;
	public Transform toOk;
	Quaternion rotateToOk;
	Quaternion rotateFromOk;

	// Use this for initialization
	void Start () {

		// Start rotations are captured once here, so every hammer pull lerps from these saved
		// rotations rather than from the current ones.
		if (isRevolver == true) {
			from = gameObject.transform ;
			fromOk = GameObject.FindGameObjectWithTag ("ok").transform;
		

			rotateTo = to.rotation;
			rotateFrom = from.rotation;

			rotateToOk = toOk.rotation;
			rotateFromOk = fromOk.rotation;

			hammerPull = GameObject.Find ("sounds/hammer").GetComponent<AudioSource> ();
		}
	

		ok = GameObject.FindGameObjectWithTag ("ok");

		horizontalLimit = horizontalLimitSet;
		horizontalLimitDefault = horizontalLimitSet;
		outMagazin = false;
		isOptions = false;
		firstTimeRep = true;
		prebacaj = GameObject.FindGameObjectWithTag ("ok").GetComponent<Prebacaj> ();
		lockedTouch = false;
		// Only non-revolver setups look up the tagged bullet; when it stays null, the bullet
		// offsets below are skipped.
		if (prebacaj.revolver.isRevolver == false) {
			bullet = GameObject.FindGameObjectWithTag ("bullet");
		}
		pointA = transform.position;
		// pointB is the pull's far end: with x 2 and horizontalLimit 0.5 it lies at x 1.5.
		pointB = new Vector3 (pointA.x - horizontalLimit, pointA.y, pointA.z);

		repPull = GameObject.Find ("sounds/rep pull").GetComponent<AudioSource>();
		repRealease = GameObject.Find ("sounds/rep release").GetComponent<AudioSource>();


		ejectBullet = GameObject.FindGameObjectWithTag ("eject bullet");
		ejectShell = GameObject.FindGameObjectWithTag ("eject shell");
		text = GameObject.Find ("Canvas/Text").GetComponent<Text> ();
		myglobalTime = GameObject.FindGameObjectWithTag ("ok").GetComponent<GlobalTime>();
		if (bullet != null) {
			// startPos is the bullet's local rest position lowered by bulletInValue; BulletIn
			// raises it back up to EndPos.
			startPos = new Vector3 (bullet.transform.localPosition.x,	bullet.transform.localPosition.y - bulletInValue, bullet.transform.localPosition.z);
			EndPos = bullet.transform.localPosition;
			bullet.SetActive (false);
		}
	}
		
	// Update is called once per frame
	void Update () {
		if (isOptions == false) {
			for (int x = 0; x < Input.touches.Length; x++) {
				Touch touch = Input.touches [x];
				Ray rays = Camera.main.ScreenPointToRay (touch.position);
				RaycastHit hit = new RaycastHit ();


					switch (touch.phase) {
					case TouchPhase.Began:
						if (Physics.Raycast (rays, out hit, 1000)) {
							if (hit.collider.gameObject == this.gameObject) {

								isTouching = true;
								// The revolver rotation coroutines set lockedTouch every frame, so
								// after a hammer pull further touches start nothing until it is
								// cleared again.
								if (lockedTouch == false ) {
									DetectTargetPos();
									}


							}
						}
						break;
					case TouchPhase.Ended:
						if (isTouching == true) {
							if (isShotgun == false) {
								isTouching = false;
							}
						}
							break;
					case TouchPhase.Canceled:
						if (isTouching == true) {
							if (isShotgun == false) {
								isTouching = false;
							}
						}
							break;
					default:
							break;
					}
			}
		}
	} //kraj update



	public void  DetectTargetPos()
	{
		if (isOptions == false) {
			if (isRevolver == false) {
				repPull.Play ();
				StartCoroutine (MoveObject (transform, pointA, pointB, 0.3f));
			} else {
				StartCoroutine (RotateObject (transform, rotateFrom, rotateTo, 0.2f));
				hammerPull.Play ();
				StartCoroutine (RotateOk (transform, rotateFromOk, rotateToOk, 0.2f));
			}
		}
	}


	//	raynified rep -> pull and bullet in
	public IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		
		float i = 0;
		// Both flags stay true for the whole out-and-back motion, so Update ignores touches and no
		// second pull can start mid-animation.
		Prebacaj.isOptions = true;
		isOptions = true;
		// The outward leg runs twice as fast as the return: with time 0.3 the rate is about 6.67
		// per second, roughly 0.15 s out, then 0.3 s back.
		float rate = 1 / time;
		rate = rate / 0.5f;
		while (i < 1) {
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp (startPos, endPos, i);
			yield return null;
		}

		// With the magazine in, firing is armed if rounds remain and modeOfFire is not 1. With it
		// out, a visible chambered round is ejected and firing is disarmed.
		if (outMagazin == false) {
			if (Prebacaj.countt != 0 && Prebacaj.modeOfFire != 1) {
				Prebacaj.readyToFire = true;
			}
		} else {
			if (bullet.activeSelf == true) {
					bullet.SetActive (false);
					// Playback speed is the reciprocal of the slider value, so a value of 0.5
					// plays the ejection at double speed.
					ejectBullet.GetComponent<ParticleSystem> ().playbackSpeed = 1 / prebacaj.sliderValue ();
					ejectBullet.GetComponent<ParticleSystem> ().Play ();
					firstTimeRep = false;
					Prebacaj.readyToFire = false;
				}
		}


		// A first-time pull with the magazine in and rounds left ejects the round. Unless
		// Prebacaj.ammo is set, it also takes one off the count, e.g. 5 becomes "x 4".
		if (firstTimeRep == true && outMagazin == false && Prebacaj.countt != 0) {
			bullet.SetActive (false);
			ejectBullet.GetComponent<ParticleSystem> ().playbackSpeed = 1 / prebacaj.sliderValue ();
			ejectBullet.GetComponent<ParticleSystem> ().Play ();
			if (Prebacaj.ammo == false) {
				Prebacaj.countt--;
			}
			text.text = "x " + Prebacaj.countt.ToString ();
		}

		if (bullet.activeSelf == false && outMagazin == false && Prebacaj.countt != 0 && repPullBool == true && Prebacaj.modeOfFire != 1) { 
			bullet.SetActive (true);
			CallRepertir ();
		}

		i = 0;

		// The return leg uses the plain rate, 1/time.
		rate =1/time;

		while (i < 1) {
			i += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp (endPos, startPos, i);
			yield return null;
		}
		// Input is released only after the slide is back at its start position.
		isOptions = false;
		Prebacaj.isOptions = false;
		repPullBool = false;
		// Final state: with the magazine in and modeOfFire not 1, the next pull counts as
		// first-time, and the bullet is shown and armed if rounds remain. Otherwise firing stays
		// disarmed.
		if (outMagazin == false && Prebacaj.modeOfFire != 1) {
			firstTimeRep = true;
			if (Prebacaj.countt != 0) {
				Prebacaj.readyToFire = true;
				bullet.SetActive (true);
			}
		}else{
			firstTimeRep = false;
			Prebacaj.readyToFire = false;
		}
	}


	// raynified rep -> metak in
	public IEnumerator BulletIn(Transform bullettransform, Vector3 startPos, Vector3 endPos, float time)
	{
		// Prebacaj.isFired is cleared only after the bullet has reached its end position.
		float i = 0;
		var rate = 1 / time;
		while (i < 1) {
			i += Time.deltaTime * rate;
			bullettransform.localPosition = Vector3.Lerp (startPos, endPos, i);

			yield return null;
		}
		Prebacaj.isFired = false;
	}
		

	public void CallRepertir()
	{
		// The offsets computed in Start are used, so the chambering slide always covers the same
		// distance in 0.35 s.
		StartCoroutine (BulletIn (bullet.transform,startPos,EndPos,0.35f));
	}

	// poziva se kad se dodje do 30 i disabluje click na puski - na rotate z component reference
	public void DisableTouch(bool setBool)
	{
		// The flag is static, so this blocks touches on every Repertir, not just this one.
		Repertir.isOptions = setBool;
	}

	// okidac za revolver
	public IEnumerator RotateObject(Transform thisTransform, Quaternion startPos, Quaternion endPos, float time)
	{

		// Each frame after the yield, lockedTouch is set and clampedz is zeroed, so a hammer pull
		// locks out further pulls.
		float i = 0;
		var rate = 1 / time; // set speed to travel
		while (i < 1) {
			i += Time.deltaTime * rate;
			thisTransform.rotation = Quaternion.Lerp (startPos, endPos, i);
			yield return null;
			lockedTouch = true;
			clampedz = 0;
		}
	}

	//okidac za ok
	public IEnumerator RotateOk(Transform thisTransform, Quaternion startPos, Quaternion endPos, float time)
	{
		float i = 0;
		var rate = 1 / time; // set speed to travel
		while (i < 1) {
			i += Time.deltaTime * rate;
			// thisTransform is not used; the cached ok object is rotated from the rotation saved
			// in Start.
			ok.transform.rotation = Quaternion.Lerp (startPos, endPos, i);
			yield return null;
			lockedTouch = true;
			clampedz = 0;
		}
	}
}
