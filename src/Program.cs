/*
 * Command-line entry point: sets up console logging with NHibernate lowered to warnings, then
 * either runs a named worker or downloads one client's kadry documents for a date range. Exit code
 * 0 means success, 1 a worker that reports failure or any exception in DownloadFiles, and 2 bad
 * arguments or an unknown worker name. Workers receive PassFk exactly as given, while
 * DownloadFiles decrypts it with CryptoTools before logging in.
 */
using Common.Core.Models.Program;
using Common.FK.Core;
using Common.Functions;
using Common.Kadry;
using Common.Kadry.Items;
using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Meltalix.Business;
using Meltalix.Business.ContextAppEx;
using Meltalix.Business.Worker;
using Meltalix.DB;
using Meltalix.DB.Model;
using Meltalix.Data.Interfaces;
using System;
using System.Linq;
using System.Reflection;

/// <summary>
/// start usługi: uruchamia zadanie o podanej nazwie albo pobiera dokumenty klienta (DownloadFiles)
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Hierarchy logi = (Hierarchy)LogManager.GetRepository(Assembly.GetEntryAssembly());
        BasicConfigurator.Configure(logi);
        ((Logger)logi.GetLogger("NHibernate")).Level = Level.Warn;
        // At least three arguments are needed, and DownloadFiles needs exactly six, so five
        // arguments starting with DownloadFiles print the usage text and return 2.
        if (args.Length < 3 || (args[0] == "DownloadFiles" && args.Length != 6))
        {
            Console.Error.WriteLine("Użycie: <Worker> <UserFk> <PassFk> | DownloadFiles <UserFk> <PassFk> <OptimaLogin> <od yyyy-MM-dd> <do yyyy-MM-dd>");
            return 2;
        }
        if (args[0] == "DownloadFiles")
            return DownloadFiles(args[1], args[2], args[3], args[4], args[5]);
        // The worker is found by simple class name in this assembly; it must both implement
        // IWorker and derive from WorkerCore, and the first match wins.
        Type typ = typeof(Program).Assembly.GetTypes().FirstOrDefault(t => t.Name == args[0] && typeof(IWorker).IsAssignableFrom(t) && typeof(WorkerCore).IsAssignableFrom(t));
        if (typ == null)
        {
            Console.Error.WriteLine("Nieznane zadanie: " + args[0]);
            return 2;
        }
        WorkerCore worker = (WorkerCore)Activator.CreateInstance(typ);
        worker.Init(new ContextApp(), new WorkerData { UserFk = args[1], PassFk = args[2] });
        return worker.DoWork().Success ? 0 : 1;
    }

    /// <summary>
    /// dokumenty aktywnego klienta z usługi kadrowej z okresu od-do, po zalogowaniu jak w zadaniu
    /// </summary>
    private static int DownloadFiles(string user, string pass, string optimaLogin, string od, string @do)
    {
        ILog log = LogManager.GetLogger(typeof(Program));
        try
        {
            ContextApp context = new ContextApp();
            // The client must be active and its OptimaLogin must equal the argument exactly; with
            // no match this throws, so the method returns 1.
            Kontrahenci k = DataLoaders.LoadKontrahenci(context.DbSession, true).FirstOrDefault(a => a.OptimaLogin == optimaLogin)
                ?? throw new Exception("Brak aktywnego klienta " + optimaLogin);
            IKadryFk kadryFk = KadryInitializer.Init(ProgramFkLogger.Login(ContextApp.PROGRAM_TYP, context, user, pass.Decrypt(), optimaLogin));
            KadrySender sender = new KadrySender(kadryFk, context, k);
            // Each sender event is written to the log as soon as it is raised.
            sender.SendEvent += (s, e) => log.Info(e.Msg);
            sender.DownloadFiles(null, new DownloadKadryFilesParam { Start = Converters.StringToDate(od), End = Converters.StringToDate(@do), Klient = k });
            return 0;
        }
        catch (Exception ex)
        {
            log.Error(ex);
            return 1;
        }
    }
}
