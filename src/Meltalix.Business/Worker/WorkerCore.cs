/*
 * Base for service workers: Init must run before DoWork, since it stores the context and worker
 * settings and creates the logger named after the concrete type; the base DoWork only logs a start
 * line and reports success.
 */
using Common.Core.Models.Program;
using log4net;

namespace Meltalix.Business.Worker
{
    /// <summary>
    /// podstawa zadania usługi
    /// </summary>
    public class WorkerCore
    {
        protected ContextApp context;
        protected WorkerData workerData;
        protected ILog Log { get; private set; }

        public void Init(ContextApp context, WorkerData workerData)
        {
            this.context = context;
            this.workerData = workerData;
            Log = LogManager.GetLogger(GetType());
        }

        public virtual WorkerResult DoWork()
        {
            Log.Info("START>>>> " + GetType().Name);
            return new WorkerResult { Success = true };
        }
    }
}
