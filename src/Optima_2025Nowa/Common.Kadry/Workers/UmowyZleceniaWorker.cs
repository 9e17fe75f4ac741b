/*
 * Per client, sends contracts for the employees from GetPracownicy(false) through
 * kadrySender.SendUmowyZlecenia, wrapped in KadryOptions, with null as the first argument.
 */
using Common.FK.Core;
using Common.Kadry.Options;
using Meltalix.Data.Interfaces;
using Meltalix.DB;
using Meltalix.DB.Model;

namespace Common.Kadry.Workers
{
    public class UmowyZleceniaWorker : KadryWorkerCore
    {
        protected override void DoSend(IKadryFk kadryFk, Kontrahenci k)
        {
            base.DoSend(kadryFk, k);

            kadrySender.SendUmowyZlecenia(null, new KadryOptions()
            {
                SelectedPrac = kadryFk.GetPracownicy(false)
            });
        }
    }
}
