/*
 * Variable types; INT is the only member and so the default.
 */
namespace Common.Enums
{
    public enum VarType
    {
        INT
    }
}
