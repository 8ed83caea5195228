/*
 * Declares a set of non-generic DiGridView subclasses, each fixing one view-model type argument
 * and adding no members beyond an empty constructor, so every behavior comes from the base grid.
 * Several classes share their type argument with another class and differ only by name, which
 * keeps them distinct types.
 */
using System.Windows;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn.View.Canada
{
    public class WeldGridEditor :
        SyneLin.WsBase.Controls.DiGridView<WeldCheckResDataVM>
    {
        /// <summary>
        /// The empty body means construction relies entirely on the implicit call to the base
        /// class's parameterless constructor.
        /// </summary>
        public WeldGridEditor()
        {
        }
    }
    public class ConcreteBlockGridEditor :
        SyneLin.WsBase.Controls.DiGridView<ConcreteBlockCheckResDataVM>
    {
        public ConcreteBlockGridEditor()
        {
        }
    }
    public class ShearResistanceGridEditor :
        SyneLin.WsBase.Controls.DiGridView<BasePlateShearCheckResDataVM>
    {
        public ShearResistanceGridEditor()
        {
        }
    }
    /// <summary>
    /// Uses the same BasePlateShearCheckResDataVM argument as ShearResistanceGridEditor, so only
    /// the class name separates the two.
    /// </summary>
    public class ShearResistanceGridEditorInfo :
        SyneLin.WsBase.Controls.DiGridView<BasePlateShearCheckResDataVM>
    {
        public ShearResistanceGridEditorInfo()
        {
        }
    }
    public class WeldGridEditorInfo :
        SyneLin.WsBase.Controls.DiGridView<WeldCheckResDataInfoVM>
    {
        public WeldGridEditorInfo()
        {
        }
    }
    public class StiffnessChekDataGridEditor :
        SyneLin.WsBase.Controls.DiGridView<StiffnessChekDataVM>
    {
        public StiffnessChekDataGridEditor()
        {
        }
    }
    /// <summary>
    /// Takes the same StiffnessChekDataVM argument as StiffnessChekDataGridEditor.
    /// </summary>
    public class StiffnessAxialChekDataGridEditor :
        SyneLin.WsBase.Controls.DiGridView<StiffnessChekDataVM>
    {
        public StiffnessAxialChekDataGridEditor()
        {
        }
    }
    public class BucklingChekDataGridEditor :
        SyneLin.WsBase.Controls.DiGridView<BucklingChekDataVM>
    {
        public BucklingChekDataGridEditor()
        {
        }
    }
    /// <summary>
    /// Uses WeldCheckResDataVM, the same type argument as WeldGridEditor, rather than a separate
    /// fatigue view model.
    /// </summary>
    public class FatigueWeldGridEditor :
       SyneLin.WsBase.Controls.DiGridView<WeldCheckResDataVM>
    {
        public FatigueWeldGridEditor()
        {
        }
    }
   
    public class FatigueWeldSectionGridEditor :
        SyneLin.WsBase.Controls.DiGridView<FatigueCheckResDataVM>
    {
        public FatigueWeldSectionGridEditor()
        {
        }
    }
    /// <summary>
    /// Shares FatigueCheckResDataVM with FatigueWeldSectionGridEditor.
    /// </summary>
    public class FatigueSectionsGridEditor :
        SyneLin.WsBase.Controls.DiGridView<FatigueCheckResDataVM>
    {
        public FatigueSectionsGridEditor()
        {
        }
    }
    public class FatigueBoltGridEditor :
        SyneLin.WsBase.Controls.DiGridView<FatigueBoltCheckResDataVM>
    {
        public FatigueBoltGridEditor()
        {
        }
    }
    /// <summary>
    /// Shares FatigueBoltCheckResDataVM with FatigueBoltGridEditor.
    /// </summary>
    public class FatigueAnchorGridEditor :
        SyneLin.WsBase.Controls.DiGridView<FatigueBoltCheckResDataVM>
    {
        public FatigueAnchorGridEditor()
        {
        }
    }
}
