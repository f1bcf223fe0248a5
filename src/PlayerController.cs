/*
 * Drives the runner character. Start scales the movement stats by the equipped feet item, turns on
 * health regen for one back item and zeroes the per-run counters in GameControl. Update runs once
 * per frame: it ticks the timers, samples ground contact and input, fires the equipped weapon and
 * its delayed follow-up shots, then calls SpeedUp. FixedUpdate turns the jump and jetpack flags
 * that Update set into forces on the Rigidbody2D and clamps the velocity. OnTriggerEnter2D
 * subtracts life on hits and calls KillPlayer at zero or below, while DistanceTraveledChanged
 * splits the x distance into ground and air segments whenever contact changes.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	private ParticleSystem particleSystem;

	private Animator animator;
	private Rigidbody2D rigidBody2D;
	/// <summary>
	/// Child transform; the segment from the player's pivot to it is the ground probe used by both
	/// linecasts in Update.
	/// </summary>
	private Transform groundCheck;

	/// <summary>
	/// Ground contact from the last Update, also compared against a fresh linecast before it is
	/// overwritten to detect landing and take-off.
	/// </summary>
	public bool grounded			= false;
	/// <summary>
	/// Set in Update and consumed and cleared by the next FixedUpdate, so one press yields one jump
	/// impulse.
	/// </summary>
	public bool jump              	= false;
	/// <summary>
	/// True on every frame Jump is held; its previous-frame value blocks a new jump while
	/// thrusting.
	/// </summary>
	public bool jetpack             = false;

	/// <summary>
	/// Speed caps enforced in FixedUpdate and scaled in Start by the feet item, e.g. Speedy gives
	/// 6.5 × 1.3 = 8.45.
	/// </summary>
	private float maxSpeed          = 6.5f;
	private float maxVSpeed         = 9.5f;
	/// <summary>
	/// Public values can be set in the inspector, so Start scales whatever value is serialized, not
	/// necessarily these defaults.
	/// </summary>
	public float jumpPower         	= 700.0f;
	public float runPower           = 180.0f;
	private float jetpackPower		= 40.1f;
	/// <summary>
	/// Invulnerability timer: it counts down every frame, hits are processed only while it is below
	/// zero, and each hit sets it to 0.75 s.
	/// </summary>
	public float timeToCollide      = 0.0f;
	/// <summary>
	/// Keeps the Shooting animator flag on for kTimeToAnimShoot seconds after the last shot.
	/// </summary>
	private float timeToAnimShoot	= 0.0f;
	private float kTimeToAnimShoot  = 1.5f;
	/// <summary>
	/// Counts down to the delayed extra shots of the multi-shot weapons; zero or below means
	/// nothing is pending.
	/// </summary>
	private float timeToMultishoot	= 0.0f;
	private bool shootDouble		= false;

	/// <summary>
	/// Requests the middle shot of a triple burst; it is cleared once the timer is at or below 0.15
	/// s.
	/// </summary>
	private bool shootTriple		= false;
	public GameObject drone;

	private bool backPackRegen      	= false;
	private float kTimeToRegen			= 2.0f;
	private float timeToRegen			= 2.0f;

	/// <summary>
	/// Full-path hashes compared with stateInfo: the jump animation starts only from fast_run, and
	/// hits are ignored in the two stumble states.
	/// </summary>
	private int runStateHash          = Animator.StringToHash("Base Layer.fast_run");
	private int stunRunStateHash      = Animator.StringToHash("Base Layer.jogging_stumble");
	private int stunRunJumpStateHash  = Animator.StringToHash("Base Layer.injured_run_jump");

	/// <summary>
	/// Sampled in each Update and read by FixedUpdate and the trigger handler, which therefore see
	/// the latest frame's state.
	/// </summary>
	private AnimatorStateInfo stateInfo;

	// shooting
	public GameObject bulletBlue;
	public GameObject bulletGreen;
	public GameObject bulletYellow;
	public GameObject bulletIntenseBlue;
	public GameObject bulletRed;
	public GameObject bulletIntenseRed;
	public GameObject xplosion;

	/// <summary>
	/// Set to 20 in Start; regen never raises it above 20, and FixedUpdate stops moving the player
	/// at 0 or below.
	/// </summary>
	public int life;
	/// <summary>
	/// Held state of the on-screen buttons, written from outside; the Released pair below keeps
	/// last frame's state so new presses can be detected.
	/// </summary>
	public bool JumpUIButtonPressed = false;
	public bool FireUIButtonPressed = false;
	private bool jumpUIButtonReleased = true;
	private bool fireUIButtonReleased = true;
	/// <summary>
	/// x positions where the current ground segment and flying segment began.
	/// </summary>
	private float distanceGroundTraveled = 0.0f;
	private float distanceFliyingTraveled = 0.0f;

	private int itSpeedUp = 1;
	public float timeToSpeedUp  	= 60.0f;
	public float runPowerUp  		= 20.0f;
	/// <summary>
	/// Extra run force that SpeedUp adds on top of runPower.
	/// </summary>
	public float runPowerAux  		= 0.0f;
	public float runPowerMax  		= 500.0f;
	/// <summary>
	/// Seconds since the last speed-up, not since the run began, because SpeedUp resets it.
	/// </summary>
	private float gametime			= 0.0f;

	void Start () {
		// Restores normal time flow at the start of each run.
		Time.timeScale = 1.0f;

		particleSystem = GameObject.Find ("JetpackParticleGameObject").GetComponent<ParticleSystem>();
		// Jetpack particles stay off until Jump is held.
		particleSystem.enableEmission = false; 

		animator = gameObject.GetComponentInChildren<Animator>();
		rigidBody2D = gameObject.GetComponent<Rigidbody2D>();
		groundCheck = transform.Find("groundCheck");
		life = 20;

		JumpUIButtonPressed			= false;
		FireUIButtonPressed			= false;
		jumpUIButtonReleased		= true;
		fireUIButtonReleased		= true;

		// Each feet item scales the five movement stats; any string not listed gets the default
		// 0.9 factor on all of them, e.g. runPower 180 becomes 162.
		switch (GameControl._instance.statsEquippedFeet)
		{
		case "Inventory_Shop_Feet_Standard":
			maxSpeed = maxSpeed * 1.0f;
			maxVSpeed = maxVSpeed * 1.0f;
			jumpPower = jumpPower * 1.0f;
			runPower = runPower * 1.0f;
			jetpackPower = jetpackPower * 1.0f;
			break;
		case "Inventory_Shop_Feet_Slowly":
			maxSpeed = maxSpeed * 0.70f;
			maxVSpeed = maxVSpeed * 1.0f;
			jumpPower = jumpPower * 1.0f;
			runPower = runPower * 1.2f;
			jetpackPower = jetpackPower * 1.0f;			
			break;
		case "Inventory_Shop_Feet_Speedy":
			maxSpeed = maxSpeed * 1.30f;
			maxVSpeed = maxVSpeed * 1.0f;
			jumpPower = jumpPower * 1.0f;
			runPower = runPower * 1.1f;
			jetpackPower = jetpackPower * 1.0f;			
			break;
		case "Inventory_Shop_Feet_Hermes":
			maxSpeed = maxSpeed * 1.20f;
			maxVSpeed = maxVSpeed * 1.10f;
			jumpPower = jumpPower * 0.9f;
			runPower = runPower * 1.0f;
			jetpackPower = jetpackPower * 1.20f;			
			break;
		case "Inventory_Shop_Feet_IronMan":
			maxSpeed = maxSpeed * 0.80f;
			maxVSpeed = maxVSpeed * 1.20f;
			jumpPower = jumpPower * 0.8f;
			runPower = runPower * 1.0f;
			jetpackPower = jetpackPower * 1.40f;			
			break;
		case "Inventory_Shop_Feet_What":
			maxSpeed = maxSpeed * 1.0f;
			maxVSpeed = maxVSpeed * 1.30f;
			jumpPower = jumpPower * 1.4f;
			runPower = runPower * 1.0f;
			jetpackPower = jetpackPower * 0.90f;			
			break;
		default:
			maxSpeed = maxSpeed * 0.90f;
			maxVSpeed = maxVSpeed * 0.9f;
			jumpPower = jumpPower * 0.9f;
			runPower = runPower * 0.9f;
			jetpackPower = jetpackPower * 0.90f;			
			break;
		}

		backPackRegen		= false;
		kTimeToRegen		= 2.0f;
		timeToRegen			= kTimeToRegen;
		
		// Only this back item turns on regeneration, at one life every kTimeToRegen seconds.
		if (GameControl._instance.statsEquippedBack == "Inventory_Shop_Back_Nano1")
		{
			backPackRegen      	= true;
			timeToRegen			= kTimeToRegen;
		}

		
		// Both segment markers start at the spawn x, so distances are counted from here.
		distanceGroundTraveled = transform.position.x;
		distanceFliyingTraveled = transform.position.x;
		// Per-run totals live in GameControl and are zeroed here for each new run.
		GameControl._instance.gameplayBonusEarned			= 1;
		GameControl._instance.gameplayFliyingEnemiesKilled	= 0;
		GameControl._instance.gameplayGroundEnemiesKilled	= 0;
		GameControl._instance.gameplayRunningDistanceTraveled	= 0.0f;
		GameControl._instance.gameplayFlyingDistanceTraveled	= 0.0f;
	}

	void Update () {		
		gametime += Time.deltaTime;

		timeToCollide -= Time.deltaTime;
		timeToAnimShoot -= Time.deltaTime;

		// With a 2 s period and a cap of 20, life climbs from 14 back to 20 in about 12 s if no
		// further hits land.
		if (backPackRegen)
		{
        	timeToRegen -= Time.deltaTime;
			if (timeToRegen < 0.0f)
			{
				timeToRegen	= kTimeToRegen;
				if (life < 20)
				{
					life++;
					NotificationCenter.DefaultCenter().PostNotification(this, "LifeChanged", life);
				}
			}
		}

		// The flag drops 1.5 s after the most recent shot, because every shot resets the timer.
		if (timeToAnimShoot < 0.0f)
		{
			animator.SetBool("Shooting", false);
		}

		stateInfo = animator.GetCurrentAnimatorStateInfo(0);

		// A mismatch with the fresh linecast means take-off or landing; !grounded is true exactly
		// on landing, which closes the flying segment.
		if (grounded != Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground")))
		{
			DistanceTraveledChanged(!grounded);
		}

		grounded = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground"));
		
		if(Input.GetButtonDown("Jump") || JumpUIButtonPressed)
		{
			// jetpack still holds last frame's value because it is updated below, so holding the
			// button jumps once and then only thrusts.
			if (grounded && jumpUIButtonReleased && !jetpack)
			{
            	jump = true;
            	NotificationCenter.DefaultCenter().PostNotification(this, "HasJumped");
        	}
		}

		// Holding Jump (key or UI) keeps thrust, its sfx and the particles on; on release, an
		// object with that sfx name is destroyed if present and both are switched off.
		if (Input.GetButton("Jump") || JumpUIButtonPressed) {
            jetpack = true;
            AudioManager.instance.PlayOnlyOneSfx(eSfx.jetPack);
            particleSystem.enableEmission = true; 
        } else {

	    	if (GameObject.Find("SFX: sfx_JetPack1")) {
		  		Destroy(GameObject.Find("SFX: sfx_JetPack1"));
			}
			jetpack = false;
			particleSystem.enableEmission = false; 			
        }

		animator.SetBool("Grounded", grounded);

		// Fires once per press of the UI fire button, since fireUIButtonReleased holds last
		// frame's state. An active drone fires alongside the player.
		if (FireUIButtonPressed && fireUIButtonReleased)
		{
			if (drone != null && drone.activeSelf == true) {
				drone.GetComponent<DroneController>().Fire();
			}
			GameObject objBullet;
			// Bullet prefab, damage (1 to 3) and pattern follow the equipped weapon string; every
			// shot spawns at the same offset and passes the player as its creator.
			switch (GameControl._instance.statsEquippedWeapon){
			case "Inventory_Shop_Weapon_PlasmaMK1":
				// blue
				objBullet = Instantiate(bulletBlue, transform.position + new Vector3(1.0f, 1.75f, 0.0f), Quaternion.identity) as GameObject;
				objBullet.GetComponent<BulletController>().SetBullet(new Vector2(40.0f, 0.0f), 1, transform.gameObject);
				AudioManager.instance.PlaySfx(eSfx.shootSoft);
				break;
			case "Inventory_Shop_Weapon_PlasmaMK2":
				// green
				objBullet = Instantiate(bulletGreen, transform.position + new Vector3(1.0f, 1.75f, 0.0f), Quaternion.identity) as GameObject;
				objBullet.GetComponent<BulletController>().SetBullet(new Vector2(40.0f, 0.0f), 2, transform.gameObject);
				AudioManager.instance.PlaySfx(eSfx.shootSoft);
				break;
			case "Inventory_Shop_Weapon_PlasmaMK3":
				// yellow
				objBullet = Instantiate(bulletYellow, transform.position + new Vector3(1.0f, 1.75f, 0.0f), Quaternion.identity) as GameObject;
				objBullet.GetComponent<BulletController>().SetBullet(new Vector2(40.0f, 0.0f), 3, transform.gameObject);
				AudioManager.instance.PlaySfx(eSfx.shootSoft);
				break;
			case "Inventory_Shop_Weapon_PlasmaMK4":
				// green double
				objBullet = Instantiate(bulletGreen, transform.position + new Vector3(1.0f, 1.75f, 0.0f), Quaternion.identity) as GameObject;
				objBullet.GetComponent<BulletController>().SetBullet(new Vector2(40.0f, 0.0f), 2, transform.gameObject);
				AudioManager.instance.PlaySfx(eSfx.shootSoft);
				// MK4 queues one more green shot 0.15 s later.
				timeToMultishoot = 0.15f;
				break;
			case "Inventory_Shop_Weapon_PlasmaMK5":
				// green triple
				objBullet = Instantiate(bulletGreen, transform.position + new Vector3(1.0f, 1.75f, 0.0f), Quaternion.identity) as GameObject;
				objBullet.GetComponent<BulletController>().SetBullet(new Vector2(40.0f, 0.0f), 2, transform.gameObject);
				AudioManager.instance.PlaySfx(eSfx.shootSoft);
				// MK5 queues two more shots: one when the timer reaches 0.15 s and one when it
				// reaches zero.
				timeToMultishoot = 0.30f;
				shootTriple = true;
				break;
			case "Inventory_Shop_Weapon_PlasmaMK6":
				// blue + green + blue
				objBullet = Instantiate(bulletGreen, transform.position + new Vector3(1.0f, 1.75f, 0.0f), Quaternion.identity) as GameObject;
				objBullet.GetComponent<BulletController>().SetBullet(new Vector2(40.0f, 0.0f), 2, transform.gameObject);
				GameObject objBullet2 = Instantiate(bulletBlue, transform.position + new Vector3(1.0f, 1.75f, 0.0f), Quaternion.identity) as GameObject;
				objBullet2.GetComponent<BulletController>().SetBullet(new Vector2(40.0f, 10.0f), 1, transform.gameObject);
				GameObject objBullet3 = Instantiate(bulletBlue, transform.position + new Vector3(1.0f, 1.75f, 0.0f), Quaternion.identity) as GameObject;
				objBullet3.GetComponent<BulletController>().SetBullet(new Vector2(40.0f, -10.0f), 1, transform.gameObject);
				// MK6 fires a green shot plus two blue shots at ±10 vertical velocity at once,
				// then queues the same two delayed green shots as MK5.
				timeToMultishoot = 0.30f;
				shootTriple = true;
				break;
			default:
				// intense blue
				objBullet = Instantiate(bulletIntenseBlue, transform.position + new Vector3(1.0f, 1.75f, 0.0f), Quaternion.identity) as GameObject;
				objBullet.GetComponent<BulletController>().SetBullet(new Vector2(30.0f, 0.0f), 1, transform.gameObject);
				AudioManager.instance.PlaySfx(eSfx.shootSoft);
				break;
			}
			animator.SetBool("Shooting", true);
			timeToAnimShoot = kTimeToAnimShoot;
		}

		// The timer is decremented in the same frame it was set. For example, MK5 at 60 fps drops
		// from 0.30 to about 0.28 at once, the middle shot fires on the first frame at or below
		// 0.15, and the last shot fires at zero or below.
		if (timeToMultishoot > 0)
		{
			timeToMultishoot = timeToMultishoot - Time.deltaTime;
			if (timeToMultishoot <= 0)
			{
				GameObject objBullet2 = Instantiate(bulletGreen, transform.position + new Vector3(1.0f, 1.75f, 0.0f), Quaternion.identity) as GameObject;
				objBullet2.GetComponent<BulletController>().SetBullet(new Vector2(40.0f, 0.0f), 2, transform.gameObject);
				AudioManager.instance.PlaySfx(eSfx.shootSoft);
			}
			else if (timeToMultishoot <= 0.15f) 
			{
				if (shootTriple)
				{
					GameObject objBullet3 = Instantiate(bulletGreen, transform.position + new Vector3(1.0f, 1.75f, 0.0f), Quaternion.identity) as GameObject;
					objBullet3.GetComponent<BulletController>().SetBullet(new Vector2(40.0f, 0.0f), 2, transform.gameObject);
					AudioManager.instance.PlaySfx(eSfx.shootSoft);
				}
				// Cleared on every frame in this window, so MK4, which never sets it, gets only
				// its final shot.
				shootTriple = false;
			}
		}


		
		// Stored after all input handling so the next frame compares against this frame's state.
		if (FireUIButtonPressed)
			fireUIButtonReleased = false;
		else
			fireUIButtonReleased = true;

		if (JumpUIButtonPressed)
			jumpUIButtonReleased = false;
		else
			jumpUIButtonReleased = true;

		SpeedUp();
	}

	/// <summary>
	/// Skipped once life is zero or below, so after death no more force is added.
	/// </summary>
	void FixedUpdate() {
		//only move when game is not over
		if(life > 0) {
			// right movement
			rigidBody2D.AddForce(Vector2.right * (runPower + runPowerAux));

			// Caps speed by overwriting the velocity after the force while keeping its sign, so
			// runPowerAux speeds up acceleration but never raises the cap.
			if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) > maxSpeed) {
				GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Sign(GetComponent<Rigidbody2D>().velocity.x) * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
			}

			if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) > maxVSpeed) {
				GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, Mathf.Sign(GetComponent<Rigidbody2D>().velocity.y) * maxVSpeed);
			}

			// jump
			if (jump) {
				// The jump animation plays only from the fast_run state on the ground; the upward
				// force is applied either way.
				if (grounded && stateInfo.fullPathHash == runStateHash) {
					animator.SetBool("Jump", true);
				} else {
					animator.SetBool("Jump", false);
				}
				GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpPower));
				
				// Cleared after one physics step so the impulse is applied once per press.
				jump = false;
			} else {
				animator.SetBool("Jump", false);
			}

			if (jetpack) {
				animator.SetBool("Jetpacking", true);
				// Thrust is a steady force on every physics step, 40.1 before feet scaling, and
				// vertical speed stays capped by maxVSpeed.
				GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jetpackPower));
			} else {
				animator.SetBool("Jetpacking", false);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D collision) {
		// Hits count only after the 0.75 s window from the previous hit has run out, and never
		// during the stumble animations.
		if (timeToCollide < 0.0f) 
		{
			if (collision.transform.tag == "Trap" 
				 && stateInfo.fullPathHash != stunRunStateHash 
				 && stateInfo.fullPathHash != stunRunJumpStateHash) 
			{
				AudioManager.instance.PlaySfx(eSfx.hitElectric);
				timeToCollide = 0.75f;
				animator.SetTrigger("Hitted");
				Instantiate(xplosion, transform.Find("Damage").position, Quaternion.identity);
				// Traps cost 2 life and stay in place; enemies cost 1 and are destroyed.
				life = life - 2;
				NotificationCenter.DefaultCenter().PostNotification(this, "LifeChanged", life);
				
				Camera.main.GetComponent<CameraController> ().Shake (1.0f, 1.0f, 0.9f);
				} 
			else if (collision.transform.tag == "Enemy" 
				 && stateInfo.fullPathHash != stunRunStateHash 
				 && stateInfo.fullPathHash != stunRunJumpStateHash) 
			{
				AudioManager.instance.PlaySfx(eSfx.hitGround);
				timeToCollide = 0.75f;
				animator.SetTrigger("Hitted");
				Destroy(collision.gameObject);
				Instantiate(xplosion, transform.Find("Damage").position, Quaternion.identity);
				life--;
				NotificationCenter.DefaultCenter().PostNotification(this, "LifeChanged", life);

				Camera.main.GetComponent<CameraController> ().Shake (1.0f, 1.0f, 0.9f);
				} 
			else if (collision.transform.tag == "Bullet" 
			   && stateInfo.fullPathHash != stunRunStateHash 
			   && stateInfo.fullPathHash != stunRunJumpStateHash
			   && collision.transform.gameObject.GetComponent<BulletController>().creator != null
			   && collision.transform.gameObject.GetComponent<BulletController>().creator.tag != "Dron") 
			{
				// Bullets need a creator whose tag is not Dron, and their damage comes from the
				// bullet. Destroy takes effect at the end of the frame, so the damage read below
				// still works.
				AudioManager.instance.PlaySfx(eSfx.hitElectric);
				timeToCollide = 0.75f;
				animator.SetTrigger("Hitted");
				Destroy(collision.gameObject);
				Instantiate(xplosion, transform.Find("Damage").position, Quaternion.identity);
				life = life - collision.gameObject.GetComponent<BulletController>().damage;
				NotificationCenter.DefaultCenter().PostNotification(this, "LifeChanged", life);

				Camera.main.GetComponent<CameraController> ().Shake (1.0f, 1.0f, 0.9f);
				}

			// Death is checked only inside the invulnerability check, right after a possible hit.
			if (life <= 0) {
				KillPlayer();
			}
		}

	}

	/// <summary>
	/// Ends the run: resets the speed-up, closes the current distance segment, shows the end screen
	/// and saves a new best distance (whole units of x).
	/// </summary>
	public void KillPlayer()
	{
		runPowerAux = 0.0f;
		itSpeedUp = 1;
		// Passing !grounded closes whichever segment is open at death: the ground segment if
		// running, the flying one if airborne.
		DistanceTraveledChanged(!grounded);
		GameObject.Find("GamePlay_Canvas").GetComponentInChildren<GamePlayUIScript>().GameFinished();
		// Compares the truncated x, so 123.9 counts as 123, and saves only on a new record.
		if ((int)transform.position.x > GameControl._instance.bestDistanceAchieved)
		{
			GameControl._instance.bestDistanceAchieved = (int)transform.position.x;
			GameControl._instance.Save();
		}
	}

	/// <summary>
	/// Closes the segment that just ended and opens the other. With ground true (just landed) the
	/// span since the last take-off is added to the flying total, e.g. flying-marker 10, x 25 adds
	/// 15.
	/// </summary>
	public void DistanceTraveledChanged(bool ground) 
	{
			
		if (ground){
			distanceGroundTraveled = transform.position.x;
			GameControl._instance.gameplayFlyingDistanceTraveled += transform.position.x - distanceFliyingTraveled;
			NotificationCenter.DefaultCenter().PostNotification(this, "DistanceFliyingTraveled", transform.position.x - distanceFliyingTraveled);
			distanceFliyingTraveled = transform.position.x;
		} else {
			// Take-off case, e.g. ground marker 4 and x 10 adds 6 to the running total.
			distanceFliyingTraveled = transform.position.x;
			GameControl._instance.gameplayRunningDistanceTraveled += transform.position.x - distanceGroundTraveled;
			NotificationCenter.DefaultCenter().PostNotification(this, "DistanceGroundTraveled",transform.position.x - distanceGroundTraveled );
			distanceGroundTraveled = transform.position.x;
		}

	}

	/// <summary>
	/// Every timeToSpeedUp seconds adds runPowerUp to the extra run force, until the base and extra
	/// force together reach runPowerMax.
	/// </summary>
	public void SpeedUp()
	{
		// With runPower 180 and a step of 20, 16 increments reach exactly 500 and then stop; with
		// Speedy's 198 the 16th step gives 518, because the check comes before the addition.
		if (runPower + runPowerAux < runPowerMax)
		{
			if (gametime > timeToSpeedUp)
			{
				// Reset to zero rather than reduced by the period, so any time beyond
				// timeToSpeedUp is dropped.
				gametime = 0.0f;
				itSpeedUp++;
				runPowerAux  		= runPowerAux + runPowerUp;

				NotificationCenter.DefaultCenter().PostNotification(this, "GameplaySpeedAlert");
			}
		} 
	}

}
