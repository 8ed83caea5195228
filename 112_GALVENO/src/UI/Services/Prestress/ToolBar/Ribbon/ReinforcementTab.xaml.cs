using Fluent;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
	/// <summary>
	/// Interaction logic for ReinforcementTab.xaml
	/// </summary>
	public partial class ReinforcementTab : RibbonTabItem
    {
        /// <summary>
        /// Reinforcement ribbon tab; all content and bindings come from its XAML.
        /// </summary>
        public ReinforcementTab()
        {
            InitializeComponent();
        }


    }
}
