/*
 * Pairs a damage amount with the GameObject that caused it.
 */
using UnityEngine;

namespace HWRWeaponSystem
{
	public struct DamagePack
	{
		public int Damage;
		public GameObject Owner;
	}
}
