/*
 * Ribbon group whose Visibility is bound to IsCalculate on its inherited DataContext, so true
 * shows the group and false hides it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace SyneLin.WsBase.Toolbar
{
	/// <summary>
	/// Interaction logic for ReportGroupe.xaml
	/// </summary>
	public partial class ReportGroupe : RadRibbonGroup
	{
		public ReportGroupe()
		{
			InitializeComponent();

			Binding b = new Binding("IsCalculate");
			b.Converter = new Telerik.Windows.Controls.BooleanToVisibilityConverter();
			this.SetBinding(VisibilityProperty, b);

		}
	}
}
