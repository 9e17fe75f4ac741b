/*
 * Isolates every test. The constructor makes a GUID-named temp folder and points STUB_DATA at it,
 * so every JSON file read or written during a run lives there. It seeds the service account with
 * the program's own API key, opens a database session, wipes the office tables, and clears the
 * log. Helpers then write Optima companies with matching client rows, build employees, and run a
 * job through Program.Main. Log returns that run's messages. Environment variables, the static
 * appender and the database are shared by the whole process, so the assembly turns off parallel
 * test runs.
 */
using Common.Enums;
using log4net;
using log4net.Appender;
using log4net.Config;
using Meltalix.Business;
using Meltalix.Data.Items;
using Meltalix.DB;
using Meltalix.DB.Model;
using Newtonsoft.Json.Linq;
using NHibernate;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kadry.Tests
{
    /// <summary>
    /// każdy test: własny folder danych zastępników (STUB_DATA), pusta baza biura i przechwycony log
    /// </summary>
    public abstract class KadryTestBase
    {
        protected const string Nip = "5260001122";
        // "tajne" zaszyfrowane linią openssl z README
        protected const string Haslo = "qhctCRdyKotbFMHxqzmlBA==";
        /// <summary>
        /// One appender for the process. The static constructor attaches it once and each instance
        /// clears it, so Log holds only the current test's messages.
        /// </summary>
        private static readonly MemoryAppender logi = new MemoryAppender();
        protected readonly string Dir;
        protected readonly ISession Db;

        static KadryTestBase()
        {
            BasicConfigurator.Configure(LogManager.GetRepository(Assembly.GetEntryAssembly()), logi);
        }

        protected KadryTestBase()
        {
            Dir = Path.Combine(Path.GetTempPath(), "kadry-testy", Guid.NewGuid().ToString("N"));
            // Both subfolders must exist first, because Zapisz uses File.WriteAllText, which
            // creates no folders.
            Directory.CreateDirectory(Path.Combine(Dir, "optima"));
            Directory.CreateDirectory(Path.Combine(Dir, "kadryapi"));
            // StubData.Path reads this variable on every call, so everything the run does from
            // here on resolves under this test's folder.
            Environment.SetEnvironmentVariable("STUB_DATA", Dir);
            // The same key the program sends from MELTALIX_API_KEY, so login and every key check
            // pass. A test that wants them to fail overwrites this file.
            Zapisz("kadryapi/konto.json", new JObject { ["apiKey"] = ContextApp.API_KEY });
            // An empty company object: service lists appear only once something is written, so
            // tests can assert a list is still null.
            Zapisz("kadryapi/" + Nip + ".json", new JObject());
            // A session separate from the one each ContextApp opens, so the test reads back what
            // the run committed.
            Db = SessionFactory.OpenSession();
            // Rows that reference clients go first, then clients, then the users they name as
            // OpiekunKadry, so no delete leaves dangling references.
            Db.CreateSQLQuery("delete from pliki_kontrahenta; delete from grafik_kadry; delete from wydruk_kadry; delete from kontrahenci; delete from uzytkownicy")
                .ExecuteUpdate();
            // Cleared last, so messages logged during setup do not count.
            logi.Clear();
        }

        protected void Zapisz(string plik, JObject o)
        {
            // Paths are relative to Dir, for example kadryapi/ plus Nip plus .json.
            File.WriteAllText(Path.Combine(Dir, plik), o.ToString());
        }

        protected JObject Serwis()
        {
            // Read fresh from disk, so it shows what a run wrote. Edits to the returned object are
            // kept only after passing it back to Zapisz.
            return JObject.Parse(File.ReadAllText(Path.Combine(Dir, "kadryapi", Nip + ".json")));
        }

        protected JObject Optima(string firma)
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(Dir, "optima", firma + ".json")));
        }

        /// <summary>
        /// firma w Optimie (operator ADMIN, hasło tajne) i aktywny klient biura, który ją wskazuje
        /// </summary>
        protected Kontrahenci Klient(string firma, params PracownikItem[] pracownicy)
        {
            // Writes the keys that OptimaFirma.Login and GetPracownicy read. Every company gets
            // the same Nip and therefore shares one service company file.
            Zapisz("optima/" + firma + ".json", new JObject
            {
                ["NIP"] = Nip, ["Operator"] = "ADMIN", ["Haslo"] = "tajne", ["Pracownicy"] = JArray.FromObject(pracownicy)
            });
            Kontrahenci k = new Kontrahenci { Nazwa = "Klient " + firma, OptimaLogin = firma, Aktywny = true };
            using (ITransaction tr = Db.BeginTransaction())
            {
                Db.Save(k);
                // Committed so other sessions, including the program's, can see the client.
                tr.Commit();
            }
            return k;
        }

        protected static PracownikItem Pracownik(int id, string akronim, string imie, string nazwisko, TypZatrudnienia typ, params string[] umowy)
        {
            // One UmowaZlecenieItem per given number, each carrying the employee's acronym, so
            // contracts can be matched back to their employee.
            return new PracownikItem
            {
                Id = id, Akronim = akronim, Imie = imie, Nazwisko = nazwisko, TypZatrudnienia = typ, DataZatrudnienia = new DateTime(2024, 1, 2),
                UmowyZlecenie = umowy.Select(u => new UmowaZlecenieItem { NumerUmowy = u, PracownikAkronik = akronim, TytulUmowy = "Zlecenie " + u, DataZawarcia = new DateTime(2026, 1, 5) }).ToList()
            };
        }

        /// <summary>
        /// zadanie uruchomione tak jak ze startu programu
        /// </summary>
        protected static int Uruchom(params string[] args)
        {
            // Returns the program's exit code. Tests expect 0 even when some clients failed during
            // the run.
            return Program.Main(args);
        }

        protected static List<string> Log
        {
            // Rendered text rather than format patterns, so assertions compare the exact message
            // written.
            get { return logi.GetEvents().Select(e => e.RenderedMessage).ToList(); }
        }
    }
}
