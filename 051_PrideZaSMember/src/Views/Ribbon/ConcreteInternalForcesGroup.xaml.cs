/*
 * Code-behind for a Telerik ribbon group; its content comes from XAML, which InitializeComponent
 * loads in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for ConcreteInternalForcesGroup.xaml
	/// </summary>
	public partial class ConcreteInternalForcesGroup : RadRibbonGroup
	{
		public ConcreteInternalForcesGroup()
		{
			InitializeComponent();
		}
	}
}
