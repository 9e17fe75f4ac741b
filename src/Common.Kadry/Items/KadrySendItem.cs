using Common.Core.Interfaces;
using Meltalix.Data.Items;
using System;
using System.Collections.Generic;

namespace Common.Kadry.Items
{
    /// <summary>
    /// zawiera informację, którego pracownika i za jaki okres ma zostać wgrana informacja
    /// </summary>
    public class KadrySendItem : IProgressOption
    {
        /// <summary>
        /// lista pracowników, których informacja dotyczy
        /// </summary>
        public List<PracownikItem> Pracownicy { get; set; }
        /// <summary>
        /// okres, którego dotyczy informacja
        /// </summary>
        public DateTime Okres { get; set; }
        /// <summary>
        /// informacja, czy nieobecności z FK, które wystąpiły w okresie i nie przeszły do depozytu, dodać od razu do grafiku - true - tak, false - nie
        /// </summary>
        public bool AddToGrafik { get; set; }
    }
}
