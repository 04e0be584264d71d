/*
 * Lists five banner sizes; SmartBanner takes the next implicit value, 4.
 */
using UnityEngine;

public enum AdmobBannerSize
{
	Banner = 0,
	MediumRectangle = 1,
	IABBanner = 2,
	Leaderboard = 3,
	SmartBanner
}
