/*
 * Code-behind for a Telerik ribbon group whose controls are defined in XAML and loaded by
 * InitializeComponent in the constructor.
 */
using PrideZa.SMember.Views.ModelActions;
using PrideZa.SMember.Views.Structure;
using PrideZa.Store.Model;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for ProjectGroup.xaml
	/// </summary>
	public partial class ProjectGroup : RadRibbonGroup
	{

		public ProjectGroup()
		{
			InitializeComponent();
		}
	}
}
