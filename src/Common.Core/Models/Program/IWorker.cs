namespace Common.Core.Models.Program
{
    /// <summary>
    /// zadanie uruchamiane cyklicznie przez usługę
    /// </summary>
    public interface IWorker
    {
        WorkerResult DoWork();
    }
}
