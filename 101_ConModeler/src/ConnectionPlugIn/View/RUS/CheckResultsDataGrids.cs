/*
 * Declares empty, non-generic subclasses of DiGridView, each closing it over one check-result view
 * model type. Each grid here gets all its behaviour from DiGridView and differs only in its row
 * type and its class name.
 */
namespace ConModeler.ConnectionPlugIn.View.RUS
{
	using SyneLin.WsBase.Controls;

	public class AnalysisGridEditor : DiGridView<AnalysisCheckResDataVM>
	{
	}

    /// <summary>
    /// This grid uses the same row type as AnalysisGridEditor, but the two are still distinct
    /// types.
    /// </summary>
    public class TotalCapacityGridEditor : DiGridView<AnalysisCheckResDataVM>
	{
	}

    public class SummaryGridEditor : DiGridView<SummaryCheckResDataVM>
    {
    }

    public class PlateGridEditor : DiGridView<PlateCheckResDataVM>
    {
    }

    /// <summary>
    /// Local deformation grid
    /// </summary>
    public class PlateLdGridEditor : DiGridView<PlateCheckLocalDeformationVM>
    {
    }

    public class PlateGridEditorInfo : DiGridView<PlateCheckResDataInfoVM>
    {
    }

    public class BoltGridEditor : DiGridView<BoltCheckResDataVM>
    {
    }

	public class BoltTimberGridEditor : DiGridView<BoltCheckResDataTimberVM>
	{
	}

	public class BoltGridEditorInfo : DiGridView<BoltCheckResDataInfoVM>
    {
    }

    /// <summary>
    /// This grid has the same BoltCheckResDataInfoVM rows as BoltGridEditorInfo, yet it is a
    /// separate class.
    /// </summary>
    public class PreBoltGridEditorInfo : DiGridView<BoltCheckResDataInfoVM>
    {
    }

    /// <summary>
    /// Grid for weld settings
    /// </summary>
    public class WeldGridEditor : DiGridView<WeldCheckResDataVM>
    {
    }

    public class ConcreteBlockGridEditor : DiGridView<ConcreteBlockCheckResDataVM>
    {
    }

    /// <summary>
    /// Grid for shear settings
    /// </summary>
    public class ShearResistanceGridEditor : DiGridView<BasePlateShearCheckResDataVM>
    {
    }

    /// <summary>
    /// Grid for shear info
    /// </summary>
    public class ShearResistanceGridEditorInfo : DiGridView<BasePlateShearCheckResDataVM>
    {
    }

    public class WeldGridEditorInfo : DiGridView<WeldCheckResDataInfoVM>
    {
    }

    public class StiffnessChekDataGridEditor : DiGridView<StiffnessChekDataVM>
	{
	}

    /// <summary>
    /// This grid shares StiffnessChekDataVM rows with StiffnessChekDataGridEditor.
    /// </summary>
    public class StiffnessAxialChekDataGridEditor : DiGridView<StiffnessChekDataVM>
    {
    }

    public class BucklingChekDataGridEditor : DiGridView<BucklingChekDataVM>
    {
    }

    /// <summary>
    /// This grid reuses the WeldCheckResDataVM row type of WeldGridEditor.
    /// </summary>
    public class FatigueWeldGridEditor : DiGridView<WeldCheckResDataVM>
    {
    }

    public class FatigueWeldSectionGridEditor : DiGridView<FatigueCheckResDataVM>
    {
    }

    /// <summary>
    /// This grid uses the same FatigueCheckResDataVM row type as FatigueWeldSectionGridEditor.
    /// </summary>
    public class FatigueSectionsGridEditor : DiGridView<FatigueCheckResDataVM>
	{
	}

    public class FatigueBoltGridEditor : DiGridView<FatigueBoltCheckResDataVM>
    {
    }

    /// <summary>
    /// This grid has the same FatigueBoltCheckResDataVM rows as FatigueBoltGridEditor.
    /// </summary>
    public class FatigueAnchorGridEditor : DiGridView<FatigueBoltCheckResDataVM>
    {
    }
}
