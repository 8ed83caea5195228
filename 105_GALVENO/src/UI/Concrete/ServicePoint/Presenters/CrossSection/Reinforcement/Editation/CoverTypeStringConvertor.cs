/*
 * Maps an EdgeCoverType value to its caption from the Resources class, with one string for each
 * listed member. Values without a case give an empty string. ConvertBack returns
 * DependencyProperty.UnsetValue, so edits never flow back through this converter.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using System;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	class CoverTypeStringConvertor : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null value throws on this unboxing cast before the switch is reached.
			EdgeCoverType type = (EdgeCoverType) value;

			switch (type)
			{
				case EdgeCoverType.CompEdges:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CoverRestEdges;
				case EdgeCoverType.AllEdges:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CoverAllEdges;
				case EdgeCoverType.Uniform:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CoverUniform;
				case EdgeCoverType.TopEdge:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CoverUpperEdge;
				case EdgeCoverType.BottomEdge:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CoverLowerEdge;
                case EdgeCoverType.LeftEdge:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CoverLeftEdge;
				case EdgeCoverType.RightEdge:
					return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CoverRightEdge;

			}
			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return System.Windows.DependencyProperty.UnsetValue;
		}
	}
}
