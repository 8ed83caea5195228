/*
 * Builds a label for a point load from its member name and its position along the member. A
 * position at zero shows the Start resource text, a position at one shows the End text, and any
 * other position shows the number itself. Any value that is not a PointLoadOnLineViewModel yields
 * an empty string, and converting back is not supported.
 */
namespace PrideZa.SMember.Views.Structure
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using PrideZa.SMember.Extensions;
    using PrideZa.SMember.Properties;
    using PrideZa.SMember.ViewModels.Structure;

    internal class MemberNamePositionConverter : IValueConverter
    {
        private static IValueConverter instance;

        public static IValueConverter Instance
        {
            get
            {
                return instance ?? (instance = new MemberNamePositionConverter());
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is PointLoadOnLineViewModel pointLoad)
            {
                string memberName = pointLoad.MemberName;
                double position = pointLoad.Position;
                string positionText;
                // Zero and one are tested with small tolerances rather than exact equality, so
                // computed positions that are a hair off still read as start or end; a position of
                // 0.5, for example, takes the numeric branch.
                if (position.IsZero(1e-09))
                {
                    positionText = Resources.Start;
                }
                else if (position.IsEqual(1d, 1e-10))
                {
                    positionText = Resources.End;
                }
                else
                {
                    positionText = position.ToString("");
                }

                return string.Concat(memberName, "", positionText);
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
