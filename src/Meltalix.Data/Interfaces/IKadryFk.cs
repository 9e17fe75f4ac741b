/*
 * Kadry operations of a logged-in FK program: reading employees, optionally active ones only, and
 * adding NieobecnoscItem and UmowaZlecenieItem records; KadryInitializer returns OptimaFirma as
 * the implementation.
 */
using Meltalix.Data.Items;
using System.Collections.Generic;

namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// część kadrowa zalogowanego programu FK
    /// </summary>
    public interface IKadryFk
    {
        IProgramFKClass ProgramFK { get; }
        List<PracownikItem> GetPracownicy(bool tylkoAktywni);
        void AddNieobecnosc(NieobecnoscItem nieobecnosc);
        void AddCzasPracyUmowaZlecenie(UmowaZlecenieItem umowa);
    }
}
