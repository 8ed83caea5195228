/*
 * Defines a grid over AnalysisCheckResDataVM rows whose header and columns are fixed inside the
 * base DiGridView constructor call, with the columns read from a newly created view model.
 */
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Model;

namespace ConModeler.ConnectionPlugIn.View.EN
{
    public class AnalysisGridEditor : DiGridView<AnalysisCheckResDataVM>
    {
        public AnalysisGridEditor()
            : base(new DiGridViewDescription<AnalysisCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionCapacitySatisfactionResult,
                Columns = new AnalysisCheckResDataVM().GetColumns()

            })
        {

        }       
    }
}
