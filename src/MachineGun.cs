/*
 * Holds machine-gun settings; isGenerateing is static, so one value serves all instances.
 */
using UnityEngine;

[System.Serializable]
public class MachineGun  {
	public bool isMachineGun;
	public Transform redenikPrefab;
	public Animator AnimCev;

	public Transform bulletSpawnPoint;
	[System.NonSerialized]
	public static bool isGenerateing;
}
