/*
 * Opens and closes an options menu and can block touch input on the gun scripts. Start finds the
 * scene objects by tag or path and wires the options button to ShowHideMenu. ShowHideMenu flips
 * isOn and plays the open or close animation. While the menu is open, the build button is disabled
 * and every object in gms is hidden; closing restores both. BlurOn and BlurOff pass a
 * touch-disable flag to Prebacaj and rotateOk, and also to Reload and Repertir unless the gun is a
 * revolver or a machine gun.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[System.Serializable]
public class MenuScript : MonoBehaviour {

	private Camera mainCamera;
	
	private Animation anim;

	private Prebacaj prebacaj;
	private Reload relaod;
	private Repertir repertir;

	private Button buttonBuild;

	private FireRate firerate;
	private rotateOk roatateok;

	public GameObject[] gms;
	bool isOn;

	private Button optionsButton;

	// Use this for initialization
	public virtual void Start () {
		optionsButton = GameObject.Find("Canvas/options").GetComponent<Button>();

		anim = GetComponent<Animation>();
		buttonBuild = GameObject.FindGameObjectWithTag("button build").GetComponent<Button>();

		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

		prebacaj = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();
		// Reload and Repertir are looked up only for non-revolver guns, and each only when an
		// object with its tag exists, so either one may stay null.
		if(!prebacaj.revolver.isRevolver) {
			if(GameObject.FindGameObjectWithTag("magazin") != null) relaod = GameObject.FindGameObjectWithTag("magazin").GetComponent<Reload>();
			if(GameObject.FindGameObjectWithTag("rep") != null) repertir = GameObject.FindGameObjectWithTag("rep").GetComponent<Repertir>();
		}
		roatateok = GameObject.FindGameObjectWithTag("ok").GetComponent<rotateOk>();
	
		optionsButton.onClick.AddListener (ShowHideMenu);
	}

	public virtual void BlurOn () {
		prebacaj.DisableTouch(true);
		if(!prebacaj.revolver.isRevolver && !prebacaj.machineGun.isMachineGun) {
				relaod.DisableTouch(true);
				repertir.DisableTouch (true);
		} roatateok.DisableTouch (true);
	}

	public virtual void BlurOff () {
		prebacaj.DisableTouch(false);
		if(!prebacaj.revolver.isRevolver && !prebacaj.machineGun.isMachineGun) {
				if(relaod != null) relaod.DisableTouch(false);
				repertir.DisableTouch(false);
		} roatateok.DisableTouch (false);
	}	

	public virtual void ShowHideMenu() {
		if(isOn) {
			buttonBuild.interactable = true;
			isOn = false;
			anim.Play ("menu close");

			
				for(int x = 0; x < gms.Length; x++) gms[x].SetActive (true);
			
			
		} else {
			buttonBuild.interactable = false;
			isOn = true;
			anim.Play ("menu open");
			
				for(int x = 0; x < gms.Length; x++) {
					gms[x].SetActive (false);
				}

			
		}
	}
}
