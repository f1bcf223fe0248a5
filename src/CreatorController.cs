/*
 * Builds the level ahead of the player as a row of prefab pieces spawned at this object's
 * position, which then moves right past each piece. It listens for ScenarioDestroyed
 * notifications. Each one either spawns a weighted random piece from the current area's array or,
 * after five such pieces, a transition into the next or previous area. The four areas form a loop
 * from 1 to 4 and back to 1, tracked in currentLevel.
 */
using UnityEngine;

public class CreatorController : MonoBehaviour {

	public GameObject[] labScenarios;
	int totalCoutRandomCicleLabAux;
	public GameObject fromLabToStreet;

	public GameObject[] streetScenarios;
	int totalCoutRandomCicleStreetAux;
	public GameObject fromStreetToWarehouse;

	public GameObject[] warehouseScenarios;
	int totalCoutRandomCicleWarehouseAux;
	public GameObject fromWarehouseToGarden;

	public GameObject[] gardenScenarios;
	int totalCoutRandomCicleGardenAux;
	public GameObject fromGardenToLab;
	 
	public GameObject[] enemies;

	int nextRandomCicleScenario;
	int positionRandomCicleAux;
	int rand;

	int sizeOfLevels;
	int positionCurrentLevelAux;

	int currentLevel;

	// Use this for initialization
	void Start () {
		nextRandomCicleScenario = 0;
		totalCoutRandomCicleLabAux = 0;
		totalCoutRandomCicleStreetAux = 0;
		totalCoutRandomCicleWarehouseAux = 0;
		totalCoutRandomCicleGardenAux = 0;
		
		positionRandomCicleAux = 0;

		sizeOfLevels = 4;
		positionCurrentLevelAux = 0;

		currentLevel = 1;

		NotificationCenter.DefaultCenter ().AddObserver (this, "ScenarioDestroyed");

		// Each total is 1 + 2 + ... + n for an array of n pieces, the sum of the weights that
		// CreateNewScenario assigns; four pieces give 10.
		for (int i = 1; i <= labScenarios.Length; i++) {
			totalCoutRandomCicleLabAux += i;
		}

		for (int i = 1; i <= streetScenarios.Length; i++) {
			totalCoutRandomCicleStreetAux += i;
		}

		for (int i = 1; i <= warehouseScenarios.Length; i++) {
			totalCoutRandomCicleWarehouseAux += i;
		}

		for (int i = 1; i <= gardenScenarios.Length; i++) {
			totalCoutRandomCicleGardenAux += i;
		}

		// Four posts on the name this object just registered for, so its own handler lays down the
		// opening pieces before any are destroyed.
		NotificationCenter.DefaultCenter ().PostNotification (this, "ScenarioDestroyed", 16);
		NotificationCenter.DefaultCenter ().PostNotification (this, "ScenarioDestroyed", 16);
		NotificationCenter.DefaultCenter ().PostNotification (this, "ScenarioDestroyed", 16);
		NotificationCenter.DefaultCenter ().PostNotification (this, "ScenarioDestroyed", 16);

	}

	void ScenarioDestroyed (Notification notification) {

		// The counter runs 0 to 4 while placing pieces and reaches 5 afterwards, so five random
		// pieces come before each transition and the counter restarts at 0.
		if (positionCurrentLevelAux > sizeOfLevels) {

			positionCurrentLevelAux = 0;
			CreateTransition ();
		} else {
			switch (currentLevel) {

			case 1:

				CreateNewScenario (totalCoutRandomCicleLabAux, labScenarios);

				break;

			case 2:

				CreateNewScenario (totalCoutRandomCicleStreetAux, streetScenarios);

				break;

			case 3:

				CreateNewScenario (totalCoutRandomCicleWarehouseAux, warehouseScenarios);

				break;

			case 4:

				CreateNewScenario (totalCoutRandomCicleGardenAux, gardenScenarios);

				break;

			}

			positionCurrentLevelAux++;
		}
	}

	void CreateNewScenario (int totalCountRandom, GameObject[] scenarios) {
		
		int i = 0;
		positionRandomCicleAux = 0;

		// Random.Range with ints excludes the maximum, so rand lies in 0 to total - 1.
		rand = Random.Range (0, totalCountRandom);

		// Piece i gets weight n - i, so earlier array entries are likelier: with three pieces the
		// total is 6, and rand 0-2 picks index 0, 3-4 index 1 and 5 index 2. Setting i to the
		// length ends the loop.
		do {
			positionRandomCicleAux += scenarios.Length - i;
			if (rand < positionRandomCicleAux) {
				nextRandomCicleScenario = i;
				i = scenarios.Length;

			} else {
				i++;
			}
		} while (i < scenarios.Length);

		Instantiate (scenarios[nextRandomCicleScenario], transform.position, Quaternion.identity);
		// The spawn point advances 16 units per random piece and 48 per transition.
		transform.position = new Vector3 (transform.position.x + 16, 
			transform.position.y,
			transform.position.z
		);
	}

	void CreateTransition () {
		
		// A coin flip. 0 spawns the forward transition to the next area. 1 reuses the transition
		// that led into the current area, flipped on x with a scale of -1 and moved 32 units
		// right, and returns to the previous area.
		rand = Random.Range (0, 2);
		switch (currentLevel) {

		case 1:

			if (rand == 0) {
				Instantiate (fromLabToStreet, transform.position, Quaternion.identity);
				transform.position = new Vector3 (transform.position.x + 48, 
					transform.position.y,
					transform.position.z
				);

				currentLevel = 2;
				
			} else {
				var gardenToLab = Instantiate (fromGardenToLab, transform.position, Quaternion.identity) as GameObject;
				gardenToLab.transform.localScale = new Vector3 (-1, 1, 1);
				gardenToLab.transform.position = gardenToLab.transform.position + new Vector3(32, 0, 0);

				transform.position = new Vector3 (transform.position.x + 48, 
					transform.position.y,
					transform.position.z
				);

				// Going back from area 1 wraps around to area 4.
				currentLevel = 4;
			}

			break;

		case 2:

			if (rand == 0) {
				Instantiate (fromStreetToWarehouse, transform.position, Quaternion.identity);
				transform.position = new Vector3 (transform.position.x + 48, 
					transform.position.y,
					transform.position.z
				);

				currentLevel = 3;

			} else {
				
				var labToStreet = Instantiate (fromLabToStreet, transform.position, Quaternion.identity) as GameObject;
				labToStreet.transform.localScale = new Vector3 (-1, 1, 1);
				labToStreet.transform.position = labToStreet.transform.position + new Vector3(32, 0, 0);

				transform.position = new Vector3 (transform.position.x + 48, 
					transform.position.y,
					transform.position.z
				);

				currentLevel = 1;
			}

			break;

		case 3:

			if (rand == 0) {
				Instantiate (fromWarehouseToGarden, transform.position, Quaternion.identity);

				transform.position = new Vector3 (transform.position.x + 48, 
					transform.position.y,
					transform.position.z
				);

				currentLevel = 4;

			} else {
				var streetToWarehouse = Instantiate (fromStreetToWarehouse, transform.position, Quaternion.identity) as GameObject;
				streetToWarehouse.transform.localScale = new Vector3 (-1, 1, 1);
				streetToWarehouse.transform.position = streetToWarehouse.transform.position + new Vector3(32, 0, 0);

				transform.position = new Vector3 (transform.position.x + 48, 
					transform.position.y,
					transform.position.z
				);

				currentLevel = 2;

			}

			break;

		case 4:

			if (rand == 0) {
				Instantiate (fromGardenToLab, transform.position, Quaternion.identity);

				transform.position = new Vector3 (transform.position.x + 48, 
					transform.position.y,
					transform.position.z
				);

				currentLevel = 1;

			} else {
				var warehouseToGarden = Instantiate (fromWarehouseToGarden, transform.position, Quaternion.identity) as GameObject;
				warehouseToGarden.transform.localScale = new Vector3 (-1, 1, 1);
				warehouseToGarden.transform.position = warehouseToGarden.transform.position + new Vector3(32, 0, 0);

				transform.position = new Vector3 (transform.position.x + 48, 
					transform.position.y,
					transform.position.z
				);

				currentLevel = 3;
			}

			break;

		}
	}
}
