/*
 * Two static flags that any script can read or set, kept across scene loads.
 */
using UnityEngine;

public class GameManagerScript : MonoBehaviour {
	public static bool UpgradeGunClick;
	public static bool isScene;
}
