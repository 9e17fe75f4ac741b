namespace Meltalix.Data.Items
{
    /// <summary>
    /// wynik wydruku: Ok i plik wydruku albo opis błędu
    /// </summary>
    public class WydrukResult
    {
        public bool Ok { get; set; }
        public string Message { get; set; }
    }
}
