/*
 * Loads clients ordered by ID; with tylkoAktywni false the filter is true for every row, so all
 * clients come back, otherwise only those with Aktywny set.
 */
using Meltalix.DB.Model;
using NHibernate;
using System.Collections.Generic;
using System.Linq;

namespace Meltalix.DB
{
    public static class DataLoaders
    {
        /// <summary>
        /// klienci biura; tylkoAktywni - true: tylko aktywni
        /// </summary>
        public static List<Kontrahenci> LoadKontrahenci(ISession session, bool tylkoAktywni)
        {
            return session.Query<Kontrahenci>().Where(a => !tylkoAktywni || a.Aktywny).OrderBy(a => a.ID).ToList();
        }
    }
}
