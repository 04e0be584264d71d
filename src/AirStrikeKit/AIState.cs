/*
 * Four AI states, numbered implicitly 0 to 3 in declared order.
 */
namespace AirStrikeKit
{
	public enum AIState
	{
		Idle,
		Patrol,
		Attacking,
		TurnPosition
	}
}
