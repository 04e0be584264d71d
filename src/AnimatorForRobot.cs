/*
 * Drives a player robot from touch-input buttons and axes. Update fills the UI bars, fires weapons
 * and picks walk or turn animator flags by comparing stick direction with the player's facing, or
 * moves and rotates the transform directly in jet mode. FixedUpdate switches root motion from a
 * downward ray. Trigger contacts and a once-per-second drain change health and power, and
 * CheckDead then sets the shared isDead flag and reports death to the game manager.
 */
using UnityEngine;
using System.Collections;
using HWRWeaponSystem;
using UnityEngine.UI;

public class AnimatorForRobot : MonoBehaviour
{
	public WeaponController wpn;
	public GamePlayUIManager gpc;
	/// <summary>
	/// While true, movement input translates and rotates this transform instead of setting animator
	/// flags.
	/// </summary>
	bool jet;
	public GameObject pla;
	public GameObject player;
	Vector2 angle1;
	Vector2 angle2;
	public Animator anim;
	public float offsetRotation;
	/// <summary>
	/// Local Y angle of pla after the last manual turn, which RightAngle adds to the stick angle.
	/// </summary>
	float offsetForShoulder;

	/// <summary>
	/// Static, so it is shared by every instance; once it is set, Update stops driving movement.
	/// </summary>
	public static bool isDead;
	
	int health;
	int power;
	int curPlayer;

	public Image healthBar,powerBar;

	

	void Start ()
	{
		curPlayer=PlayerPrefs.GetInt ("VehicleNo");
		gpc=GameObject.Find("GameManager").GetComponent<GamePlayUIManager>(); 
		healthBar=GameObject.FindWithTag("HealthBar").GetComponent<Image>();
		powerBar=GameObject.FindWithTag("PowerBar").GetComponent<Image>();
		// These starting values match the divisors 300 and 2000 used for the bars in Update.
		power=300;
		health=2000;
		GamePlayUIManager.sheild=false;
		isDead=false;
		wpn = GetComponent<WeaponController> ();
		InvokeRepeating("ReducePower",1.0f,1.0f);
	}
	RaycastHit hit;
	Vector3 down;
	void FixedUpdate(){
		down=-transform.up;
		Debug.DrawRay(transform.position,down,Color.red);
		if(Physics.Raycast(transform.position,down,out hit,100.0f))
		{
			// Root motion is on only within 0.3 units of ground; if the ray hits nothing within
			// 100 units, the setting is left as it was.
			if(hit.distance>0.3)
			{
				player.GetComponent<Animator>().applyRootMotion=false;
			}
			else{
				player.GetComponent<Animator>().applyRootMotion=true;
			}
		}
	}


	void Update ()
	{
		
		
		// For example, power 150 gives 150/300 = 0.5.
		powerBar.fillAmount=(power*1.0f/300);
		
		healthBar.fillAmount=(health*1.0f/2000);
		if (ETCInput.GetButton ("Fire1")) {
			
			// Fire1 sets CurrentWeapon before each launch, so weapons 0 and 2 both fire in the
			// same frame.
			wpn.CurrentWeapon=0;
			wpn.LaunchWeapon();
			wpn.CurrentWeapon=2;
			wpn.LaunchWeapon();
		}
		if (ETCInput.GetButton ("Fire2")) {
			wpn.CurrentWeapon=1;
			wpn.LaunchWeapon();
		}
		if(ETCInput.GetButtonDown("Jump"))
		{
			
			
			player.GetComponent<Animator>().Play("Jump_simple");
		}

		float rotation=ETCInput.GetAxis ("HorizontalRotation");
		if (rotation != 0) {
			pla.transform.Rotate (0, rotation, 0);
			offsetForShoulder = pla.transform.localEulerAngles.y;
		}
	
		float hrz = ETCInput.GetAxis ("Horizontal");
		float vrt = ETCInput.GetAxis ("Vertical");
		
		angle1 = new Vector2 (0, vrt);
		angle2 = new Vector2 (-hrz, 0);
		
	
	    
		// Forward stick (hrz 0, vrt 1) gives vec2Pos (0,-1) and sign 1, so 90; back stick (vrt -1)
		// gives sign -1 and 360-90 = 270.
		float rightAngle = AngleBetweenVector2 (angle2, angle1);
		      
		float playerAngle = player.transform.eulerAngles.y;
		// Signed shortest difference in -180..180, whose sign picks the turn direction below.
		float diffAngle=Mathf.DeltaAngle(playerAngle,RightAngle(rightAngle));
		if (!isDead) {
			if ((ETCInput.GetAxis ("Horizontal")) == 0 && (ETCInput.GetAxis ("Vertical")) == 0) {
			
				anim.SetBool ("Walk", false);
				anim.SetBool ("RotateLeft", false);
				anim.SetBool ("RotateRight", false);
			
			}
			else if (RightAngle(rightAngle) >= playerAngle - offsetRotation && RightAngle(rightAngle) <= playerAngle + offsetRotation) {
				if (jet) {	
					// Jet speed is 8 units per second scaled by |vrt|, always along local forward.
					transform.Translate (new Vector3 (0, 0, Mathf.Abs (vrt * Time.deltaTime * 8)));
				} else {
					anim.SetBool ("Walk", true);
					anim.SetBool ("RotateLeft", false);
					anim.SetBool ("RotateRight", false);
				}

			} else if (diffAngle < 0) {
				if (jet) {	
					transform.Translate (new Vector3 (0, 0, Mathf.Abs (vrt * Time.deltaTime * 8)));
					transform.Rotate(0,-RightAngle(rightAngle)*Time.deltaTime/4,0);
				} else {
					anim.SetBool ("Walk", false);
					anim.SetBool ("RotateLeft", true);
					anim.SetBool ("RotateRight", false);
				}

			} else if (diffAngle > 0) {
				if (jet) {	
					transform.Translate (new Vector3 (0, 0, Mathf.Abs (vrt*Time.deltaTime*8)));
					transform.Rotate(0,RightAngle(rightAngle)*Time.deltaTime/4,0);
				} else {
					anim.SetBool ("Walk", false);
					anim.SetBool ("RotateLeft", false);
					anim.SetBool ("RotateRight", true);
				}
			}
		}
	}
	
	float AngleBetweenVector2 (Vector2 vec1, Vector2 vec2)
	{
		Vector2 vec2Pos = vec1 - vec2;
		float sign = (vec2.y < vec1.y) ? -1.0f : 1.0f;
		
		if (sign == 1)
			return Vector2.Angle (Vector2.right, vec2Pos);
		else
			return (360.0f - Vector2.Angle (Vector2.right, vec2Pos) % 360.0f);
		
	}

	float RightAngle(float angle)
	{
		// For example, stick angle 270 plus a shoulder offset of 120 gives 30.
		return ((angle + offsetForShoulder) % 360);
	}
	


	public void Jump_JetPack(){
		
		if (!jet) {
			jet = true;
			print ("jet");
			player.GetComponent<Animator> ().Play ("Jump_jet_start");
		} else {
			jet = false;
			
			player.GetComponent<Animator> ().Play("Jump_jet_land");

		}
	}
	void OnTriggerEnter(Collider col){
		// Bullets count only while alive with sheild off, but pickups count in every state.
		if (!isDead && !GamePlayUIManager.sheild) {
			if (col.gameObject.tag == "Bullet") {
		
				Destroy (col.gameObject,0.001f);
				health=(int)(health-0.0001f);
				StartCoroutine("CheckDead");

			}
		}
		if (col.gameObject.tag == "PickUp") {
			
			power=300;
			Destroy(col.gameObject,0.01f);
			PickUps.totalPickUps--;
			
		}
		if (col.gameObject.tag == "Health") {
			
			health=2000;
			Destroy(col.gameObject,0.01f);
			PickUps.totalPickUps--;
			
		}

	}

	IEnumerator CheckDead(){			
		// isDead is set before the waits, so calls made during the 1.7-second delay find it true
		// and skip.
		if(!isDead && (health<=0|| power<=0))
		{
			isDead=true;
			yield return new WaitForSeconds(0.2f);
			anim.Play("Fall_back");
			yield return new WaitForSeconds(1.5f);
			gpc.Dead();			

		}
	}
	void ReducePower(){
		if (!GamePlayUIManager.sheild) {
						// The drain per tick is read from the PlayerPrefs key "PlayerHealth" plus
						// the vehicle index saved in Start.
						power = power - PlayerPrefs.GetInt ("PlayerHealth" + curPlayer);
						print (PlayerPrefs.GetInt ("PlayerHealth" + curPlayer));
						StartCoroutine ("CheckDead");
				}
	}
}
