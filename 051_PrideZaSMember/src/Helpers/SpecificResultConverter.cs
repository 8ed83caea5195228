using System;
using System.Collections.Generic;
using GALVENO;
using GALVENO.Results;
using GALVENO.Results.Checks;
using GALVENO.Services.CheckResults;
using GALVENO.UI.Services.Concrete.Results;

namespace PrideZa.SMember.Helpers
{
    /// <summary>
    /// Binding converter that returns true when any element has a concrete check result, other than
    /// NotApplicable, for the result case named by the converter parameter.
    /// </summary>
    public class SpecificResultConverter : System.Windows.Data.IValueConverter
    {
        private static System.Windows.Data.IValueConverter instance;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static System.Windows.Data.IValueConverter Instance
        {
            get { return instance ?? (instance = new SpecificResultConverter()); }
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <exception cref="System.InvalidOperationException"></exception>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only boolean or object targets are allowed, since the result is always a bool.
            if (targetType != typeof(bool) && targetType != typeof(bool?) && targetType != typeof(object))
            {
                throw new InvalidOperationException(Page.UpdateDirectory(53299));
            }

            if (value != null && parameter != null)
            {
                // The value must be a tuple of country code and element results. Any other type
                // gives null here and the next line throws.
                System.Tuple<CountryCode, Dictionary<int, ICheckResult1DKey>> arg = value as System.Tuple<CountryCode, Dictionary<int, ICheckResult1DKey>>;
                // The parameter must be the name of a CheckResultInx member; together with the
                // country code it selects the result case Id.
                Guid resultCase = ConcreteCheckResults.GetResultCaseId((CheckResultInx)Enum.Parse(typeof(CheckResultInx), parameter.ToString()), arg.Item1);
                if (arg.Item2 != null)
                {
                    // check elements
                    foreach (var item in arg.Item2)
                    {
                        // check case
                        foreach (IConcreteZoneCheckResult zoneResult in item.Value.CheckResults)
                        {
                            // Null zone results and zones without this result case are skipped, so
                            // they leave the answer false.
                            if (zoneResult != null)
                            {
                                IResultCheckBase checkResultByCaseID = zoneResult.GetCheckResult(resultCase);
                                if (checkResultByCaseID != null)
                                {
                                    if (checkResultByCaseID.Result != CheckResult.NotApplicable)
                                    {
                                        // there is any valid result - return true
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A missing value or parameter, no elements, or only NotApplicable results all give
            // false.
            return false;
        }
        
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
