/*
 * Declares the weld, fatigue, concrete block and shear resistance grid editors. Each one passes
 * DiGridView a description created inside the base-constructor call, so the header and columns are
 * fixed before the empty derived constructor body runs. Every editor here takes its columns from
 * GetColumns on a newly created view model, and in several of them that view model is not the
 * grid's row type.
 */
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.Model;

namespace ConModeler.ConnectionPlugIn.View.EN
{
    public class WeldGridEditor : DiGridView<WeldCheckResDataVM>
    {
        /// <summary>
        /// Every editor in this file uses this same header constant,
        /// LocationDescriptionPartCapacitySatisfactionResult, so only the row type and the column
        /// source tell them apart.
        /// </summary>
        public WeldGridEditor()
            : base(new DiGridViewDescription<WeldCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new WeldCheckResDataVM().GetColumns()

            })
        {

        }
    }

    public class FatigueWeldGridEditor : DiGridView<WeldCheckResDataVM>
    {
        /// <summary>
        /// The rows are WeldCheckResDataVM but the columns come from FatigueWeldCheckResDataVM, so
        /// changing that view model's GetColumns changes this grid's layout without changing its
        /// row type.
        /// </summary>
        public FatigueWeldGridEditor()
            : base(new DiGridViewDescription<WeldCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new FatigueWeldCheckResDataVM().GetColumns()

            })
        {

        }
    }

    public class FatigueWeldSectionGridEditor : DiGridView<FatigueCheckResDataVM>
    {
        /// <summary>
        /// The row type is FatigueCheckResDataVM, and the columns are taken from a newly created
        /// FatigueWeldSectionCheckResDataVM.
        /// </summary>
        public FatigueWeldSectionGridEditor()
            : base(new DiGridViewDescription<FatigueCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new FatigueWeldSectionCheckResDataVM().GetColumns()

            })
        {

        }
    }

    public class FatigueSectionsGridEditor : DiGridView<FatigueCheckResDataVM>
    {
        /// <summary>
        /// This editor shares the FatigueCheckResDataVM row type with FatigueWeldSectionGridEditor,
        /// and the only difference is the view model that supplies its columns,
        /// FatigueSectionsCheckResDataVM.
        /// </summary>
        public FatigueSectionsGridEditor()
            : base(new DiGridViewDescription<FatigueCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new FatigueSectionsCheckResDataVM().GetColumns()

            })
        {

        }
    }

    public class FatigueBoltGridEditor : DiGridView<FatigueBoltCheckResDataVM>
    {
        public FatigueBoltGridEditor()
            : base(new DiGridViewDescription<FatigueBoltCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new FatigueBoltCheckResDataVM().GetColumns()

            })
        {

        }
    }



    public class FatigueAnchorGridEditor : DiGridView<FatigueBoltCheckResDataVM>
    {
        /// <summary>
        /// This editor shares the FatigueBoltCheckResDataVM row type with FatigueBoltGridEditor but
        /// reads its columns from FatigueAnchorCheckResDataVM.
        /// </summary>
        public FatigueAnchorGridEditor()
            : base(new DiGridViewDescription<FatigueBoltCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new FatigueAnchorCheckResDataVM().GetColumns()

            })
        {

        }
    }

    public class ConcreteBlockGridEditor : DiGridView<ConcreteBlockCheckResDataVM>
    {
        public ConcreteBlockGridEditor()
            : base(new DiGridViewDescription<ConcreteBlockCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new ConcreteBlockCheckResDataVM().GetColumns()

            })
        {

        }
    }

    public class ShearResistanceGridEditor : DiGridView<BasePlateShearCheckResDataVM>
    {
        public ShearResistanceGridEditor()
            : base(new DiGridViewDescription<BasePlateShearCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new BasePlateShearCheckResDataVM().GetColumns()

            })
        {

        }
    }

    public class ShearResistanceGridEditorInfo : DiGridView<BasePlateShearCheckResDataVM>
    {
        /// <summary>
        /// Set up the same as ShearResistanceGridEditor, with the same header, row type and column
        /// source, so the two differ only by class type.
        /// </summary>
        public ShearResistanceGridEditorInfo()
            : base(new DiGridViewDescription<BasePlateShearCheckResDataVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new BasePlateShearCheckResDataVM().GetColumns()

            })
        {

        }
    }

    public class WeldGridEditorInfo : DiGridView<WeldCheckResDataInfoVM>
    {
        /// <summary>
        /// The rows and columns both use WeldCheckResDataInfoVM, unlike FatigueWeldGridEditor,
        /// which reads its columns from a different type than its rows.
        /// </summary>
        public WeldGridEditorInfo()
            : base(new DiGridViewDescription<WeldCheckResDataInfoVM>
            {
                Header = ColumnHeader.LocationDescriptionPartCapacitySatisfactionResult,
                Columns = new WeldCheckResDataInfoVM().GetColumns()

            })
        {

        }
    }
}
