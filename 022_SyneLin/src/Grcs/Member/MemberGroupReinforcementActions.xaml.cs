/*
 * Holds the code-behind of a Telerik ribbon group plus a converter that binds an enum value to a
 * bool, so one bool-valued control can stand for the enum member named by the converter parameter.
 */
using System;
using System.Windows;
using SyneLin.WsLibCssService.Grcs;
using SyneLin.Controls;
using Telerik.Windows.Controls;
using System.Windows.Data;
using System.Globalization;

namespace SyneLin.Grcs.Member
{
	/// <summary>
	/// Interaction logic for MemberGroupReinforcementActions.xaml
	/// </summary>
	public partial class MemberGroupReinforcementActions : Telerik.Windows.Controls.RadRibbonGroup
    {
		public MemberGroupReinforcementActions()
		{
			this.InitializeComponent();
		}
	}

	[ValueConversion(typeof(System.Enum), typeof(bool))]
	public class DimensionsConverter : System.Windows.Data.IValueConverter
	{
		public DimensionsConverter()
		{
		}

		/// <summary>
		/// Returns true when the bound value equals the parameter. A string parameter is first
		/// parsed case-sensitively into the value's own enum type, so "X" matches only member X,
		/// and an unknown name makes Enum.Parse throw.
		/// </summary>
		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if(parameter is string enumString) {
				return value.Equals(Enum.Parse(value.GetType(), enumString, false));
			} else {
				return value.Equals(parameter);
			}
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A false value maps back to FacesAllBars whatever the parameter is; a true value
			// yields the member named by the parameter, parsed into the binding's target type.
			if (value.Equals(false)) {
				return DimLineBarsTypes.FacesAllBars;
			}
			else if (parameter is string enumString) {
				return Enum.Parse(targetType, enumString, false);
			} else {
				return parameter;
			}
		}
	}
}
