/*
 * Every spawnTime seconds, starting after 3, spawns the enemy prefab at a random spawn point with
 * a random yaw while the shared count is below 10. Enemy lowers that count on death.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {

	public GameObject enemy;
	public Transform[] spawnPoints;
	public float spawnTime=10f;
	public static int totalEnemies=0;
	public GameObject parent;
	// Use this for initialization
	void Start () {
		Loader.Hide ();	
		// The result includes parent's own Transform, so parent is a possible spawn point too.
		spawnPoints=parent.GetComponentsInChildren<Transform>();
		totalEnemies = 0;
		InvokeRepeating ("Spawn", 3, spawnTime);
	}

	void Spawn(){
		int newPos = Random.Range (0, spawnPoints.Length);
		if (totalEnemies < 10) {
			totalEnemies++;
			Instantiate (enemy, spawnPoints [newPos].position, Quaternion.Euler (0, Random.Range (0, 360), 0));
		}
	}
}
