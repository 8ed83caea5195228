/*
 * Two one-way converters turn an IntDiagCheckMethodFlags value into localized text for the
 * interaction-diagram check method: TypeIntDiagramConverter gives the method's title and
 * TypeIntDiagramExplanationConverter gives its explanation. Both test the same three members in
 * the same order, so a member added to one should be added to the other.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(IntDiagCheckMethodFlags), typeof(string))]
	public class TypeIntDiagramConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var type = (IntDiagCheckMethodFlags)value;
			// Matching is by equality, so any other value, including a bitwise combination of
			// these members, falls through to the empty string.
			if (type == IntDiagCheckMethodFlags.NuMxMyConstMarginal)
			{
				return Resources.TypeIntDiagramNuMM;
			}
			if (type == IntDiagCheckMethodFlags.NMuMuConst)
			{
				return Resources.TypeIntDiagramNMuMu;
			}
			if (type == IntDiagCheckMethodFlags.NuMxMy)
			{
				return Resources.TypeIntDiagramNuMuMu;
			}
			return "";
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	[ValueConversion(typeof(IntDiagCheckMethodFlags), typeof(string))]
	public class TypeIntDiagramExplanationConverter : IValueConverter
	{
		/// <summary>
		/// Same three-way match as TypeIntDiagramConverter, returning the explanation resource
		/// instead of the title.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var type = (IntDiagCheckMethodFlags)value;
			if (type == IntDiagCheckMethodFlags.NuMxMyConstMarginal)
			{
				return Resources.TypeIntDiagramExplanationNuMM;
			}
			if (type == IntDiagCheckMethodFlags.NMuMuConst)
			{
				return Resources.TypeIntDiagramExplanationNMuMu;
			}
			if (type == IntDiagCheckMethodFlags.NuMxMy)
			{
				return Resources.TypeIntDiagramExplanationNuMuMu;
			}
			return "";
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

}
