/*
 * Keeps a drone beside the player: it follows the player's x at its starting offset, bobs up and
 * down between two heights, spins on its x axis and fires a bullet forward when Fire is called. At
 * Start it turns itself off unless that drone is the equipped back item.
 */
using UnityEngine;
using UnityEngine.UI;

public class DroneController : MonoBehaviour {

	public GameObject player;
	private Vector3 correctedPosition;

	private float duration;
	private Vector3 firstPos;
	private Vector3 lastPos;
	private Vector3 lerpPos;
	private float lerp;

	public GameObject bullet;

	// Use this for initialization
	void Start () {
		// Offset to the player is captured once, so Update keeps the drone at this x distance as
		// the player moves.
		this.correctedPosition = this.transform.position - player.transform.position;
		this.duration = 1.5f;
		this.firstPos = this.transform.position + new Vector3(0f,0.9f,0f);
		this.lastPos = this.transform.position + new Vector3(0f,-1.9f,0f);
		
		if(GameControl._instance.statsEquippedBack != "Inventory_Shop_Back_Drone1")
			this.transform.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	// PingPong runs 0 to 1.5 and back, so lerp goes 0 to 1 to 0; at Time.time 2.0 it is 1.0/1.5 ≈
	// 0.67, placing the target height two thirds of the way from +0.9 down to -1.9.
	this.lerp = Mathf.PingPong(Time.time, duration) /duration; 
		this.lerpPos = Vector3.Lerp (this.firstPos, this.lastPos, lerp);

		this.transform.position = Vector3.Lerp(
			this.transform.position,
			new Vector3(this.player.transform.position.x + correctedPosition.x, lerpPos.y, this.transform.position.z),
			Time.deltaTime * 4.5f
		);

		// The turn is applied per frame, not per second, so spin speed follows the frame rate.
		this.transform.Rotate(-5.77f,0f,0f);
	}

	public void Fire(){
		GameObject b = (GameObject)Instantiate(this.bullet, this.transform.position + new Vector3(9f, 0f, 0f), Quaternion.identity);
		b.GetComponent<BulletController>().SetBullet(new Vector2(45f,0f), 4, this.gameObject);
	}
}
