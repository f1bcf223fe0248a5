/*
 * Gives a fired projectile its velocity, damage and shooter through SetBullet, then destroys the
 * projectile once five seconds of frame time have passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletController : MonoBehaviour {

	float timeToDestroy = 5f;

	public GameObject creator;
	public int damage;

	// Update is called once per frame
	void Update () {
		timeToDestroy -= Time.deltaTime;

		if (timeToDestroy < 0) {
			Destroy (this.transform.gameObject);
		}
	}

	public void SetBullet(Vector2 direction, int damage, GameObject creator) {
		GetComponent<Rigidbody2D> ().velocity = direction;
		this.damage = damage;
		this.creator = creator;
	}
}
