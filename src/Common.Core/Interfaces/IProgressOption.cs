namespace Common.Core.Interfaces
{
    /// <summary>
    /// opcje jednego uruchomienia działania
    /// </summary>
    public interface IProgressOption
    {
    }
}
