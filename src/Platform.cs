/*
 * Store platforms with explicit values 41, 42 and 43.
 */
using UnityEngine;

public enum Platform
{
	Google = 41,
	Apple  = 42,
	Amazon = 43,
}
