using Common.Enums;

namespace Meltalix.DB.Model
{
    /// <summary>
    /// plik zapisany w katalogu klienta
    /// </summary>
    public class PlikiKontrahenta
    {
        public virtual int ID { get; set; }
        public virtual Kontrahenci Kontrahent { get; set; }
        public virtual string Sciezka { get; set; }
        public virtual string Nazwa { get; set; }
        public virtual RodzajPlikuKnt Rodzaj { get; set; }
        public virtual string Uwagi { get; set; }
        public virtual string Opis { get; set; }
        /// <summary>
        /// ID dokumentu w usłudze www
        /// </summary>
        public virtual string IdWeb { get; set; }
        public virtual Uzytkownicy Dodal { get; set; }
    }
}
