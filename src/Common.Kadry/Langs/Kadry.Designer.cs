namespace Common.Kadry.Langs {
    /// <summary>
    ///   Klasa zasobu silnie typizowanego, do wyszukiwania zlokalizowanych ciągów itp.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie za pomocą narzędzia StronglyTypedResourceBuilder.
    // klasy za pośrednictwem narzędzia, takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć składową, edytuj plik ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie wygeneruj projekt programu Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Kadry {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Kadry() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie klasy ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Common.Kadry.Langs.Kadry", typeof(Kadry).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobu za pomocą tej klasy zasobu silnie typizowanego.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Błąd wysyłania do OD.
        /// </summary>
        public static string BladWyslania {
            get {
                return ResourceManager.GetString("BladWyslania", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dodaj nowy wzór raportu....
        /// </summary>
        public static string DodajWzorRaportu {
            get {
                return ResourceManager.GetString("DodajWzorRaportu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Raporty z kadr.
        /// </summary>
        public static string DokumentyGroup {
            get {
                return ResourceManager.GetString("DokumentyGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dokumenty od klienta.
        /// </summary>
        public static string DokumentyOdKlienta {
            get {
                return ResourceManager.GetString("DokumentyOdKlienta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Generowanie wyduków....
        /// </summary>
        public static string GenerowanieWydrukow {
            get {
                return ResourceManager.GetString("GenerowanieWydrukow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do ########## Koniec działania ###########.
        /// </summary>
        public static string KoniecDzialania {
            get {
                return ResourceManager.GetString("KoniecDzialania", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Lista pobranych dokumentów.
        /// </summary>
        public static string ListaPobranychDokumentow {
            get {
                return ResourceManager.GetString("ListaPobranychDokumentow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ogólne.
        /// </summary>
        public static string Ogolne {
            get {
                return ResourceManager.GetString("Ogolne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pobierz dokumenty.
        /// </summary>
        public static string PobierzDokumenty {
            get {
                return ResourceManager.GetString("PobierzDokumenty", resourceCulture);
            }
        }

        public static string PobierzEwidencjeCzasuPracy
        {
            get
            {
                return ResourceManager.GetString("PobierzEwidencjeCzasuPracy", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pobierz nieobecności.
        /// </summary>
        public static string PobierzNieobecnosci {
            get {
                return ResourceManager.GetString("PobierzNieobecnosci", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pracownicy.
        /// </summary>
        public static string Pracownicy {
            get {
                return ResourceManager.GetString("Pracownicy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Raporty cykliczne.
        /// </summary>
        public static string RaportyCykliczne {
            get {
                return ResourceManager.GetString("RaportyCykliczne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Synchronizacja pracowników.
        /// </summary>
        public static string SynchronizacjaPracownikow {
            get {
                return ResourceManager.GetString("SynchronizacjaPracownikow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Umowy zlecenie.
        /// </summary>
        public static string UmowyZlecenie {
            get {
                return ResourceManager.GetString("UmowyZlecenie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wysłano pracownika: ....
        /// </summary>
        public static string WyslanoPracownika {
            get {
                return ResourceManager.GetString("WyslanoPracownika", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wysłano umowę zlecenie:......
        /// </summary>
        public static string WyslanoUmowe {
            get {
                return ResourceManager.GetString("WyslanoUmowe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wyślij listę pracowników.
        /// </summary>
        public static string WyslijListePracownikow {
            get {
                return ResourceManager.GetString("WyslijListePracownikow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wyślij listę umów zlecen.
        /// </summary>
        public static string WyslijListeUmowZlecen {
            get {
                return ResourceManager.GetString("WyslijListeUmowZlecen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wyślij raport.
        /// </summary>
        public static string WyślijRaport {
            get {
                return ResourceManager.GetString("WyślijRaport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do ########## Zaczynam działanie #############.
        /// </summary>
        public static string ZaczynamDzialanie {
            get {
                return ResourceManager.GetString("ZaczynamDzialanie", resourceCulture);
            }
        }
    }
}
