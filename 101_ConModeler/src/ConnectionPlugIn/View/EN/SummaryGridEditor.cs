/*
 * Defines a grid over SummaryCheckResDataVM rows whose header and columns are set inside the base
 * constructor call, with the columns taken from a newly created SummaryCheckResDataVM.
 */
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Model;

namespace ConModeler.ConnectionPlugIn.View.EN
{   
    public class SummaryGridEditor : DiGridView<SummaryCheckResDataVM>
    {
        public SummaryGridEditor()
            : base(new DiGridViewDescription<SummaryCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionCapacitySatisfactionResult,
                Columns = new SummaryCheckResDataVM().GetColumns()

            })
        {

        }       
    }
}
