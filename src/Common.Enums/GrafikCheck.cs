/*
 * Two-state mark used by GrafikKadry for its monthly steps.
 */
namespace Common.Enums
{
    public enum GrafikCheck
    {
        Brak, Gotowe
    }
}
