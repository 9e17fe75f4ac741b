/*
 * File kinds for PlikiKontrahenta.Rodzaj; KadryWeb is the only member.
 */
namespace Common.Enums
{
    public enum RodzajPlikuKnt
    {
        KadryWeb
    }
}
