/*
 * Holds one static ObjectPoolManager reference, which starts null until something assigns it.
 */
using UnityEngine;

namespace HWRWeaponSystem
{
	public static class WeaponSystem
	{
		public static ObjectPoolManager Pool = null;
	}
}
