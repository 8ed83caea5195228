using System;
using System.Windows.Data;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.UI.Concrete.ServicePoint.AddData.Converters
{
	#region ConcreteSectionConverter

	/// <summary>
	/// A ValueConverter that converts <see cref="ISingleCheckSection"/> value to string format.
	/// </summary>
	[ValueConversion(typeof(ISingleCheckSection), typeof(string))]
	public class ConcreteSectionConverter : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Convert ISingleCheckSection value to string format.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// A hard cast, so a non-null value of another type throws, while null returns an empty
			// string.
			ISingleCheckSection concreteSection = (ISingleCheckSection)value;

            if (concreteSection != null)
			{
                if (parameter.Equals("Type"))
                {
					// Any section that is not an IStagedSection is reported as a standard section.
					if(concreteSection is IStagedSection)
                    {
						return Properties.Resources.StagedSectionText;
                    }
					else
                    {
						return Properties.Resources.StandardSectionText;
					}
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
	}

	#endregion
}
