namespace Common.Kadry.Items
{
    /// <summary>
    /// standardowe zwracanie wyników z operacji wykonywanych na KadryApi
    /// </summary>
    public class KadryApiResult
    {
        /// <summary>
        /// true - wystąpił błąd, false - błędu nie ma
        /// </summary>
        public bool IsError { get; set; }
        /// <summary>
        /// wartość ID zwrócona przez KadryAPI
        /// </summary>
        public string ResultId { get; set; } = string.Empty;
        /// <summary>
        /// informacja o błędzie
        /// </summary>
        public string ErrorMsg { get; set; } = string.Empty;
    }
}
