using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class Revolver {
	public bool isRevolver;
	// are there hammer or single action revolver
	public bool withHammer;
	
	/// <summary>
	/// Runtime state, hidden from the inspector.
	/// </summary>
	[HideInInspector]
	public bool disableReload;
	public int posCountInt;

	public Animator animBure;
	public GameObject[] revolverBullets;
	
	public Text buttonText;
}
