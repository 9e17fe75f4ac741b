/*
 * Links a client to one printout by WydrukId, name and WydrukTyp; the members are virtual for
 * NHibernate proxies.
 */
using Common.Enums;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// wydruk kadrowy wysyłany cyklicznie klientowi
    /// </summary>
    public class WydrukKadry
    {
        public virtual int ID { get; set; }
        public virtual Kontrahenci Klient { get; set; }
        public virtual int WydrukId { get; set; }
        public virtual string WydrukNazwa { get; set; }
        public virtual WydrukTyp WydrukTyp { get; set; }
    }
}
