/*
 * Turns player input into gunfire on screen: taps and held touches on the gun or the fire button,
 * on-screen button calls, and an optional device shake. Each accepted shot plays the fire
 * animation, sound, muzzle flash, smoke and vibration, and lowers an ammo count shown as "x N".
 * Ordinary guns go through Shoot, which also slides MovableRep back and forth with TranslateRep.
 * Revolvers go through DisableSprite, which steps a five-chamber cycle using posCount and the
 * static fire1–fire5 flags before calling PlayAnimationFire. Much of the state is static and
 * shared, and isOptions acts as a lock that blocks input while an animation, reload or belt build
 * runs. Awake must run first, because it finds the scene objects by name and tag and restores the
 * saved options.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


[System.Serializable]
public class Prebacaj : MonoBehaviour
{
	/// <summary>
	/// Added to the smoke particle's local z when the suppressor is on, so the smoke starts further
	/// out.
	/// </summary>
	public float pomerajSmoke;
	public string ImePuske;
	/// <summary>
	/// Time into the fire clip at which a shot restarts it if it is still playing, so rapid shots
	/// skip the clip's opening.
	/// </summary>
	public float animTime = 0.1f;
	/// <summary>
	/// Rounds left, shared by all instances. Awake takes it from GlobalTime.Count, each shot lowers
	/// it unless ammo is on, and a revolver reload sets it to 5.
	/// </summary>
	[System.NonSerialized]
	public static int countt;

	/// <summary>
	/// Animation on the "parts" object. Its clips are looked up as ImePuske + " fire" and ImePuske
	/// + " reload", and its isPlaying state drives isFired.
	/// </summary>
	Animation anim;

	bool isTouching = true;
	bool lockedTouch = false;
	GlobalTime myglobalTime;

	/// <summary>
	/// Minimum gap in seconds between shots. It is refreshed from GlobalTime.delayedTimeMain in
	/// Awake and again on every Shoot call.
	/// </summary>
	[System.NonSerialized]
	public static float delayedTime;
	/// <summary>
	/// Seconds since the last shot. It grows in Update and is reset to 0 by each shot, and a shot
	/// is allowed only once it exceeds delayedTime.
	/// </summary>
	float counter;

	/// <summary>
	/// Distance along local x that MovableRep moves back. With a rest x of 0.5 and recoilValue 0.2,
	/// Awake puts startPos at x 0.3, and each shot moves the part to 0.3 and back to 0.5.
	/// </summary>
	public float recoilValue;
	[Header ("ShotGun")]
	public bool isShotgun;
	[Header ("Pistol")]
	public bool isPistol;

	/// <summary>
	/// Held-fire flag set by ClickDown and ClickUp. While it is true, Update tries to fire on every
	/// frame in modes 2 and 3.
	/// </summary>
	public bool clickDown;
	public Test test;

	[Header("Revolver")]
	public Revolver revolver;
	public bool isRifle;

	Repertir repertirScript;
	/// <summary>
	/// Copied into the static modeOfFire in Awake. Mode 1 only plays the empty sound, mode 2 fires
	/// once per new touch, and mode 3 fires on every frame a touch stays on the gun.
	/// </summary>
	public int SetModeOfFire;
	[System.NonSerialized]
	public static int modeOfFire;

	[System.NonSerialized]
	public static bool isFired;
	public Transform MovableRep;
	/// <summary>
	/// Keeps Shoot's empty sound to one play per touch; a new touch on the gun sets it back to
	/// true.
	/// </summary>
	bool PlayEmptyOnce = true;
	bool slow = false;
	bool smoke = true;
	[System.NonSerialized]
	public static bool ammo = false;
	bool vibrate = false;
	bool isOrientation = false;
	[System.NonSerialized]
	public static bool shake = false;
	/// <summary>
	/// Shoot fires only while this is true. It is cleared when a non-machine-gun magazine empties,
	/// after a shotgun shot, and by each revolver shot or empty click.
	/// </summary>
	[System.NonSerialized]
	public static bool readyToFire;
	public GameObject bullet;
	public GameObject CasingObject;

	AudioSource fireSound;
	AudioSource fireSoundSuppressed;
	AudioSource notLoadedSound;
	AudioSource reload;
	ParticleSystem smokeParticle;
	Vector3 smokeStartPos;
	ParticleSystem flashParticle;

	/// <summary>
	/// When set, shots use the suppressed sound, skip the flash and start the smoke shifted by
	/// pomerajSmoke.
	/// </summary>
	[System.NonSerialized]
	public static bool isSuppressor;

	Toggle toogleAmmo;
	Toggle toogleVibrate;
	Toggle toogleShake;

	public Text text;

	/// <summary>
	/// Shared input lock. While it is true, Update ignores touches and shake, and DisableSprite
	/// will not fire. TranslateRep, EjectBarrell, GenerateRedenik and DisableTouch set and clear
	/// it.
	/// </summary>
	[System.NonSerialized]
	public static bool isOptions;
	GameObject rep;
	GameObject ejectShell;

	/// <summary>
	/// Recoil endpoints for MovableRep: startPos is the pulled-back position and EndPos is the rest
	/// position.
	/// </summary>
	Vector3 startPos;
	Vector3 EndPos;
	/// <summary>
	/// Compared with the magnitude of Input.acceleration, which Unity reports in units of g.
	/// </summary>
	public float kEraseAccelerationThreshold = 1f;
	public AndroidJavaClass PlayerJavaClass;
	public AndroidJavaObject JavaActivityObject;
	[System.NonSerialized]
	public static bool magOut = false;

	/// <summary>
	/// Ad pacing. When a magazine empties, counterAd is checked against adInt. Starting from
	/// counterAd 2 with adInt 4, the first two emptyings raise it to 3 and 4, and the third sends
	/// "CallInterstitialShow" and leaves it at 1.
	/// </summary>
	int adInt = 4;
	[System.NonSerialized]
	public static int counterAd = 2;
	/// <summary>
	/// Revolver cylinder position, 1 to 5. Each case checks the flag of the next chamber and then
	/// advances, with 5 wrapping to 1, so starting at 5 the first shot uses fire1.
	/// </summary>
	[System.NonSerialized]
	public static int posCount = 5;

	Animator BureAnimator;
	/// <summary>
	/// Chamber flags for the revolver; true means loaded. Awake and EjectBarrell set fire1–fire5,
	/// and each shot clears one.
	/// </summary>
	[System.NonSerialized]
	public static bool fire1;
	[System.NonSerialized]
	public static bool fire2;
	[System.NonSerialized]
	public static bool fire3;
	[System.NonSerialized]
	public static bool fire4;
	[System.NonSerialized]
	public static bool fire5;
	[System.NonSerialized]
	public static bool fire6;
	GameObject bureImage;

	[Header("MachineGun")]
	public MachineGun machineGun;
	GameObject fireDugme;

	/// <summary>
	/// Spawn transform for belt rounds, taken from machineGun.bulletSpawnPoint in Awake;
	/// GenerateRedenik steps it downward.
	/// </summary>
	[System.NonSerialized][HideInInspector]
	public static Transform posCopy;

	public virtual void Awake ()
	{
		// Vibration goes through the "Vibrate" method on the UnityPlayer current activity. In the
		// editor JavaActivityObject stays null, and every Call is behind the same editor check.
		if (!Application.isEditor) {
			PlayerJavaClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			JavaActivityObject = PlayerJavaClass.GetStatic<AndroidJavaObject> ("currentActivity");
		}
		fireDugme = GameObject.FindGameObjectWithTag ("fire dugme");
		magOut = false;
		isSuppressor = false;
		readyToFire = true;

		isTouching = true;
		lockedTouch = false;
		isFired = false;
		isOptions = false;
		// Only one touch is tracked, so the loop in Update sees a single finger.
		Input.multiTouchEnabled = false;


		modeOfFire = SetModeOfFire;


		// The Repertir object is needed for non-revolvers and for revolvers with a hammer.
		// Hammerless revolvers leave rep null, which RotateObject checks for.
		if (!revolver.isRevolver) {
			rep = GameObject.FindGameObjectWithTag ("rep");
			repertirScript = rep.GetComponent<Repertir> ();
		} else if (revolver.withHammer == true) {
			rep = GameObject.FindGameObjectWithTag ("rep");
			repertirScript = rep.GetComponent<Repertir> ();
		}
		// A revolver starts with all five chambers loaded. Its bullet sprites are found by the
		// tags "revbullet0", "revbullet1" and so on, up to the array length set in the inspector.
		if (revolver.isRevolver) {
			readyToFire = true;
			fire1 = true;
			fire2 = true;
			fire3 = true;
			fire4 = true;
			fire5 = true;

			for (int x = 0; x < revolver.revolverBullets.Length; x++)
				revolver.revolverBullets [x] = GameObject.FindGameObjectWithTag ("revbullet" + x); 
		}
		anim = GameObject.Find ("parts").GetComponent<Animation> ();
		myglobalTime = this.GetComponent<GlobalTime> ();


		// The listeners are attached before the saved values are applied below. So a restore that
		// changes isOn also runs the matching SetOption method, which writes the same value back.
		toogleAmmo = GameObject.Find ("Canvas/menu/unlimited").GetComponent<Toggle> ();
		toogleAmmo.onValueChanged.AddListener (delegate {
			SetOptionAmmo ();
		});
		toogleVibrate = GameObject.Find ("Canvas/menu/vibration").GetComponent<Toggle> ();
		toogleVibrate.onValueChanged.AddListener (delegate {
			SetOptionVibrate ();
		});
		toogleShake = GameObject.Find ("Canvas/menu/shake").GetComponent<Toggle> ();
		toogleShake.onValueChanged.AddListener (delegate {
			SetOptionShake ();
		});


		countt = myglobalTime.Count;

		ejectShell = GameObject.FindGameObjectWithTag ("eject shell");


		fireSound = GameObject.Find ("sounds/fire").GetComponent<AudioSource> ();
		notLoadedSound = GameObject.Find ("sounds/no ammo").GetComponent<AudioSource> ();
		fireSoundSuppressed = GameObject.Find ("sounds/fire silence").GetComponent<AudioSource> ();
		smokeParticle = GameObject.Find ("muzzle flash/smoke").GetComponent<ParticleSystem> ();
		flashParticle = GameObject.Find ("muzzle flash/flash").GetComponent<ParticleSystem> ();
		// The smoke's original local position is kept so each shot can restore it or offset it for
		// the suppressor.
		smokeStartPos = smokeParticle.transform.localPosition;
		text = GameObject.Find ("Canvas/Text").GetComponent<Text> ();
		text.text = "x " + countt;
		// Recoil endpoints are computed only for non-revolvers, since revolvers never call
		// TranslateRep.
		if (!revolver.isRevolver) {
			startPos = new Vector3 (
				MovableRep.transform.localPosition.x - recoilValue,
				MovableRep.transform.localPosition.y,
				MovableRep.transform.localPosition.z);
			EndPos = MovableRep.transform.localPosition;
		}


		delayedTime = myglobalTime.delayedTimeMain;

		// A stored 1 turns the option on. Any other value, including the default 0 when the key is
		// missing, turns it off.
		if (PlayerPrefs.GetInt ("ammo", 0) == 1) {
			toogleAmmo.isOn = true;
			ammo = true;
		} else {
			toogleAmmo.isOn = false;
			ammo = false;
		}

		if (PlayerPrefs.GetInt ("vibrate", 0) == 1) {
			toogleVibrate.isOn = true;
			vibrate = true;
		} else {
			toogleVibrate.isOn = false;
			vibrate = false;
		}
		if (PlayerPrefs.GetInt ("shake", 0) == 1) {
			toogleShake.isOn = true;
			shake = true;
		} else {
			toogleShake.isOn = false;
			shake = false;
		}
		// A machine gun gets its reload sound and builds its belt at once. GenerateRedenik holds
		// isOptions until the belt is built.
		if (machineGun.isMachineGun == true) {
			reload = GameObject.Find ("sounds/reload").GetComponent<AudioSource> ();
			MachineGun.isGenerateing = false;

			posCopy = machineGun.bulletSpawnPoint.transform;
			StartCoroutine (GenerateRedenik ());
			readyToFire = true;
		}
	}

	public virtual void Update ()
	{
		counter += Time.deltaTime;

		// Shake fires when the acceleration magnitude reaches the threshold; for example, (0, -1,
		// 0.5) gives about 1.118, which is enough for the default of 1. This check runs every
		// frame, so the counter check in Shoot or DisableSprite sets the real fire rate.
		if (shake) {
			Vector3	accel = Input.acceleration;
			float accelX = accel.x;
			float accelY = accel.y;
			float accelZ = accel.z;
			float accelMagnitude = Mathf.Sqrt (accelX * accelX + accelY * accelY + accelZ * accelZ);
			if (accelMagnitude >= kEraseAccelerationThreshold) {
				if (!isOptions) {
					if (revolver.isRevolver)
						StartCoroutine (DisableSprite ());
					else
						StartCoroutine (Shoot ());
				}
			}
		}
			
		// Held fire: a shotgun fires only when rep's world x is exactly 0, pistols are skipped in
		// every branch here, and mode 1 is not handled.
		if (clickDown) {
			switch (modeOfFire) {
			case 2:
				if (isShotgun) {
					if (rep.transform.position.x == 0) {
						StartCoroutine (Shoot ());
					}
				} else if (!isPistol) {
					if (revolver.isRevolver)
						StartCoroutine (DisableSprite ());
					else
						StartCoroutine (Shoot ());
				}
				break;
			case 3:
				if (isShotgun) {
					if (rep.transform.position.x == 0) {
						StartCoroutine (Shoot ());
					}
				} else if (!isPistol) {
					if (revolver.isRevolver)
						StartCoroutine (DisableSprite ());
					else
						StartCoroutine (Shoot ());
				}
				break;
			}
		}

		// isFired and Repertir.isOptions follow the parts animation, so they stay true for as long
		// as a fire or reload clip plays.
		if (!isOptions) {
			if (anim.isPlaying == true) {
				Repertir.isOptions = true;
				isFired = true;
			} else {
				Repertir.isOptions = false;
				isFired = false;
			}
			// Each touch is raycast up to 1000 units. A hit on this gun or on the fire button
			// counts, and mode 3 fires on every frame the touch stays there.
			for (int fg = 0; fg < Input.touches.Length; fg++) {
				Touch touch = Input.touches [fg];
				Ray ray = Camera.main.ScreenPointToRay (touch.position); 
				RaycastHit hit = new RaycastHit ();
				if (Physics.Raycast (ray, out hit, 1000)) {
					if (hit.collider.gameObject == this.gameObject || hit.collider.gameObject == fireDugme.gameObject) {
						isTouching = true;
						if (modeOfFire == 3) {
							if (isShotgun) {
								if (rep.transform.position.x == 0) {
									StartCoroutine (Shoot ());
								}
							} else if (!isPistol) {
								if (revolver.isRevolver)
									StartCoroutine (DisableSprite ());
								else
									StartCoroutine (Shoot ());
							} 
						}
					}
				}
				// On a new touch, mode 2 fires once, and mode 1 or an empty count plays the
				// no-ammo sound.
				switch (touch.phase) {
				case  TouchPhase.Began:
					if (Physics.Raycast (ray, out hit, 1000)) {
						if (hit.collider.gameObject == this.gameObject || hit.collider.gameObject == fireDugme.gameObject) {
							PlayEmptyOnce = true;
							if (modeOfFire == 2) {
								if (isShotgun) {
									if (rep.transform.position.x == 0) {
										StartCoroutine (Shoot ());
									}
								} else if (!isPistol) {
									if (revolver.isRevolver)
										StartCoroutine (DisableSprite ());
									else
										StartCoroutine (Shoot ());
								}
							} 
							if (modeOfFire == 1 || countt == 0) {
								notLoadedSound.Play ();				
							}
						}
					}
					break;
				// Ending or cancelling the touch runs FinishHim once, guarded by isTouching.
				case TouchPhase.Ended:
					if (isTouching == true) {
						FinishHim ();
						isTouching = false;
					}
					break;
				case TouchPhase.Canceled:
					if (isTouching == true) {
						FinishHim ();
						isTouching = false;
					}
					break;
				}
			}
		}
	}


	/// <summary>
	/// Entry point for a single fire-button press. Modes 2 and 3 both make one attempt, and the
	/// empty sound also plays when readyToFire is false.
	/// </summary>
	public virtual void fireClick ()
	{
		counter += Time.deltaTime;
		if (modeOfFire == 3) {
			if (isShotgun) {
				if (rep.transform.position.x == 0) {
					StartCoroutine (Shoot ());
				}
			} else if (!isPistol) {
				if (revolver.isRevolver)
					StartCoroutine (DisableSprite ());
				else
					StartCoroutine (Shoot ());
			}
		}
		if (modeOfFire == 2) {
			if (isShotgun) {
				if (rep.transform.position.x == 0) {
					StartCoroutine (Shoot ());
				}
			} else if (!isPistol) {
				if (revolver.isRevolver)
					StartCoroutine (DisableSprite ());
				else
					StartCoroutine (Shoot ());
			}
		} 
		if (modeOfFire == 1 || countt == 0 || !readyToFire)
			notLoadedSound.Play ();
	}

	/// <summary>
	/// Coroutine for non-revolver shots. It fires only if rounds remain, the magazine is in,
	/// delayedTime has passed and readyToFire is set. A blocked shot plays the empty sound once per
	/// touch.
	/// </summary>
	public virtual IEnumerator Shoot ()
	{
		anim [ImePuske + " fire"].speed = 1;
		delayedTime = myglobalTime.delayedTimeMain;
		if (countt != 0 && magOut == false && counter > delayedTime) { 
			if (readyToFire == true) {
				// A shotgun does not slide MovableRep; it clears readyToFire instead, so it cannot
				// fire again until readyToFire is set back to true.
				if (!isShotgun)
					StartCoroutine (TranslateRep (MovableRep, EndPos, startPos, delayedTime / 3));
				else {
					readyToFire = false;
					isFired = true;
				}

				if (anim.isPlaying == true) {
					anim.Stop ();
					anim [ImePuske + " fire"].time = animTime;
					anim.Play (ImePuske + " fire");
				} else
					anim.Play (ImePuske + " fire");

				if (vibrate == true) {
					if (!Application.isEditor) {
						JavaActivityObject.Call ("Vibrate", 50);
					}
				}
				fireSound.pitch = 1;
				fireSoundSuppressed.pitch = 1;
				flashParticle.playbackSpeed = 1;
				if (!isSuppressor) {
					fireSound.PlayOneShot (fireSound.clip, 1f);

					flashParticle.Play ();
					smokeParticle.transform.localPosition = new Vector3 (smokeStartPos.x, smokeStartPos.y, smokeStartPos.z);
				} else {
					fireSoundSuppressed.PlayOneShot (fireSoundSuppressed.clip, 1f);
					smokeParticle.transform.localPosition = new Vector3 (smokeStartPos.x, smokeStartPos.y, smokeStartPos.z + pomerajSmoke);
				}

				if (smoke == true) {
					smokeParticle.playbackSpeed = 1;
					smokeParticle.Play ();
				}

				// Shotguns do not lower countt here, but the label is still refreshed.
				if (!ammo) {
					if (!isShotgun)
						countt--;
					text.text = "x " + countt;
				}
				counter = 0;
				isOptions = true;
				// A shotgun holds Repertir.isOptions for delayedTime, and the machine-gun and
				// empty-magazine steps below run only after that wait.
				if (isShotgun) {
					Repertir.isOptions = true;
					yield return new WaitForSeconds (delayedTime);
					Repertir.isOptions = false;
				}

				// After the decrement, countt + 1 is the number of the round just fired; 10 rounds
				// becoming 9 removes "bullet10", matching the names GenerateRedenik gives.
				if (machineGun.isMachineGun == true) {
					if (machineGun.AnimCev.GetCurrentAnimatorClipInfo (0) != null)
						machineGun.AnimCev.Play ("machinegun", 0, 0);
					int broj = countt + 1;
					GameObject redBullet = GameObject.Find ("parts/pivot/Redenik/bullet" + broj);
					Destroy (redBullet);
				}

				// The shot that empties the magazine hides the bullet object and blocks further
				// fire, except on a machine gun. It is also the only point where ad pacing
				// advances.
				if (countt == 0) {				
					if (machineGun.isMachineGun == false) {
						bullet.SetActive (false);
						readyToFire = false;
					}	
					if (counterAd >= adInt) {
						SendMessage ("CallInterstitialShow");
						counterAd = 0;
					}
					counterAd++;
					print ("++");
				}

			} else {
				if (PlayEmptyOnce) {
					notLoadedSound.Play ();			
					PlayEmptyOnce = false;

				}
			}
		}
	}

	/// <summary>
	/// Revolver trigger. It needs delayedTime to have passed and isOptions to be clear. Each call
	/// handles one chamber and advances posCount whether it fires or clicks empty.
	/// </summary>
	public virtual IEnumerator DisableSprite ()
	{
		if (counter > delayedTime && isOptions == false) {
			switch (posCount) {
			case 1:
				if (ammo) {
					StartCoroutine (PlayAnimationFire ());
					posCount = 2;
					yield break;
				}

				if (fire2 == true) {
					fire2 = false;

					if (!readyToFire)
						StartCoroutine (PlayAnimationFire ());
					else
						StartCoroutine (PlayAnimationFire ());

					posCount = 2;
				} else {
					notLoadedSound.Play ();
					posCount = 2;
					Empty ();
				}
				break;

			case 2:
				if (ammo) {
					StartCoroutine (PlayAnimationFire ());
					posCount = 3;
					yield break;
				}

				if (fire3 == true) {
					fire3 = false;

					if (!readyToFire) {
						StartCoroutine (PlayAnimationFire ());
					} else
						StartCoroutine (PlayAnimationFire ());

					posCount = 3;
				} else {
					notLoadedSound.Play ();
					posCount = 3;
					Empty ();
				}
				break;

			case 3:
				if (ammo) {
					StartCoroutine (PlayAnimationFire ());
					posCount = 4;
					yield break;
				}

				if (fire4 == true) {
					fire4 = false;

					if (!readyToFire)
						StartCoroutine (PlayAnimationFire ());
					else
						StartCoroutine (PlayAnimationFire ());

					posCount = 4;
				} else {
					notLoadedSound.Play ();
					posCount = 4;
					Empty ();
				}
				break;

			case 4:
				if (ammo) {
					StartCoroutine (PlayAnimationFire ());
					posCount = 5;
					yield break;
				}

				if (fire5 == true) {
					fire5 = false;

					if (!readyToFire) {
						StartCoroutine (PlayAnimationFire ());
						// When readyToFire is false, this case waits two thirds of delayedTime
						// before setting posCount, leaving it unchanged during the wait.
						yield return new WaitForSeconds (delayedTime - delayedTime / 3);
					} else {
						StartCoroutine (PlayAnimationFire ());
						// The ad check in the revolver cycle happens only in this case.
						if (counterAd >= adInt) {
							SendMessage ("CallInterstitialShow");
							print ("sdsdsds");
							counterAd = 0;
							SendMessage ("CallRequestInterstitial");
						}
						counterAd++;
					}
					posCount = 5;
				} else {
					notLoadedSound.Play ();
					posCount = 5;
					Empty ();
				}
				break;

			case 5:
				if (ammo) {
					StartCoroutine (PlayAnimationFire ());
					posCount = 1;
					yield break;
				}

				if (fire1 == true) {
					fire1 = false;

					if (!readyToFire) {
						StartCoroutine (PlayAnimationFire ());
						yield return new WaitForSeconds (delayedTime - delayedTime / 3);
					} else
						StartCoroutine (PlayAnimationFire ());
					
					posCount = 1;
				} else {
					notLoadedSound.Play ();
					posCount = 1;
					Empty ();
				}
				break;
			}			
		}
	}

	/// <summary>
	/// Revolver shot: swings the hammer from 0 to 30 degrees and back over 0.2 s and restarts the
	/// cylinder animation. It waits those 0.2 s before the fire clip and effects, so they line up
	/// with the hammer fall.
	/// </summary>
	public virtual IEnumerator PlayAnimationFire ()
	{
		SmithPlayAnim.locked = true;
		Quaternion	rotateTo = Quaternion.identity;
		rotateTo.eulerAngles = new Vector3 (0, 0, 30);
		Quaternion rotateFrom = Quaternion.identity;
		rotateFrom.eulerAngles = new Vector3 (0, 0, 0);
		StartCoroutine (RotateObject (this.transform, rotateTo, rotateFrom, 0.2f));
		revolver.animBure.Play ("357bureanim", 0, 0);
		yield return new WaitForSeconds (0.2f);
		if (anim.isPlaying == true) {
			anim.Stop ();
			anim [ImePuske + " fire"].time = animTime;
			anim.Play (ImePuske + " fire");
		} else
			anim.Play (ImePuske + " fire");

		if (vibrate == true) {
			if (!Application.isEditor) {
				JavaActivityObject.Call ("Vibrate", 50);
			}
		}
		fireSound.pitch = 1;
		fireSoundSuppressed.pitch = 1;
		if (!isSuppressor) {
			fireSound.PlayOneShot (fireSound.clip, 1f);
			flashParticle.Play ();
			smokeParticle.transform.localPosition = new Vector3 (smokeStartPos.x, smokeStartPos.y, smokeStartPos.z);
		} else {
			fireSoundSuppressed.PlayOneShot (fireSoundSuppressed.clip, 1f);
			smokeParticle.transform.localPosition = new Vector3 (smokeStartPos.x, smokeStartPos.y, smokeStartPos.z + pomerajSmoke);
		}

		if (smoke == true) {
			smokeParticle.playbackSpeed = 1;
			smokeParticle.Play ();
		}

	
		// Clears readyToFire, lowers the count unless ammo is on, and resets counter so the next
		// DisableSprite call waits for delayedTime.
		readyToFire = false;
		if (!ammo)
			countt--;
		text.text = "x " + countt;
		counter = 0;
	}

	/// <summary>
	/// An empty chamber gets the same hammer swing and cylinder turn as a shot, but only the
	/// no-ammo sound.
	/// </summary>
	public virtual void Empty ()
	{
		Quaternion	rotateTo = Quaternion.identity;
		rotateTo.eulerAngles = new Vector3 (0, 0, 30);
		Quaternion rotateFrom = Quaternion.identity;
		rotateFrom.eulerAngles = new Vector3 (0, 0, 0);
		StartCoroutine (RotateObject (this.transform, rotateTo, rotateFrom, 0.2f));
		SmithPlayAnim.locked = true;
		notLoadedSound.Play ();
		revolver.animBure.Play ("357bureanim", 0, 0);
		readyToFire = false;
	}

	public virtual void FinishHim ()
	{
		lockedTouch = false;
	}

	/// <summary>
	/// Moves the part outward at rate 2 / time and back at rate 1 / time, so the outward move takes
	/// half as long. With delayedTime 0.3, Shoot passes 0.1, giving 0.05 s out and 0.1 s back.
	/// Vector3.Lerp clamps past 1, so each move ends exactly on its target.
	/// </summary>
	public virtual IEnumerator TranslateRep (Transform repTransfrom, Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0;

		if (machineGun.isMachineGun == false)
			CasingObject.GetComponent<SpriteRenderer> ().enabled = false;
		isOptions = true;
		Repertir.isOptions = true;
		float rate = 1.0f / time / .5f;

		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			repTransfrom.localPosition = Vector3.Lerp (startPos, endPos, i);
			yield return null;
		}
		// At the far point the shell particle plays, Repertir is notified and the casing sprite
		// hidden during the move is shown again.
		ejectShell.GetComponent<ParticleSystem> ().playbackSpeed = 1;
		ejectShell.GetComponent<ParticleSystem> ().Play ();
		repertirScript.CallRepertir ();
		if (machineGun.isMachineGun == false)
			CasingObject.GetComponent<SpriteRenderer> ().enabled = true;
		i = 0;
		rate = 1.0f / time;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			repTransfrom.localPosition = Vector3.Lerp (endPos, startPos, i);
			yield return null;
		}
		// Input is released only after the part is back at rest.
		isOptions = false;
		Repertir.isOptions = false;
	}

	public virtual void SetTime ()
	{
	}

	/// <summary>
	/// Stores the toggle as 1 or 0 under the key Awake reads; the same pattern is used for vibrate
	/// and shake.
	/// </summary>
	public virtual void SetOptionAmmo ()
	{
		ammo = toogleAmmo.isOn;

		int a;
		if (!ammo) {
			a = 0;
		} else {
			a = 1;
		}
		PlayerPrefs.SetInt ("ammo", a);
	}

	public virtual void SetOptionVibrate ()
	{
		vibrate = toogleVibrate.isOn;
		int a;
		if (!vibrate) {
			a = 0;
		} else {
			a = 1;
		}
		PlayerPrefs.SetInt ("vibrate", a);
	}

	public virtual void SetOptionShake ()
	{
		shake = toogleShake.isOn;

		int a;
		if (!shake) {
			a = 0;
		} else {
			a = 1;
		}
		PlayerPrefs.SetInt ("shake", a);
	}

	public virtual float sliderValue ()
	{
		return 1f;
	}

	/// <summary>
	/// Lets other scripts pause or resume all gun input through the shared lock.
	/// </summary>
	public virtual void DisableTouch (bool setBool)
	{
		isOptions = setBool;
	}


	/// <summary>
	/// Revolver reload. revolver.disableReload stops a second reload while one is running. The
	/// chamber flags refill at once, but isOptions keeps the gun from firing until RRBullets
	/// finishes.
	/// </summary>
	public virtual void EjectBarrell ()
	{
		if (!revolver.disableReload) {
			isOptions = true;
			revolver.disableReload = true;
			anim.Play (ImePuske + " reload");
			StartCoroutine (RRBullets (anim [ImePuske + " reload"].clip.length));
			fire1 = true;
			fire2 = true;
			fire3 = true;
			fire4 = true;
			fire5 = true;
		}
	}

	/// <summary>
	/// Waits for the reload clip's length, then shows every bullet sprite, sets the count to 5 and
	/// releases the locks.
	/// </summary>
	public virtual IEnumerator RRBullets (float time)
	{
		yield return new WaitForSeconds (time);
		for (int i = 0; i < revolver.revolverBullets.Length; i++)
			revolver.revolverBullets [i].GetComponent<SpriteRenderer> ().enabled = true;
		text.text = "x 5";
		countt = 5;
		isOptions = false;
		revolver.disableReload = false;
	}

	/// <summary>
	/// If the hammer is already cocked, it only swings from start to end at double speed; otherwise
	/// it swings back and then forward five times as fast, each half using half the time. A
	/// revolver without a hammer has none to turn.
	/// </summary>
	public virtual IEnumerator RotateObject (Transform thisTransform, Quaternion startPos, Quaternion endPos, float time)
	{
		// Hammerless revolvers have no rep, so there is nothing to rotate.
		if (rep == null)
			yield break;

		if (Repertir.lockedTouch == true) {
			float i = 0f;
			float rate = 1.0f / time * 2;
			while (i < 1.0f) {
				i += Time.deltaTime * rate;
				rep.transform.rotation = Quaternion.Lerp (startPos, endPos, i);
				yield return null;
				Repertir.lockedTouch = false;
			}
		} else {
			// With the 0.2 s that callers pass, the swing back takes 0.1 s and the return at five
			// times that rate takes 0.02 s. The rotation is set in world space.
			time = time / 2;
			float i = 0f;
			float rate = 1.0f / time ;
			while (i < 1.0f) {
				i += Time.deltaTime * rate;
				rep.transform.rotation = Quaternion.Lerp (endPos, startPos, i);
				yield return null;
			}
			float j = 0f;
			float rate2 = 1.0f / time * 5;
			while (j < 1.0f) {
				j += Time.deltaTime * rate2;
				rep.transform.rotation = Quaternion.Lerp (startPos, endPos, j);
				yield return null;
			}
		 	Repertir.lockedTouch = false;
		}
	}

	/// <summary>
	/// Machine-gun reload, ignored while a belt is still being built. It destroys the remaining
	/// rounds "bullet1" to "bulletN", refills from GlobalTime.Count and rebuilds the belt.
	/// </summary>
	public virtual void Reload ()
	{
		if (MachineGun.isGenerateing == false) {
			for (int x = 0; x < countt; x++) {
				GameObject bullet0 = GameObject.Find ("bullet" + (1 + x));
				if (bullet0)
					Destroy (bullet0);
			}
			countt = myglobalTime.Count;
			reload.Play ();
			StartCoroutine (GenerateRedenik ());
		}
	}

	/// <summary>
	/// Builds the belt one round per frame and names the rounds "bullet1" upward, so Shoot and
	/// Reload can find them by name.
	/// </summary>
	public virtual IEnumerator GenerateRedenik ()
	{
		GameObject bullet = null;
		int i = 0;

		posCopy.transform.localPosition = new Vector3 (
			posCopy.transform.localPosition.x,
			-3.11f,
			posCopy.transform.localPosition.z
		);
		posCopy.transform.localPosition = new Vector3 (
			posCopy.transform.localPosition.x,
			-1.48f,
			posCopy.transform.localPosition.z
		);
		MachineGun.isGenerateing = true;
		isOptions = true;
		while (i < countt) {
			i += 1;
			// posCopy is the same transform as bulletSpawnPoint, so each pass moves it 0.21 lower.
			// Starting from -1.48, the first round appears at -1.69 and the second at -1.90.
			machineGun.bulletSpawnPoint.transform.localPosition = new Vector3 (
				machineGun.bulletSpawnPoint.transform.localPosition.x, 
				posCopy.transform.localPosition.y - 0.21f, 
				machineGun.bulletSpawnPoint.transform.localPosition.z
			);
			bullet = Instantiate (machineGun.redenikPrefab.gameObject, posCopy.transform.position, Quaternion.identity);
			bullet.transform.parent = GameObject.Find ("parts/pivot/Redenik").transform;
			bullet.gameObject.name = "bullet" + i;
			yield return null;
		}
		// The locks and the "x N" label are updated only after the last round exists.
		isOptions = false;
		MachineGun.isGenerateing = false;
		text.text = "x " + countt;
	}

	/// <summary>
	/// ClickUp and ClickDown start and stop held fire for the clickDown check in Update.
	/// </summary>
	public virtual void ClickUp ()
	{
		clickDown = false;
	}

	public virtual void ClickDown ()
	{
		clickDown = true;
	}
}
