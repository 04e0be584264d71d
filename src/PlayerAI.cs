/*
 * Moves the player from horizontal input and plays Jump_simple when Jump is pressed. The Walk
 * animator flag is set while there is movement input.
 */
using UnityEngine;

public class PlayerAI : MonoBehaviour {
	public GameObject weapons;
	private bool jet;
	public GameObject pla;
	public GameObject player;
	private Vector2 angle1;
	private Vector2 angle2;
	public Animator anim;
	public float offsetRotation;
	private float offsetForShoulder;
	public GameObject joyStick;
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetButtonDown ("Jump")) {

			player.GetComponent<Animator> ().Play ("Jump_simple");
		}

		float x = Input.GetAxis ("Horizontal");
		float z = Input.GetAxis ("Vertical");
		if (x == 0 && z == 0) {
			anim.SetBool ("Walk", false);
		} else {
			// rotation.y is a quaternion component between -1 and 1, not an angle in degrees. When
			// x lies within offsetRotation of it, the player advances 5 units per second;
			// otherwise the player turns x degrees this frame.
			if (x >= player.transform.rotation.y - offsetRotation) {
				if (x <= player.transform.rotation.y + offsetRotation) {
					player.transform.Translate (0, 0, 5 * Time.deltaTime);
					anim.SetBool ("Walk", true);

				} else if (x != 0) {
					player.transform.Rotate (0, x, 0);
					anim.SetBool ("Walk", true);
				}
			} else if (x != 0) {
				player.transform.Rotate (0, x, 0);
				anim.SetBool ("Walk", true);
			}


		}
	}
}
