using UnityEngine;

public class SmithPlayAnim : MonoBehaviour {

	// Prebacaj ga namesta na svaki pucanj revolvera
	public static bool locked;
}
