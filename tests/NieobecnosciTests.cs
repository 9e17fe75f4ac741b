/*
 * Tests the jobs that pull time data from the HR service into Optima: absences for the current
 * month and worked hours on mandate contracts. Nieobecnosci seeds one absence inside the current
 * month and one in the previous month, so only the first should reach Optima. Running the worker
 * twice checks it is added once. One test calls KadrySender.DownloadNieobecnosci directly with
 * AddToGrafik and then inspects the GrafikKadry row. Another checks that hours land only on the
 * contract with the matching number.
 */
using Common.Enums;
using Common.FK.Core;
using Common.Kadry;
using Common.Kadry.Items;
using Meltalix.Business;
using Meltalix.Business.ContextAppEx;
using Meltalix.Data.Interfaces;
using Meltalix.DB.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using Xunit;

namespace Kadry.Tests
{
    public class NieobecnosciTests : KadryTestBase
    {
        /// <summary>
        /// Built from today, so the seeded absences always fall in the month being processed.
        /// </summary>
        private static readonly DateTime Miesiac = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        private void Nieobecnosci()
        {
            JObject serwis = Serwis();
            // getEmployeeAbsences keeps entries whose start is on or before the month's last day
            // and whose stop is on or after its first day. Days 2 to 4 pass; the first day of the
            // previous month does not.
            serwis["absences"] = new JArray(
                new JObject { ["acronym"] = "KOWALSKI", ["start"] = Miesiac.AddDays(1).ToString("yyyy-MM-dd"), ["stop"] = Miesiac.AddDays(3).ToString("yyyy-MM-dd"), ["type"] = "2" },
                new JObject { ["acronym"] = "KOWALSKI", ["start"] = Miesiac.AddMonths(-1).ToString("yyyy-MM-dd"), ["stop"] = Miesiac.AddMonths(-1).ToString("yyyy-MM-dd"), ["type"] = "1" });
            Zapisz("kadryapi/" + Nip + ".json", serwis);
        }

        [Fact]
        public void NieobecnosciKadryWorker_dodaje_nieobecnosci_miesiaca_raz()
        {
            Klient("FIRMA1", Pracownik(1, "KOWALSKI", "Jan", "Kowalski", TypZatrudnienia.Umowa));
            Nieobecnosci();

            Uruchom("NieobecnosciKadryWorker", "ADMIN", Haslo);
            // The second run must not add it again. In OptimaFirma the same range would also be
            // rejected as an overlap.
            Uruchom("NieobecnosciKadryWorker", "ADMIN", Haslo);

            JToken n = Optima("FIRMA1")["Nieobecnosci"].Single();
            Assert.Equal(Miesiac.AddDays(1), (DateTime)n["Od"]);
            Assert.Equal(Miesiac.AddDays(3), (DateTime)n["Do"]);
            // The service's type string "2" must arrive as the integer 2.
            Assert.Equal(2, (int)n["Typ"]);
            // The message carries both dates as yyyy-MM-dd, and Assert.Single fails if any run
            // logged a second add.
            Assert.Single(Log, l => l == "Dodano nieobecnośći dla pracownika Jan Kowalski [od " + Miesiac.AddDays(1).ToString("yyyy-MM-dd") + " do " + Miesiac.AddDays(3).ToString("yyyy-MM-dd") + "]");
        }

        [Fact]
        public void DownloadNieobecnosci_z_AddToGrafik_oznacza_grafik_miesiaca()
        {
            Kontrahenci k = Klient("FIRMA1", Pracownik(1, "KOWALSKI", "Jan", "Kowalski", TypZatrudnienia.Umowa));
            Nieobecnosci();
            ContextApp context = new ContextApp();
            // Logs in with the plain Optima password, whereas the workers are given the encrypted
            // Haslo on the command line.
            IKadryFk kadryFk = KadryInitializer.Init(ProgramFkLogger.Login(ContextApp.PROGRAM_TYP, context, "ADMIN", "tajne", "FIRMA1"));

            // Null first argument; false asks GetPracownicy for every employee, not only active
            // ones.
            new KadrySender(kadryFk, context, k).DownloadNieobecnosci(null, new KadrySendItem { Pracownicy = kadryFk.GetPracownicy(false), Okres = Miesiac, AddToGrafik = true });

            GrafikKadry gk = Db.Query<GrafikKadry>().Single(a => a.Kontrahent.ID == k.ID);
            Assert.Equal(Miesiac.ToString("yyyyMM"), gk.Okres);
            Assert.Equal(GrafikCheck.Gotowe, gk.PobranoNiebecnosci);
            Assert.NotNull(gk.DataPobraniaNieobecnosci);
            // Okres is the month as yyyyMM. Absences are marked Gotowe with a date, while the
            // contract-hours flag stays Brak because this call only pulls absences.
            Assert.Equal(GrafikCheck.Brak, gk.PobranoCzasPracyUZ);
        }

        [Fact]
        public void EwidCzasuPracyUZWorker_dodaje_czas_pracy_do_umowy()
        {
            // Two contracts, and only the second has hours in the service.
            Kontrahenci k = Klient("FIRMA1", Pracownik(1, "KOWALSKI", "Jan", "Kowalski", TypZatrudnienia.UmowaUZ, "UZ/1/2026", "UZ/2/2026"));
            JObject serwis = Serwis();
            // Hours and minutes arrive as separate strings, and month and year as strings too.
            serwis["worktime"] = new JArray(new JObject { ["number"] = "UZ/2/2026", ["hours"] = "10", ["minutes"] = "30", ["month"] = "11", ["year"] = "2026" });
            Zapisz("kadryapi/" + Nip + ".json", serwis);

            Uruchom("EwidCzasuPracyUZWorker", "ADMIN", Haslo);

            JToken[] umowy = Optima("FIRMA1")["Pracownicy"][0]["UmowyZlecenie"].ToArray();
            // The first contract must stay empty, so hours are matched by contract number rather
            // than by employee.
            Assert.Empty(umowy[0]["CzasPracyItems"]);
            // JToken.EqualityComparer compares deeply: 10 hours and 30 minutes must become the
            // string 10:30:00, and Miesiac and Rok must be numbers, not strings.
            Assert.Equal(new JObject { ["CzasPracy"] = "10:30:00", ["Miesiac"] = 11, ["Rok"] = 2026 }, umowy[1]["CzasPracyItems"].Single(), JToken.EqualityComparer);
            GrafikKadry gk = Db.Query<GrafikKadry>().Single(a => a.Kontrahent.ID == k.ID);
            // Okres follows the current month from DateTime.Now, not the month the hours belong
            // to.
            Assert.Equal(DateTime.Now.ToString("yyyyMM"), gk.Okres);
            Assert.Equal(GrafikCheck.Gotowe, gk.PobranoCzasPracyUZ);
            Assert.NotNull(gk.DataPobraniaCzasuUZ);
        }
    }
}
