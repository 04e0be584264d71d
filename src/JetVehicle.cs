using UnityEngine;

public class JetVehicle : MonoBehaviour {
	public HWRWeaponSystem.WeaponController wpn;
	// Use this for initialization
	void Start () {
		wpn = GetComponent<HWRWeaponSystem.WeaponController> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (ETCInput.GetButton ("Fire1")) {
			// Fires both weapon slots each frame the button is held and leaves slot 1 selected.
			wpn.CurrentWeapon = 0;
			wpn.LaunchWeapon ();
			wpn.CurrentWeapon = 1;
			wpn.LaunchWeapon ();
		}
	}

}
