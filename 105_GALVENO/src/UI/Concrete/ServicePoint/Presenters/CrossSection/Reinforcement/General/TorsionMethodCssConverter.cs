/*
 * Binds a group of radio buttons to one TorsionMethod value, with each button naming its method in
 * ConverterParameter. Convert returns true only for the button whose parameter matches the current
 * method, and ConvertBack returns that method when the button becomes checked.
 */
using System;
using System.Windows.Data;
using GALVENO.Services.MemberData.Concrete;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.General
{
	[ValueConversion(typeof(TorsionMethod), typeof(string))]
	public class TorsionMethodCssConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			TorsionMethod method = (TorsionMethod) value;
			// parameter must not be null and should be one of the four method names. An unknown
			// name makes Convert return an empty string instead of a bool. Example: method UserCss
			// with parameter "OriginalCss" gives false, and with "UserCss" gives true.
			if (parameter.Equals("AllTorsionStirrups"))
			{
				return (method == TorsionMethod.AllTorsionStirrups);
			}
			else if (parameter.Equals("OriginalCss"))
			{
				return (method == TorsionMethod.OriginalCss);
			}
			else if (parameter.Equals("UserCss"))
			{
				return (method == TorsionMethod.UserCss);
			}
            else if (parameter.Equals("SelectedLongBars"))
            {
                return (method == TorsionMethod.SelectedLongBars);
            }
			return string.Empty;
		}

		/// <summary>
		/// Maps a button's checked state back to a method. An unchecked button writes nothing, so the
		/// button checked in its place keeps its method.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			bool isChecked = (bool)value;
			if (parameter.Equals("AllTorsionStirrups"))
			{
				if (isChecked)
						return TorsionMethod.AllTorsionStirrups;
			}
			else if (parameter.Equals("OriginalCss"))
			{
				if (isChecked) 
						return TorsionMethod.OriginalCss;
			}
			else if (parameter.Equals("UserCss"))
			{
				if (isChecked) 
						return TorsionMethod.UserCss;
			}
            else if (parameter.Equals("SelectedLongBars"))
            {
                if (isChecked)
                    return TorsionMethod.SelectedLongBars;
            }
			return Binding.DoNothing;
		}

		#endregion
	}
}
