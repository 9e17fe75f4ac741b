// Stand-in: usługa kadrowa biura (SOAP, referencja Meltalix.Business.MeltalixService) i jej klient, niedostępne tutaj.
// Mały działający zastępnik nad plikami STUB_DATA/kadryapi: konto.json (klucz API konta biura) i <NIP>.json (dane firmy).
// login wydaje klucz sesji; wywołanie z nieznanym kluczem sesji albo cudzym kluczem API rzuca wyjątek (błąd SOAP).
// Pusty dokument usługa odrzuca komunikatem w errMsg.
using Newtonsoft.Json.Linq;
using Stubs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Meltalix.Business.MeltalixService
{
    public class MeltalixServiceClient
    {
        private static readonly HashSet<string> sesje = new HashSet<string>();

        public string login(string apiKey)
        {
            SprawdzKlucz(apiKey);
            string sessionKey = Guid.NewGuid().ToString("N");
            lock (sesje)
                sesje.Add(sessionKey);
            return sessionKey;
        }

        public string hrEmployeeInsertOrUpdate(string sessionKey, string apiKey, string acronym, string firstName, string lastName,
            string hireDate, string releaseDate, string workTime, string employment, string vacationUsed, string vacationLeft,
            string position, string nip, out string errMsg)
        {
            return InsertOrUpdate(sessionKey, apiKey, nip, "employees", "acronym", new JObject
            {
                ["acronym"] = acronym, ["firstName"] = firstName, ["lastName"] = lastName, ["hireDate"] = hireDate,
                ["releaseDate"] = releaseDate, ["workTime"] = workTime, ["employment"] = employment,
                ["vacationUsed"] = vacationUsed, ["vacationLeft"] = vacationLeft, ["position"] = position
            }, out errMsg);
        }

        public string hrParttimerInsertOrUpdate(string sessionKey, string apiKey, string number, string employeeId, string employeeAcronym,
            string title, string start, string stop, string nip, out string errMsg)
        {
            return InsertOrUpdate(sessionKey, apiKey, nip, "parttimers", "number", new JObject
            {
                ["number"] = number, ["employeeId"] = employeeId, ["employeeAcronym"] = employeeAcronym, ["title"] = title,
                ["start"] = start, ["stop"] = stop
            }, out errMsg);
        }

        public absenceItem[] getEmployeeAbsences(string sessionKey, string apiKey, string acronym, string year, string month, string nip, out string errMsg)
        {
            Sprawdz(sessionKey, apiKey);
            DateTime miesiac = new DateTime(int.Parse(year), int.Parse(month), 1);
            string od = miesiac.ToString("yyyy-MM-dd");
            string @do = miesiac.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd");
            errMsg = string.Empty;
            return Wybierz<absenceItem>(nip, "absences", a => (string)a["acronym"] == acronym
                && string.CompareOrdinal((string)a["start"], @do) <= 0 && string.CompareOrdinal((string)a["stop"], od) >= 0);
        }

        public parttimeTimeItem[] getParttimeWorkTime(string sessionKey, string apiKey, string number, string nip, out string errMsg)
        {
            Sprawdz(sessionKey, apiKey);
            errMsg = string.Empty;
            return Wybierz<parttimeTimeItem>(nip, "worktime", a => (string)a["number"] == number);
        }

        public hrUserDocument[] getHrUserDocuments(string sessionKey, string apiKey, string nip, string start, string end, out string errMsg)
        {
            Sprawdz(sessionKey, apiKey);
            errMsg = string.Empty;
            return Wybierz<hrUserDocument>(nip, "documents", a => string.CompareOrdinal((string)a["date"], start) >= 0 && string.CompareOrdinal((string)a["date"], end) <= 0);
        }

        /// <summary>
        /// zawartość dokumentu (base64); identyfikatory dokumentów są unikalne w całej usłudze
        /// </summary>
        public string getHrUserDocumentById(string sessionKey, string apiKey, string id, out string errMsg)
        {
            Sprawdz(sessionKey, apiKey);
            errMsg = string.Empty;
            JToken doc = Directory.GetFiles(StubData.Path("kadryapi"), "*.json").Where(f => Path.GetFileName(f) != "konto.json")
                .SelectMany(f => StubData.Lista(StubData.Wczytaj(f), "documents")).FirstOrDefault(a => (string)a["id"] == id);
            if (doc == null)
                throw new Exception("SOAP fault: brak dokumentu " + id);
            return (string)doc["content"];
        }

        public void sendHrDocument(string sessionKey, string apiKey, string nip, string docBase64, string name, string subject, string note, string type, out string errMsg)
        {
            Sprawdz(sessionKey, apiKey);
            if (string.IsNullOrEmpty(docBase64))
            {
                errMsg = "Pusty dokument: " + name;
                return;
            }
            JObject firma = Firma(nip);
            StubData.Lista(firma, "received").Add(new JObject { ["name"] = name, ["subject"] = subject, ["note"] = note, ["type"] = type, ["content"] = docBase64 });
            Zapisz(nip, firma);
            errMsg = string.Empty;
        }

        private static T[] Wybierz<T>(string nip, string nazwa, Func<JToken, bool> warunek)
        {
            return StubData.Lista(Firma(nip), nazwa).Where(warunek).Select(a => a.ToObject<T>()).ToArray();
        }

        private static string InsertOrUpdate(string sessionKey, string apiKey, string nip, string nazwa, string klucz, JObject rekord, out string errMsg)
        {
            Sprawdz(sessionKey, apiKey);
            JObject firma = Firma(nip);
            JArray lista = StubData.Lista(firma, nazwa);
            JToken stary = lista.FirstOrDefault(a => (string)a[klucz] == (string)rekord[klucz]);
            rekord["id"] = stary != null ? (string)stary["id"] : (lista.Count + 1).ToString();
            if (stary != null)
                stary.Replace(rekord);
            else
                lista.Add(rekord);
            Zapisz(nip, firma);
            errMsg = string.Empty;
            return (string)rekord["id"];
        }

        private static void SprawdzKlucz(string apiKey)
        {
            if (apiKey != (string)StubData.Wczytaj(StubData.Path("kadryapi", "konto.json"))["apiKey"])
                throw new Exception("SOAP fault: nieprawidłowy klucz API");
        }

        private static void Sprawdz(string sessionKey, string apiKey)
        {
            lock (sesje)
                if (!sesje.Contains(sessionKey))
                    throw new Exception("SOAP fault: nieznany klucz sesji");
            SprawdzKlucz(apiKey);
        }

        private static void Zapisz(string nip, JObject firma)
        {
            StubData.Zapisz(StubData.Path("kadryapi", nip + ".json"), firma);
        }

        private static JObject Firma(string nip)
        {
            string plik = StubData.Path("kadryapi", nip + ".json");
            if (!File.Exists(plik))
                throw new Exception("SOAP fault: nieznana firma NIP " + nip);
            return StubData.Wczytaj(plik);
        }
    }
}
