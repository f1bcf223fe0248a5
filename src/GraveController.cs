/*
 * Places a marker at the best distance reached so far, or hides it when none is recorded, and
 * posts a localised alert when the player touches it.
 */
using UnityEngine;

public class GraveController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(GameControl._instance.bestDistanceAchieved == 0){
			this.transform.gameObject.SetActive(false);
		}
		else {
			this.transform.position = new Vector3(GameControl._instance.bestDistanceAchieved,this.transform.position.y, this.transform.position.z);
		}
		
	}

	void OnTriggerEnter2D(Collider2D collision){
		if(collision.transform.tag == "Player"){
			NotificationCenter.DefaultCenter().PostNotification (this, "GameplayAlert",MultiLanguage._instance.getLiteral("gamePlay.bestDistanceReached"));
		}
	}
}
