/*
 * Runs a ground enemy that walks left at a speed set once at Start. It shoots a red bullet
 * leftward on a timer, but only while visible to the main camera. It dies when bullet hits bring
 * its life to zero. Unlike the air enemy, it takes damage from any Bullet-tagged collider, whoever
 * fired it.
 */
using UnityEngine;

public class EnemyGroundController : MonoBehaviour {

	private Animator animator;
	private Rigidbody2D rigidBody2D;

	private float kTimeToShoot;
	public int bulletDamage;
	public float timeToShoot;
	public GameObject bulletRed;
	public float speed;
	public bool isBig;
	public GameObject xplosion;
	public GameObject sparks;

	public int life = 10;
	private bool dead;

	// Use this for initialization
	void Start () {
		this.animator = this.gameObject.GetComponentInChildren<Animator>();
		this.rigidBody2D = this.gameObject.GetComponent<Rigidbody2D>();
		this.kTimeToShoot = this.timeToShoot;

		this.animator.SetBool("Grounded", true);
		// Velocity is set only here; Update never changes it.
		this.rigidBody2D.velocity = new Vector2(-this.speed, 0f);

		// The first shot comes after 1 second; later shots use the inspector interval saved in
		// kTimeToShoot.
		this.timeToShoot = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
  		if (GeometryUtility.TestPlanesAABB(planes, this.GetComponentInChildren<Renderer>().bounds)){
			this.timeToShoot -= Time.deltaTime;
			if(this.timeToShoot < 0f){
				AudioManager.instance.PlaySfx(eSfx.shootHard);
				this.timeToShoot = this.kTimeToShoot;
				GameObject b = (GameObject)Instantiate(this.bulletRed, this.transform.position + new Vector3(-1f, 1.5f, 0f), Quaternion.identity);
				b.GetComponent<BulletController>().SetBullet(new Vector2(-15f,0f), this.bulletDamage, this.gameObject);
				this.animator.SetBool("Shooting", true);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D collision){
		if(collision.transform.tag == "Bullet"){
			this.animator.SetTrigger("Hitted");
			Destroy(collision.gameObject);
			Instantiate(this.sparks, collision.transform.position, Quaternion.identity);
			// Damage is still readable after Destroy because destruction is deferred to the end of
			// the frame.
			this.life -= collision.gameObject.GetComponent<BulletController>().damage;
		}

		// dead keeps a second trigger before the deferred Destroy from counting the kill again.
		if(this.life <= 0 && !this.dead){
			this.dead = true;
			Destroy(this.transform.gameObject);
			GameControl._instance.gameplayGroundEnemiesKilled ++;
			NotificationCenter.DefaultCenter ().PostNotification (this, "GroundEnemyDefeated");
			// XPLOSION
			Instantiate(this.xplosion, this.transform.position, Quaternion.identity);
			Camera.main.GetComponent<CameraController>().Shake(0.2f, 0.5f, 0.9f);
			// isBig only chooses which scream plays.
			if(!this.isBig){
				AudioManager.instance.PlaySfx(eSfx.robotScream);
			}
			else {
				AudioManager.instance.PlaySfx(eSfx.robotScreamBig);
			}
			
		}
		
	}
}
