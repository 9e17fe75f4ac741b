/*
 * Wraps the HR web service calls for one company, and every call passes the key from
 * service.GetSessionKey() and ContextApp.API_KEY. Each call returns any failure text through an
 * out errMsg, which CheckErrMsg turns into an exception. The two synchro methods and SendRaport
 * catch that and report it in a KadryApiResult. GetNieobecnosci rethrows it with a prefix, and the
 * other methods let it reach the caller. Text fields are passed through EncodingTools.ToLatin
 * before sending.
 */
using Meltalix.Business;
using Meltalix.Business.ContextAppEx;
using Meltalix.Business.ExternalApi;
using Meltalix.Business.MeltalixService;
using Meltalix.Data.Items;
using Meltalix.DB.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Functions;
using System.IO;
using Common.Kadry.Items;
using Common.Enums;

namespace Common.Kadry
{
    public class KadrySynchronization
    {
        /// <summary>
        /// Company tax number, sent with every request except GetOneFile.
        /// </summary>
        private readonly string company_nip = string.Empty;
        private readonly SOAPMeltalix service;

        public KadrySynchronization(SOAPMeltalix service, string company_nip)
        {
            this.service = service;
            this.company_nip = company_nip;
        }

        /// <summary>
        /// synchronizacja/import pracownika z FK do kadrów
        /// </summary>
        /// <returns></returns>
        public KadryApiResult PracownikSynchro(PracownikItem p)
        {
            // Starts with IsError false and empty strings; only the catch block sets the error
            // fields.
            var result = new KadryApiResult();
            try
            {
                string errMsg;
                // The returned ID is stored before errMsg is checked, so a failed result can still
                // carry a ResultId. Vacation figures go as text through
                // Converters.DecimalToString.
                result.ResultId = service.Service.hrEmployeeInsertOrUpdate(service.GetSessionKey(), ContextApp.API_KEY,
                    Common.Functions.EncodingTools.ToLatin(p.Akronim),
                    EncodingTools.ToLatin(p.Imie),
                    EncodingTools.ToLatin(p.Nazwisko),
                    ExtApiTools.Date2StringApi(p.DataZatrudnienia),
                    ExtApiTools.Date2StringApi(p.DataZwolnienia),
                    p.Wymiar,
                    EncodingTools.ToLatin(p.Zatrudnienie),
                    Converters.DecimalToString(p.UrlopWykorzystany),
                    Converters.DecimalToString(p.UrlopPozostalo),
                    EncodingTools.ToLatin(p.Stanowisko),
                    company_nip,
                    out errMsg);
                CheckErrMsg(errMsg);
            }
            catch (Exception ex)
            {
                // Any exception, from the call itself or from CheckErrMsg, becomes IsError plus
                // its message instead of propagating.
                result.IsError = true;
                result.ErrorMsg = ex.Message;
            }
            return result;
        }

        // <summary>
        /// synchronizacja/import umowy zlecenie z FK do kadrów
        /// </summary>
        /// <param name="u">obiekt umowy zlecenie z FK</param> 
        /// <returns></returns>
        public KadryApiResult UmowaZlecenieSynchro(UmowaZlecenieItem u)
        {
            var result = new KadryApiResult();
            try
            {
                string errMsg;
                result.ResultId = service.Service.hrParttimerInsertOrUpdate(service.GetSessionKey(), ContextApp.API_KEY,
                    EncodingTools.ToLatin(u.NumerUmowy), //szukany jest po numerze umowy, np. "DZ/0034/2020"
                    u.PracownikAkronik,
                    EncodingTools.ToLatin(u.PracownikAkronik),
                    EncodingTools.ToLatin(u.TytulUmowy), //tekst dowolny - identyfikator
                    ExtApiTools.Date2String(u.DataZawarcia),
                    ExtApiTools.Date2StringApi(u.DataRozwiazania), //data rozwiązania, werważna, gdy mamy określony okres wykonywania pracy
                    company_nip,
                    out errMsg
                    );
                CheckErrMsg(errMsg);
            }
            catch (Exception ex)
            {
                result.IsError = true;
                result.ErrorMsg = ex.Message;
            }
            return result;
        }

        // <summary>
        /// pobiera nieobecności z ubezpieczeń za podany okres
        /// </summary>
        /// <param name="prac">pracownika (PracownikItem)</param> 
        /// <param name="okres">za jaki okres szukamy nieobecności</param>
        /// 
        public List<NieobecnoscItem> GetNieobecnosci(PracownikItem prac, DateTime okres)
        {
            try
            {
                service.GetSessionKey();
                string errMsg;
                // The service is asked by year and month only, so any day of okres picks the same
                // month: 2024-03-17 sends "2024" and "3". Akronim is trimmed before encoding.
                absenceItem[] absences = service.Service.getEmployeeAbsences(service.GetSessionKey(), ContextApp.API_KEY,
                    Common.Functions.EncodingTools.ToLatin(prac.Akronim.Trim()),
                    okres.Year.ToString(),
                    okres.Month.ToString(),
                    company_nip,
                    out errMsg
                    );
                CheckErrMsg(errMsg);
                // Each absence becomes a NieobecnoscItem linked back to prac, with dates parsed by
                // Converters.StringToDate and type converted to int; a non-numeric type throws
                // into the catch.
                return absences.Select(a => new NieobecnoscItem() { Pracownik = prac, Od = Converters.StringToDate(a.start), Do = Converters.StringToDate(a.stop), Typ = Convert.ToInt32(a.type) }).ToList();
            }
            catch (Exception ex)
            {
                // Only the message of the original exception is kept, prefixed with the API error
                // text.
                throw new Exception("Błąd pobierania z API " + ex.Message);
            }
        }

        // <summary>
        /// pobiera ewidencje czasu pracy z ubezpieczeń za podany okres - wyłącznie dla pracowników UZ
        /// </summary>
        /// <param name="prac">pracownik (PracownikItem)</param>
        /// 
        public void GetCzasPracyUmowaZlecenie(PracownikItem prac)
        {
            string errMsg;
            // Results are written into each contract's CzasPracyItems instead of being returned;
            // an exception stops the loop, leaving earlier contracts filled and later ones
            // unchanged.
            foreach (UmowaZlecenieItem item in prac.UmowyZlecenie)
            {
                parttimeTimeItem[] result = service.Service.getParttimeWorkTime(service.GetSessionKey(),
                ContextApp.API_KEY, item.NumerUmowy, company_nip, out errMsg);
                CheckErrMsg(errMsg);
                // Hours and minutes are combined into minutes: hours "7" and minutes "30" give
                // 7*60+30 = 450 minutes, a 7:30 TimeSpan.
                item.CzasPracyItems = result.Select(a => new CzasPracyItem()
                { CzasPracy = TimeSpan.FromMinutes(Convert.ToInt32(a.hours) * 60 + Convert.ToInt32(a.minutes)),
                    Miesiac = Convert.ToInt32(a.month), Rok = Convert.ToInt32(a.year) })
                    .ToList();
            }
        }

        /// <summary>
        /// Returns the service's document list for the company, with both dates sent as yyyy-MM-dd
        /// so the time of day is dropped.
        /// </summary>
        public hrUserDocument[] GetFiles(DateTime start, DateTime end)
        {
            string errMsg;
            hrUserDocument[] files = service.Service.getHrUserDocuments(service.GetSessionKey(), ContextApp.API_KEY,
                company_nip, start.ToString("yyyy-MM-dd"), end.ToString("yyyy-MM-dd"), out errMsg);
            CheckErrMsg(errMsg);
            return files;
        }

        /// <summary>
        /// Returns one document by ID as the string the service gives, without the company NIP.
        /// </summary>
        public string GetOneFile(string id)
        {
            string errMsg;
            string file = service.Service.getHrUserDocumentById(service.GetSessionKey(), ContextApp.API_KEY, id, out errMsg);
            CheckErrMsg(errMsg);
            return file;
        }

        /// <summary>
        /// odmowa usługi (komunikat w errMsg) jako wyjątek
        /// </summary>
        private static void CheckErrMsg(string errMsg)
        {
            // Null or empty means success; any other text is thrown as the exception message.
            if (!string.IsNullOrEmpty(errMsg))
                throw new Exception(errMsg);
        }

        /// <summary>
        /// Uploads the file at path file as base64 with its metadata; type goes as its numeric enum
        /// value in text, so a member with value 2 is sent as "2". ResultId is never set, so it
        /// stays empty.
        /// </summary>
        public KadryApiResult SendRaport(string file, string name, string subject, string note, WydrukTyp type)
        {
            var result = new KadryApiResult();
            try
            {
                var docBase64 = Common.Functions.FileFunctions.GetBase64Doc(new FileInfo(file));
                string errMsg;
                service.Service.sendHrDocument(service.GetSessionKey(), ContextApp.API_KEY, company_nip, 
                    docBase64, name, subject, note, 
                    ((int)type).ToString(), out errMsg);
                CheckErrMsg(errMsg);
            }
            catch (Exception ex)
            {
                result.IsError = true;
                result.ErrorMsg = ex.Message;
            }    
            return result;
        }
    }
}
