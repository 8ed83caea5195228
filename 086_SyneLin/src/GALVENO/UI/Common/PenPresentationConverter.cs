using System;
using System.ComponentModel;
using System.Globalization;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Converts a <see cref="PenPresentation"/> to and from its settings text, so the settings store
	/// it as a string.
	/// </summary>
	public class PenPresentationConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			return text != null ? PenPresentation.Parse(text) : base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is PenPresentation)
			{
				return value.ToString();
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
