using UnityEngine;

public class SpinAnimation : MonoBehaviour {

	float rotationSpeed;

	// Use this for initialization
	void Start () {
		rotationSpeed = Random.Range(1f,5f);
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 1–5 degrees per frame, so the speed follows the frame rate.
		transform.Rotate(0, 0, rotationSpeed);
	}
}
