namespace GALVENO.UI.Services.Protocol
{
    /// <summary>
    /// A column of a report table whose extreme cell is marked, and how it is marked.
    /// </summary>
    public class ColumnExtrem
    {
        public enum EnumColumnExtrem
        {
            MaxValue,
        }

        public ColumnExtrem(HeaderItem headerItemValue, TableCellPropertiess properties, EnumColumnExtrem extremType)
        {
            this.HeaderItemValue = headerItemValue;
            this.Properties = properties;
            this.ExtremType = extremType;
        }

        public HeaderItem HeaderItemValue { get; }

        public TableCellPropertiess Properties { get; }

        public EnumColumnExtrem ExtremType { get; }
    }
}
