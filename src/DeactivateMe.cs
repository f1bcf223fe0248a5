/*
 * Switches its own GameObject off in its first Start, until something sets it active again.
 */
using UnityEngine;

public class DeactivateMe : MonoBehaviour {

	void Start () {
        this.gameObject.SetActive(false);
	}
	
}
