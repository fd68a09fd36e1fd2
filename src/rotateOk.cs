using UnityEngine;

public class rotateOk : MonoBehaviour {

	public static bool isOptions;

	// disajbluje klik dok je meni otvoren
	public void DisableTouch(bool setBool)
	{
		rotateOk.isOptions = setBool;
	}
}
