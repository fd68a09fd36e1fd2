/*
 * Slides up to six attachment objects between a rest and an end local position, and turns two
 * iron-sight objects 90 degrees about Z, saving the chosen state in PlayerPrefs. Start records the
 * rest position of each item that is present. It then reads the int stored under ImePuske and
 * replays the toggle whose on code matches, and reads the key named by special to restore item5.
 * Each toggle flips its isOn flag, writes an on or off code, and starts a MoveObject or
 * RotateObject coroutine lasting 0.5 seconds; the Diable methods perform only the off half. The
 * silencer toggle also sets the static Prebacaj.isSuppressor flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.Events;
using UnityEngine.UI;

[System.Serializable]
public class GunPartAnimator : MonoBehaviour{

	/// <summary>
	/// Found in Start on the object tagged "ok".
	/// </summary>
	private Prebacaj prebacaj;
	// untility

	public string ImePuske;
	/// <summary>
	/// PlayerPrefs key for item5's state: 357 when it is out, 77 when it is back.
	/// </summary>
	public string special;

	public GameObject item1;
	/// <summary>
	/// Rest position, read from the item in Start before any toggle can move it.
	/// </summary>
	Vector3 startPos1;	
	public Vector3 endPos1;
	
	/// <summary>
	/// Tells the toggle which way to move next; Start leaves it false, so the restore call in Start
	/// always moves the item out.
	/// </summary>
	public bool isOn1;
	/// <summary>
	/// Set together with isOn1 when item1 moves out, and cleared when it returns.
	/// </summary>
	public bool smeta1;
// two
	public GameObject item2;
	Vector3 startPos2;	
	public Vector3 endPos2;
	
	public bool isOn2;
	public bool smeta2;
//three
	public GameObject item3;
	Vector3 startPos3;	
	public Vector3 endPos3;
	
	public bool isOn3;	
	public bool smeta3;
//four
	public GameObject item4;
	Vector3 startPos4;	
	public Vector3 endPos4;
	
	public bool isOn4;	
	public bool smeta4;
//five
	public GameObject item5;
	Vector3 startPos5;	
	public Vector3 endPos5;
	
	public bool isOn5;	
	public bool smeta5;
//silencer
	public GameObject itemS;
	Vector3 startPosS;	
	public Vector3 endPosS;
	
	public bool isOnS;	
	public bool smetaS;

	/// <summary>
	/// Turned together from 0 to 90 degrees about local Z by IronRotate and back.
	/// </summary>
	public GameObject iron1;
	public GameObject iron2;
	public bool isOnR;
	
	Quaternion rotateTo, rotateFrom;
	
	public virtual void Start() {

	// Captured before the restore switch below, so a restored part slides out from its authored
	// rest pose; a null item is skipped.
	if(item1 != null) {
			startPos1 = item1.transform.localPosition; 
    	}
		if(item2 != null) {
			startPos2 = item2.transform.localPosition; 
		}
    	if(item3 != null) {
			startPos3 = item3.transform.localPosition; 
		}
		if(item4 != null) { 
			startPos4 = item4.transform.localPosition; 
		}
		if(item5 != null) {
			startPos5 = item5.transform.localPosition; 
		}
		if(itemS != null) {
			startPosS = itemS.transform.localPosition; 
		}

		prebacaj = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();
		// Set before the switch because IronRotate, case 13, reads them.
		rotateFrom = Quaternion.Euler(new Vector3(0, 0, 0));
		rotateTo = Quaternion.Euler(new Vector3(0, 0, 90));

		// Each toggle overwrites the single code stored under ImePuske, so only the part changed
		// last is restored. Off codes (2, 4, 6, 8, 112, 132) and a missing key, which reads as 0,
		// match no case and leave every part at rest.
		int temp = PlayerPrefs.GetInt(ImePuske);

		switch(temp) {
			case 1: ObjectOne(); break;
			case 3: ObjectTwo(); break;
			case 5: ObjectThree(); break;
			case 7: ObjectFour(); break;
			case 11: ItemSilencer(); break;
			case 13: IronRotate(); break;
		}

		int test = PlayerPrefs.GetInt(special);

		// 357 is the value SpecalCase writes when item5 moves out; its off value 77, or 0 when the
		// key is missing, skips the restore.
		if(test == 357) SpecalCase();

	}

	public virtual void ObjectOne () {
		if(!isOn1) {
			isOn1 = true;
			smeta1 = true;
			
			// Odd values are on codes: ObjectOne writes 1 here and 2 in its off branch, and
			// Start's switch matches only the on codes.
			PlayerPrefs.SetInt(ImePuske, 1);
			StartCoroutine(MoveObject(item1.transform, startPos1, endPos1, 0.5f));
		} else {
			
			isOn1 = false;
			PlayerPrefs.SetInt(ImePuske, 2);
			StartCoroutine(MoveObject(item1.transform, endPos1, startPos1, 0.5f));
			
			smeta1 = false;

		}
	}

	public virtual void ObjectTwo() {
		if(!isOn2) {
				isOn2 = true;
				
				PlayerPrefs.SetInt(ImePuske, 3);
				StartCoroutine(MoveObject(item2.transform, startPos2, endPos2, 0.5f));

		} else {
				isOn2 = false;

				PlayerPrefs.SetInt(ImePuske, 4);
				StartCoroutine(MoveObject(item2.transform, endPos2, startPos2, 0.5f));
				

		}
	}

	public virtual void ObjectThree() {
		if(!isOn3) {
			isOn3 = true;
			
			PlayerPrefs.SetInt(ImePuske, 5);
			StartCoroutine(MoveObject(item3.transform, startPos3, endPos3, 0.5f));
		} else {
			
			isOn3 = false;

			PlayerPrefs.SetInt(ImePuske, 6);
			StartCoroutine(MoveObject(item3.transform, endPos3, startPos3, 0.5f));
			

		}
	}

	public virtual void ObjectFour() {
		if(!isOn4) {
			isOn4 = true;
			
			PlayerPrefs.SetInt(ImePuske, 7);
			StartCoroutine(MoveObject(item4.transform, startPos4, endPos4, 0.5f));
		} else {
			
			isOn4 = false;

			PlayerPrefs.SetInt(ImePuske, 8);
			StartCoroutine(MoveObject(item4.transform, endPos4, startPos4, 0.5f));
			
		}
	}

	// for other scripts
	// 1
	public virtual void DiableItem1() {
		// Does nothing when the part is already in, so repeated calls start no extra movement.
		if(isOn1) {
			isOn1 = false;
			
			StartCoroutine(MoveObject(item1.transform, endPos1, startPos1, 0.5f));
			smeta1 = false;

				PlayerPrefs.SetInt(ImePuske, 2);
		}
	}
	//2
	public virtual void DiableItem2() {
		if(isOn2) {
			isOn2 = false;

			StartCoroutine(MoveObject(item2.transform, endPos2, startPos2, 0.5f));
			smeta2 = false;
			
				PlayerPrefs.SetInt(ImePuske, 4);
		}
	}
	//3
	public virtual void DiableItem3() {
		if(isOn3) {
			isOn3 = false;
			
			StartCoroutine(MoveObject(item3.transform, endPos3, startPos3, 0.5f));
			smeta3 = false;
			PlayerPrefs.SetInt(ImePuske, 6);

		}
	}
	//4
	public virtual void DiableItem4() {
		if(isOn4) {
			isOn4 = false;
			
			StartCoroutine(MoveObject(item4.transform, endPos4, startPos4, 0.5f));
			smeta4 = false;
			PlayerPrefs.SetInt(ImePuske, 8);
				
		}
	}
	//5
	public virtual void DiableItem5Spec() {
		if(isOn5) {
			isOn5 = false;

			
			StartCoroutine(MoveObject(item5.transform, endPos5, startPos5, 0.5f));
			// Same off code that SpecalCase writes, so Start will not bring item5 back out.
			PlayerPrefs.SetInt(special, 77);
		}
	}

	//iron
	public virtual void DiableItemIron() {
		if(isOnR) {
			isOnR = false;
			
			StartCoroutine(RotateObject(iron1.transform, rotateTo, rotateFrom, 0.5f));
			StartCoroutine(RotateObject(iron2.transform, rotateTo, rotateFrom, 0.5f));
			PlayerPrefs.SetInt(ImePuske, 132);
		}
	}
	
	// anim
	public virtual void SpecalCase() {
		if(!isOn5) {
			isOn5 = true;
			
			StartCoroutine(MoveObject(item5.transform, startPos5, endPos5, 0.5f));
			PlayerPrefs.SetInt(special, 357);

		} else {
			
			isOn5 = false;
			
			StartCoroutine(MoveObject(item5.transform, endPos5, startPos5, 0.5f));
			PlayerPrefs.SetInt(special, 77);
		}


	}

	// silencer
	public virtual void ItemSilencer() {
		if(!isOnS) {
			isOnS = true;

			// Sets the static flag that all Prebacaj users share, before the slide starts.
			CallSilencer(true);
			StartCoroutine(MoveObject(itemS.transform, startPosS, endPosS, 0.5f));

				PlayerPrefs.SetInt(ImePuske, 11);
		} else {
			isOnS = false;
			
			CallSilencer(false);
			Prebacaj.isSuppressor = false;

			StartCoroutine(MoveObject(itemS.transform, endPosS, startPosS, 0.5f));

				PlayerPrefs.SetInt(ImePuske, 112);
		}
	}

	public virtual void IronRotate() {
		// Both sights turn in parallel coroutines from rotateFrom to rotateTo, or back; the on
		// code is 13 and the off code is 132.
		if(!isOnR) {
			isOnR = true;
			
			StartCoroutine(RotateObject(iron1.transform, rotateFrom, rotateTo, 0.5f));
			StartCoroutine(RotateObject(iron2.transform, rotateFrom, rotateTo, 0.5f));

				PlayerPrefs.SetInt(ImePuske, 13);
		} else {
			
			isOnR = false;
			
			StartCoroutine(RotateObject(iron1.transform, rotateTo, rotateFrom, 0.5f));
			StartCoroutine(RotateObject(iron2.transform, rotateTo, rotateFrom, 0.5f));

				PlayerPrefs.SetInt(ImePuske, 132);
		}
	}

	public virtual void CallSilencer(bool bValue) {
		Prebacaj.isSuppressor = bValue;
	}

	// move objs
	public virtual IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) {
		// i goes from 0 to 1 over roughly time seconds. With time 0.5 the rate is 2, so at 60
		// frames per second i gains about 0.033 per frame and the loop ends after about 30 frames.
		float i = 0;
		float rate = 1f/time; 
		while(i < 1) {
			i += Time.deltaTime * rate;
			// Vector3.Lerp clamps i to 1, so the last frame lands exactly on endPos even when i
			// overshoots.
			thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}
	

	public virtual IEnumerator RotateObject(Transform thisTransform, Quaternion startPos, Quaternion endPos, float time) {
		float i = 0;
		float rate = 1f/time;
		while(i < 1) {
			i += Time.deltaTime * rate;
			// Quaternion.Lerp clamps i the same way, so the last frame ends on endPos.
			thisTransform.localRotation = Quaternion.Lerp (startPos, endPos, i);
			yield return null;
		}
	}
}
