/*
 * Forwards integers to this object's Animator: RotateWhell sets the PosCount parameter and
 * RotateWhellRulet sets rulet, for the controller's transitions to react to.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmithBureRotate : MonoBehaviour {

	public GameObject bullet1;
	public GameObject bullet2;
	public GameObject bullet3;
	public GameObject bullet4;
	public GameObject bullet5;
	public GameObject bullet6;
	public Text text1;
	Animator animtor;

	public void Start()
	{
		animtor = GetComponent<Animator> ();
	}

	public void Update()
	{
	}

	public void RotateWhell(int broj)
	{
		animtor.SetInteger ("PosCount",broj);
	}

	public void RotateWhellRulet(int broj1)
	{
		animtor.SetInteger ("rulet",broj1);
	}
}
