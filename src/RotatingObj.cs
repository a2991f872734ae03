using UnityEngine;

public class RotatingObj : MonoBehaviour {

    // Update is called once per frame
    void Update () {
		// Spins 1000 degrees per second about -Y, about 2.8 turns a second.
		transform.Rotate(-Vector3.up * 1000 * Time.deltaTime);
	}
}
