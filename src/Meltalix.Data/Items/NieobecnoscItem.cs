/*
 * One absence for FK: which employee, the Od to Do range, and an integer type.
 */
using System;

namespace Meltalix.Data.Items
{
    public class NieobecnoscItem
    {
        public PracownikItem Pracownik { get; set; }
        public DateTime Od { get; set; }
        public DateTime Do { get; set; }
        public int Typ { get; set; }
    }
}
