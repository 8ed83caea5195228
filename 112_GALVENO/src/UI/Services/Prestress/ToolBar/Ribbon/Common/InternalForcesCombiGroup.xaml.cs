/*
 * Ribbon group box loaded from markup that adds one bindable dependency property,
 * DimensionLinesVisibility, which markup or other code can bind to.
 */
using Fluent;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;
using GALVENO.UI.Controls;
using GALVENO.SL.Components;
using GALVENO.SL;
using GALVENO.UI.Services.Prestress.Commands;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
	/// <summary>
	/// Interaction logic for InternalForcesCombiGroup.xaml
	/// </summary>
	public partial class InternalForcesCombiGroup : RibbonGroupBox
	{
		public InternalForcesCombiGroup()
		{
			InitializeComponent();
		}

		#region get/set Visibility Compoments
		/// <summary>
		/// Registered without metadata, so its default is default(Visibility), which is Visible,
		/// and no change callback runs.
		/// </summary>
		public static DependencyProperty DimensionLinesVisibilityProperty = DependencyProperty.Register("DimensionLinesVisibility",
			typeof(Visibility), typeof(InternalForcesCombiGroup));

		public Visibility DimensionLinesVisibility
		{
			get
			{
				return (Visibility)GetValue(DimensionLinesVisibilityProperty);
			}
			set
			{
				SetValue(DimensionLinesVisibilityProperty, value);
			}
		}
		#endregion
	}
}
