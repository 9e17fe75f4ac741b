// Stand-in: folder z danymi zastępników (Optima, usługa kadrowa) - ustawienie STUB_DATA, domyślnie stub-data w katalogu roboczym.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;

namespace Stubs
{
    public static class StubData
    {
        public static string Path(params string[] parts)
        {
            string folder = Environment.GetEnvironmentVariable("STUB_DATA");
            if (string.IsNullOrEmpty(folder))
                folder = System.IO.Path.Combine(Directory.GetCurrentDirectory(), "stub-data");
            return System.IO.Path.Combine(folder, System.IO.Path.Combine(parts));
        }

        /// <summary>
        /// plik JSON zastępnika; daty zostają tekstem
        /// </summary>
        public static JObject Wczytaj(string plik)
        {
            using (JsonTextReader r = new JsonTextReader(new StringReader(File.ReadAllText(plik))) { DateParseHandling = DateParseHandling.None })
                return JObject.Load(r);
        }

        public static void Zapisz(string plik, JObject o)
        {
            File.WriteAllText(plik, o.ToString());
        }

        /// <summary>
        /// lista o tej nazwie w obiekcie JSON, dodana pusta, gdy jej brak
        /// </summary>
        public static JArray Lista(JObject o, string nazwa)
        {
            if (o[nazwa] == null)
                o[nazwa] = new JArray();
            return (JArray)o[nazwa];
        }
    }
}
