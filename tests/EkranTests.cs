/*
 * Drives the rifle scene's equipment scripts by calling their methods or tapping their objects,
 * lets time pass with Host.Run, then reads positions, colours, camera state and PlayerPrefs. The
 * constructor clears PlayerPrefs before loading, so each test starts with nothing saved. A test
 * that saves a value and then calls Ucitaj again checks that the new load reads that value back.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static PuskaTests;

// Attachments, colours, camo, saved variants, unlockable buttons, zoom, the
// tap-to-slide cover, the first-run stamp and the scroll list, on the rifle scene with Oprema.
public class EkranTests
{
	Scena s;

	public EkranTests ()
	{
		PlayerPrefs.DeleteAll ();
		s = Ucitaj ();
	}

	static Scena Ucitaj () => Scena.Puska ().Oprema ().Ucitaj ();

	/// <summary>
	/// The code saved under the rifle's name, read anew on each use; it is 0 until something is
	/// saved.
	/// </summary>
	static int Kod => PlayerPrefs.GetInt (Scena.ImePuske);

	static float Y (GameObject item) => item.transform.localPosition.y;

	[Fact]
	public void Items1To4SlideOnAndOffAndSaveTheirCode ()
	{
		var g = s.gunPartAnimator;
		var items = new[] { g.item1, g.item2, g.item3, g.item4 };
		var methods = new Action[] { g.ObjectOne, g.ObjectTwo, g.ObjectThree, g.ObjectFour };
		for (int i = 0; i < 4; i++) {
			methods [i] ();
			Host.Run (1);
			// Part i slides to y 1 and saves 2i+1, then back to 0 and saves 2i+2, so the third
			// part (i = 2) saves 5 then 6.
			Assert.Equal ((1, 2 * i + 1), (Y (items [i]), Kod));
			methods [i] ();
			Host.Run (1);
			Assert.Equal ((0, 2 * i + 2), (Y (items [i]), Kod));
		}
	}

	[Fact]
	public void ARestoredCodeShowsOnlyItsOwnPart ()
	{
		s.gunPartAnimator.ObjectThree ();
		s.gunPartAnimator.SpecalCase ();
		Assert.Equal (357, PlayerPrefs.GetInt (Scena.ImePuske + " special"));
		var g = Ucitaj ().gunPartAnimator;
		Host.Run (1);
		// With 5 saved under the plain key and 357 under the special one, the next load raises
		// only the third part and the fifth, and the rest stay at 0.
		Assert.Equal (new float[] { 0, 0, 1, 0, 1, 0 }, new[] { g.item1, g.item2, g.item3, g.item4, g.item5, g.itemS }.Select (Y));
	}

	[Fact]
	public void TheSilencerTurnsTheShotSuppressedAndMovesTheSmoke ()
	{
		var smoke = GameObject.Find ("muzzle flash/smoke").transform;
		s.gunPartAnimator.ItemSilencer ();
		Scena.Tap (s.ok);
		Host.Run (1);
		// One ItemSilencer saves 11, and the shot plays the suppressed sound with no flash and the
		// smoke at z 0.5; a second saves 112, and the next shot plays the plain sound again.
		Assert.Equal ((1, 0, 0, 0.5f, 11), (Zvuk ("fire silence").timesPlayed, Zvuk ("fire").timesPlayed, Puta ("muzzle flash/flash"), smoke.localPosition.z, Kod));
		s.gunPartAnimator.ItemSilencer ();
		Scena.Tap (s.ok);
		Host.Run (1);
		Assert.Equal ((1, 1, 1, 0f, 112), (Zvuk ("fire silence").timesPlayed, Zvuk ("fire").timesPlayed, Puta ("muzzle flash/flash"), smoke.localPosition.z, Kod));
	}

	[Fact]
	public void IronSightsRotateAndTheDiableMethodsTakePartsOff ()
	{
		var g = s.gunPartAnimator;
		g.IronRotate ();
		Host.Run (1);
		Assert.Equal (90, g.iron1.transform.localRotation.eulerAngles.z, 3);
		Assert.Equal (90, g.iron2.transform.localRotation.eulerAngles.z, 3);
		Assert.Equal (13, Kod);
		g.DiableItemIron ();
		g.ObjectOne ();
		g.SpecalCase ();
		Host.Run (1);
		g.DiableItem1 ();
		g.DiableItem5Spec ();
		Host.Run (1);
		Assert.Equal (0, g.iron1.transform.localRotation.eulerAngles.z, 3);
		Assert.Equal ((0f, 2), (Y (g.item1), Kod));
		// DiableItem1 leaves 2, the off code of the first part, and DiableItem5Spec saves 77 under
		// the special key.
		Assert.Equal ((0f, 77), (Y (g.item5), PlayerPrefs.GetInt (g.special)));
		g.ObjectThree ();
		Host.Run (1);
		g.DiableItem3 ();
		Host.Run (1);
		Assert.Equal ((0f, 6), (Y (g.item3), Kod));
	}

	/// <summary>
	/// The object's own renderers come first, then active children depth first, so index 2 is the
	/// third renderer in that order.
	/// </summary>
	static Color[] Boje () => GameObject.Find ("parts/telo").GetComponentsInChildren<SpriteRenderer> ().Select (r => r.color).ToArray ();

	[Fact]
	public void ChangeColorColoursAllButTheNooLayerAndComesBackAtTheNextLoad ()
	{
		s.colorChange.ChangeColor ("red");
		Assert.Equal (new[] { Color.red, Color.red, Color.white }, Boje ());
		Assert.Equal ("red", PlayerPrefs.GetString (Scena.ImePuske + " boja"));
		s = Ucitaj ();
		Assert.Equal (new[] { Color.red, Color.red, Color.white }, Boje ());
	}

	[Fact]
	public void RainOnCyclesTheColoursAndRainBowScrollsTheTexture ()
	{
		s.colorChange.RainOn ();
		Host.Run (0.3f);
		// The colours are checked at t, one frame before Time.time after the run. With t = 0.5,
		// for example, PingPong gives 0.3, so the colour lies three quarters of the way from
		// color1 to color2.
		float t = Time.time - Time.deltaTime;
		var c = s.colorChange;
		Assert.Equal (Color.Lerp (c.color1, c.color2, Mathf.PingPong (t, 0.4f) / 0.4f), Boje () [0]);
		Assert.Equal (Color.white, Boje () [2]);
		Assert.Equal (t, GameObject.Find ("parts/duga").GetComponent<SpriteRenderer> ().material.mainTextureOffset.y, 4);
	}

	[Fact]
	public void SavedCamoAndUnlockComeBackAtStart ()
	{
		Assert.Null (s.camoSelector.GetComponent<SpriteRenderer> ().sprite);
		Assert.False (s.buttonInteractable.buttons.Any (b => b.interactable));
		// SetButtonsInteractable flips the buttons: here from all off to all on, and after the
		// reload with the unlock key at 1, from on to off.
		s.buttonInteractable.SetButtonsInteractable ();
		Assert.True (s.buttonInteractable.buttons.All (b => b.interactable));
		s.camoSelector.SaveCamo (2);
		PlayerPrefs.SetInt (Scena.ImePuske + " otkljucana", 1);
		s = Ucitaj ();
		Assert.Same (s.camoSelector.sprites [2], s.camoSelector.GetComponent<SpriteRenderer> ().sprite);
		Assert.True (s.buttonInteractable.buttons.All (b => b.interactable));
		s.buttonInteractable.SetButtonsInteractable ();
		Assert.False (s.buttonInteractable.buttons.Any (b => b.interactable));
	}

	// Saved 1-3 show one of the first three; 11 shows the fifth, 77 hides the first.
	[Theory]
	[InlineData (3, "00110")]
	[InlineData (11, "11111")]
	[InlineData (77, "01110")]
	public void AwakeShowsTheSavedVariant (int code, string shown)
	{
		s.setActiveObject.SaveGM (code);
		s = Ucitaj ();
		Assert.Equal (shown, string.Concat (s.setActiveObject.GmTarget.Select (g => g.activeSelf ? 1 : 0)));
		// In every row, even 11 where the fifth object is already shown, the first OnOff leaves it
		// active and saves 1, and the second hides it and saves 2.
		s.setActiveObject.OnOff (s.setActiveObject.GmTarget [4]);
		Assert.Equal ((true, 1), (s.setActiveObject.GmTarget [4].activeSelf, PlayerPrefs.GetInt (s.setActiveObject.ImeObjekta)));
		s.setActiveObject.OnOff (s.setActiveObject.GmTarget [4]);
		Assert.Equal ((false, 2), (s.setActiveObject.GmTarget [4].activeSelf, PlayerPrefs.GetInt (s.setActiveObject.ImeObjekta)));
	}

	[Fact]
	public void ZoomTapsZoomInThenOut ()
	{
		var zoom = GameObject.Find ("Canvas/status/zoom").GetComponent<UnityEngine.UI.Text> ();
		Scena.Tap (s.cameraIn.gameObject);
		Host.Run (1);
		Assert.Equal ((3f, new Vector3 (1, 1, -10), "-"), (Camera.main.orthographicSize, Camera.main.transform.position, zoom.text));
		Scena.Tap (s.cameraIn.gameObject);
		Host.Run (1);
		Assert.Equal ((5f, new Vector3 (0, 0, -10), "+"), (Camera.main.orthographicSize, Camera.main.transform.position, zoom.text));
		s.cameraIn.mZoom ();
		Host.Run (1);
		Assert.Equal (3f, Camera.main.orthographicSize);
	}

	[Fact]
	public void TapSlidesTheCoverOutAndBackWithItsButtonHiddenWhileItMoves ()
	{
		var dugme = s.touchMover.dugme;
		foreach (var y in new[] { 3, 2 }) {
			Scena.Tap (s.touchMover.gameObject);
			// The button hides as soon as the tap lands and shows again once the slide ends; the
			// cover goes to y 3, then back to 2.
			Assert.False (dugme.activeSelf);
			Host.Run (1);
			Assert.Equal ((y, true), (s.touchMover.transform.localPosition.y, dugme.activeSelf));
		}
	}

	[Fact]
	public void TheFirstRunStoresItsStampAndScreenSetsTheOrientation ()
	{
		PlayerPrefs.DeleteAll ();
		// The stamp is the hour written as yyyyMMddHH digits. Reading the clock before and after
		// the load bounds it even if the hour turns meanwhile.
		int before = int.Parse (DateTime.Now.ToString ("yyyyMMddHH"));
		s = Ucitaj ();
		int stamp = PlayerPrefs.GetInt ("vrmeme");
		Assert.InRange (stamp, before, int.Parse (DateTime.Now.ToString ("yyyyMMddHH")));
		Assert.False (Screen.autorotateToLandscapeRight);
		PlayerPrefs.SetInt ("screen", 1);
		s = Ucitaj ();
		Assert.Equal ((true, ScreenOrientation.AutoRotation), (Screen.autorotateToLandscapeRight, Screen.orientation));
		Assert.Equal (stamp, PlayerPrefs.GetInt ("vrmeme"));
		Assert.False (PlayerPrefs.HasKey ("showed"), "24 hours have not passed");
		// Debug.Log writes to the console, so redirecting Console.Out captures what TimeToUnlock
		// logs. The old writer is put back before asserting, so a failure cannot leave the output
		// redirected.
		var log = new System.IO.StringWriter ();
		var console = Console.Out;
		Console.SetOut (log);
		s.mainActivity.TimeToUnlock ();
		Console.SetOut (console);
		Assert.StartsWith ("ceka se = ", log.ToString ());
	}

	[Fact]
	public void TheSavedScrollPositionComesBackAtStart ()
	{
		PlayerPrefs.SetFloat ("ScrollBar", 0.25f);
		s = Ucitaj ();
		Assert.Equal ((0.25f, 1000f), (s.scrollbar.ScrllBar.value, s.scrollbar.ScrllRect.velocity.y));
	}
}
