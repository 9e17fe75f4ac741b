using Common.Enums;

namespace Meltalix.Data.Items
{
    /// <summary>
    /// zmienna przekazywana do wydruku
    /// </summary>
    public class WydrukVar
    {
        public VarType VarType { get; set; }
        public object Value { get; set; }
    }
}
