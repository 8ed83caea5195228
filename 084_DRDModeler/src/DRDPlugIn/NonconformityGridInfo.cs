/*
 * A grid view over nonconformity result rows, with no members beyond its base.
 */
using DRDModeler.DataProviderService.BasicDataTypes;
using SyneLin.WsBase.Controls;

namespace DRDModeler.DRDPlugIn
{
    public class NonconformityGridInfo : DiGridView<NonconformityResDataVM>
    {        
    }
}
