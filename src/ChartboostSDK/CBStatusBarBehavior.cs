/*
 * Three status bar behaviours valued 0 to 2, with Ignore as the zero default.
 */
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBStatusBarBehavior
    {
        Ignore = 0,
        RespectButtons = 1,
        Respect = 2,
    }
}
