/*
 * Declares one non-generic grid view per kind of check result, each closing DiGridView over a
 * single row view-model type. Every constructor only chains to the base constructor, and no class
 * adds members, so columns, editing and display all come from DiGridView and the row type. Because
 * each type is non-generic, it can be named directly as an element in XAML.
 */
using ConModeler.ConnectionPlugIn.View.Helpers;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsBase.Controls;
using System.Windows;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn.View.AUS
{
    public class AnalysisGridEditor : DiGridView<AnalysisCheckResDataVM>
    {
        public AnalysisGridEditor() : base()
        {
        }
    }

    /// <summary>
    /// Uses the same row type as AnalysisGridEditor, and the two differ only in class identity. Any
    /// styling or template meant for just one of them must therefore key on the editor type, not
    /// the row type.
    /// </summary>
    public class TotalCapacityGridEditor : DiGridView<AnalysisCheckResDataVM> {
        public TotalCapacityGridEditor() : base() { }
    }

    public class SummaryGridEditor : DiGridView<SummaryCheckResDataVM>
    {
        public SummaryGridEditor() : base()
        {
        }
    }

    public class PlateGridEditor : DiGridView<PlateCheckResDataVM>
    {
        public PlateGridEditor() : base()
        {
        }
    }

    public class PlateLdGridEditor : DiGridView<PlateCheckLocalDeformationVM> {
        public PlateLdGridEditor() : base() {
        }
    }

    public class PlateGridEditorInfo : DiGridView<PlateCheckResDataInfoVM>
    {
        public PlateGridEditorInfo() : base()
        {
        }
    }

    public class BoltGridEditor : DiGridView<BoltCheckResDataVM>
    {
        public BoltGridEditor() : base()
        {
        }
    }

    public class BoltGridEditorInfo : DiGridView<BoltCheckResDataInfoVM> {
        public BoltGridEditorInfo() : base() {
            
        }
    }

    public class WeldGridEditor : DiGridView<WeldCheckResDataVM>
    {
        public WeldGridEditor() : base()
        {
        }
    }

    public class ConcreteBlockGridEditor : DiGridView<ConcreteBlockCheckResDataVM>
    {
        public ConcreteBlockGridEditor() : base()
        {
        }
    }

    public class ShearResistanceGridEditor : DiGridView<BasePlateShearCheckResDataVM>
    {
        public ShearResistanceGridEditor() : base()
        {
        }
    }

    /// <summary>
    /// Shares BasePlateShearCheckResDataVM with ShearResistanceGridEditor, while the other Info
    /// editors have their own Info row types.
    /// </summary>
    public class ShearResistanceGridEditorInfo : DiGridView<BasePlateShearCheckResDataVM>
    {
        public ShearResistanceGridEditorInfo() : base()
        {
        }
    }

    public class WeldGridEditorInfo : DiGridView<WeldCheckResDataInfoVM>
    {
        public WeldGridEditorInfo() : base()
        {
        }
    }

    public class StiffnessChekDataGridEditor :DiGridView<StiffnessChekDataVM>
    {
        public StiffnessChekDataGridEditor() : base()
        {
        }
    }
    /// <summary>
    /// Uses the same StiffnessChekDataVM rows as StiffnessChekDataGridEditor; nothing in this class
    /// separates axial data from other stiffness data.
    /// </summary>
    public class StiffnessAxialChekDataGridEditor : DiGridView<StiffnessChekDataVM>
    {
        public StiffnessAxialChekDataGridEditor() : base()
        {
        }
    }
    public class BucklingChekDataGridEditor : DiGridView<BucklingChekDataVM>
    {
        public BucklingChekDataGridEditor() : base()
        {
        }
    }
    public class BoltTimberGridEditor : DiGridView<BoltCheckResDataTimberVM>
    {
        public BoltTimberGridEditor() : base()
        {
        }
    }

    /// <summary>
    /// Reuses WeldCheckResDataVM from WeldGridEditor, so fatigue weld rows have the same view-model
    /// type as static weld results.
    /// </summary>
    public class FatigueWeldGridEditor : DiGridView<WeldCheckResDataVM>
    {
        public FatigueWeldGridEditor() : base()
        {
        }
    }

    public class FatigueWeldSectionGridEditor : DiGridView<FatigueCheckResDataVM> {
        public FatigueWeldSectionGridEditor() : base() {
        }
    }

    public class FatigueSectionsGridEditor : DiGridView<FatigueCheckResDataVM> {
        public FatigueSectionsGridEditor() : base() {
        }
    }

    public class FatigueBoltGridEditor : DiGridView<FatigueBoltCheckResDataVM> {
        public FatigueBoltGridEditor() : base() {
        }
    }

    /// <summary>
    /// Uses the same FatigueBoltCheckResDataVM rows as FatigueBoltGridEditor; in the same way, the
    /// two fatigue section editors above share FatigueCheckResDataVM.
    /// </summary>
    public class FatigueAnchorGridEditor : DiGridView<FatigueBoltCheckResDataVM> {
        public FatigueAnchorGridEditor() : base() {
        }
    }
}
