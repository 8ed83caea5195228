/*
 * Declares three plate grid editors that each hand DiGridView a description built inside the
 * base-constructor call. Each description pairs a header constant with the columns returned by
 * GetColumns on a newly created view model of the editor's own row type.
 */
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Model;

namespace ConModeler.ConnectionPlugIn.View.EN
{
    public class PlateGridEditor : DiGridView<PlateCheckResDataVM>
    {
        public PlateGridEditor()
            : base(new DiGridViewDescription<PlateCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new PlateCheckResDataVM().GetColumns()
            })
        {

        }
    }

    public class PlateLdGridEditor : DiGridView<PlateCheckLocalDeformationVM>
    {
        /// <summary>
        /// Unlike the other two editors here, this one uses the header constant
        /// LocationDescriptionPartCapacityCheckLoadDeformationSatisfactionResult, so its header
        /// differs even though it builds its description the same way.
        /// </summary>
        public PlateLdGridEditor()
            : base(new DiGridViewDescription<PlateCheckLocalDeformationVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacityCheckLoadDeformationSatisfactionResult,
                Columns = new PlateCheckLocalDeformationVM().GetColumns()

            })
        {

        }
    }

    public class PlateGridEditorInfo : DiGridView<PlateCheckResDataInfoVM>
    {
        public PlateGridEditorInfo()
            : base(new DiGridViewDescription<PlateCheckResDataInfoVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new PlateCheckResDataInfoVM().GetColumns()

            })
        {

        }
    }
}
