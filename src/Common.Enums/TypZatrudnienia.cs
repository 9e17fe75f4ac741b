/*
 * Employment type held by PracownikItem; Brak is zero and so the default.
 */
namespace Common.Enums
{
    public enum TypZatrudnienia
    {
        Brak, Umowa, UmowaUZ
    }
}
