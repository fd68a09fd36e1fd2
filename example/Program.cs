using System;
using UnityEngine;

/// <summary>
/// Loads the rifle scene and taps what the command line names: fire (the trigger), pull (the
/// charging handle), mag (the magazine), mode (the fire selector). After each word it prints
/// the counter text and the fire mode.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		var scena = Scena.Puska ().Ucitaj ();
		Console.WriteLine ("start: " + scena.text.text + ", mode " + Prebacaj.modeOfFire);
		foreach (var word in args) {
			GameObject target = word == "fire" ? scena.ok : word == "pull" ? scena.rep
				: word == "mag" ? scena.magazin : word == "mode" ? scena.selektor : null;
			if (target == null) {
				Console.WriteLine (word + ": unknown, skipped");
				continue;
			}
			Scena.Tap (target);
			Host.Run (1.5f);
			Console.WriteLine (word + ": " + scena.text.text + ", mode " + Prebacaj.modeOfFire);
		}
	}
}
