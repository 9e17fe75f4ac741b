/*
 * Send event kinds; logger comes first, so it is the default zero value.
 */
namespace Common.Enums
{
    public enum KadrySendEventType
    {
        logger, Start, Process, End
    }
}
