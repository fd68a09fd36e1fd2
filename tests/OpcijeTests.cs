/*
 * Checks the rifle's option toggles, the interstitial counters, the options menu and the customize
 * popup. The constructor clears PlayerPrefs and resets the static counterAd, because static fields
 * outlive a test. It builds the scene without loading it, so a test can change fields such as
 * globalTime.Count first.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PuskaTests;

// Options, interstitial, options menu, customize popup.
public class OpcijeTests
{
	Scena s;

	public OpcijeTests ()
	{
		PlayerPrefs.DeleteAll ();
		Prebacaj.counterAd = 2;
		s = Scena.Puska ();
	}

	static Toggle Opcija (string name) => GameObject.Find ("Canvas/menu/" + name).GetComponent<Toggle> ();

	[Fact]
	public void OptionsAreSavedAndComeBackAtTheNextLoadAndVibrateEachShot ()
	{
		s.Ucitaj ();
		foreach (var name in new[] { "unlimited", "vibration", "shake" })
			Opcija (name).isOn = true;
		// The toggles save 1 under ammo, vibrate and shake; the bitwise AND of the three ints is 1
		// only when all three are 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("ammo") & PlayerPrefs.GetInt ("vibrate") & PlayerPrefs.GetInt ("shake"));
		// Clearing the statics first shows that the reload, not the earlier toggles, sets them
		// again.
		Prebacaj.ammo = Prebacaj.shake = false;
		s = Scena.Puska ().Ucitaj ();
		Assert.True (Opcija ("unlimited").isOn && Opcija ("vibration").isOn && Opcija ("shake").isOn);
		Assert.True (Prebacaj.ammo && Prebacaj.shake);
		Scena.Tap (s.ok);
		Host.Run (1);
		Scena.Tap (s.ok);
		// With unlimited ammo on, each shot vibrates for 50 and the count stays at 30.
		Assert.Equal (new[] { "Vibrate 50", "Vibrate 50" }, s.prebacaj.JavaActivityObject.calls);
		Assert.Equal (30, Prebacaj.countt);
	}

	[Fact]
	public void ShakeAtTheThresholdFires ()
	{
		s.Ucitaj ();
		// With shake off the tilt is ignored, and -0.99 stays under the threshold even with shake
		// on; one frame at exactly -1 fires a single shot, taking 30 to 29.
		Input.acceleration = new Vector3 (0, -0.99f, 0);
		Host.Run (1);
		Assert.Equal (30, Prebacaj.countt);
		Opcija ("shake").isOn = true;
		Host.Run (1);
		Assert.Equal (30, Prebacaj.countt);
		Input.acceleration = new Vector3 (0, -1, 0);
		Host.Step ();
		Input.acceleration = Vector3.zero;
		Host.Run (1);
		Assert.Equal (29, Prebacaj.countt);
	}

	[Fact]
	public void TheThirdEmptiedMagazineShowsAnInterstitial ()
	{
		s.globalTime.Count = 1;
		s.Ucitaj ();
		// Three rounds of a shot, two magazine taps and a cock, each step followed by
		// CheckForCount, show the interstitial once, and only after the third round.
		for (int i = 1; i <= 3; i++) {
			Assert.Equal (0, s.reklama.shown);
			foreach (var target in new[] { s.ok, s.magazin, s.magazin, s.rep }) {
				Scena.Tap (target);
				Host.Run (1.5f);
				s.reload.CheckForCount ();
			}
		}
		Assert.Equal (1, s.reklama.shown);
		Assert.Equal (1, Prebacaj.countt);
	}

	[Fact]
	public void TheRevolversFourthChamberAsksWhenTheCountIsDue ()
	{
		Prebacaj.posCount = 4;
		Prebacaj.counterAd = 4;
		s = Scena.Revolver ().Ucitaj ();
		Scena.Tap (s.ok);
		Host.Run (0.5f);
		Assert.Equal (1, s.reklama.shown);
		Assert.Equal (1, s.reklama.requested);
		// Starting at chamber 4 with counterAd at 4, one shot both requests and shows an ad and
		// sets counterAd back to 1.
		Assert.Equal (1, Prebacaj.counterAd);
	}

	[Fact]
	public void OptionsButtonOpensAndClosesTheMenu ()
	{
		s.Ucitaj ();
		var build = GameObject.FindGameObjectWithTag ("button build").GetComponent<Button> ();
		var anim = s.menuScript.GetComponent<Animation> ();
		GameObject.Find ("Canvas/options").GetComponent<Button> ().onClick.Invoke ();
		// One Step starts the menu animation. Opening disables the build button and hides the
		// first gms object, and the second click undoes all three.
		Host.Step ();
		Assert.True (anim ["menu open"].time > 0 && !build.interactable && !s.menuScript.gms [0].activeSelf);
		GameObject.Find ("Canvas/options").GetComponent<Button> ().onClick.Invoke ();
		Host.Step ();
		Assert.True (anim ["menu close"].time > 0 && build.interactable && s.menuScript.gms [0].activeSelf);
	}

	// BlurOn and ShowHide lock the trigger, slide and magazine; BlurOff and ShowHide free them.
	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void ALockedControlIgnoresTapsUntilFreed (bool menu)
	{
		s.Ucitaj ();
		var popup = s.customizePopUp.GetComponent<Animator> ();
		var options = GameObject.FindGameObjectWithTag ("button options").GetComponent<Button> ();
		if (menu)
			s.menuScript.BlurOn ();
		else {
			s.customizePopUp.ShowHide ();
			Assert.True (popup.GetInteger ("NeonMenuInt") == 1 && !options.interactable && !s.customizePopUp.gms [0].activeSelf);
		}
		Assert.True (rotateOk.isOptions);
		foreach (var target in new[] { s.ok, s.rep, s.magazin }) {
			Scena.Tap (target);
			Host.Run (1);
		}
		// Every tap was ignored: the count still reads x 30 and the magazine never came out.
		Assert.Equal ("x 30", s.text.text);
		Assert.False (Prebacaj.magOut);
		if (menu)
			s.menuScript.BlurOff ();
		else {
			s.customizePopUp.ShowHide ();
			Assert.True (popup.GetInteger ("NeonMenuInt") == 0 && options.interactable && s.customizePopUp.gms [0].activeSelf);
		}
		Assert.False (rotateOk.isOptions);
		Scena.Tap (s.ok);
		Host.Run (1);
		Assert.Equal ("x 29", s.text.text);
	}

	[Fact]
	public void AnimSetIntSwitchesAndTheSameEntryReturnsTo0 ()
	{
		s.Ucitaj ();
		s.customizePopUp.AnimSetInt (2);
		Assert.Equal (2, s.customizePopUp.GetComponent<Animator> ().GetInteger ("NeonMenuInt"));
		s.customizePopUp.AnimSetInt (2);
		// Choosing the current entry again sets the integer back to 0.
		Assert.Equal (0, s.customizePopUp.GetComponent<Animator> ().GetInteger ("NeonMenuInt"));
	}
}
