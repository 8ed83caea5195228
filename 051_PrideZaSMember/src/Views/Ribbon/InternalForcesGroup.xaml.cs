/*
 * Code-behind for a ribbon group whose constructor only loads its XAML content via
 * InitializeComponent.
 */
using PrideZa.SMember.ViewModels;
using Telerik.Windows.Controls;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for InternalForcesGroup.xaml
	/// </summary>
	public partial class InternalForcesGroup : RadRibbonGroup
	{
		public InternalForcesGroup()
		{
            InitializeComponent();
        }
	}
}
