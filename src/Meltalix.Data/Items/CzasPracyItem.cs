/*
 * Worked time for one month; Miesiac and Rok are plain ints with no range check.
 */
using System;

namespace Meltalix.Data.Items
{
    public class CzasPracyItem
    {
        public TimeSpan CzasPracy { get; set; }
        public int Miesiac { get; set; }
        public int Rok { get; set; }
    }
}
