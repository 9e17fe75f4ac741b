/*
 * Runs batch jobs that exchange HR data for one contractor with a remote SOAP service: it sends
 * selected employees, their contracts and generated reports, and pulls absences, work time and
 * documents back into the local store. Each public job follows the same shape: cast the options
 * object, raise a Start event, build a fresh SOAP session through LoginSoap, then loop over the
 * items and report success or error for each one. Progress reports and SendEvent notifications run
 * side by side; progress may be null, and events reach only subscribers. Absence and work-time
 * downloads record completion in a per-month GrafikKadry row. Reports are rendered by an external
 * printer process, and downloaded files are written under the contractor's document folder and
 * registered once per remote id.
 */
using Common.Core.Interfaces;
using Common.Core.Items;
using Common.Enums;
using Common.Functions;
using Common.Kadry.Events;
using Common.Kadry.Items;
using Meltalix.Business;
using Meltalix.Business.ExternalApi;
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Meltalix.DB;
using Meltalix.DB.Model;
using Meltalix.Mailing;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Common.Kadry
{
    /// <summary>
    /// Holds one IKadryFk, the app context and one contractor. Each public job recreates the SOAP
    /// fields, so an instance can run several jobs one after another, but two jobs running at once
    /// on one instance would replace each other's session objects.
    /// </summary>
    public class KadrySender
    {
        /// <summary>
        /// Raised for Start, Process and End milestones with the message text and its type; with no
        /// subscriber, AddEvent has no visible effect.
        /// </summary>
        public event KadrySendEventHandler SendEvent;

        protected ContextApp ContextApp { get; private set; }
        /// <summary>
        /// Both SOAP fields stay null until LoginSoap runs; every job calls LoginSoap before it
        /// first uses kadrySynchronization.
        /// </summary>
        private SOAPMeltalix soapMeltalix;
        private readonly IKadryFk kadryFk;
        private KadrySynchronization kadrySynchronization;
        /// <summary>
        /// The contractor whose GrafikKadry rows GetGrafik looks up and creates; DownloadFiles
        /// works with item.Klient instead.
        /// </summary>
        private readonly Kontrahenci knt;

        public KadrySender(IKadryFk kadryFk, ContextApp contextApp, Kontrahenci knt)
        {
            this.kadryFk = kadryFk;
            this.knt = knt;
            ContextApp = contextApp;
        }

        /// <summary>
        /// Creates a new SOAP client and a synchronization wrapper keyed by the NIP of the firm
        /// behind kadryFk. It is called at the start of each job, so the previous session objects
        /// are replaced rather than reused.
        /// </summary>
        private void LoginSoap()
        {
            soapMeltalix = new SOAPMeltalix();
            kadrySynchronization = new KadrySynchronization(soapMeltalix, kadryFk.ProgramFK.Firma.NIP);
        }

        protected void OnSendEvent(KadrySendEvent e)
        {
            // The null-conditional invoke reads the delegate once, so a handler removed between
            // the check and the call cannot cause a NullReferenceException.
            SendEvent?.Invoke(this, e);
        }

        private void AddEvent(KadrySendEventType t, string msg)
        {
            OnSendEvent(new KadrySendEvent(msg, t));
        }

        public void SendPracownicy(IProgress<ProgressItem> progress, IProgressOption obj)
        {
            // The cast throws InvalidCastException if obj is not a KadryOptions, and SelectedPrac
            // must be non-null or the Where below throws.
            List<PracownikItem> pracownicy = ((Options.KadryOptions)obj).SelectedPrac;
            AddEvent(KadrySendEventType.Start, "Uruchomiono wysyłkę");
            LoginSoap();
            // Only employees with TypZatrudnienia Umowa or UmowaUZ are sent, ordered by Akronim so
            // progress runs in a stable order; ToList fixes the set so Count and the loop see the
            // same items.
            List<PracownikItem> pracAktywne = pracownicy.Where(a => a.TypZatrudnienia == TypZatrudnienia.Umowa || a.TypZatrudnienia == TypZatrudnienia.UmowaUZ).OrderBy(f => f.Akronim).ToList();

            // With nothing to send, the dialog gets a label, the End event is raised and
            // EndProgress is reported; the MaxValue report is skipped in this case.
            if (pracAktywne.Count == 0)
            {
                if (progress != null)
                    progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = 1, Label = "Brak pracowników do wysłania" });
                AddEvent(KadrySendEventType.End, "Brak pracowników do wysłania");
                if (progress != null)
                    progress.Report(new ProgressItem(ProgressDialogFlag.EndProgress) { Value = 0, Label = "" });
                return;
            }

            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.MaxValue) { MaxValue = pracAktywne.Count });

            // i is the progress value of the current employee, so with 3 employees the values 1, 2
            // and 3 are reported and the final EndProgress carries 4.
            int i = 1;
            foreach (PracownikItem prac in pracAktywne)
            {
                string msg = string.Format("Wysyłanie pracownika {0}", prac);
                AddEvent(KadrySendEventType.Process, msg);
                // The result is checked through IsError; there is no try/catch here, so an
                // exception from PracownikSynchro leaves the job with no End event and no
                // EndProgress report.
                KadryApiResult res = kadrySynchronization.PracownikSynchro(prac);
                if (!res.IsError)
                {
                    msg = Langs.Kadry.WyslanoPracownika + ": " + prac.ImieNazwisko;
                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = i, Label = msg });
                    // The event message adds ResultId, which the progress label leaves out.
                    AddEvent(KadrySendEventType.Process, msg + " - result Id: " + res.ResultId);
                }
                else
                {
                    msg = Langs.Kadry.BladWyslania + " - " + prac.ImieNazwisko + ": " + res.ErrorMsg;
                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.Error) { Value = i, Label = msg });
                    AddEvent(KadrySendEventType.Process, msg);
                }
                i++;
            }
            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.EndProgress) { Value = i, Label = Langs.Kadry.KoniecDzialania });
            AddEvent(KadrySendEventType.End, Langs.Kadry.KoniecDzialania);
        }

        public void SendUmowyZlecenia(IProgress<ProgressItem> progress, IProgressOption obj)
        {
            List<PracownikItem> pracownicy = ((Options.KadryOptions)obj).SelectedPrac;
            AddEvent(KadrySendEventType.Start, "Uruchomiono wysyłkę");

            LoginSoap();
            // Flattens every selected employee's UmowyZlecenie into one list with no
            // TypZatrudnienia filter; an employee whose UmowyZlecenie is null makes SelectMany
            // throw.
            List<UmowaZlecenieItem> umowy = pracownicy.SelectMany(z => z.UmowyZlecenie).ToList();

            // Unlike SendPracownicy, the empty case raises End only and reports nothing to
            // progress.
            if (umowy.Count == 0)
            {
                AddEvent(KadrySendEventType.End, "Brak pracowników do wysłania");
                return;
            }

            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.MaxValue) { MaxValue = umowy.Count });
            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = 0, Label = Langs.Kadry.ZaczynamDzialanie });
            int i = 1;
            foreach (UmowaZlecenieItem umowa in umowy)
            {
                KadryApiResult res = kadrySynchronization.UmowaZlecenieSynchro(umowa);
                string msg = string.Empty;
                if (!res.IsError)
                {
                    msg = Langs.Kadry.WyslanoUmowe + ": " + umowa.NumerUmowy;
                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = i, Label = msg });
                    AddEvent(KadrySendEventType.Process, msg);
                }
                else
                {
                    // The error label carries only the contract number; res.ErrorMsg is not
                    // included.
                    msg = Langs.Kadry.BladWyslania + " - " + umowa.NumerUmowy;
                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.Error) { Value = i, Label = msg });
                    AddEvent(KadrySendEventType.Process, msg);
                }
                i++;
            }

            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.EndProgress) { Value = i, Label = Langs.Kadry.KoniecDzialania });
            AddEvent(KadrySendEventType.End, Langs.Kadry.KoniecDzialania);
        }

        public void DownloadNieobecnosci(IProgress<ProgressItem> progress, object obj)
        {
            // Here obj is typed object and cast to KadrySendItem, which supplies Pracownicy, the
            // Okres month and the AddToGrafik flag.
            KadrySendItem item = (KadrySendItem)obj;
            AddEvent(KadrySendEventType.Start, "Uruchomiono pobieranie listy nieobecności");
            LoginSoap();
            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.MaxValue) { MaxValue = item.Pracownicy.Count });
            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = 0, Label = Langs.Kadry.ZaczynamDzialanie });
            int i = 1;
            foreach (PracownikItem prac in item.Pracownicy)
            {
                // A per-employee try/catch reports an exception while fetching one employee's
                // absences, and the loop moves on to the next employee.
                try
                {
                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = i, Label = "Pobieranie nieobecności pracownika " + prac.ImieNazwisko });
                    AddOneNieobecnosc(prac, item.Okres, progress, i);
                }
                catch (Exception e)
                {
                    string msg = "Błąd dodawania nieobecności dla pracownika " + prac.ImieNazwisko + " - " + e.Message;
                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.Error) { Value = i, Label = msg });
                    AddEvent(KadrySendEventType.Process, msg);
                }
                i++;
            }

            // When AddToGrafik is set, the month of item.Okres is marked Gotowe with the current
            // time, even if some employees failed above.
            if (item.AddToGrafik)
            {
                GrafikKadry gk = GetGrafik(item.Okres);
                gk.PobranoNiebecnosci = GrafikCheck.Gotowe;
                gk.DataPobraniaNieobecnosci = DateTime.Now;
                SaveGrafik(gk);

                AddEvent(KadrySendEventType.Process, "Dodano do grafika " + gk.Okres);
            }
            // EndProgress is sent with default values, and this job raises no End event.
            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.EndProgress));
        }

        /// <summary>
        /// Fetches the absences of p for the month dt and adds each one through kadryFk. Each
        /// absence has its own try/catch, so one rejected absence does not stop the rest, and its
        /// error goes to progress only, not to SendEvent. An exception from GetNieobecnosci itself
        /// reaches the caller's catch.
        /// </summary>
        private void AddOneNieobecnosc(PracownikItem p, DateTime dt, IProgress<ProgressItem> progress, int i)
        {
            List<NieobecnoscItem> nieobecnosci = kadrySynchronization.GetNieobecnosci(p, dt);
            foreach (NieobecnoscItem n in nieobecnosci)
            {
                try
                {
                    kadryFk.AddNieobecnosc(n);
                    string msg = "Dodano nieobecnośći dla pracownika " + p.ImieNazwisko + " [od " + ExtApiTools.Date2String(n.Od) + " do " + ExtApiTools.Date2String(n.Do) + "]";
                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = i, Label = msg });
                    AddEvent(KadrySendEventType.Process, msg);
                }
                catch (Exception e)
                {
                    string msg = "Błąd dodawania nieobecności dla pracownika " + p.ImieNazwisko + " za okres: " + ExtApiTools.Date2String(n.Od) + " -> " + ExtApiTools.Date2String(n.Do) + " - " + e.Message;
                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.Error) { Value = i, Label = msg });
                }
            }
        }

        /// <summary>
        /// Downloads work time for the UmowyZlecenie contracts of each selected employee and marks
        /// the current month when at least one employee succeeded.
        /// </summary>
        public void DownloadCzasPracy(IProgress<ProgressItem> progress, IProgressOption obj)
        {
            List<PracownikItem> pracownicy = ((Options.KadryOptions)obj).SelectedPrac;
            AddEvent(KadrySendEventType.Start, "Uruchomiono pobieranie listy umów zleceń");
            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.MaxValue) { MaxValue = pracownicy.Count });
            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = 0, Label = Langs.Kadry.ZaczynamDzialanie });

            LoginSoap();

            int i = 1;
            // readCount counts employees whose AddCzasPracyUmowaZlec finished without throwing;
            // with 5 employees and 2 failures it ends at 3, and any value above zero marks the
            // month.
            int readCount = 0;
            foreach (PracownikItem p in pracownicy)
            {
                try
                {
                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = i, Label = "Pobieranie czasu pracy pracownika " + p.ImieNazwisko });
                    AddCzasPracyUmowaZlec(p, progress, i);
                    readCount++;
                }
                catch (Exception e)
                {
                    string msg = "Błąd dodawania nieobecności dla pracownika " + p.ImieNazwisko + " - " + e.Message;
                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.Error) { Value = i, Label = msg });
                    AddEvent(KadrySendEventType.Process, msg);
                }
                i++;
            }

            if (readCount > 0)
            {
                // The month is taken from DateTime.Now, not from the options, so the row for the
                // current calendar month is the one marked.
                GrafikKadry gk = GetGrafik(DateTime.Now);
                gk.PobranoCzasPracyUZ = GrafikCheck.Gotowe;
                gk.DataPobraniaCzasuUZ = DateTime.Now;
                SaveGrafik(gk);
            }

            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.EndProgress));
        }

        /// <summary>
        /// The result of GetCzasPracyUmowaZlecenie is not used; each contract in p.UmowyZlecenie is
        /// then stored through kadryFk. An exception at any step escapes to the caller, which
        /// counts the employee as failed, and contracts stored before the throw stay stored.
        /// </summary>
        private void AddCzasPracyUmowaZlec(PracownikItem p, IProgress<ProgressItem> progress, int i)
        {
            kadrySynchronization.GetCzasPracyUmowaZlecenie(p);
            foreach (UmowaZlecenieItem pc in p.UmowyZlecenie)
            {
                kadryFk.AddCzasPracyUmowaZlecenie(pc);
                string msg = "Dodano czas dla pracownika " + p.ImieNazwisko + " do umowy " + pc.NumerUmowy;
                if (progress != null)
                    progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = i, Label = msg });
                AddEvent(KadrySendEventType.Process, msg);
            }
        }

        public void SendReports(IProgress<ProgressItem> progress, IProgressOption obj)
        {
            // MaxValue is the number of Wydruki, but a payroll-list report is sent once per
            // ListaPlac, all under the same progress value i.
            SendReportItem item = (SendReportItem)obj;
            AddEvent(KadrySendEventType.Start, "Uruchomiono wysyłanie raportów");
            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.MaxValue) { MaxValue = item.Wydruki.Count });
            LoginSoap();

            int i = 1;
            // The selected employee ids form the selection passed to every report run.
            IList<object> zaznaczenia = new List<object>();
            foreach (PracownikItem prac in item.Pracownicy)
            {
                zaznaczenia.Add(prac.Id);
            }

            foreach (WydrukKadry w in item.Wydruki)
            {
                // Report types other than WydrukListPlac and WydrukPracownicy are skipped but
                // still advance i.
                if (w.WydrukTyp == WydrukTyp.WydrukListPlac)
                {
                    foreach (ListaPlacItem lp in item.ListyPlac)
                    {
                        // LISTAPLACID binds the report to one payroll list; with 2 Wydruki of this
                        // type and 3 ListyPlac, 6 reports are rendered and sent.
                        SendOneReport(progress, w, new Dictionary<string, WydrukVar> { { "LISTAPLACID", new WydrukVar { VarType = VarType.INT, Value = lp.ID } } }, zaznaczenia, i);
                    }
                }
                else if (w.WydrukTyp == WydrukTyp.WydrukPracownicy)
                {
                    SendOneReport(progress, w, new Dictionary<string, WydrukVar> { }, zaznaczenia, i);
                }
                i++;
            }

            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.EndProgress));
        }

        /// <summary>
        /// Renders the report in the external process and, on success, passes res.Message to
        /// SendRaport with the report name converted by EncodingTools.ToLatin and given twice. A
        /// render error is reported without calling the service, and neither path catches
        /// exceptions.
        /// </summary>
        private void SendOneReport(IProgress<ProgressItem> progress, WydrukKadry w, Dictionary<string, WydrukVar> v, IList<object> zaznaczenia, int i)
        {
            WydrukResult res = WykonajWydruk(w.WydrukId, v, zaznaczenia);
            if (res.Ok)
            {
                KadryApiResult sent = kadrySynchronization.SendRaport(res.Message, EncodingTools.ToLatin(w.WydrukNazwa), EncodingTools.ToLatin(w.WydrukNazwa), "", w.WydrukTyp);
                string msg = sent.IsError ? Langs.Kadry.BladWyslania + " - " + w.WydrukNazwa + ": " + sent.ErrorMsg : "Wysłano raport " + w.WydrukNazwa + " do klienta " + w.Klient.OptimaLogin;
                if (progress != null)
                    progress.Report(new ProgressItem(sent.IsError ? ProgressDialogFlag.Error : ProgressDialogFlag.None) { Value = i, Label = msg });
                AddEvent(KadrySendEventType.Process, msg);
            }
            else
            {
                string msg = "Błąd wykonania wydruku " + w.WydrukNazwa + " - " + res.Message;
                if (progress != null)
                    progress.Report(new ProgressItem(ProgressDialogFlag.Error) { Value = i, Label = msg });
                AddEvent(KadrySendEventType.Process, msg);
            }
        }

        /// <summary>
        /// Writes the parameters as JSON into a uniquely named temp file with an .xml extension,
        /// then starts the printer executable from START_APP_PATH with the FK user, password, firm
        /// login, numeric program type and that file path, reading its stdout line by line.
        /// </summary>
        private WydrukResult WykonajWydruk(int wydrukId, Dictionary<string, WydrukVar> v, IList<object> zaznaczenia)
        {
            string tempPath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.xml");
            string dane = Serialization.JsonObjectToString(new WydrykParams() { IdWydruk = wydrukId, Vars = v, Zaznaczenia = zaznaczenia });
            File.WriteAllText(tempPath, dane);

            WydrukResult res = new WydrukResult();

            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(ContextApp.START_APP_PATH, "MeltalixPrinter.exe"))
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                Arguments = $"-l \"{kadryFk.ProgramFK.USER}\" -p \"{kadryFk.ProgramFK.PASS}\" -k \"{kadryFk.ProgramFK.LOGIN_FIRM}\" -t \"{(int)ContextApp.PROGRAM_TYP}\" -f \"{tempPath}\"",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                StandardOutputEncoding = Encoding.UTF8,
            };

            Process process = Process.Start(startInfo);
            // The first line of the form ERR|text or OK|text decides the result and stops the
            // reading; other lines are ignored. For example, OK|abc gives Ok true and Message abc,
            // and if neither form appears, res keeps its default values.
            while (!process.StandardOutput.EndOfStream)
            {
                string line = process.StandardOutput.ReadLine();
                if (!string.IsNullOrEmpty(line))
                {
                    // Only par[1] is kept, so text after a second '|' is dropped: OK|a|b gives
                    // Message a.
                    string[] par = line.Split('|');
                    if (par.Length > 1)
                    {
                        if (par[0] == "ERR")
                        {
                            res.Ok = false;
                            res.Message = par[1];
                            break;
                        }
                        if (par[0] == "OK")
                        {
                            res.Ok = true;
                            res.Message = par[1];
                            break;
                        }
                    }
                }
            }
            process.WaitForExit();
            return res;
        }

        public void DownloadFiles(IProgress<ProgressItem> progress, IProgressOption obj)
        {
            DownloadKadryFilesParam item = (DownloadKadryFilesParam)obj;
            AddEvent(KadrySendEventType.Start, "Pobieranie listy plików");
            LoginSoap();

            // Lists the documents between item.Start and item.End; each one is then fetched
            // separately as base64 text and decoded.
            MeltalixService.hrUserDocument[] files = kadrySynchronization.GetFiles(item.Start, item.End);
            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.MaxValue) { MaxValue = files.Length });
            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = 0, Label = Langs.Kadry.ZaczynamDzialanie });
            int i = 1;
            // html collects the names of newly registered files for the notification mail, and
            // isPlik becomes true only when at least one file was new.
            string html = "<p>" + item.Klient.Nazwa + ":</p>";
            bool isPlik = false;

            foreach (MeltalixService.hrUserDocument file in files)
            {
                try
                {
                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = i, Label = "Pobieranie pliku ID: " + file.id });
                    string oneFile = kadrySynchronization.GetOneFile(file.id);
                    byte[] ff = Convert.FromBase64String(oneFile);

                    // A missing FolderDokumentow aborts only this file, through the catch below;
                    // the Kadry subfolder is created on demand.
                    if (!Directory.Exists(item.Klient.FolderDokumentow))
                        throw new Exception("Brak katalogu " + item.Klient.FolderDokumentow);
                    string dk = Path.Combine(item.Klient.FolderDokumentow, "Kadry");
                    if (!Directory.Exists(dk))
                        Directory.CreateDirectory(dk);
                    // The stored name is id_originalname, with GetFileName dropping any directory
                    // part of original_name. The full path must then start with the Kadry folder
                    // plus a trailing separator, so a name resolving outside that folder is
                    // refused; for example, id 12 and name a.pdf give Kadry\12_a.pdf.
                    string tryPath = Path.GetFullPath(Path.Combine(dk, file.id + "_" + Path.GetFileName(file.original_name)));
                    string dkFull = Path.GetFullPath(dk).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (!tryPath.StartsWith(dkFull, StringComparison.OrdinalIgnoreCase))
                        throw new Exception("Nieprawidłowa nazwa pliku " + file.original_name);
                    // The bytes are written before the duplicate check, so a file whose id is
                    // already registered is rewritten on disk but not registered again.
                    File.WriteAllBytes(tryPath, ff);

                    string msg = string.Empty;
                    // Deduplicates by IdWeb, so running again over the same range registers
                    // nothing new and sends no mail.
                    if (ContextApp.DbSession.Query<PlikiKontrahenta>().Count(a => a.IdWeb == file.id) == 0)
                    {
                        Savers.AddPlikKontrahenta(ContextApp.DbSession, ContextApp.LoginUser, tryPath, file.original_name, item.Klient, RodzajPlikuKnt.KadryWeb, "", file.description, file.id);
                        msg = "Dodano plik " + tryPath;
                        html += "<p>" + file.original_name + "</p>";
                        isPlik = true;
                    }
                    else msg = "Istnieje już dokument z ID: " + file.id;

                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.None) { Value = i, Label = msg });
                    AddEvent(KadrySendEventType.Process, msg);
                }
                catch (Exception e)
                {
                    string msg = "Błąd pobierania pliku ID: " + file.id + " - " + e.Message;
                    if (progress != null)
                        progress.Report(new ProgressItem(ProgressDialogFlag.Error) { Value = i, Label = msg });
                    AddEvent(KadrySendEventType.Process, msg);
                }
                i++;
            }
            // The mail goes out only if at least one new file was registered.
            if (isPlik)
                SendMailToOpiekun(item.Klient, html);

            if (progress != null)
                progress.Report(new ProgressItem(ProgressDialogFlag.EndProgress));
        }

        /// <summary>
        /// Sends the html list to the contractor's OpiekunKadry and does nothing when there is no
        /// OpiekunKadry or email. Any exception from building or sending the mail is swallowed, so
        /// a mail failure never fails the download.
        /// </summary>
        private void SendMailToOpiekun(Kontrahenci k, string html)
        {
            try
            {
                if (k.OpiekunKadry == null || string.IsNullOrEmpty(k.OpiekunKadry.Email))
                    return;

                PodabeDokKadryMail mail = new PodabeDokKadryMail(ContextApp);
                mail.SendMsg("Pobrano dokumenty - kadry", k.OpiekunKadry.ImieNazwisko, html, new string[] { k.OpiekunKadry.Email });
            }
            catch
            { }
        }

        /// <summary>
        /// Finds the GrafikKadry row for knt and the month as a yyyyMM string, so every day of one
        /// month maps to the same row. If none exists, a new unsaved object is returned, which
        /// SaveGrafik then inserts.
        /// </summary>
        private GrafikKadry GetGrafik(DateTime okres)
        {
            string _okres = okres.ToString("yyyyMM");
            GrafikKadry gk = ContextApp.DbSession.Query<GrafikKadry>().FirstOrDefault(a => a.Kontrahent.ID == knt.ID && a.Okres == _okres);
            if (gk == null)
            {
                gk = new GrafikKadry() { Okres = _okres, Kontrahent = knt };
            }
            return gk;
        }

        /// <summary>
        /// Saves inside its own NHibernate transaction: SaveOrUpdate inserts a new row or updates
        /// an existing one, and if it throws, the transaction is disposed without a commit.
        /// </summary>
        private void SaveGrafik(GrafikKadry gk)
        {
            using (NHibernate.ITransaction tr = ContextApp.DbSession.BeginTransaction())
            {
                ContextApp.DbSession.SaveOrUpdate(gk);
                tr.Commit();
            };
        }
    }
}
