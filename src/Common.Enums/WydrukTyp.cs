/*
 * Print kinds stored in WydrukKadry.WydrukTyp; WydrukListPlac is zero, the default.
 */
namespace Common.Enums
{
    public enum WydrukTyp
    {
        WydrukListPlac, WydrukPracownicy
    }
}
