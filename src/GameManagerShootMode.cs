/*
 * Counts enemies into groups of 1 to 3, filling the left side up to its limit before turning to
 * the right, and spawnEnemy instantiates the prefab tagged with a side.
 */
using UnityEngine;

public class GameManagerShootMode : MonoBehaviour {

	public static GameManagerShootMode instance;

	public GameObject objToSpawn;

	int totalSpawned;
	int leftSpawned;
	int rightSpawned;

	GameObject lastRight;
	GameObject lastLeft;

	int limitLeft = 5;
	int limitRight = 5;


	void Start () {
		instance = this;
	}
	
	void Update () {
	
	}


	public void cycle()
	{
		spawnNextGroup ();
	}

	public void spawnNextGroup()
	{
		// Random.Range with ints excludes its maximum, so total is 1, 2 or 3.
		int total = Random.Range (1, 4);


		//spawn first left
		if (leftSpawned <= limitLeft) {
			for (int i= 0; i<total; i++) {
				if (leftSpawned <= limitLeft){
					leftSpawned ++;
					
				}
			}
		} else if (rightSpawned <= limitRight) {
			for (int i= 0; i<total; i++) {
				if (rightSpawned <= limitRight){
					rightSpawned ++;								
					
				}
			}
		}

	}

	public void spawnEnemy(Vector3 pos, EnemyShootMode.PlayerSide _side) {
		GameObject g = Instantiate(objToSpawn, pos, Quaternion.identity);
		g.GetComponent<EnemyShootMode>().side = _side;

	}
}
