/*
 * Loads shotgun shells one at a time. A touch, cast through the options camera, that hits this
 * object while the rep object sits at x 0 calls TestAnimClone. Each accepted load raises the
 * shared Prebacaj.countt up to 6 and updates the count text. It also spawns an animated shell
 * clone destroyed after 4.03 s, and waits 0.3 s before the next load is accepted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShotgunAmmo : MonoBehaviour {
	Animation animationAmmo;
	Text text;
	public Transform point;
	public Transform shellPrefab;
	public bool delay = true;
	public static bool isOptions;
	Camera cameraOptions;
	Prebacaj prebacaj;
	GameObject rep;

// Use this for initialization
	void Start () {
		delay = true; 
		isOptions = false;
		animationAmmo = GetComponent<Animation> ();
		prebacaj = GameObject.FindGameObjectWithTag ("ok").GetComponent<Prebacaj> ();
		text = GameObject.Find ("Canvas/BulletInfoText").GetComponent<Text> ();
		rep = GameObject.FindGameObjectWithTag ("rep");
		cameraOptions = GameObject.FindGameObjectWithTag ("camera options").GetComponent<Camera> ();
	}

	/// <summary>
	/// Touch phase is not checked, so a held touch keeps trying to load; only the delay flag spaces
	/// the loads out.
	/// </summary>
	void FixedUpdate () {
		for (int x = 0; x < Input.touches.Length; x++) {
			Touch touch = Input.touches [x];
			Ray rays = cameraOptions.ScreenPointToRay (touch.position);
			RaycastHit hit = new RaycastHit ();
			if (Physics.Raycast (rays, out hit, 1000)) {
				if (hit.collider.gameObject == this.gameObject) {
					if (rep.transform.position.x == 0) {
						TestAnimClone ();
					}
				}
			}
		}
	}

	public void TestAnimClone()
	{
		// At a count of 5 one more shell is accepted; at 6 touches are ignored.
		if (Prebacaj.countt < 6) 
		{ 
			if (delay == true) {
				delay = false;
				Animation anim;
				Prebacaj.countt++;
				text.text = "x " + Prebacaj.countt.ToString ();
				var clone = Instantiate (shellPrefab, point.position, point.rotation);
				anim = clone.GetComponent<Animation> ();
				anim.Play ("shotgun ammo in");
				Destroy (clone.gameObject, 4.03f);
				StartCoroutine (myWait ());
			}
		}
	}


	public IEnumerator myWait()
	{
		yield return new WaitForSeconds (0.3f);
		delay = true;
	}


	public void DisableTouch(bool setBool)
	{
		ShotgunAmmo.isOptions = setBool;
	}
}
