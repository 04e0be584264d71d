/*
 * Four click error kinds, numbered 0 to 3 in declared order.
 */
namespace ChartboostSDK
{
    public enum CBClickError
    {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal,
    }
}
