/*
 * Trails 24 units behind the player on x and removes what it touches. Traps and enemies go at
 * once. Level pieces go one step late: the previously touched piece is destroyed when the next
 * arrives, and ScenarioDestroyed is posted so a new piece is built ahead.
 */
using UnityEngine;

public class DestroyerController : MonoBehaviour {
	GameObject player;

	[HideInInspector]
	public GameObject lastPart;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
	}

	void Update () {
		transform.position = new Vector3 (player.transform.position.x - 24, transform.position.y, transform.position.z);
	}	
	
	void OnTriggerEnter2D (Collider2D collider) {

		// Until a first piece is recorded, only piece tags are kept; traps and enemies met before
		// then are left alone.
		if (lastPart == null) {
			if (collider.gameObject.tag == "TransitionScenario" || collider.gameObject.tag == "RandomScenario") {
				lastPart = collider.gameObject;
			} else {
				return;
			}

		} else if (collider.gameObject.tag == "TransitionScenario") {
			NotificationCenter.DefaultCenter ().PostNotification (this, "ScenarioDestroyed", 48);
			Destroy (lastPart); 
			lastPart = collider.gameObject;
		
		} else if (collider.gameObject.tag == "RandomScenario") {
			NotificationCenter.DefaultCenter ().PostNotification (this, "ScenarioDestroyed", 16);
			Destroy (lastPart);
			lastPart = collider.gameObject;
		} else if (collider.gameObject.tag == "Trap") {
			Destroy (collider.gameObject);
		} else if (collider.gameObject.tag == "Enemy") {
			Destroy (collider.gameObject);
		}

	}
}
