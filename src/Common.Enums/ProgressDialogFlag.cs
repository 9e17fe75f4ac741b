/*
 * Kind of a ProgressItem report; None is zero and so the default.
 */
namespace Common.Enums
{
    public enum ProgressDialogFlag
    {
        None, MaxValue, Error, EndProgress
    }
}
