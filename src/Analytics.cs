/*
 * NoAnalytics is zero; Google and Flurry share the 0x10 bit, Flurry adding 0x01.
 */
using UnityEngine;

public enum Analytics
{
	NoAnalytics = 0x00,

	Google      = 0x10, // 00010000
	Flurry      = 0x11, // 00010001
}
