/*
 * Declares four grid editors, and each sets up its DiGridView base in the constructor with the
 * same header constant and a column list from GetColumns on a newly created view model. The
 * editors differ only in their row type and in which view model supplies the columns. The
 * description object is built inside the base-constructor call, so the layout is set before the
 * empty constructor bodies run.
 */
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Model;

namespace ConModeler.ConnectionPlugIn.View.EN
{   
    public class BoltGridEditor : DiGridView<BoltCheckResDataVM>
    {
        public BoltGridEditor()
            : base(new DiGridViewDescription<BoltCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new BoltCheckResDataVM().GetColumns()

            })
        {

        }       
    }

    public class BoltTimberGridEditor : DiGridView<BoltCheckResDataTimberVM>
    {
        public BoltTimberGridEditor()
            : base(new DiGridViewDescription<BoltCheckResDataTimberVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new BoltCheckResDataTimberVM().GetColumns()

            })
        {

        }
    }


    public class BoltGridEditorInfo : DiGridView<BoltCheckResDataInfoVM>
    {
        public BoltGridEditorInfo()
            : base(new DiGridViewDescription<BoltCheckResDataInfoVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new BoltCheckResDataInfoVM().GetColumns()

            })
        {

        }
    }
    public class PreBoltGridEditorInfo : DiGridView<BoltCheckResDataInfoVM>
    {
        /// <summary>
        /// The columns come from PreloadedBoltCheckResDataInfoVM while the row type stays
        /// BoltCheckResDataInfoVM, so editing the preloaded view model's GetColumns changes this
        /// grid's layout without touching its rows.
        /// </summary>
        public PreBoltGridEditorInfo()
            : base(new DiGridViewDescription<BoltCheckResDataInfoVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new PreloadedBoltCheckResDataInfoVM().GetColumns()

            })
        {

        }
    }
}
