/*
 * Declares a worker on WorkerCore and IWorker with no members of its own.
 */
using Common.Core.Models.Program;
using Common.Functions;
using Meltalix.Business.Worker;

namespace Common.Kadry
{
    public class KadrySynchroWorker : WorkerCore, IWorker
    {
    }
}
