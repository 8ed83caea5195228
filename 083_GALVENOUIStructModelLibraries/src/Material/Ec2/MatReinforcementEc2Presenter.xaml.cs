/*
 * Displays a reinforcement material through its markup alone; the constructor does nothing beyond
 * loading that markup.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;

namespace GALVENO.UI.StructModel.Libraries.Material.Ec2
{
	/// <summary>
	/// Interaction logic for MatReinforcementEc2Presenter.xaml
	/// </summary>
	public partial class MatReinforcementEc2Presenter : ObjectPresentationControl
	{
		public MatReinforcementEc2Presenter()
		{
			this.InitializeComponent();
		}
	}
}
