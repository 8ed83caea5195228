/*
 * Contract for a table builder: headers and explanations, rows added from data objects with row
 * properties, and the finished DocumentTable.
 */
using GALVENO.UI.Common;
using System.Collections.Generic;

namespace GALVENO.UI.Services.Protocol
{
    public interface IEasyTable
    {
       
        IList<HeaderItem> HeaderList { get; set; }
        IList<RowItem> Row(object data);
        void AddTableRow(object data, TableRowProperties rowProperties);
        DocumentTable ResultTable { get;}
        IList<HeaderItem> Explanations { get; }
        bool IsEmpty { get; }
    }
  
    
} 
