/*
 * Each time this object is enabled, moves it to its parent's last sibling slot.
 */
using UnityEngine;

public class BringToFront : MonoBehaviour {

	void OnEnable(){
		this.transform.SetAsLastSibling ();
	}
}
