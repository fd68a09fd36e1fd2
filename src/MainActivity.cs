using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;


[System.Serializable]
public class MainActivity : MonoBehaviour {
	private int date;
	private int expDate;
	public  int hours;
	
	// events when I open app
	public virtual void Start () {
			// day, month, year, hour
			date = int.Parse(DateTime.Now.ToString("yyyyMMddHH"));
			// With no stored stamp this is just hours, which is at most a date value when hours is
			// small, so the unlock check would pass; the HasKey test below runs first to prevent
			// that.
			expDate = PlayerPrefs.GetInt("vrmeme", 0) + hours; // have 0 if havent setup one yet

			// if this is first time play
			if(!PlayerPrefs.HasKey("vrmeme")) PlayerPrefs.SetInt ("vrmeme", date);
			else if(expDate <= date)  if(!PlayerPrefs.HasKey ("showed")) PlayerPrefs.SetInt ("showed", 0);

			// left or right
			if(PlayerPrefs.GetInt ("screen", 0) == 1) {
				Screen.autorotateToLandscapeRight = true;
				Screen.orientation = ScreenOrientation.AutoRotation;
			} else {
				Screen.autorotateToLandscapeRight = false;
				Screen.orientation = ScreenOrientation.AutoRotation;
			}
	}

	public virtual void Update(){}

	// debug log
	public virtual void TimeToUnlock () {
			// Shows the remaining gap as raw stamp difference, not real hours, once the day rolls
			// over.
			Debug.Log ("ceka se = " + (expDate - date).ToString ());
	}
}
