/*
 * Monthly state of kadry work for one client, keyed by the yyyyMM text in Okres: two steps, each a
 * GrafikCheck mark paired with a nullable date. Every member is virtual so NHibernate can proxy
 * the entity.
 */
using Common.Enums;
using System;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// stan prac kadrowych klienta w miesiącu (Okres: yyyyMM)
    /// </summary>
    public class GrafikKadry
    {
        public virtual int ID { get; set; }
        public virtual Kontrahenci Kontrahent { get; set; }
        public virtual string Okres { get; set; }
        public virtual GrafikCheck PobranoNiebecnosci { get; set; }
        public virtual DateTime? DataPobraniaNieobecnosci { get; set; }
        public virtual GrafikCheck PobranoCzasPracyUZ { get; set; }
        public virtual DateTime? DataPobraniaCzasuUZ { get; set; }
    }
}
