/*
 * One contract with its monthly CzasPracyItem entries; that list starts empty, and DataRozwiazania
 * stays null until an end date is set.
 */
using System;
using System.Collections.Generic;

namespace Meltalix.Data.Items
{
    public class UmowaZlecenieItem
    {
        public string NumerUmowy { get; set; }
        public string PracownikAkronik { get; set; }
        public string TytulUmowy { get; set; }
        public DateTime DataZawarcia { get; set; }
        public DateTime? DataRozwiazania { get; set; }
        public List<CzasPracyItem> CzasPracyItems { get; set; } = new List<CzasPracyItem>();
    }
}
