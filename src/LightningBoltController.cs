using UnityEngine;

public class LightningBoltController : MonoBehaviour {

	public int damage;
	public float rotationSpeed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Rotates by a fixed amount each frame, so spin speed depends on frame rate.
		this.transform.Rotate(0f, 0f, rotationSpeed); 
	}
}
