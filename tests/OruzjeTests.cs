/*
 * Loads each weapon's example scene after clearing PlayerPrefs, then taps its controls or calls
 * its animation-event methods. It checks sounds, rotations, positions, the ammo text and
 * Prebacaj's static state. Statics such as posCount are set before Ucitaj so the load starts from
 * them, and Host.Run after a tap lets the motion and sounds it starts finish before the checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static PuskaTests;

// The revolver, shotgun, machine gun and grenade launcher, each on its example scene.
public class RevolverTests
{
	readonly Scena s;

	public RevolverTests ()
	{
		PlayerPrefs.DeleteAll ();
		Prebacaj.posCount = 5;
		s = Scena.Revolver ().Ucitaj ();
	}

	void Pucaj ()
	{
		Scena.Tap (s.ok);
		Host.Run (0.5f);
	}

	[Fact]
	public void ShotsStepTheChambersAndAnEmptyOneDryClicks ()
	{
		int[] chambers = { 1, 2, 3, 4, 5 };
		for (int i = 0; i < 5; i++) {
			Pucaj ();
			// With posCount starting at 5, the first shot moves to chamber 1 and each later one
			// counts up to 5, while the text falls from x 4 to x 0.
			Assert.Equal (chambers [i], Prebacaj.posCount);
			Assert.Equal ("x " + (4 - i), s.text.text);
		}
		Assert.False (Prebacaj.fire1 || Prebacaj.fire2 || Prebacaj.fire3 || Prebacaj.fire4 || Prebacaj.fire5);
		Assert.Equal ("357bureanim", s.prebacaj.revolver.animBure.state);
		Assert.True (SmithPlayAnim.locked);
		// The sixth shot wraps to chamber 1 and finds no round, so it only dry-clicks and the fire
		// sound stays at five plays.
		Pucaj ();
		Assert.Equal (1, Prebacaj.posCount);
		Assert.Equal (0, Prebacaj.countt);
		Assert.Equal (5, Zvuk ("fire").timesPlayed);
		Assert.True (Zvuk ("no ammo").timesPlayed > 0);
	}

	[Fact]
	public void CockingTurnsHammerAndTriggerOnceUntilAShot ()
	{
		Scena.Tap (s.rep);
		Host.Run (0.5f);
		// Cocking turns the hammer to 30 degrees and the trigger to 345, that is -15; a second tap
		// before a shot plays no second hammer sound.
		Assert.Equal (30, s.rep.transform.rotation.eulerAngles.z, 2);
		Assert.Equal (345, s.ok.transform.rotation.eulerAngles.z, 2);
		Scena.Tap (s.rep);
		Host.Run (0.5f);
		Assert.Equal (1, Zvuk ("hammer").timesPlayed);
		Pucaj ();
		Assert.Equal (0, s.rep.transform.rotation.eulerAngles.z, 2);
		Assert.False (Repertir.lockedTouch);
	}

	[Fact]
	public void WithoutAHammerItFiresAndDryClicks ()
	{
		var r = Scena.Revolver ();
		// withHammer is changed before Ucitaj so the loaded scene starts without a hammer.
		r.prebacaj.revolver.withHammer = false;
		r.Ucitaj ();
		for (int i = 0; i < 6; i++) {
			Scena.Tap (r.ok);
			Host.Run (0.5f);
		}
		Assert.Equal ((5, 0), (Zvuk ("fire").timesPlayed, Prebacaj.countt));
		Assert.True (Zvuk ("no ammo").timesPlayed > 0);
	}

	[Fact]
	public void EjectBarrellReloadsFiveAfterTheReloadClip ()
	{
		Pucaj ();
		Pucaj ();
		var script = s.parts.GetComponentsInChildren<RevolverScript> ().Single ();
		script.RRbulletsOff ();
		s.prebacaj.EjectBarrell ();
		Host.Run (0.9f);
		s.prebacaj.EjectBarrell ();
		Assert.Equal ("x 3", s.text.text);
		Host.Run (0.2f);
		// The second EjectBarrell at 0.9 s changes nothing and the text still reads x 3; by 1.1 s
		// the reload is done and all five caps show.
		Assert.Equal ("x 5", s.text.text);
		Assert.Equal (5, Prebacaj.countt);
		Assert.All (script.kapisle, k => Assert.True (k.GetComponent<SpriteRenderer> ().enabled));
		Pucaj ();
		Assert.Equal ("x 4", s.text.text);
	}

	[Fact]
	public void AnimationEvents ()
	{
		var bure = GameObject.Find ("parts/bure");
		var script = bure.GetComponent<RevolverScript> ();
		script.RRbulletsOff ();
		script.RRbulletsOn (2);
		Assert.Equal (new[] { false, false, true, false, false }, script.kapisle.Select (k => k.GetComponent<SpriteRenderer> ().enabled));
		Assert.Equal (Color.white, s.text.color);
		script.BulletIn ();
		script.revOpenChamber ();
		script.revCloseChamber ();
		script.ShellDrop ();
		foreach (var name in new[] { "bullet in", "rev open chamber", "rev close chamber", "shell drop" })
			Assert.Equal (1, Zvuk (name).timesPlayed);
		bure.GetComponent<SmithBureRotate> ().RotateWhell (3);
		bure.GetComponent<SmithBureRotate> ().RotateWhellRulet (2);
		Assert.Equal (3, s.prebacaj.revolver.animBure.GetInteger ("PosCount"));
		Assert.Equal (2, s.prebacaj.revolver.animBure.GetInteger ("rulet"));
	}
}

public class SacmaraTests
{
	readonly Scena s;

	public SacmaraTests ()
	{
		PlayerPrefs.DeleteAll ();
		s = Scena.Sacmara ().Ucitaj ();
	}

	/// <summary>
	/// Holds the shell for seconds / deltaTime calls, the first as Began and the rest as
	/// Stationary; with a deltaTime of 0.02, 0.5 s makes about 25 calls.
	/// </summary>
	void Puni (float seconds)
	{
		for (int i = 0; i < seconds / Host.deltaTime; i++)
			Scena.Drzi (s.municija, i == 0 ? TouchPhase.Began : TouchPhase.Stationary);
	}

	[Fact]
	public void ShellsLoadOneEach03SecondsUpToSix ()
	{
		Puni (0.5f);
		Assert.Equal (2, Prebacaj.countt);
		Assert.Equal ("x 2", GameObject.Find ("Canvas/BulletInfoText").GetComponent<UnityEngine.UI.Text> ().text);
		var shell = GameObject.Find ("metak(Clone)");
		Assert.True (shell.GetComponent<Animation> ().isPlaying);
		Puni (3);
		Assert.Equal (6, Prebacaj.countt);
		Host.Run (4.1f);
		// A destroyed object tests false, so Assert.False passes once the loaded shell's copy has
		// been destroyed.
		Assert.False (shell, "a loaded shell's copy is gone after 4.03 s");
	}

	[Fact]
	public void PumpReadiesAShotThatFiresOnlyWithThePumpHome ()
	{
		Puni (1);
		s.prebacaj.fireClick ();
		Host.Run (0.5f);
		s.prebacaj.fireClick ();
		Host.Run (0.5f);
		Assert.Equal (1, Zvuk ("fire").timesPlayed);
		Scena.Tap (s.rep);
		Host.Run (0.5f);
		Assert.Equal (3, Prebacaj.countt);
		s.rep.transform.position = new Vector3 (-0.1f, 1, 0);
		s.prebacaj.fireClick ();
		Puni (0.5f);
		Host.Run (0.5f);
		// With the pump moved to x -0.1, neither the trigger nor loading changes anything; back at
		// x 0, the trigger fires at once, without a run.
		Assert.Equal (1, Zvuk ("fire").timesPlayed);
		Assert.Equal (3, Prebacaj.countt);
		s.rep.transform.position = new Vector3 (0, 1, 0);
		s.prebacaj.fireClick ();
		Assert.Equal (2, Zvuk ("fire").timesPlayed);
	}
}

public class MitraljezTests
{
	readonly Scena s;

	public MitraljezTests ()
	{
		PlayerPrefs.DeleteAll ();
		s = Scena.Mitraljez ().Ucitaj ();
	}

	/// <summary>
	/// Skip (1) drops Redenik's own transform, which GetComponentsInChildren lists before the
	/// children.
	/// </summary>
	static string[] Redenik () => GameObject.Find ("parts/pivot/Redenik").GetComponentsInChildren<Transform> ().Skip (1).Select (t => t.name).ToArray ();

	[Fact]
	public void TheBeltLosesALinkAShotAndReloadRebuildsIt ()
	{
		Assert.Equal (Enumerable.Range (1, 20).Select (i => "bullet" + i), Redenik ());
		Assert.Equal ("x 20", s.text.text);
		for (int i = 0; i < 3; i++) {
			Scena.Tap (s.ok);
			Host.Run (0.5f);
		}
		// Three shots remove the last three links, bullet18 to bullet20.
		Assert.Equal (Enumerable.Range (1, 17).Select (i => "bullet" + i), Redenik ());
		Assert.Equal ("machinegun", s.prebacaj.machineGun.AnimCev.state);
		s.prebacaj.Reload ();
		s.prebacaj.Reload ();
		Host.Run (0.5f);
		Assert.Equal (Enumerable.Range (1, 20).Select (i => "bullet" + i), Redenik ());
		Assert.Equal ("x 20", s.text.text);
		// Two Reload calls play the reload sound only once and restore all twenty links.
		Assert.Equal (1, Zvuk ("reload").timesPlayed);
	}
}

public class BacacTests
{
	readonly Scena s;

	public BacacTests ()
	{
		PlayerPrefs.DeleteAll ();
		s = Scena.Bacac ().Ucitaj ();
	}

	void Tap (GameObject target)
	{
		Scena.Tap (target);
		Host.Run (0.5f);
	}

	[Fact]
	public void OpenLoadCloseAndFire ()
	{
		Tap (s.rep);
		Assert.Equal (4, s.rep.transform.localPosition.x);
		Tap (s.municija);
		var shell = GameObject.Find ("granata(Clone)");
		Assert.False (s.municija.activeSelf);
		Host.Run (0.5f);
		Assert.Equal (1, Zvuk ("ammo in").timesPlayed);
		Tap (s.rep);
		// Opening slides the breech to x 4 and closing slides it to x 2. The grenade's copy
		// appears on loading, and the ammo returns to y -4 after the explosion.
		Assert.Equal (2, s.rep.transform.localPosition.x);
		Tap (s.launcher.okidac);
		Assert.Equal (1, Zvuk ("launcher").timesPlayed);
		Host.Run (0.5f);
		Assert.False (shell);
		Assert.Equal (1, Zvuk ("explosion").timesPlayed);
		Assert.Equal (1, s.launcher.particleSystemExplode [0].timesPlayed);
		Host.Run (1.5f);
		Assert.True (s.municija.activeSelf);
		Assert.Equal (-4, GameObject.Find ("launcher ammo").transform.localPosition.y, 3);
	}

	[Fact]
	public void LoadsOnlyOpenAndFiresOnlyLoadedAndClosed ()
	{
		Tap (s.municija);
		Assert.Null (GameObject.Find ("granata(Clone)"));
		Tap (s.launcher.okidac);
		Tap (s.rep);
		Tap (s.municija);
		Tap (s.launcher.okidac);
		// Ammo taps on a closed breech make no copy, and the trigger does nothing while the
		// launcher is empty or open; only once it is closed does a tap on the launcher fire.
		Assert.Equal (0, Zvuk ("launcher").timesPlayed);
		Tap (s.rep);
		Tap (s.launcher.gameObject);
		Assert.Equal (1, Zvuk ("launcher").timesPlayed);
	}

	[Fact]
	public void TwoFingersOpenTheBreechOnceAndATapDuringTheFlightDoesNothing ()
	{
		Prsti (s.rep, null);
		Host.Run (0.5f);
		Assert.Equal (4, s.rep.transform.localPosition.x);
		Tap (s.municija);
		Tap (s.rep);
		// The first trigger tap has no run after it, so the second lands during the flight and
		// starts no second launch, explosion or particle burst.
		Scena.Tap (s.launcher.okidac);
		Tap (s.launcher.okidac);
		Host.Run (2);
		Assert.Equal ((1, 1, 1), (Zvuk ("launcher").timesPlayed, Zvuk ("explosion").timesPlayed, s.launcher.particleSystemExplode [0].timesPlayed));
	}

	[Fact]
	public void ShowHideGrenadeMovesTheAmmoUpThenBack ()
	{
		var ammo = GameObject.Find ("launcher ammo").transform;
		s.launcher.ShowHideGrenade (0.2f);
		Host.Run (0.5f);
		Assert.Equal (-4, ammo.localPosition.y, 3);
		s.launcher.ShowHideGrenade (0.2f);
		Host.Run (0.5f);
		// The first call raises the ammo to y -4 and the second lowers it to -5.
		Assert.Equal (-5, ammo.localPosition.y, 3);
	}
}
