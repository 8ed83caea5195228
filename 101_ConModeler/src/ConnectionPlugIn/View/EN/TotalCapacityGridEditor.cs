/*
 * Defines a grid over AnalysisCheckResDataVM rows set up exactly like AnalysisGridEditor, with the
 * same header constant and columns from a newly created AnalysisCheckResDataVM.
 */
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Model;

namespace ConModeler.ConnectionPlugIn.View.EN
{
    public class TotalCapacityGridEditor : DiGridView<AnalysisCheckResDataVM>
    {
        public TotalCapacityGridEditor()
            : base(new DiGridViewDescription<AnalysisCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionCapacitySatisfactionResult,
                Columns = new AnalysisCheckResDataVM().GetColumns()

            })
        {

        }       
    }
}
