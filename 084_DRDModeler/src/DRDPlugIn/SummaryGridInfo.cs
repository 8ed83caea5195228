/*
 * Grid view typed for summary check result rows, with no behaviour added.
 */
using SyneLin.WsBase.Controls;

namespace DRDModeler.DRDPlugIn
{
    public class SummaryGridInfo : DiGridView<SummaryCheckResDataVM> { }
}
