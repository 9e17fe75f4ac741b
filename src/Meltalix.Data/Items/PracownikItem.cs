/*
 * Employee data from the FK program. ImieNazwisko is rebuilt on every read from Imie and Nazwisko
 * joined by a space, with a null part counting as empty, so a null Imie and Nazwisko "X" give "
 * X". ToString returns Akronim, " - ", then ImieNazwisko. UmowyZlecenie starts as an empty list.
 */
using Common.Enums;
using System;
using System.Collections.Generic;

namespace Meltalix.Data.Items
{
    public class PracownikItem
    {
        public int Id { get; set; }
        public string Akronim { get; set; }
        public string Imie { get; set; }
        public string Nazwisko { get; set; }
        public string ImieNazwisko { get { return Imie + " " + Nazwisko; } }
        public DateTime? DataZatrudnienia { get; set; }
        public DateTime? DataZwolnienia { get; set; }
        public string Wymiar { get; set; }
        public string Zatrudnienie { get; set; }
        public decimal UrlopWykorzystany { get; set; }
        public decimal UrlopPozostalo { get; set; }
        public string Stanowisko { get; set; }
        public TypZatrudnienia TypZatrudnienia { get; set; }
        public List<UmowaZlecenieItem> UmowyZlecenie { get; set; } = new List<UmowaZlecenieItem>();

        public override string ToString()
        {
            return Akronim + " - " + ImieNazwisko;
        }
    }
}
