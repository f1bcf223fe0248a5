/*
 * Spawns the level's obstacles in chunks. A set of enemy packs is loaded once from a JSON
 * resource. Whenever the player catches up to within the generator's starting lead, a random pack
 * is placed: the generator first advances by the pack's length, then creates each listed enemy at
 * its offset. A separate 55-second timer spawns a tesseract above the generator.
 */
using System.Collections.Generic;
using SimpleJSON;
using System.Globalization;
using UnityEngine;

public class EnemyGeneratorController : MonoBehaviour {

	public GameObject tesseract;
	public GameObject missile;

	// Enemies Prefabs
	public GameObject lightningBoltTrap;
	public GameObject lightningBoltTrapSmall;
	public GameObject lightningBoltREDTrap;
	public GameObject groundEnemy;
	public GameObject groundEnemyBig;
	public GameObject airEnemy;

	// Json variables 
	private string _PATH = "Json/EnemySets/sets";
	private JSONNode N;
	private float lastEnemyPackPosition;
	private GameObject player;
	private float distanceFrontPlayer;

	// Tesseract Variables
	public float timeToSpawnTesseract;
	private float kTimeToSpawnTesseract;

	private static Dictionary<string, int> ai;


	void Start () {
		TextAsset jsonFile = Resources.Load(_PATH) as TextAsset;
     	string jsonText = jsonFile.text;
		this.N = JSON.Parse(jsonText);

		this.lastEnemyPackPosition = -16;
		this.player = GameObject.FindGameObjectWithTag("Player");
		// The lead between generator and player is measured once; Update checks against it after
		// every advance.
		this.distanceFrontPlayer = this.transform.position.x - this.player.transform.position.x;

		this.kTimeToSpawnTesseract = 55f;
		this.timeToSpawnTesseract = this.kTimeToSpawnTesseract;
	}
	
	void Update () {
		this.timeToSpawnTesseract -= Time.deltaTime;

		// Fires when the player's x reaches the generator's x minus the lead. With a lead of 20
		// and the generator at 100, a pack spawns once the player reaches 80. The generator then
		// jumps forward by the pack length, so the next pack waits until the player has covered
		// that length too.
		if(this.transform.position.x - this.distanceFrontPlayer <= this.player.transform.position.x){
			this.GenerateEnemyPack();
		}

		if(this.timeToSpawnTesseract <= 0f){
				this.timeToSpawnTesseract = this.kTimeToSpawnTesseract;
				this.SpawnTesseract();
		}
	}

	public void SpawnTesseract(){
		// Spawned 7.5 units above the generator's current position.
		Instantiate(this.tesseract, this.transform.position + new Vector3(0f,7.5f,0f), Quaternion.identity);
	}

	// Function that generates a JSON enemy pack random
    public void GenerateEnemyPack(){
		// Picks a random enemy pack
		int iJsonID = Random.Range(0, N.Count);

		// Change the start  platform position to generate the different enemies
		this.transform.position += new Vector3(float.Parse(N[iJsonID]["length"], CultureInfo.InvariantCulture.NumberFormat), 0f, 0f);

		// Array of pack enemies
        for(int j = 0; j < N[iJsonID]["enemies"].Count; j++){

			// Invariant culture makes a decimal point in the JSON parse the same way under any
			// device locale.
			float x = float.Parse(N[iJsonID]["enemies"][j]["position"]["x"], CultureInfo.InvariantCulture.NumberFormat);
			float y = float.Parse(N[iJsonID]["enemies"][j]["position"]["y"], CultureInfo.InvariantCulture.NumberFormat);
			float z = float.Parse(N[iJsonID]["enemies"][j]["position"]["z"], CultureInfo.InvariantCulture.NumberFormat);
			Vector3 position = new Vector3(x, y, z);

			x = float.Parse(N[iJsonID]["enemies"][j]["rotation"]["x"], CultureInfo.InvariantCulture.NumberFormat);
			y = float.Parse(N[iJsonID]["enemies"][j]["rotation"]["y"], CultureInfo.InvariantCulture.NumberFormat);
			z = float.Parse(N[iJsonID]["enemies"][j]["rotation"]["z"], CultureInfo.InvariantCulture.NumberFormat);
			// The rotation values are Euler angles in degrees, turned into a rotation by
			// Quaternion.Euler.
			Vector3 rotation = new Vector3(x, y, z);


			// Names not matched here fall to default and spawn nothing, so an unknown name in the
			// JSON is skipped without error.
			switch((string)N[iJsonID]["enemies"][j]["name"]){
				
				case "LightningBoltTrapSmall":
					Instantiate(this.lightningBoltTrapSmall, this.transform.position + position, Quaternion.Euler(rotation));
					break;
				case "LightningBoltTrap":
					Instantiate(this.lightningBoltTrap, this.transform.position + position, Quaternion.Euler(rotation));
					break;
				case "LightningBoltREDTrap":
					Instantiate(this.lightningBoltREDTrap, this.transform.position + position, Quaternion.Euler(rotation));
					break;
				case "GroundEnemy":
					Instantiate(this.groundEnemy, this.transform.position + position, Quaternion.Euler(rotation));
					break;
				case "GroundEnemyBig":
					Instantiate(this.groundEnemyBig, this.transform.position + position, Quaternion.Euler(rotation));
					break;
				case "AirEnemy":
					Instantiate(this.airEnemy, this.transform.position + position, Quaternion.Euler(rotation));
					break;
				default:
					break;

			}
			
		}
	}
}
