/*
 * Spins the object about its local negative z axis at 50 degrees per second.
 */
using UnityEngine;

public class RotatingInner : MonoBehaviour {

    void Update () {
		transform.Rotate(-Vector3.forward * 50 * Time.deltaTime);
	}
}
