/*
 * Office user entity; its members are virtual so NHibernate can proxy it, as with the other model
 * classes.
 */
namespace Meltalix.DB.Model
{
    /// <summary>
    /// użytkownik biura
    /// </summary>
    public class Uzytkownicy
    {
        public virtual int ID { get; set; }
        public virtual string ImieNazwisko { get; set; }
        public virtual string Email { get; set; }
    }
}
