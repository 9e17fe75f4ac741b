/*
 * Supported FK programs; Optima is the only member and the one ContextApp uses.
 */
namespace Common.Enums
{
    public enum ProgramTyp
    {
        Optima
    }
}
