/*
 * One progress report: Flag is fixed when the report is created and says what kind of report it
 * is, while Value, MaxValue and Label stay settable.
 */
using Common.Enums;

namespace Common.Core.Items
{
    /// <summary>
    /// jeden meldunek o postępie działania
    /// </summary>
    public class ProgressItem
    {
        public ProgressDialogFlag Flag { get; private set; }
        public int Value { get; set; }
        public int MaxValue { get; set; }
        public string Label { get; set; } = string.Empty;

        public ProgressItem(ProgressDialogFlag flag)
        {
            Flag = flag;
        }
    }
}
