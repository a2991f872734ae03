/*
 * Holds one static flag shared by every script; it starts false.
 */
using UnityEngine;

public class FPSInputControllerMobile : MonoBehaviour {
	public static bool isDraw;
}
