using Common.Core.Interfaces;
using Meltalix.Data.Items;
using Meltalix.Data.Interfaces;
using System.Collections.Generic;

namespace Common.Kadry.Options
{
    /// <summary>
    /// opcje wymagane do wykonania działania
    /// </summary>
    public class KadryOptions : IProgressOption
    {
        /// <summary>
        /// lista pracowników do wysłania informacji z kadr
        /// wypełniane ze strony programu, za pomoca wyboru zaznaczonych pracowników
        /// </summary>
        public List<PracownikItem> SelectedPrac { get; set; }
    }
}
