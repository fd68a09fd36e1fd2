/*
 * Tests for the rifle scene that drive it through simulated touches, direct handler calls and
 * timed frames, then check the ammo text, sound and particle play counts, slide position and
 * static flags on Prebacaj and Repertir. Each test starts from cleared PlayerPrefs and a freshly
 * loaded scene. Much of the state being checked is static and outlives a scene load, so parallel
 * runs are disabled for the whole assembly.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The example's rifle scene: fire, fire selector, charging handle, magazine.
public class PuskaTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own loaded scene.
	/// </summary>
	readonly Scena s;

	public PuskaTests ()
	{
		// Cleared before the scene loads, so values stored in PlayerPrefs by an earlier test
		// cannot reach this one.
		PlayerPrefs.DeleteAll ();
		s = Scena.Puska ().Ucitaj ();
	}

	/// <summary>
	/// Looks up the AudioSource by its child name under the "sounds" object; a missing name throws
	/// from GetComponent on null.
	/// </summary>
	public static AudioSource Zvuk (string name) => GameObject.Find ("sounds/" + name).GetComponent<AudioSource> ();

	public static int Puta (string name) => GameObject.Find (name).GetComponent<ParticleSystem> ().timesPlayed;

	// One frame with a finger down on each target; null is a finger on nothing.
	public static void Prsti (params GameObject[] targets)
	{
		// All fingers go into one Touches array so that a single Host.Step sees them together, in
		// the order given.
		Input.touches = System.Array.ConvertAll (targets, t => t == null
			? new Touch { position = new Vector2 (50, 50), phase = TouchPhase.Began }
			: Scena.Dodir (t, TouchPhase.Began));
		Host.Step ();
	}

	[Fact]
	public void TapOnTheTriggerFiresOneShot ()
	{
		Scena.Tap (s.ok);
		// Checked before any time passes, so the slide is caught mid-recoil; after a second it is
		// back at 2.
		Assert.True (s.rep.transform.localPosition.x < 2, "the slide recoils");
		Host.Run (1);
		// The magazine starts with 30 rounds, so one shot leaves 29.
		Assert.Equal ("x 29", s.text.text);
		Assert.Equal (1, Zvuk ("fire").timesPlayed);
		Assert.Equal (1, Puta ("muzzle flash/flash"));
		Assert.Equal (1, Puta ("muzzle flash/smoke"));
		Assert.Equal (1, Puta ("eject shell"));
		Assert.Equal (2, s.rep.transform.localPosition.x);
	}

	[Fact]
	public void FireButtonAndFireClickEachFireOneShot ()
	{
		Scena.Tap (s.fireDugme);
		Host.Run (1);
		s.prebacaj.fireClick ();
		Host.Run (1);
		// Two shots from 30 leave 28, and neither path played the empty click.
		Assert.Equal (28, Prebacaj.countt);
		Assert.Equal (0, Zvuk ("no ammo").timesPlayed);
	}

	// Held in mode 3 it fires each time the 0.15 s delay has passed: every 8th frame of 0.02 s.
	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void Mode3FiresWhileHeld (bool touch)
	{
		if (!touch)
			s.prebacaj.ClickDown ();
		// 50 frames of 0.02 s make 1 s, and shots on frames 0, 8, 16, 24, 32, 40 and 48 make the 7
		// rounds in the assertion.
		for (int i = 0; i < 50; i++)
			if (touch)
				Scena.Drzi (s.ok, i == 0 ? TouchPhase.Began : TouchPhase.Stationary);
			else
				Host.Step ();
		// Both release calls run in either case, so whichever input held the trigger is let go.
		s.prebacaj.ClickUp ();
		Scena.Drzi (s.ok, TouchPhase.Ended);
		Host.Run (1);
		Assert.Equal (30 - 7, Prebacaj.countt);
	}

	[Fact]
	public void Mode2FiresOncePerTap ()
	{
		Prebacaj.modeOfFire = 2;
		// Held for 50 frames, but mode 2 gives only the first shot.
		for (int i = 0; i < 50; i++)
			Scena.Drzi (s.ok, i == 0 ? TouchPhase.Began : TouchPhase.Stationary);
		Assert.Equal (29, Prebacaj.countt);
	}

	[Theory]
	[InlineData ("empty")]
	[InlineData ("magazine out")]
	[InlineData ("mode 1")]
	public void WithNothingToFireItOnlyClicks (string why)
	{
		if (why == "empty")
			Prebacaj.countt = 0;
		else if (why == "mode 1")
			Prebacaj.modeOfFire = 1;
		else {
			// Magazine out, then a pull to clear the chambered round, so nothing is left to fire.
			s.reload.magazineClick ();
			Host.Run (1);
			Scena.Tap (s.rep);
			Host.Run (1);
		}
		// Captured after setup, because the setup itself can change the count.
		int count = Prebacaj.countt;
		s.prebacaj.fireClick ();
		Host.Run (1);
		Assert.Equal (count, Prebacaj.countt);
		Assert.Equal (0, Zvuk ("fire").timesPlayed);
		Assert.Equal (1, Zvuk ("no ammo").timesPlayed);
	}

	[Fact]
	public void UnlimitedAmmoKeepsTheCount ()
	{
		GameObject.Find ("Canvas/menu/unlimited").GetComponent<UnityEngine.UI.Toggle> ().isOn = true;
		Scena.Tap (s.ok);
		Host.Run (1);
		Scena.Tap (s.rep);
		Host.Run (1);
		// Neither the shot nor the pull used a round.
		Assert.Equal (30, Prebacaj.countt);
		Assert.Equal (1, Zvuk ("fire").timesPlayed);
	}

	// 3 positions go 3 → 2 → 1 → 3, 2 positions 2 → 1 → 2; mode 1 halves the pull limit.
	[Theory]
	[InlineData (3, new[] { 2, 1, 3 }, new[] { 30, 60, 0 })]
	[InlineData (2, new[] { 1, 2 }, new[] { 30, 0 })]
	public void SelectorCyclesTheModes (int positions, int[] modes, int[] angles)
	{
		if (positions == 2) {
			// Start is run again so the two-position settings take effect before the first tap.
			s.fireRate.numberOfPos = 2;
			s.fireRate.setMode = 2;
			s.fireRate.Start ();
		}
		for (int i = 0; i < modes.Length; i++) {
			Scena.Tap (s.selektor);
			Host.Run (1);
			Assert.Equal (modes [i], Prebacaj.modeOfFire);
			Assert.Equal (modes [i] == 1 ? 0.25f : 0.5f, Repertir.horizontalLimit);
			Assert.Same (s.fireRate.sprite [modes [i] - 1], GameObject.Find ("Canvas/status/rate status").GetComponent<UnityEngine.UI.Image> ().sprite);
			// Compared to two decimal places, because the Euler angle read back from the rotation
			// is a float.
			Assert.Equal (angles [i], s.selektor.transform.rotation.eulerAngles.z, 2);
		}
	}

	// Each finger is a tap of its own, wherever it stands in the list.
	[Fact]
	public void WithTwoFingersDownEachTouchCountsOnce ()
	{
		Prsti (s.selektor, null);
		Assert.Equal (2, Prebacaj.modeOfFire);
		// Host.Run keeps the two frames apart, so each press is a new tap.
		Host.Run (1);
		Prsti (null, s.selektor);
		Assert.Equal (1, Prebacaj.modeOfFire);
		Prsti (null, s.magazin);
		Host.Run (1);
		Assert.True (Prebacaj.magOut);
		Prsti (s.magazin, null);
		Host.Run (1);
		Assert.False (Prebacaj.magOut);
	}

	[Fact]
	public void PullMovesTheSlideBackByTheLimitAndEjectsTheChamberedRound ()
	{
		Scena.Tap (s.rep);
		// Starts at the rest position 2 and keeps the smallest x seen over 1 s. The 1.5 result is
		// 2 minus the 0.5 limit of mode 3.
		float least = 2;
		for (int i = 0; i < 50; i++, Host.Step ())
			least = System.Math.Min (least, s.rep.transform.position.x);
		Assert.Equal (1.5f, least, 3);
		Assert.Equal (2, s.rep.transform.position.x);
		Assert.Equal ("x 29", s.text.text);
		Assert.Equal (1, Puta ("eject bullet"));
		Assert.True (s.bullet.activeSelf && Prebacaj.readyToFire);
	}

	[Fact]
	public void PullWithTheMagazineOutEjectsAndLeavesTheGunNotReady ()
	{
		// This first pull ejects the chambered round once; the pull with the magazine out ejects a
		// second time but loads nothing.
		Scena.Tap (s.rep);
		Host.Run (1);
		s.reload.magazineClick ();
		Host.Run (1);
		Scena.Tap (s.rep);
		Host.Run (1);
		Assert.Equal (29, Prebacaj.countt);
		Assert.Equal (2, Puta ("eject bullet"));
		Assert.False (s.bullet.activeSelf || Prebacaj.readyToFire);
	}

	[Fact]
	public void MagazineOutAndInRefillsAfterHalfASecond ()
	{
		Scena.Tap (s.ok);
		Host.Run (1);
		Scena.Tap (s.magazin);
		Assert.True (Prebacaj.magOut && s.magazin.GetComponent<Animation> () [Scena.ImePuske + "SanzerOut"].time > 0);
		// Tapped straight after the eject, inside the lockout, so the magazine stays out.
		Scena.Tap (s.reload.dugme);
		Assert.True (Prebacaj.magOut, "0.6 s lockout");
		Host.Run (1);
		Scena.Tap (s.reload.dugme);
		Scena.Tap (s.magazin);
		// The count is refilled between 0.4 s and 0.6 s after the insert tap.
		Host.Run (0.4f);
		Assert.Equal ("x 29", s.text.text);
		Host.Run (0.2f);
		Assert.Equal ("x 30", s.text.text);
		Assert.False (Prebacaj.magOut || Repertir.outMagazin);
		Host.Run (1);
		Scena.Tap (s.magazin);
		Assert.True (Prebacaj.magOut, "a tap during the insert is ignored, so the next one ejects");
	}

	[Fact]
	public void MagazineAnimationEvents ()
	{
		s.reload.PlaySoundOut ();
		s.reload.PlaySoundIn ();
		Assert.Equal (1, Zvuk ("mag out").timesPlayed);
		Assert.Equal (1, Zvuk ("mag in").timesPlayed);
		s.reload.CheckForCount ();
		Assert.True (s.magazinBullet.activeSelf, "a magazine with rounds keeps its top bullet");
		// With the count at zero, CheckForCount hides the top bullet and clears firstTimeRep, and
		// SetActive shows it again.
		Prebacaj.countt = 0;
		s.reload.CheckForCount ();
		Assert.False (s.magazinBullet.activeSelf || Repertir.firstTimeRep);
		s.reload.SetActive ();
		Assert.True (s.magazinBullet.activeSelf);
	}
}
