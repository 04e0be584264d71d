/*
 * Three target behaviours valued 0 to 2 in declared order.
 */
namespace AirStrikeKit
{
    public enum TargetBehavior
    {
        Static,
        Moving,
        Flying,
    }
}
