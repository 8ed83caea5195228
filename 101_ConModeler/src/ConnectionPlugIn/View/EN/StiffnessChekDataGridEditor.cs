/*
 * Declares two grid editors over StiffnessChekDataVM rows that build their descriptions the same
 * way: one header constant and columns from a newly created StiffnessChekDataVM.
 */
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Model;

namespace ConModeler.ConnectionPlugIn.View.EN
{   
    public class StiffnessChekDataGridEditor : DiGridView<StiffnessChekDataVM>
    {
        public StiffnessChekDataGridEditor()
            : base(new DiGridViewDescription<StiffnessChekDataVM>
            {
                Header = ColumnHeader.LocationDescriptionCapacitySatisfactionResult,
                Columns = new StiffnessChekDataVM().GetColumns()

            })
        {

        }
    }

    public class StiffnessAxialChekDataGridEditor : DiGridView<StiffnessChekDataVM>
    {
        /// <summary>
        /// Set up exactly like StiffnessChekDataGridEditor, so the two grids differ only by class
        /// type and not by header, rows or columns.
        /// </summary>
        public StiffnessAxialChekDataGridEditor()
            : base(new DiGridViewDescription<StiffnessChekDataVM>
            {
                Header = ColumnHeader.LocationDescriptionCapacitySatisfactionResult,
                Columns = new StiffnessChekDataVM().GetColumns()

            })
        {

        }
    }
}
