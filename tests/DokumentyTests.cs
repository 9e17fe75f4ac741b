/*
 * Tests the DownloadFiles job, which saves the HR service's client documents for a period into the
 * client's folder. The constructor seeds the service company with two documents, one dated inside
 * the month Pobierz requests and one outside it. It also points mail output at a folder that
 * Poczta decodes. The tests check the saved name and bytes, the PlikiKontrahenta row, and that a
 * second run skips a known document ID. They also check what happens with no target folder or no
 * OpiekunKadry user.
 */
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
    public class DokumentyTests : KadryTestBase
    {
        /// <summary>
        /// Includes a zero and a high byte, so the byte comparison shows whether content is written
        /// unchanged rather than passed through text.
        /// </summary>
        private static readonly byte[] Pdf = { 0x25, 0x50, 0x44, 0x46, 0x00, 0xFF, 0x0A };

        public DokumentyTests()
        {
            JObject serwis = Serwis();
            // Only the first document falls inside the requested period, because
            // getHrUserDocuments compares the yyyy-MM-dd strings ordinally. Its name has Polish
            // letters and a space, so the test also checks that the file name keeps them.
            serwis["documents"] = new JArray(
                new JObject { ["id"] = "D1", ["original_name"] = "umowa Łódź.pdf", ["description"] = "Umowa", ["date"] = "2026-12-05", ["content"] = Convert.ToBase64String(Pdf) },
                new JObject { ["id"] = "D2", ["original_name"] = "stary.pdf", ["description"] = "Stary", ["date"] = "2026-10-05", ["content"] = "c3Rhcnk=" });
            Zapisz("kadryapi/" + Nip + ".json", serwis);
            Directory.CreateDirectory(Path.Combine(Dir, "poczta"));
            // Poczta reads messages back from this folder, so the tests expect a run to put its
            // mail here when the variable is set.
            Environment.SetEnvironmentVariable("MELTALIX_MAIL_DIR", Path.Combine(Dir, "poczta"));
        }

        /// <summary>
        /// The user is saved before the client is updated, so the client's OpiekunKadry reference
        /// points at a stored row. With null nothing extra is saved.
        /// </summary>
        private Kontrahenci Klient(string firma, string folder, Uzytkownicy opiekun)
        {
            Kontrahenci k = Klient(firma);
            k.FolderDokumentow = folder;
            k.OpiekunKadry = opiekun;
            using (ITransaction tr = Db.BeginTransaction())
            {
                if (opiekun != null)
                    Db.Save(opiekun);
                Db.Update(k);
                tr.Commit();
            }
            return k;
        }

        private static int Pobierz(string firma)
        {
            return Uruchom("DownloadFiles", "ADMIN", Haslo, firma, "2026-12-01", "2026-12-31");
        }

        private string[] Poczta()
        {
            // Each mail file is headers, a blank line, then a base64 body split over lines. Split
            // with a limit of 2 takes the body, Split() with Concat drops the breaks, and UTF-8
            // decoding keeps Polish letters comparable.
            return Directory.GetFiles(Path.Combine(Dir, "poczta")).Select(f => Encoding.UTF8.GetString(Convert.FromBase64String(
                string.Concat(File.ReadAllText(f).Split("\r\n\r\n", 2)[1].Split())))).ToArray();
        }

        [Fact]
        public void DownloadFiles_zapisuje_dokumenty_okresu_i_powiadamia_opiekuna()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Dir, "klient")).FullName;
            Kontrahenci k = Klient("FIRMA1", folder, new Uzytkownicy { ImieNazwisko = "Ewa Opiekun", Email = "ewa@biuro.test" });

            // A second run must find D1 already recorded, log that, and add neither a file nor a
            // row.
            Assert.Equal(0, Pobierz("FIRMA1"));
            Assert.Equal(0, Pobierz("FIRMA1"));

            // Saved in a Kadry subfolder as the service ID, an underscore and the original name.
            string plik = Path.Combine(folder, "Kadry", "D1_umowa Łódź.pdf");
            Assert.Equal(new[] { plik }, Directory.GetFiles(Path.Combine(folder, "Kadry")));
            Assert.Equal(Pdf, File.ReadAllBytes(plik));
            PlikiKontrahenta p = Db.Query<PlikiKontrahenta>().Single();
            // IdWeb keeps the service ID that lets the second run spot the duplicate, and Opis
            // takes the service description.
            Assert.Equal(("D1", "Umowa", plik, k.ID), (p.IdWeb, p.Opis, p.Sciezka, p.Kontrahent.ID));
            Assert.Contains("Istnieje już dokument z ID: D1", Log);
            // Single also proves the repeated run sent no second notice.
            Assert.Contains("<p>umowa Łódź.pdf</p>", Poczta().Single());
        }

        [Fact]
        public void DownloadFiles_bez_katalogu_nic_nie_zapisuje_a_bez_opiekuna_nie_wysyla_poczty()
        {
            // This folder is never created, so saving the document must fail.
            Klient("FIRMA1", Path.Combine(Dir, "brak"), new Uzytkownicy { ImieNazwisko = "Ewa Opiekun", Email = "ewa@biuro.test" });
            string folder = Directory.CreateDirectory(Path.Combine(Dir, "klient2")).FullName;
            Klient("FIRMA2", folder, null);

            Pobierz("FIRMA1");
            Assert.Contains("Błąd pobierania pliku ID: D1 - Brak katalogu " + Path.Combine(Dir, "brak"), Log);
            // The failed save leaves no row, so the database never points at a missing file.
            Assert.Empty(Db.Query<PlikiKontrahenta>());

            // Both clients share Nip and so the same documents. A client without OpiekunKadry
            // still gets the file, and only the notice is skipped.
            Pobierz("FIRMA2");
            Assert.True(File.Exists(Path.Combine(folder, "Kadry", "D1_umowa Łódź.pdf")));
            Assert.Single(Db.Query<PlikiKontrahenta>());
            Assert.Empty(Poczta());
        }
    }
}
