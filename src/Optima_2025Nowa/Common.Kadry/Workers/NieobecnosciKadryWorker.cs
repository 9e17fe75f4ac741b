/*
 * Per client, asks kadrySender to download absences for the employees from GetPracownicy(false),
 * with null as the first argument.
 */
using Common.FK.Core;
using Common.Kadry.Items;
using Common.Kadry.Options;
using Meltalix.Data.Interfaces;
using Meltalix.DB;
using Meltalix.DB.Model;
using System;

namespace Common.Kadry.Workers
{
    public class NieobecnosciKadryWorker : KadryWorkerCore
    {
        //implementowana metoda z klasy bazowej
        protected override void DoSend(IKadryFk kadryFk, Kontrahenci k)
        {
            base.DoSend(kadryFk, k);

            var prac = kadryFk.GetPracownicy(false);

            // Okres is the current date and time; AddToGrafik is not set, so it stays false.
            KadrySendItem kadrySendItem = new KadrySendItem { Pracownicy = prac, Okres = DateTime.Now };
            kadrySender.DownloadNieobecnosci(null, kadrySendItem);
        }
    }

}
