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

	public GameObject rep;
	public Repertir repertir;
	public GameObject magazin;
	public GameObject magazinBullet;
	public Reload reload;
	public GameObject selektor;
	public FireRate fireRate;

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
		Objekat ("rate status", Objekat ("status", s.canvas)).AddComponent<Image> ();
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
		return s;
	}

	// A rifle: the slide (rep) that recoils and is pulled, the magazine and its button, and the
	// 3-position fire selector.
	public static Scena Puska ()
	{
		var s = Osnova (30);
		s.prebacaj.SetModeOfFire = 3;
		s.prebacaj.recoilValue = 0.3f;
		Zvukovi ("rep pull", "rep release", "mag in", "mag out", "rate of fire");

		s.rep = Objekat ("rep", s.parts, "rep", 2, 1);
		s.rep.AddComponent<BoxCollider> ();
		s.repertir = s.rep.AddComponent<Repertir> ();
		s.repertir.horizontalLimitSet = 0.5f;
		s.repertir.bulletInValue = 0.3f;
		s.prebacaj.MovableRep = s.rep.transform;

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
	public static void Zvukovi (params string[] names)
	{
		var sounds = GameObject.Find ("sounds") ?? Objekat ("sounds");
		foreach (var name in names)
			Objekat (name, sounds).AddComponent<AudioSource> ().clip = new AudioClip ();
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
		Vector3 p = target.transform.position + target.GetComponent<BoxCollider> ().center;
		Input.touches = new[] { new Touch { position = new Vector2 (p.x, p.y), phase = phase } };
		Host.Step ();
	}
}
