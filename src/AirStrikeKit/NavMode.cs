/*
 * Three navigation modes: Third is 0, Cockpit is 1 and None is 2.
 */
namespace AirStrikeKit
{
	public enum NavMode
	{
		Third,
		Cockpit,
		None
	}
}
