using Common.Core.Models.Program;
using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Meltalix.Business;
using Meltalix.Business.Worker;
using System;
using System.Linq;
using System.Reflection;

/// <summary>
/// start usługi: uruchamia zadanie o podanej nazwie
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Hierarchy logi = (Hierarchy)LogManager.GetRepository(Assembly.GetEntryAssembly());
        BasicConfigurator.Configure(logi);
        ((Logger)logi.GetLogger("NHibernate")).Level = Level.Warn;
        if (args.Length < 3)
        {
            Console.Error.WriteLine("Użycie: <Worker> <UserFk> <PassFk>");
            return 2;
        }
        Type typ = typeof(Program).Assembly.GetTypes().FirstOrDefault(t => t.Name == args[0] && typeof(IWorker).IsAssignableFrom(t) && typeof(WorkerCore).IsAssignableFrom(t));
        if (typ == null)
        {
            Console.Error.WriteLine("Nieznane zadanie: " + args[0]);
            return 2;
        }
        WorkerCore worker = (WorkerCore)Activator.CreateInstance(typ);
        worker.Init(new ContextApp(), new WorkerData { UserFk = args[1], PassFk = args[2] });
        return ((IWorker)worker).DoWork().Success ? 0 : 1;
    }
}
