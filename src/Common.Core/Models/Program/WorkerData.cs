namespace Common.Core.Models.Program
{
    /// <summary>
    /// ustawienia zadania: operator programu FK i jego zaszyfrowane hasło
    /// </summary>
    public class WorkerData
    {
        public string UserFk { get; set; }
        public string PassFk { get; set; }
    }
}
