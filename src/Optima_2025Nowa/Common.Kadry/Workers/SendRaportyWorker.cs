/*
 * Per client, collects the WydrukKadry settings saved for that client and the employees from
 * GetPracownicy(false), then passes both to kadrySender.SendReports in a SendReportItem.
 */
using Common.FK.Core;
using Common.Functions;
using Common.Kadry.Items;
using Common.Kadry.Options;
using Meltalix.Business;
using Meltalix.Data.Interfaces;
using Meltalix.DB;
using Meltalix.DB.Model;
using System.Linq;

namespace Common.Kadry.Workers
{
    public class SendRaportyWorker : KadryWorkerCore
    {
        protected override void DoSend(IKadryFk kadryFk, Kontrahenci k)
        {
            base.DoSend(kadryFk, k);

            //sprawdzamy jakie wydruki mamy ustawione w ustawieniach program na wysyłanie
            var wTypes = context.DbSession.Query<WydrukKadry>().Where(a => a.Klient.ID == k.ID).ToList();

            //pobranie pracowników
            var prac = kadryFk.GetPracownicy(false);

            //kadrowe
            SendReportItem sendReportItem = new SendReportItem();
            // ListyPlac is not filled here, so it stays the empty list the item starts with.
            sendReportItem.Pracownicy = prac;
            sendReportItem.Wydruki = wTypes;

            kadrySender.SendReports(null, sendReportItem);
        }
    }
}
