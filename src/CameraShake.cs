/*
 * Jitters a transform around the local position it had when the component was enabled, for the
 * time given to Shake, with the amplitude multiplied by decreaseFactor each frame before snapping
 * back.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{

	public Transform camTransform;

	public float shake = 0f;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;

	Vector3 originalPos;

	void Awake()
	{
		// Falls back to this object's own transform when none is assigned.
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}

	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		if (shake > 0)
		{
			shakeAmount = shakeAmount * decreaseFactor;
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime;
		}
		else
		{
			shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}

	public void Shake(float time, float power, float decrease) {

		Debug.Log("Itsa me, shaking!");

		shake = time;
		shakeAmount = power;
		decreaseFactor = decrease;

	}
}
