/*
 * Turns a design beam into the text of its member ids for WPF binding, used with the converter
 * parameter "Members". Convert returns that text, or an empty string for a null beam, another
 * parameter, or null or empty Members. ConvertBack returns an empty string only for a beam whose
 * Members is null and throws NotSupportedException in every other case.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GALVENO.UI.Services.Prestress
{
    [Obsolete]
	[ValueConversion(typeof(DesignBeamConverter), typeof(string))]
	class DesignBeamConverter : IValueConverter
	{
		#region IValueConverter Members

        public DesignBeamConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The direct cast throws InvalidCastException when the bound value is neither null nor
            // an IDesignBeam.
            var db = (GALVENO.Prestress.TendonDesignerProject.IDesignBeam)value;
            if (db != null && parameter.Equals("Members"))
            {
                if (db.Members == null)
                {
                    return string.Empty;
                }

                if (db.Members.Any())
                {
                    return CI.Common.ParseHelper.UnParseID(db.Members.Select(item => item.Id).ToList());
                }
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var db = (GALVENO.Prestress.TendonDesignerProject.IDesignBeam)value;
            if (db != null && parameter.Equals("Members"))
            {
                if (db.Members == null)
                {
                    return string.Empty;
                }
            }

            throw new NotSupportedException();
        }

        #endregion
    }
}
