/*
 * Print request: a printout id, WydrukVar values keyed by name and a list of selected objects.
 */
using System.Collections.Generic;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// zlecenie wydruku dla MeltalixPrinter
    /// </summary>
    public class WydrykParams
    {
        public int IdWydruk { get; set; }
        public Dictionary<string, WydrukVar> Vars { get; set; }
        public IList<object> Zaznaczenia { get; set; }
    }
}
