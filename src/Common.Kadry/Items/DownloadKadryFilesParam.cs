using Common.Core.Interfaces;
using Meltalix.DB.Model;
using System;

namespace Common.Kadry.Items
{
    /// <summary>
    /// obiekt przenoszący informacje na temat wysyłki dokumentów do FK
    /// </summary>
    public class DownloadKadryFilesParam : IProgressOption
    {
        /// <summary>
        /// data początkowa wysyłki
        /// </summary>
        public DateTime Start { get; set; }
        /// <summary>
        /// data końcowa wysyłki
        /// </summary>
        public DateTime End { get; set; }
        /// <summary>
        /// klient docelowy tej wysyłki
        /// </summary>
        public Kontrahenci Klient { get; set; }
    }
}
