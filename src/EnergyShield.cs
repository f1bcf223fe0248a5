/*
 * Shows an energy shield over the player when that item is equipped. Each frame it moves to 1.1
 * units above the player. It absorbs Bullet-tagged colliders and flashes on each hit, fading its
 * material colour's alpha from 1 to 0 over one second.
 */
using UnityEngine;

public class EnergyShield : MonoBehaviour {

	public GameObject player;
	
	private float effectTime = 1f;

	private Vector4 basicVector = new Vector4(0.7f,1f,1f,0f);
	private Vector4 nuVector = new Vector4(1f,1f,1f,1f);
	
	// Use this for initialization
	void Start () {
		if(GameControl._instance.statsEquippedBack != "Inventory_Shop_Back_ShieldGen1")
			this.transform.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(this.effectTime > 0f){
			this.effectTime -= Time.deltaTime;
			// Alpha tracks the time left: with 0.25 seconds left, w is 0.25. The clamp below keeps
			// it from going negative on the last frame.
			nuVector.w  = this.effectTime / 1f;
			
			if(this.effectTime <=0f)
				nuVector.w = 0f;

			// sharedMaterial is changed, so every renderer using this material fades along with
			// it.
			this.transform.gameObject.GetComponent<MeshRenderer>().sharedMaterial.SetVector("_Color", nuVector);
		}
		
		this.transform.position = new Vector3(this.player.transform.position.x, this.player.transform.position.y + 1.1f, this.player.transform.position.z);
	}

	void OnTriggerEnter2D(Collider2D collision){
		if(collision.transform.tag == "Bullet"){
			 	this.effectTime = 1f;
				
				// Deactivating hides the bullet this frame, before the deferred Destroy runs.
				collision.gameObject.SetActive(false);
				Destroy(collision.gameObject);
		}
	}
}
