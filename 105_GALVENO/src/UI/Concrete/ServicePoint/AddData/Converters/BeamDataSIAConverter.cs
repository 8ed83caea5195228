/*
 * Turns a BeamDataSIA object into display text for one of its two support conditions, chosen by
 * the ConverterParameter. Convert picks the left or right support enum and hands it to
 * TypeOfSupportCondition, which looks up the localized resource string. Only one-way binding is
 * possible, since ConvertBack throws.
 */
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.SIA;
using System;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.AddData.Converters
{
	#region BeamDataSIAConverter

	/// <summary>
	/// A ValueConverter that converts <see cref="BeamDataSIA"/> value according to SIA code.
	/// </summary>
	[ValueConversion(typeof(BeamDataSIA), typeof(string))]
	public class BeamDataSIAConverter : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Convert <see cref="BeamDataSIA"/> value according to SIA code. 
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// A null value or an object of any other type yields an empty string rather than an
			// exception.
			BeamDataSIA modelValue = value as BeamDataSIA;

			if (modelValue != null)
			{
				// parameter must be non-null because Equals is called on it; a string other than
				// the two names checked here falls through to the empty result.
				if (parameter.Equals("SupportConditionLeft"))
				{
					return TypeOfSupportCondition(modelValue.TypeOfSupportLeft); 
				}
				if (parameter.Equals("SupportConditionRight"))
				{
					return TypeOfSupportCondition(modelValue.TypeOfSupportRight);  				
				}
			}

			return String.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Maps each of the five support kinds to its resource text; an enum value outside those
		/// cases returns an empty string.
		/// </summary>
		private string TypeOfSupportCondition(TypeOfSupportConditions valueType)
		{
			switch (valueType)
			{
				case TypeOfSupportConditions.NonContinuous:
					return Properties.Resources.NonContinuous;
				case TypeOfSupportConditions.Continuous:
					return Properties.Resources.Continuous;
				case TypeOfSupportConditions.FullyRestrained:
					return Properties.Resources.FullyRestrained;
				case TypeOfSupportConditions.Bearing:
					return Properties.Resources.Bearing;
				case TypeOfSupportConditions.Cantilever:
					return Properties.Resources.Cantilever;
			}
			return String.Empty;
		}

		#endregion
	}

	#endregion
}
