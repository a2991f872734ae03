using UnityEngine;

public class RotatingSmall : MonoBehaviour {

    // Update is called once per frame
    void Update () {
		// Spins 1000 degrees per second about the negative X axis.
		transform.Rotate(Vector3.left * 1000 * Time.deltaTime);
	}
}
