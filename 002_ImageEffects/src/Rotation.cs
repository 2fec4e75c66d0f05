using UnityEngine;

public class Rotation : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
	
		// Spins 10 degrees per second around the local up axis, independent of frame rate.
		transform.Rotate (Vector3.up * Time.deltaTime * 10);

	}
}
