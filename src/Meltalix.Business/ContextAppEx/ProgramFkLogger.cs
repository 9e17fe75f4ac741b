using Common.Enums;
using Meltalix.Data.Interfaces;
using Optima;
using System;

namespace Meltalix.Business.ContextAppEx
{
    public static class ProgramFkLogger
    {
        /// <summary>
        /// logowanie do firmy programu FK; wyjątek, gdy się nie uda
        /// </summary>
        public static IProgramFKClass Login(ProgramTyp typ, ContextApp context, string user, string pass, string firma)
        {
            if (typ != ProgramTyp.Optima)
                throw new NotSupportedException("Nieobsługiwany program FK: " + typ);
            return OptimaFirma.Login(user, pass, firma);
        }
    }
}
