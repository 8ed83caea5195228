/*
 * One-way WPF converter that turns an AnalysisCheckType value into a short tag wrapped in
 * parentheses with a leading space; a null value yields null and conversion back is not supported.
 */
using System;
using System.Globalization;
using GALVENO.UI.Common.Properties;
using SyneLin.WsBase;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;

namespace ConModeler.Main.Framework
{
	public class ConnDescriptionConverter : IValueConverter
	{
		public ConnDescriptionConverter()
		{
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}

			string connDescription = ConvertToStr(value);
			// For Standard the result is " (ST)"; the leading space lets the tag follow other text
			// directly.
			return $" ({connDescription})";
		}

		private string ConvertToStr(object analysisCheckType)
		{
			switch ((SyneLin.OpenModel.AnalysisCheckType)analysisCheckType)
			{
				case SyneLin.OpenModel.AnalysisCheckType.Plasticity:
					return "EPS";
				case SyneLin.OpenModel.AnalysisCheckType.Standard:
					return "ST";
				case SyneLin.OpenModel.AnalysisCheckType.CD:
					return "CD";
					case SyneLin.OpenModel.AnalysisCheckType.Redesign:
					return "DR";
                case SyneLin.OpenModel.AnalysisCheckType.Fatigue:
                    return "FAT";
			}

			// Any other enum value falls through to an empty tag, which Convert still wraps as "
			// ()".
			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
