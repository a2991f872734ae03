/*
 * Holds one static flag that every script shares, false at start.
 */
using UnityEngine;

public class GunHanddle : MonoBehaviour {
	public static bool shoudFire;
}
