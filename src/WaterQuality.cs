using UnityEngine;

/// <summary>
/// Values rise with quality from 0 to 2, so ordered comparisons hold.
/// </summary>
public enum WaterQuality
{
	Low    = 0,
	Medium = 1,
	High   = 2,
}
