/*
 * Carries only an integer ID; no other data travels with it.
 */
namespace Meltalix.Data.Items
{
    public class ListaPlacItem
    {
        public int ID { get; set; }
    }
}
