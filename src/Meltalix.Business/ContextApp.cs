using Common.Enums;
using Meltalix.DB;
using Meltalix.DB.Model;
using NHibernate;
using System;

namespace Meltalix.Business
{
    /// <summary>
    /// kontekst programu: sesja bazy biura, zalogowany użytkownik i ustawienia
    /// </summary>
    public class ContextApp
    {
        public static readonly string API_KEY = Environment.GetEnvironmentVariable("MELTALIX_API_KEY") ?? string.Empty;
        public static readonly string START_APP_PATH = AppContext.BaseDirectory;
        public static readonly ProgramTyp PROGRAM_TYP = ProgramTyp.Optima;

        public ISession DbSession { get; private set; }
        /// <summary>
        /// zalogowany użytkownik biura; usługa działa bez użytkownika
        /// </summary>
        public Uzytkownicy LoginUser { get; set; }

        public ContextApp()
        {
            DbSession = SessionFactory.OpenSession();
        }
    }
}
