/*
 * Keeps the camera trailing the object named Player at a fixed offset and can overlay a fading
 * random shake started through Shake. Each frame Update recomputes the target, eases x and y
 * toward it separately, writes the position, then adds jitter while the shake timer runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraController : MonoBehaviour {
	GameObject player;
	Vector3 positionCorrection = new Vector3(7, 6, -60);
	public Vector3 positionToAchieve;
	public float Xpos;
	public float Ypos;
	float shakeAmount = 0.7f;
	float decreaseFactor = 1f;
	float timeToShake;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
		positionToAchieve = player.transform.position + positionCorrection;
		Xpos = player.transform.position.x;
		Ypos = player.transform.position.y;
		timeToShake = 0;
		shakeAmount = 0.7f;
		decreaseFactor = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		positionToAchieve = player.transform.position + positionCorrection;
		Xpos = Mathf.Lerp (Xpos, positionToAchieve.x, Time.deltaTime * 4);
		// Caps the target height at 10; y then rises gently (rate 1.1) but falls quickly (rate
		// 16).
		if (positionToAchieve.y > 10) {
			positionToAchieve.y = 10;
		}
		if (Ypos < positionToAchieve.y) {
			Ypos = Mathf.Lerp (Ypos, positionToAchieve.y, Time.deltaTime * 1.1f);
		} else {
			Ypos = Mathf.Lerp (Ypos, positionToAchieve.y, Time.deltaTime * 16f);
		}

		transform.position = new Vector3(Xpos, Ypos, positionToAchieve.z);

		if (timeToShake > 0)
		{
			// The amplitude is multiplied every frame, so a decrease of 0.9 leaves about 0.35 of
			// it after ten frames.
			shakeAmount = shakeAmount * decreaseFactor;
			transform.localPosition = transform.position + Random.insideUnitSphere * shakeAmount;
			timeToShake -= Time.deltaTime;
		}
		else
		{
			timeToShake = 0f;
			transform.position = transform.position;
		}
	}

	void FixedUpdate() {
	}

	public void Shake(float time, float power, float decrease) {
		timeToShake = time;
		shakeAmount = power;
		decreaseFactor = decrease;

	}
}
