using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using System;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.AddData.Converters
{
	#region BeamDataEC2Converter

	/// <summary>
	/// A ValueConverter that converts BeamDataEC2 value according to EC2 code.
	/// </summary>
	[ValueConversion(typeof(BeamDataEc2), typeof(string))]
	public class BeamDataEC2Converter : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Convert BeamDataEC2 value according to EC2 code. 
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// Anything that is not a BeamDataEc2, including null, falls through to an empty string
			// instead of throwing.
			BeamDataEc2 modelValue = value as BeamDataEc2;

			if (modelValue != null)
			{
				// The parameter picks which end of the beam is shown; any other parameter value
				// gives an empty string.
				if (parameter.Equals("SupportConditionLeft"))
				{
					return TypeOfSupportCondition(modelValue.TypeOfSupportLeft);  
				}
				else if (parameter.Equals("SupportConditionRight"))
				{
					return TypeOfSupportCondition(modelValue.TypeOfSupportRight);    
				}
			}

			return String.Empty;
		}


		/// <summary>
		/// Convert BeamDataEC2 value according to EC2 code -> not supported.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Maps a support condition to its localized label; a value outside the five listed cases
		/// returns an empty string.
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
