// Stand-in for the HWR weapon system plug-in: a controller that launches the projectile prefab of its
// current slot, and a projectile that flies forward until its life time ends.
using UnityEngine;

namespace HWRWeaponSystem
{
	public class WeaponController : MonoBehaviour
	{
		public int CurrentWeapon;
		/// <summary>One projectile prefab a slot.</summary>
		public GameObject[] projectiles = new GameObject[0];
		public float reloadDelay = 0.2f;
		/// <summary>How far ahead of the controller a projectile starts.</summary>
		public float spawnDistance = 2f;
		float[] nextLaunch;

		/// <summary>Launches the current slot's projectile, at most once a slot each reload delay.</summary>
		public void LaunchWeapon ()
		{
			if (CurrentWeapon < 0 || CurrentWeapon >= projectiles.Length)
				return;
			nextLaunch = nextLaunch ?? new float[projectiles.Length];
			if (Time.time < nextLaunch [CurrentWeapon])
				return;
			nextLaunch [CurrentWeapon] = Time.time + reloadDelay;
			Instantiate (projectiles [CurrentWeapon], transform.position + transform.forward * spawnDistance, transform.rotation);
		}
	}

	public class Projectile : MonoBehaviour
	{
		public float speed = 40f;
		public float lifeTime = 2f;

		void Start ()
		{
			Destroy (gameObject, lifeTime);
		}

		void Update ()
		{
			transform.Translate (0f, 0f, speed * Time.deltaTime);
		}
	}

	public class ObjectPoolManager { }
}
