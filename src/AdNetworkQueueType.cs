/*
 * Names two ad network queue orders, numbered from 1 rather than 0.
 */
using UnityEngine;

public enum AdNetworkQueueType
{
	RoundRobin = 1,
	Priority = 2,
}
