/*
 * Maps a logged-in FK program to its kadry interface: an OptimaFirma serves as its own IKadryFk,
 * and any other program type raises NotSupportedException naming that type.
 */
using Meltalix.Data.Interfaces;
using Optima;
using System;

namespace Common.FK.Core
{
    public static class KadryInitializer
    {
        /// <summary>
        /// część kadrowa zalogowanego programu FK
        /// </summary>
        public static IKadryFk Init(IProgramFKClass prog)
        {
            if (prog is OptimaFirma optima)
                return optima;
            throw new NotSupportedException("Brak obsługi kadr dla programu " + prog.GetType().Name);
        }
    }
}
