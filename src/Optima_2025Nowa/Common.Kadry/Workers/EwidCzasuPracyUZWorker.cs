/*
 * Per client, asks kadrySender to download work time for the employees from GetPracownicy(false),
 * wrapped in KadryOptions, with null as the first argument.
 */
using Common.FK.Core;
using Common.Kadry.Options;
using Meltalix.Data.Interfaces;
using Meltalix.DB;
using Meltalix.DB.Model;

namespace Common.Kadry.Workers
{
    public class EwidCzasuPracyUZWorker : KadryWorkerCore
    {
        protected override void DoSend(IKadryFk kadryFk, Kontrahenci k)
        {
            base.DoSend(kadryFk, k);

            //nie ma opcji selecta i wyboru kto ma, wysyłamy wszystkim
            kadrySender.DownloadCzasPracy(null, new KadryOptions() 
            { 
                SelectedPrac = kadryFk.GetPracownicy(false)
            });
        }
    }
}
