using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does what Unity does when it loads a weapon's scene: builds its objects in code, with the
/// tags, sounds, particles, sprites and clips the scripts look up and the fields the inspector
/// sets, then taps them. Public, so the tests build on it.
/// </summary>
public class Scena
{
	public const string ImePuske = "puska";

	public GameObject ok;
	public GameObject fireDugme;
	public GameObject bullet;
	public GameObject canvas;
	public GameObject parts;
	public Prebacaj prebacaj;
	public GlobalTime globalTime;
	public InterstitialStandIn reklama;
	public Text text;
	public MenuScript menuScript;
	public CustomizePopUp customizePopUp;

	public GunPartAnimator gunPartAnimator;
	public ColorChange colorChange;
	public CamoSelector camoSelector;
	public SetActiveObject setActiveObject;
	public ButtonInteractable buttonInteractable;
	public CameraIn cameraIn;
	public TouchMover touchMover;
	public MainActivity mainActivity;
	public global::Scrollbar scrollbar;

	public GameObject rep;
	public Repertir repertir;
	public GameObject magazin;
	public GameObject magazinBullet;
	public Reload reload;
	public GameObject selektor;
	public FireRate fireRate;
	public GameObject municija;
	public Launcher launcher;

	// What every weapon holds: the camera, the canvas with its text, menu toggles and status, the
	// sounds, the muzzle flash, the animated parts and the "ok" trigger with Prebacaj. Nothing
	// runs until the first frame.
	public static Scena Osnova (int count)
	{
		Host.Reset ();
		var s = new Scena ();
		Objekat ("Main Camera", null, "MainCamera", 0, 0, -10).AddComponent<Camera> ();
		s.canvas = Objekat ("Canvas");
		s.text = Objekat ("Text", s.canvas, "text").AddComponent<Text> ();
		var menu = Objekat ("menu", s.canvas);
		foreach (var toggle in new[] { "unlimited", "vibration", "shake" })
			Objekat (toggle, menu).AddComponent<Toggle> ();
		var status = Objekat ("status", s.canvas);
		Objekat ("rate status", status).AddComponent<Image> ();
		Zvukovi ("fire", "fire silence", "no ammo");
		var flash = Objekat ("muzzle flash", null, null, 3, 0);
		Objekat ("smoke", flash).AddComponent<ParticleSystem> ();
		Objekat ("flash", flash).AddComponent<ParticleSystem> ();
		Objekat ("eject shell", null, "eject shell").AddComponent<ParticleSystem> ();
		Objekat ("eject bullet", null, "eject bullet").AddComponent<ParticleSystem> ();
		s.parts = Objekat ("parts");
		Klip (s.parts.AddComponent<Animation> (), ImePuske + " fire", 0.1f);
		s.bullet = Objekat ("bullet", s.parts, "bullet");
		s.bullet.AddComponent<SpriteRenderer> ();
		s.fireDugme = Objekat ("fire dugme", null, "fire dugme", 6, -4);
		s.fireDugme.AddComponent<BoxCollider> ();

		s.ok = Objekat ("ok", null, "ok", 0, -3);
		s.ok.AddComponent<BoxCollider> ();
		s.globalTime = s.ok.AddComponent<GlobalTime> ();
		s.globalTime.Count = count;
		s.prebacaj = s.ok.AddComponent<Prebacaj> ();
		s.prebacaj.ImePuske = ImePuske;
		s.prebacaj.bullet = s.bullet;
		s.prebacaj.CasingObject = Objekat ("casing", s.parts);
		s.prebacaj.CasingObject.AddComponent<SpriteRenderer> ();
		s.reklama = s.ok.AddComponent<InterstitialStandIn> ();
		s.ok.AddComponent<rotateOk> ();

		// The options menu opened by Canvas/options, and the customize popup.
		Objekat ("options", s.canvas).AddComponent<Button> ();
		Objekat ("button build", s.canvas, "button build").AddComponent<Button> ();
		Objekat ("button options", s.canvas, "button options").AddComponent<Button> ();
		var meniAnim = menu.AddComponent<Animation> ();
		Klip (meniAnim, "menu open", 0.5f);
		Klip (meniAnim, "menu close", 0.5f);
		s.menuScript = menu.AddComponent<MenuScript> ();
		s.menuScript.gms = new[] { status };
		var popup = Objekat ("customize", s.canvas);
		popup.AddComponent<Animator> ();
		s.customizePopUp = popup.AddComponent<CustomizePopUp> ();
		s.customizePopUp.gms = new[] { status };
		return s;
	}

	// A rifle: the slide (rep) that recoils and is pulled, the magazine and its button, and the
	// 3-position fire selector.
	public static Scena Puska ()
	{
		var s = Osnova (30);
		s.prebacaj.SetModeOfFire = 3;
		s.DodajRep ("rep", 2);
		Zvukovi ("mag in", "mag out", "rate of fire");

		s.magazin = Objekat ("magazin", s.parts, "magazin", 0, -1);
		s.magazin.AddComponent<BoxCollider> ();
		var anim = s.magazin.AddComponent<Animation> ();
		Klip (anim, ImePuske + "SanzerOut", 0.5f);
		Klip (anim, ImePuske + "SanzerIn", 0.5f);
		s.magazinBullet = Objekat ("magazin bullet", s.magazin, "magazin bullet");
		s.reload = s.magazin.AddComponent<Reload> ();
		s.reload.dugme = Objekat ("magazin dugme", null, null, 6, -2);
		s.reload.dugme.AddComponent<BoxCollider> ();

		s.selektor = Objekat ("selektor", s.parts, null, 4, 1);
		s.selektor.AddComponent<BoxCollider> ();
		s.fireRate = s.selektor.AddComponent<FireRate> ();
		s.fireRate.numberOfPos = 3;
		s.fireRate.setMode = 3;
		s.fireRate.pos1 = 0;
		s.fireRate.pos2 = 30;
		s.fireRate.pos3 = 60;
		s.fireRate.sprite = new[] { new Sprite (), new Sprite (), new Sprite () };
		return s;
	}

	// A revolver of 5 chambers with a hammer (rep) to cock: the cylinder (bure) with its
	// animator and chamber sprites revbullet0-4, and the reload clip.
	public static Scena Revolver ()
	{
		var s = Osnova (5);
		var revolver = s.prebacaj.revolver;
		revolver.isRevolver = true;
		revolver.withHammer = true;
		revolver.revolverBullets = new GameObject[5];
		s.prebacaj.SetModeOfFire = 2;
		Klip (s.parts.GetComponent<Animation> (), ImePuske + " reload", 1);
		Zvukovi ("hammer", "bullet in", "shell drop", "rev close chamber", "rev open chamber");
		var bure = Objekat ("bure", s.parts, null, 0, 1);
		revolver.animBure = bure.AddComponent<Animator> ();
		bure.AddComponent<SmithBureRotate> ();
		var script = bure.AddComponent<RevolverScript> ();
		script.textColor = s.text;
		script.kapisle = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			script.kapisle [i] = Objekat ("kapisla" + i, bure, "revbullet" + i);
			script.kapisle [i].AddComponent<SpriteRenderer> ();
		}
		s.DodajRep ("oroz", 2);
		s.repertir.isRevolver = true;
		s.repertir.to = Objekat ("oroz napet", s.parts).transform;
		s.repertir.to.rotation = Quaternion.Euler (new Vector3 (0, 0, 30));
		s.repertir.toOk = Objekat ("ok napet").transform;
		s.repertir.toOk.rotation = Quaternion.Euler (new Vector3 (0, 0, -15));
		return s;
	}

	// A pump shotgun: the pump (rep) rests at world x 0, shells are loaded by tapping the box
	// (municija) through the "camera options" camera, one shell prefab each.
	public static Scena Sacmara ()
	{
		var s = Osnova (0);
		s.prebacaj.isShotgun = true;
		s.prebacaj.SetModeOfFire = 2;
		s.DodajRep ("pumpa", 0);
		s.repertir.isShotgun = true;
		Objekat ("BulletInfoText", s.canvas).AddComponent<Text> ();
		Objekat ("camera options", null, "camera options", 0, 0, -10).AddComponent<Camera> ();
		s.municija = Objekat ("municija", null, null, -4, 1);
		s.municija.AddComponent<BoxCollider> ();
		s.municija.AddComponent<Animation> ();
		var ammo = s.municija.AddComponent<ShotgunAmmo> ();
		ammo.point = Objekat ("point", s.municija).transform;
		ammo.shellPrefab = Prefab ("metak", "shotgun ammo in");
		return s;
	}

	// A machine gun: the belt is built at start from the link prefab under parts/pivot/Redenik.
	public static Scena Mitraljez ()
	{
		var s = Osnova (20);
		s.prebacaj.SetModeOfFire = 3;
		s.DodajRep ("rep", 2);
		Zvukovi ("reload");
		var machineGun = s.prebacaj.machineGun;
		machineGun.isMachineGun = true;
		var pivot = Objekat ("pivot", s.parts);
		Objekat ("Redenik", pivot);
		machineGun.bulletSpawnPoint = Objekat ("spawn", pivot).transform;
		machineGun.AnimCev = Objekat ("cev", s.parts).AddComponent<Animator> ();
		machineGun.redenikPrefab = Prefab ("karika");
		return s;
	}

	// A grenade launcher: the breech (rep) to open, the ammo to tap (municija) and show, the
	// trigger (okidac), the shell prefab and the camera's fire clip.
	public static Scena Bacac ()
	{
		var s = Osnova (1);
		s.rep = Objekat ("zatvarac", s.parts, "rep", 2, 1);
		s.rep.AddComponent<BoxCollider> ();
		s.prebacaj.MovableRep = s.rep.transform;
		var launcher = Objekat ("launcher", s.parts, "launcher", -2, 1);
		launcher.AddComponent<BoxCollider> ();
		s.launcher = launcher.AddComponent<Launcher> ();
		s.launcher.rep = s.rep;
		s.launcher.okidac = Objekat ("okidac", null, null, -2, -3);
		s.launcher.okidac.AddComponent<BoxCollider> ();
		s.municija = Objekat ("ammo collider", null, null, -5, -3);
		s.municija.AddComponent<BoxCollider> ();
		s.launcher.AmmunitionColider = s.municija;
		Objekat ("launcher ammo", null, "launcher ammo", -5, -5);
		s.launcher.kolikoGore = 1;
		s.launcher.point = Objekat ("point", launcher).transform;
		s.launcher.shellPrefab = Prefab ("granata", "launcherAmmoIn", "ammo fire");
		s.launcher.particleSystemExplode = new[] { Objekat ("explosion").AddComponent<ParticleSystem> () };
		var z = Zvukovi ("launcher", "explosion", "ammo in", "rep open", "rep close");
		s.launcher.Sound = z [0];
		s.launcher.SoundExplosion = z [1];
		s.launcher.SoundAmmoIn = z [2];
		s.launcher.repOpen = z [3];
		s.launcher.repClose = z [4];
		Klip (Camera.main.gameObject.AddComponent<Animation> (), "LauncherFire", 1.2f);
		return s;
	}

	// The slide, pump, hammer or breech, tagged "rep", with Repertir; Prebacaj recoils it.
	public void DodajRep (string name, float x)
	{
		Zvukovi ("rep pull", "rep release");
		rep = Objekat (name, parts, "rep", x, 1);
		rep.AddComponent<BoxCollider> ();
		repertir = rep.AddComponent<Repertir> ();
		repertir.horizontalLimitSet = 0.5f;
		repertir.bulletInValue = 0.3f;
		prebacaj.MovableRep = rep.transform;
		prebacaj.recoilValue = 0.3f;
	}

	// An inactive object to copy, with a sprite and 1 s clips.
	public static Transform Prefab (string name, params string[] clips)
	{
		var prefab = Objekat (name);
		prefab.AddComponent<SpriteRenderer> ();
		var anim = prefab.AddComponent<Animation> ();
		foreach (var clip in clips)
			Klip (anim, clip, 1);
		prefab.SetActive (false);
		return prefab.transform;
	}

	// The screen scripts beside the weapon: attachments (items 1-5, silencer, iron sights),
	// colour, rainbow texture, camo, saved variants, unlockable buttons, camera zoom, a
	// tap-to-slide cover, the first-run stamp and the scroll list. Each saves under its own key.
	public Scena Oprema ()
	{
		var gore = new Vector3 (0, 1, 0);
		var g = gunPartAnimator = Objekat ("oprema", parts).AddComponent<GunPartAnimator> ();
		g.ImePuske = ImePuske;
		g.special = ImePuske + " special";
		g.item1 = Objekat ("item1", parts);
		g.item2 = Objekat ("item2", parts);
		g.item3 = Objekat ("item3", parts);
		g.item4 = Objekat ("item4", parts);
		g.item5 = Objekat ("item5", parts);
		g.itemS = Objekat ("prigusivac", parts);
		g.endPos1 = g.endPos2 = g.endPos3 = g.endPos4 = g.endPos5 = g.endPosS = gore;
		g.iron1 = Objekat ("iron1", parts);
		g.iron2 = Objekat ("iron2", parts);
		prebacaj.pomerajSmoke = 0.5f;

		var telo = Objekat ("telo", parts);
		Objekat ("kundak", telo).AddComponent<SpriteRenderer> ();
		Objekat ("cev", telo).AddComponent<SpriteRenderer> ();
		Objekat ("nisan", telo).AddComponent<SpriteRenderer> ().sortingLayerName = "noo";
		colorChange = telo.AddComponent<ColorChange> ();
		colorChange.ImePuske = ImePuske + " boja";
		var duga = Objekat ("duga", parts);
		duga.AddComponent<SpriteRenderer> ();
		duga.AddComponent<rainBow> ();

		var kamuflaza = Objekat ("kamuflaza", parts);
		kamuflaza.AddComponent<SpriteRenderer> ();
		camoSelector = kamuflaza.AddComponent<CamoSelector> ();
		camoSelector.ImePuske = new[] { ImePuske + " camo" };
		camoSelector.sprites = new[] { new Sprite (), new Sprite (), new Sprite () };
		setActiveObject = Objekat ("varijante").AddComponent<SetActiveObject> ();
		setActiveObject.ImeObjekta = ImePuske + " varijanta";
		setActiveObject.GmTarget = new GameObject[5];
		for (int i = 0; i < 5; i++)
			setActiveObject.GmTarget [i] = Objekat ("varijanta" + i);
		setActiveObject.GmTarget [4].SetActive (false);
		buttonInteractable = Objekat ("otkljucavanje", canvas).AddComponent<ButtonInteractable> ();
		buttonInteractable.imepuske = ImePuske + " otkljucana";
		buttonInteractable.PrefsBroj = 1;
		buttonInteractable.buttons = new Button[2];
		for (int i = 0; i < 2; i++) {
			buttonInteractable.buttons [i] = Objekat ("zakljucano" + i, canvas).AddComponent<Button> ();
			buttonInteractable.buttons [i].interactable = false;
		}

		if (GameObject.Find ("camera options") == null)
			Objekat ("camera options", null, "camera options", 0, 0, -10).AddComponent<Camera> ();
		Objekat ("zoom", GameObject.Find ("Canvas/status")).AddComponent<Text> ().text = "+";
		var zoom = Objekat ("zoom dugme", null, null, -6, 4);
		zoom.AddComponent<BoxCollider> ();
		cameraIn = zoom.AddComponent<CameraIn> ();
		cameraIn.zoomedSize = 3;
		cameraIn.duration = 1.5f;
		cameraIn.endPos = new Vector3 (1, 1, -10);
		var poklopac = Objekat ("poklopac", null, null, 6, 2);
		poklopac.AddComponent<BoxCollider> ();
		touchMover = poklopac.AddComponent<TouchMover> ();
		touchMover.dugme = Objekat ("poklopac dugme", canvas);
		touchMover.startPos1 = new Vector3 (6, 2, 0);
		touchMover.endPos1 = new Vector3 (6, 3, 0);

		mainActivity = Objekat ("main activity").AddComponent<MainActivity> ();
		mainActivity.hours = 24;
		var lista = Objekat ("lista", canvas);
		scrollbar = lista.AddComponent<global::Scrollbar> ();
		scrollbar.ScrllBar = lista.AddComponent<UnityEngine.UI.Scrollbar> ();
		scrollbar.ScrllRect = lista.AddComponent<ScrollRect> ();
		return this;
	}

	// Loads the scene: the first frames run Awake and Start, the rest let it settle.
	public Scena Ucitaj ()
	{
		Host.Run (0.5f);
		return this;
	}

	public static GameObject Objekat (string name, GameObject parent = null, string tag = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject (name);
		if (tag != null)
			go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	// Audio sources under "sounds", each with its own clip.
	public static AudioSource[] Zvukovi (params string[] names)
	{
		var sounds = GameObject.Find ("sounds") ?? Objekat ("sounds");
		var z = new AudioSource[names.Length];
		for (int i = 0; i < names.Length; i++) {
			z [i] = Objekat (names [i], sounds).AddComponent<AudioSource> ();
			z [i].clip = new AudioClip ();
		}
		return z;
	}

	public static AnimationClip Klip (Animation anim, string name, float length)
	{
		var clip = new AnimationClip { length = length };
		anim.AddClip (clip, name);
		return clip;
	}

	// A touch on the object's collider for one frame, lifted on the next.
	public static void Tap (GameObject target)
	{
		Drzi (target, TouchPhase.Began);
		Drzi (target, TouchPhase.Ended);
	}

	public static void Drzi (GameObject target, TouchPhase phase)
	{
		Input.touches = new[] { Dodir (target, phase) };
		Host.Step ();
	}

	// A finger on the middle of the object's collider.
	public static Touch Dodir (GameObject target, TouchPhase phase)
	{
		Vector3 p = target.transform.position + target.GetComponent<BoxCollider> ().center;
		return new Touch { position = new Vector2 (p.x, p.y), phase = phase };
	}
}
