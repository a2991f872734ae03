using UnityEngine;

public class RotatingOuter : MonoBehaviour {

    // Update is called once per frame
    void Update () {
		// Spins 100 degrees per second about +Z, the opposite way to RotatingInner.
		transform.Rotate(Vector3.forward * 100 * Time.deltaTime);
	}
}
