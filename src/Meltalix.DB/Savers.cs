/*
 * Builds a PlikiKontrahenta from the arguments, with user recorded as Dodal, and saves it in its
 * own transaction; if Save throws, the transaction is disposed without Commit and so is rolled
 * back.
 */
using Common.Enums;
using Meltalix.DB.Model;
using NHibernate;

namespace Meltalix.DB
{
    public static class Savers
    {
        public static void AddPlikKontrahenta(ISession session, Uzytkownicy user, string sciezka, string nazwa, Kontrahenci knt,
            RodzajPlikuKnt rodzaj, string uwagi, string opis, string idWeb)
        {
            PlikiKontrahenta plik = new PlikiKontrahenta()
            {
                Kontrahent = knt, Sciezka = sciezka, Nazwa = nazwa, Rodzaj = rodzaj, Uwagi = uwagi, Opis = opis, IdWeb = idWeb, Dodal = user
            };
            using (ITransaction tr = session.BeginTransaction())
            {
                session.Save(plik);
                tr.Commit();
            }
        }
    }
}
