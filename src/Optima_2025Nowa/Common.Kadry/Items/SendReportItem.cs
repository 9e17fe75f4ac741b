using Common.Core.Interfaces;
using Meltalix.DB.Model;
using System.Collections.Generic;

namespace Common.Kadry.Items
{
    /// <summary>
    /// lista raportów do wysłania od klientów do swoich pracodawców
    /// </summary>
    public class SendReportItem : IProgressOption
    {
        /// <summary>
        /// lista wydruków od klientów
        /// </summary>
        public List<WydrukKadry> Wydruki { get; set; } = new List<WydrukKadry>();
        /// <summary>
        /// lista pracowników, którzy pojawią się w raportach
        /// </summary>
        public List<Meltalix.Data.Items.PracownikItem> Pracownicy { get; set; } = new List<Meltalix.Data.Items.PracownikItem>();
        /// <summary>
        /// lista aktualnych list płac bieżacego okresu
        /// </summary>
        public List<Meltalix.Data.Items.ListaPlacItem> ListyPlac { get; set; } = new List<Meltalix.Data.Items.ListaPlacItem>();
    }
}
