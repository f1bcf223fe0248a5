/*
 * Drives a flying enemy. It drifts between four scene markers found by name. It fires leftward on
 * a timer, but only while its renderer is inside the main camera's view. It takes damage only from
 * bullets not fired by an enemy. When its life runs out it screams, counts the kill in
 * GameControl, posts AirEnemyDefeated, spawns an explosion and shakes the camera.
 */
using UnityEngine;

public class EnemyAirController : MonoBehaviour {

	private Animator animator;
	private Rigidbody2D rigidBody2D;

	private float kTimeToShoot;
	public float timeToShoot;
	public GameObject bullet;
	public GameObject xplosion;
	public GameObject sparks;

	public int life = 10;
	private bool dead;

	private GameObject position1;
	private GameObject position2;
	private GameObject position3;
	private GameObject position4;

	private GameObject positionToAchieve;
	private float timeToChangePosition;
	public float kTimeToChangePosition;

	// Use this for initialization
	void Start () {
		this.animator = this.gameObject.GetComponentInChildren<Animator>();
		this.rigidBody2D = this.gameObject.GetComponent<Rigidbody2D>();
		// The inspector value becomes the reload interval; the first shot uses the fixed 2-second
		// delay set below instead.
		this.kTimeToShoot = this.timeToShoot;

		this.animator.SetBool("Grounded", true);

		this.timeToShoot = 2f;

		// Each enemy scales its wander interval by a random 0.9 to 1.5, so enemies spawned
		// together pick new targets at different times.
		this.kTimeToChangePosition *= Random.Range(0.9f, 1.5f);
		this.timeToChangePosition = kTimeToChangePosition;

		this.position1 = GameObject.Find("Position1");
		this.position2 = GameObject.Find("Position2");
		this.position3 = GameObject.Find("Position3");
		this.position4 = GameObject.Find("Position4");

		// Integer Random.Range excludes the upper bound, so 0 to 3 picks exactly one of the four
		// markers; Update reads the chosen marker's transform, so each must exist in the scene.
		switch(Random.Range(0, 4)){
		case 0:
			this.positionToAchieve = this.position1;
			break;
		case 1:
			this.positionToAchieve = this.position2;
			break;
		case 2:
			this.positionToAchieve = this.position3;
			break;
		case 3:
			this.positionToAchieve = this.position4;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
  		// The shot countdown only runs while visible, so an off-screen enemy keeps its remaining
  		// delay until it comes into view.
  		if (GeometryUtility.TestPlanesAABB(planes, this.GetComponentInChildren<Renderer>().bounds)){
			this.timeToShoot -= Time.deltaTime;
			if(this.timeToShoot < 0f){
				this.timeToShoot = this.kTimeToShoot;
				GameObject b = (GameObject)Instantiate(this.bullet, this.transform.position + new Vector3(-1f, 0f, 0f), Quaternion.identity);
				b.GetComponent<BulletController>().SetBullet(new Vector2(-15f,0f), 3, this.gameObject);
				this.animator.SetBool("Shooting", true);
				AudioManager.instance.PlaySfx(eSfx.shootHard);
			}
		}

		this.timeToChangePosition -= Time.deltaTime;

		// The blend factor grows as the countdown shrinks: with an interval of 4 and 2 seconds
		// left it is 2×deltaTime, so the approach speeds up toward the end of each interval.
		this.transform.position = Vector3.Lerp(
			this.transform.position,
			positionToAchieve.transform.position,
			kTimeToChangePosition/timeToChangePosition * Time.deltaTime
		);

		// When the interval runs out a new marker is drawn, possibly the same one, and the
		// countdown restarts.
		if(this.timeToChangePosition < 0f){
			switch(Random.Range(0, 4)){
				case 0:
					this.positionToAchieve = this.position1;
					break;
				case 1:
					this.positionToAchieve = this.position2;
					break;
				case 2:
					this.positionToAchieve = this.position3;
					break;
				case 3:
					this.positionToAchieve = this.position4;
					break;
				}

				this.timeToChangePosition = this.kTimeToChangePosition;
		}

		
	}

	void OnTriggerEnter2D(Collider2D collision){
		// Only bullets whose creator exists and isn't tagged Enemy count, so enemy shots pass
		// through other enemies.
		if(collision.transform.tag == "Bullet" && collision.transform.gameObject.GetComponent<BulletController>().creator != null && collision.transform.gameObject.GetComponent<BulletController>().creator.tag != "Enemy"){
			this.animator.SetTrigger("Hitted");
			AudioManager.instance.PlaySfx(eSfx.hitGround);
			Instantiate(this.sparks, collision.gameObject.transform.position, Quaternion.identity);
			Destroy(collision.gameObject);
			// Damage is read after Destroy because destruction is deferred to the end of the
			// frame, so the bullet's component is still there.
			this.life -= collision.gameObject.GetComponent<BulletController>().damage;
		}

		// Checked on every trigger, not only bullet hits; dead keeps a second trigger before the
		// deferred Destroy from counting the kill again.
		if(this.life <= 0 && !this.dead){
			this.dead = true;
			AudioManager.instance.PlaySfx(eSfx.robotScream);
			// Destroy is deferred, so this transform is still usable for placing the explosion
			// below.
			Destroy(this.transform.gameObject);
			GameControl._instance.gameplayFliyingEnemiesKilled ++;
			NotificationCenter.DefaultCenter ().PostNotification (this, "AirEnemyDefeated");

			// XPLOSION
			Instantiate(this.xplosion, this.transform.position, Quaternion.identity);
			Camera.main.GetComponent<CameraController>().Shake(0.2f, 0.5f, 0.9f);
		}
	}
}
