/*
 * Spawns the vehicle prefab chosen by the saved VehicleNo at inst, rotated 90 degrees about Y.
 */
using UnityEngine;

public class PlayerSelection : MonoBehaviour {
	public GameObject[] players;
	public Transform inst;
	void Start () {
		print ("start");
		Instantiate (players [PlayerPrefs.GetInt ("VehicleNo")], inst.position, Quaternion.Euler (0, 90, 0));
	}
	
	void Update () {
	
	}
}
