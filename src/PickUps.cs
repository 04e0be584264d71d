using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PickUps : MonoBehaviour {
	public GameObject pickUp;
	public float spawnTime;
	public float endTime;
	public Transform[] spawnPoints;
	public static int totalPickUps;
	public GameObject parent;
	private Queue<GameObject> newPickUps = new Queue<GameObject> ();
	void Update () {
	}
	public void Restart(){
		Application.LoadLevel (0);
	}

	void Start(){
		totalPickUps = 0;
		// The first spawn happens immediately, then one every spawnTime seconds.
		InvokeRepeating ("Spawn", 0, spawnTime);
	}

	void Spawn(){
		int newPos = Random.Range (0, spawnPoints.Length);
		// At most 5 pickups counted. Each spawn schedules one EndPickUp after endTime that
		// decrements the count and destroys the oldest pickup, the one whose time is up.
		if (totalPickUps < 5) {
			totalPickUps++;
			newPickUps.Enqueue (Instantiate (pickUp, spawnPoints [newPos].position, Quaternion.Euler (0, Random.Range (0, 360), 0)));
			Invoke ("EndPickUp", endTime);
		}
	}

	public void EndPickUp(){
			totalPickUps--;
			Destroy (newPickUps.Dequeue ());
	}
}
