// Stand-in: Comarch Optima (program FK) nie jest odtwarzany. Ta klasa zastępuje firmę Optimy zapisaną w pliku
// STUB_DATA/optima/<firma>.json: NIP firmy, operator i hasło, pracownicy z umowami zlecenie, dodane nieobecności
// i czas pracy. Logowanie odrzuca nieznaną firmę albo złego operatora lub hasło; nieobecność nakładająca się
// na istniejącą nieobecność pracownika jest odrzucana, jak w Optimie.
using Meltalix.Data.Interfaces;
using Meltalix.Data.Items;
using Newtonsoft.Json.Linq;
using Stubs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Optima
{
    public class OptimaFirma : IProgramFKClass, IKadryFk
    {
        private string plik;

        public FirmaItem Firma { get; private set; }
        public string USER { get; private set; }
        public string PASS { get; private set; }
        public string LOGIN_FIRM { get; private set; }
        public IProgramFKClass ProgramFK { get { return this; } }

        public static OptimaFirma Login(string user, string pass, string firma)
        {
            string plik = StubData.Path("optima", firma + ".json");
            if (!File.Exists(plik))
                throw new Exception("Brak firmy " + firma + " w Optimie");
            JObject dane = StubData.Wczytaj(plik);
            if ((string)dane["Operator"] != user || (string)dane["Haslo"] != pass)
                throw new Exception("Nieprawidłowy operator lub hasło do firmy " + firma);
            return new OptimaFirma { plik = plik, USER = user, PASS = pass, LOGIN_FIRM = firma, Firma = new FirmaItem { NIP = (string)dane["NIP"] } };
        }

        public List<PracownikItem> GetPracownicy(bool tylkoAktywni)
        {
            return Wczytaj()["Pracownicy"].ToObject<List<PracownikItem>>()
                .Where(p => !tylkoAktywni || p.DataZwolnienia == null || p.DataZwolnienia >= DateTime.Today).ToList();
        }

        public void AddNieobecnosc(NieobecnoscItem n)
        {
            JObject dane = Wczytaj();
            JArray lista = StubData.Lista(dane, "Nieobecnosci");
            if (lista.Any(a => (string)a["Akronim"] == n.Pracownik.Akronim && (DateTime)a["Od"] <= n.Do && (DateTime)a["Do"] >= n.Od))
                throw new Exception("Nieobecność nakłada się na istniejącą nieobecność pracownika " + n.Pracownik.Akronim);
            lista.Add(new JObject { ["Akronim"] = n.Pracownik.Akronim, ["Od"] = n.Od, ["Do"] = n.Do, ["Typ"] = n.Typ });
            StubData.Zapisz(plik, dane);
        }

        public void AddCzasPracyUmowaZlecenie(UmowaZlecenieItem umowa)
        {
            JObject dane = Wczytaj();
            JObject u = dane["Pracownicy"].SelectMany(p => p["UmowyZlecenie"] ?? new JArray()).Cast<JObject>()
                .FirstOrDefault(a => (string)a["NumerUmowy"] == umowa.NumerUmowy) ?? throw new Exception("Brak umowy " + umowa.NumerUmowy);
            JArray czasy = StubData.Lista(u, "CzasPracyItems");
            foreach (CzasPracyItem c in umowa.CzasPracyItems)
            {
                czasy.Where(a => (int)a["Miesiac"] == c.Miesiac && (int)a["Rok"] == c.Rok).ToList().ForEach(a => a.Remove());
                czasy.Add(JObject.FromObject(c));
            }
            StubData.Zapisz(plik, dane);
        }

        private JObject Wczytaj()
        {
            return StubData.Wczytaj(plik);
        }
    }
}
