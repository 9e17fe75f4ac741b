namespace Meltalix.DB.Model
{
    /// <summary>
    /// klient biura
    /// </summary>
    public class Kontrahenci
    {
        public virtual int ID { get; set; }
        public virtual string Nazwa { get; set; }
        /// <summary>
        /// nazwa firmy klienta w Optimie
        /// </summary>
        public virtual string OptimaLogin { get; set; }
        public virtual string FolderDokumentow { get; set; }
        public virtual Uzytkownicy OpiekunKadry { get; set; }
        public virtual bool Aktywny { get; set; }
    }
}
