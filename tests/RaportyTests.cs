/*
 * Runs the SendRaportyWorker job after seeding printout definitions for a client, then checks what
 * the test service received and what was logged. The Wydruki helper seeds the data, and
 * UruchomZDrukarka swaps the printer executable for a shell script during a single run, so the
 * printer's answer can be scripted.
 */
using Common.Enums;
using Meltalix.Business;
using Meltalix.DB.Model;
using Newtonsoft.Json.Linq;
using NHibernate;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Kadry.Tests
{
    public class RaportyTests : KadryTestBase
    {
        /// <summary>
        /// Saves printout definitions 7 and 8 for the client and commits them in one transaction
        /// before the worker runs.
        /// </summary>
        private void Wydruki(Kontrahenci k)
        {
            using (ITransaction tr = Db.BeginTransaction())
            {
                Db.Save(new WydrukKadry { Klient = k, WydrukId = 7, WydrukNazwa = "Lista pracowników", WydrukTyp = WydrukTyp.WydrukPracownicy });
                Db.Save(new WydrukKadry { Klient = k, WydrukId = 8, WydrukNazwa = "Lista płac", WydrukTyp = WydrukTyp.WydrukListPlac });
                tr.Commit();
            }
        }

        [Fact]
        public void SendRaportyWorker_wysyla_wydruk_pracownikow()
        {
            Wydruki(Klient("FIRMA1", Pracownik(4, "KOWALSKI", "Jan", "Kowalski", TypZatrudnienia.Umowa), Pracownik(9, "NOWAK", "Anna", "Nowak", TypZatrudnienia.UmowaUZ)));

            Uruchom("SendRaportyWorker", "ADMIN", Haslo);

            JToken raport = Serwis()["received"].Single();
            // The expected name has no diacritics, while the stored name and the log line keep
            // them.
            Assert.Equal("Lista pracownikow", (string)raport["name"]);
            Assert.Equal("1", (string)raport["type"]);
            // The content is Base64-encoded UTF-8 text: a company header line, then a JSON print
            // order.
            string[] wydruk = Encoding.UTF8.GetString(Convert.FromBase64String((string)raport["content"])).Split('\n');
            Assert.Equal("Firma: FIRMA1", wydruk[0]);
            JObject zlecenie = JObject.Parse(wydruk[1]);
            Assert.Equal(7, (int)zlecenie["IdWydruk"]);
            // Both employees are marked, in the order they were created.
            Assert.Equal(new[] { 4, 9 }, zlecenie["Zaznaczenia"].Select(z => (int)z));
            Assert.Contains("Wysłano raport Lista pracowników do klienta FIRMA1", Log);
        }

        /// <summary>
        /// The original executable is moved aside and moved back with overwrite in finally, so the
        /// script is replaced even if the run throws. The shebang and SetUnixFileMode tie this
        /// helper to Unix.
        /// </summary>
        private void UruchomZDrukarka(string skrypt)
        {
            string drukarka = Path.Combine(ContextApp.START_APP_PATH, "MeltalixPrinter.exe");
            File.Move(drukarka, drukarka + ".kopia");
            try
            {
                File.WriteAllText(drukarka, "#!/bin/sh\n" + skrypt + "\n");
                File.SetUnixFileMode(drukarka, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);

                Uruchom("SendRaportyWorker", "ADMIN", Haslo);
            }
            finally
            {
                File.Move(drukarka + ".kopia", drukarka, true);
            }
        }

        [Fact]
        public void Blad_wydruku_jest_logowany_i_nic_nie_jest_wysylane()
        {
            Wydruki(Klient("FIRMA1", Pracownik(4, "KOWALSKI", "Jan", "Kowalski", TypZatrudnienia.Umowa)));

            // The script answers with an "ERR|" line, which should be logged with its message so
            // that nothing is sent.
            UruchomZDrukarka("echo 'ERR|Brak szablonu wydruku'");

            Assert.Contains("Błąd wykonania wydruku Lista pracowników - Brak szablonu wydruku", Log);
            Assert.Null(Serwis()["received"]);
        }

        [Fact]
        public void Raport_odrzucony_przez_usluge_jest_bledem_wysylania()
        {
            Wydruki(Klient("FIRMA1", Pracownik(4, "KOWALSKI", "Jan", "Kowalski", TypZatrudnienia.Umowa)));
            string pusty = Path.Combine(Dir, "pusty.txt");
            File.WriteAllText(pusty, "");

            // An "OK|" answer points at an empty file, which the service rejects, so it is logged
            // as a send error.
            UruchomZDrukarka("echo 'OK|" + pusty + "'");

            Assert.Contains("Błąd wysyłania do OD - Lista pracowników: Pusty dokument: Lista pracownikow", Log);
        }
    }
}
