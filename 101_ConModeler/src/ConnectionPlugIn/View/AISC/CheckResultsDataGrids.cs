/*
 * Declares one grid view class for each kind of check result table. Each class closes the generic
 * DiGridView over a specific row view model and adds nothing, so all behavior comes from the base.
 * The empty constructors only run the base parameterless constructor implicitly. Several classes
 * close over the same row type, so they differ only in their class name, which gives each table
 * its own non-generic type.
 */
using SyneLin.WsBase.Controls;
using ConModeler.ConnectionPlugIn.View.AISC;

namespace ConModeler.ConnectionPlugIn.View.AISC
{
    /// <summary>
    /// Shares AnalysisCheckResDataVM rows with TotalCapacityGridEditor below, so code that tells
    /// them apart must go by class, not by row type.
    /// </summary>
    public class AnalysisGridEditor : DiGridView<AnalysisCheckResDataVM>
    {
        public AnalysisGridEditor()
        {
  
        }
    }
    public class TotalCapacityGridEditor : DiGridView<AnalysisCheckResDataVM>
    {
        public TotalCapacityGridEditor()
        {
        }
    }

    public class SummaryGridEditor : DiGridView<SummaryCheckResDataVM>
    {
        public SummaryGridEditor()
        {
        }
    }

    public class PlateLdGridEditor : DiGridView<PlateCheckLocalDeformationVM>
    {
        public PlateLdGridEditor()
        {
        }
    }

    public class PlateGridEditor : DiGridView<PlateCheckResDataVM>
    {
        public PlateGridEditor()
        {
        }
    }

    public class PlateGridEditorInfo : DiGridView<PlateCheckResDataInfoVM>
    {
        public PlateGridEditorInfo()
        {
        }
    }

    public class BoltGridEditor : DiGridView<BoltCheckResDataVM>
    {
        public BoltGridEditor()
        {
        }
    }

    public class BoltTimberGridEditor : DiGridView<BoltCheckResDataTimberVM>
    {
        public BoltTimberGridEditor()
        {
        }
    }

    public class BoltGridEditorInfo : DiGridView<BoltCheckResDataInfoVM>
    {
        public BoltGridEditorInfo()
        {
        }
    }

    /// <summary>
    /// Has the same base type as BoltGridEditorInfo; both show BoltCheckResDataInfoVM rows.
    /// </summary>
    public class PreBoltGridEditorInfo : DiGridView<BoltCheckResDataInfoVM>
    {
        public PreBoltGridEditorInfo()
        {
        }
    }

    public class WeldGridEditor : DiGridView<WeldCheckResDataVM>
    {
        public WeldGridEditor()
        {
        }
    }

    public class ConcreteBlockGridEditor : DiGridView<ConcreteBlockCheckResDataVM>
    {
        public ConcreteBlockGridEditor()
        {
        }
    }

    /// <summary>
    /// This grid and ShearResistanceGridEditorInfo both use BasePlateShearCheckResDataVM rows,
    /// while the Weld and Bolt Info grids have their own Info row types.
    /// </summary>
    public class ShearResistanceGridEditor : DiGridView<BasePlateShearCheckResDataVM>
    {
        public ShearResistanceGridEditor()
        {
        }
    }

    public class ShearResistanceGridEditorInfo : DiGridView<BasePlateShearCheckResDataVM>
    {
        public ShearResistanceGridEditorInfo()
        {
        }
    }

    public class WeldGridEditorInfo : DiGridView<WeldCheckResDataInfoVM>
    {
        public WeldGridEditorInfo()
        {
        }
    }

    /// <summary>
    /// The stiffness and axial stiffness grids share StiffnessChekDataVM rows.
    /// </summary>
    public class StiffnessChekDataGridEditor : DiGridView<StiffnessChekDataVM>
    {
        public StiffnessChekDataGridEditor()
        {
        }
    }

    public class StiffnessAxialChekDataGridEditor : DiGridView<StiffnessChekDataVM>
    {
        public StiffnessAxialChekDataGridEditor()
        {
        }
    }

    public class BucklingChekDataGridEditor : DiGridView<BucklingChekDataVM>
    {
        public BucklingChekDataGridEditor()
        {
        }
    }

    /// <summary>
    /// Uses WeldCheckResDataVM, the same row type as WeldGridEditor, rather than a fatigue-specific
    /// row type.
    /// </summary>
    public class FatigueWeldGridEditor : DiGridView<WeldCheckResDataVM>
    {
        public FatigueWeldGridEditor()
        {
        }
    }

    /// <summary>
    /// Shares FatigueCheckResDataVM rows with FatigueSectionsGridEditor.
    /// </summary>
    public class FatigueWeldSectionGridEditor : DiGridView<FatigueCheckResDataVM>
    {
        public FatigueWeldSectionGridEditor()
        {
        }
    }

    public class FatigueSectionsGridEditor : DiGridView<FatigueCheckResDataVM>
    {
        public FatigueSectionsGridEditor()
        {
        }
    }

    public class FatigueBoltGridEditor : DiGridView<FatigueBoltCheckResDataVM>
    {
        public FatigueBoltGridEditor()
        {
        }
    }

    /// <summary>
    /// Uses FatigueBoltCheckResDataVM, the same row type as FatigueBoltGridEditor.
    /// </summary>
    public class FatigueAnchorGridEditor : DiGridView<FatigueBoltCheckResDataVM>
    {
        public FatigueAnchorGridEditor()
        {
        }
    }
}
