/*
 * Base for the Kadry workers: DoWork loads the clients and, for each one, logs into the FK program
 * with the worker's credentials, builds a KadrySender and hands off to the subclass's DoSend. A
 * failure for one client is logged in Start and the loop goes on to the next; a failure outside
 * the loop is logged and leaves Success false.
 */
using Common.Core.Models.Program;
using Common.FK.Core;
using Common.Functions;
using Common.Kadry.Options;
using Common.Kadry.Events;
using Meltalix.Business;
using Meltalix.Business.ContextAppEx;
using Meltalix.Business.Worker;
using Meltalix.Data.Interfaces;
using Meltalix.DB;
using Meltalix.DB.Model;
using System;

namespace Common.Kadry.Workers
{
    public class KadryWorkerCore : WorkerCore, IWorker
    {
        /// <summary>
        /// Replaced for each client in Start just before DoSend, so subclasses should use it only
        /// inside DoSend.
        /// </summary>
        protected KadrySender kadrySender;

        public override WorkerResult DoWork()
        {
            var result = new WorkerResult();
            try
            {
                base.DoWork();

                var user = workerData.UserFk;
                // The stored password is decrypted once here and reused for every client.
                var pass = workerData.PassFk.Decrypt();

                var kontrahenci = DataLoaders.LoadKontrahenci(context.DbSession, true);
                foreach (var k in kontrahenci)
                {
                    Start(user, pass, k);
                }

                result.Success = true;
                Log.Info("KONIEC<<<<");
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
            return result;

        }

        protected void Start(string user, string pass, Kontrahenci k)
        {
            try
            {
                IProgramFKClass prog = ProgramFkLogger.Login(ContextApp.PROGRAM_TYP, context, user, pass, k.OptimaLogin);
                Log.Info("Zalogowano do firmy: " + k.OptimaLogin);

                IKadryFk kadryFk = KadryInitializer.Init(prog);
                kadrySender = new KadrySender(kadryFk, context, k);
                // The sender's messages are written to the info log.
                kadrySender.SendEvent += KadrySender_SendEvent;

                DoSend(kadryFk, k);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private void KadrySender_SendEvent(object sender, KadrySendEvent e)
        {
            Log.Info(e.Msg);
        }

        protected virtual void DoSend(IKadryFk kadryFk, Kontrahenci k)
        {
                
        }
    }
}
