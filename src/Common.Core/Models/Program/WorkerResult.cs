/*
 * Outcome of one worker run; Program turns Success into exit code 0, else 1.
 */
namespace Common.Core.Models.Program
{
    public class WorkerResult
    {
        public bool Success { get; set; }
    }
}
