/*
 * Holds one static death counter that all scripts share, starting at zero.
 */
using UnityEngine;

public class DamageManager : MonoBehaviour {
	public static int deadCount;
}
