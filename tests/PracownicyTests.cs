/*
 * Tests the jobs that push Optima staff and contracts to the HR service, and how a run copes with
 * failures. Employees are built with Pracownik and the job is started with the encrypted password.
 * Results are read from the service company file and the captured log, and shared message texts
 * come through the Teksty alias. Cases cover which employment types are sent, turning Polish
 * letters into plain Latin letters, an empty selection, a rejected API key, a wrong Optima
 * password, contracts by number, and the synchronising worker.
 */
using Common.Enums;
using Teksty = Common.Kadry.Langs.Kadry;
using Meltalix.Business;
using Newtonsoft.Json.Linq;
using System.Linq;
using Xunit;

namespace Kadry.Tests
{
    public class PracownicyTests : KadryTestBase
    {
        [Fact]
        public void PracListWorker_wysyla_zatrudnionych_po_lacinsku()
        {
            // Umowa and UmowaUZ are expected in the service; Brak is not.
            Klient("FIRMA1", Pracownik(1, "ŻÓŁW", "Łukasz", "Żółć", TypZatrudnienia.Umowa),
                Pracownik(2, "NOWAK", "Anna", "Nowak", TypZatrudnienia.UmowaUZ),
                Pracownik(3, "BRAK", "Jan", "Brak", TypZatrudnienia.Brak));

            Assert.Equal(0, Uruchom("PracListWorker", "ADMIN", Haslo));

            JArray wyslani = (JArray)Serwis()["employees"];
            // Sorted because the send order is not what is under test. ŻÓŁW must arrive as ZOLW.
            Assert.Equal(new[] { "NOWAK", "ZOLW" }, wyslani.Select(p => (string)p["acronym"]).OrderBy(a => a));
            JToken zolw = wyslani.First(p => (string)p["acronym"] == "ZOLW");
            Assert.Equal("Lukasz", (string)zolw["firstName"]);
            // Names are also stripped of diacritics for the service, while the log line below
            // keeps the original spelling.
            Assert.Equal("Zolc", (string)zolw["lastName"]);
            Assert.Contains(Log, l => l.StartsWith(Teksty.WyslanoPracownika + ": Łukasz Żółć - result Id: "));
            // Second to last, so exactly one message is expected after the end-of-run text.
            Assert.Equal(Teksty.KoniecDzialania, Log[Log.Count - 2]);
        }

        [Fact]
        public void PracListWorker_bez_pracownikow_do_wyslania()
        {
            Klient("FIRMA1", Pracownik(3, "BRAK", "Jan", "Brak", TypZatrudnienia.Brak));

            Uruchom("PracListWorker", "ADMIN", Haslo);

            Assert.Contains("Brak pracowników do wysłania", Log);
            // Null, not empty: nothing was written, so StubData.Lista never created the list.
            Assert.Null(Serwis()["employees"]);
        }

        [Fact]
        public void PracListWorker_z_kluczem_API_spoza_konta_nic_nie_zapisuje()
        {
            // Prefixing makes the account key differ from the one the program sends, so login and
            // every key check throw.
            Zapisz("kadryapi/konto.json", new JObject { ["apiKey"] = "inny" + ContextApp.API_KEY });
            Klient("FIRMA1", Pracownik(1, "KOWALSKI", "Jan", "Kowalski", TypZatrudnienia.Umowa), Pracownik(2, "NOWAK", "Anna", "Nowak", TypZatrudnienia.UmowaUZ));

            Uruchom("PracListWorker", "ADMIN", Haslo);

            // One error line per employee, so a failed send does not stop the rest.
            Assert.Equal(2, Log.Count(l => l.StartsWith(Teksty.BladWyslania + " - ")));
            Assert.Null(Serwis()["employees"]);
        }

        [Fact]
        public void Zle_haslo_FK_loguje_blad_i_obsluguje_kolejnego_klienta()
        {
            Klient("ZLAFIRMA", Pracownik(1, "KOWALSKI", "Jan", "Kowalski", TypZatrudnienia.Umowa));
            // Overwrites the file Klient just wrote with a different password, so Login throws for
            // this company alone.
            Zapisz("optima/ZLAFIRMA.json", new JObject { ["NIP"] = Nip, ["Operator"] = "ADMIN", ["Haslo"] = "inne", ["Pracownicy"] = new JArray() });
            Klient("FIRMA1", Pracownik(2, "NOWAK", "Anna", "Nowak", TypZatrudnienia.UmowaUZ));

            // Still 0: the failure is logged and the next client is handled.
            Assert.Equal(0, Uruchom("PracListWorker", "ADMIN", Haslo));

            Assert.Contains(Log, l => l.Contains("Nieprawidłowy operator lub hasło do firmy ZLAFIRMA"));
            Assert.Contains("Zalogowano do firmy: FIRMA1", Log);
            // Only the second client's employee arrives, in the service file both companies share
            // through Nip.
            Assert.Equal("NOWAK", (string)Serwis()["employees"].Single()["acronym"]);
        }

        [Fact]
        public void UmowyZleceniaWorker_wysyla_umowy_po_numerze()
        {
            Klient("FIRMA1", Pracownik(1, "KOWALSKI", "Jan", "Kowalski", TypZatrudnienia.UmowaUZ, "UZ/1/2026", "UZ/2/2026"),
                Pracownik(2, "NOWAK", "Anna", "Nowak", TypZatrudnienia.UmowaUZ, "UZ/3/2026"));

            Uruchom("UmowyZleceniaWorker", "ADMIN", Haslo);

            // InsertOrUpdate appends each new number with ID list count plus one, so the three
            // contracts are stored in send order with IDs 1, 2 and 3.
            Assert.Equal(new[] { "UZ/1/2026", "UZ/2/2026", "UZ/3/2026" }, Serwis()["parttimers"].Select(u => (string)u["number"]));
            // employeeAcronym ties each contract back to its employee.
            Assert.Equal("KOWALSKI", (string)Serwis()["parttimers"][0]["employeeAcronym"]);
            Assert.Contains(Teksty.WyslanoUmowe + ": UZ/3/2026", Log);
        }

        [Fact]
        public void KadrySynchroWorker_wykonuje_prace_WorkerCore()
        {
            Assert.Equal(0, Uruchom("KadrySynchroWorker", "ADMIN", Haslo));
            // With no clients set up, the start marker is the only message expected.
            Assert.Equal(new[] { "START>>>> KadrySynchroWorker" }, Log);
        }
    }
}
