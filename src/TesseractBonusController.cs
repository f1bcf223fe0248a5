/*
 * Moves a spinning bonus pickup that bobs vertically and follows the player; on touching the
 * player it grants a bonus and removes itself.
 */
using UnityEngine;

public class TesseractBonusController : MonoBehaviour {
	
    private float movementSpeed;
    private float duration;

    private Vector3 firstPos;
    private Vector3 lastPos;
    private Vector3 lerpPos;
    private float lerp;

    private Vector3 correctedPosition;

    GameObject player;

    public GameObject sparks;

	void Start () {
        movementSpeed = 7.5f;
        duration = 2.5f;

        // Bob range runs from 2.5 above to 2.5 below the spawn point.
        firstPos = transform.position + new Vector3(0,2.5f,0);
        lastPos = transform.position + new Vector3(0, -2.5f, 0);

        player = GameObject.FindGameObjectWithTag("Player");
        // Horizontal offset from the player at spawn, kept while following.
        correctedPosition = this.transform.position - player.transform.position;
	}
    
    void Update(){
        // The lead shrinks by 0.045 per frame: from 7.5 it reaches 0 after about 167 frames, then
        // turns negative and the cube falls behind.
        movementSpeed -= 0.045f;
        lerp = (Mathf.PingPong(Time.time, duration) / duration);
        lerpPos = Vector3.Lerp(firstPos, lastPos, lerp);
        // Eases toward the target by deltaTime × 4.5 each frame; the bob follows global Time.time,
        // so one full cycle takes 5 s.
        transform.position = Vector3.Lerp(transform.position, new Vector3(player.transform.position.x + correctedPosition.x + movementSpeed, lerpPos.y, transform.position.z), Time.deltaTime * 4.5f);
        transform.Rotate(0,7.7f,0);
    }
    void OnTriggerEnter2D(Collider2D collision){
        if (collision.transform.tag == "Player"){
            AudioManager.instance.PlaySfx(eSfx.cube);
            Instantiate(sparks, this.transform.position, Quaternion.identity);
            // BonusEarned raises the bonus count that the bonus alert then displays.
            NotificationCenter.DefaultCenter().PostNotification(this, "BonusEarned");
            NotificationCenter.DefaultCenter().PostNotification(this, "GameplayBonusAlert");
            Destroy(this.transform.gameObject);
        }
    }
	

}
