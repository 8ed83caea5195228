using System.Collections.Generic;

namespace GALVENO.UI.Services.Protocol
{
    /// <summary>
    /// A row of a report table: the object it was made of and its cells.
    /// </summary>
    public class ExtendedRowTableData
    {
        public ExtendedRowTableData(object data, IList<RowItem> rowItemList)
        {
            this.Data = data;
            this.RowItemList = rowItemList;
        }

        public object Data { get; }

        public IList<RowItem> RowItemList { get; }
    }
}
