/*
 * Animates a coin pop-up. The coin starts at zero scale, grows and drifts toward a random nearby
 * point, then for its last two seconds shrinks while flying to the object named
 * "MoneyBucketPosition", and finally destroys itself.
 */
using UnityEngine;

public class PopUpAnimation : MonoBehaviour {

	Vector3 positionToAchieve;
	Vector3 moneyBucketPosition;

	float timeToRestoreSize;
	float timeToBucket;
	
	// Use this for initialization
	void Start () {
		timeToRestoreSize = 0.5f;
		// The int overload of Random.Range excludes its maximum, so the x and y offsets run from
		// -50 to 49.
		positionToAchieve = transform.position + new Vector3 (Random.Range (-50, 50), Random.Range (-50, 50), Random.Range (-10, -60));
		transform.localScale = Vector3.zero;
		// Overwrites the 0.5 set above. The random 2 to 3 value is both the length of the grow
		// phase and the Lerp speed factor.
		timeToRestoreSize = Random.Range(2f,3f);
		moneyBucketPosition = GameObject.Find ("MoneyBucketPosition").transform.position;
		// With 2.5, the coin grows for 2.5 s, flies to the bucket for 2 s, and is destroyed once
		// the timer drops below zero, at about 4.5 s.
		timeToBucket = 2 + timeToRestoreSize;
	}
	
	// Update is called once per frame
	void Update () {
		timeToBucket -= Time.deltaTime;
		if(timeToBucket >= 2){
			AudioManager.instance.PlayOnlyOneSfx (eSfx.uiMoney);
			transform.localScale = Vector3.Lerp (transform.localScale, new Vector3(40,2,40), Time.deltaTime * timeToRestoreSize);
			transform.position = Vector3.Lerp (transform.position, positionToAchieve, Time.deltaTime * timeToRestoreSize);
		}else{
			transform.position = Vector3.Lerp (transform.position, moneyBucketPosition, Time.deltaTime * 3);
			transform.localScale = Vector3.Lerp (transform.localScale, Vector3.zero, Time.deltaTime * 3);
			if(timeToBucket < 0){
				Destroy(this.gameObject);
			}
		}
	}
}
