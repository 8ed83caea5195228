/*
 * Defines a grid over BucklingChekDataVM rows whose header and columns are fixed inside the base
 * constructor call, with the columns taken from a newly created BucklingChekDataVM.
 */
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Model;

namespace ConModeler.ConnectionPlugIn.View.EN
{
    public class BucklingChekDataGridEditor : DiGridView<BucklingChekDataVM>
    {
        public BucklingChekDataGridEditor()
            : base(new DiGridViewDescription<BucklingChekDataVM>
            {
                Header = ColumnHeader.LocationDescriptionCapacitySatisfactionResult,
                Columns = new BucklingChekDataVM().GetColumns()

            })
        {

        }
    }
}
