/*
 * Builds the text for the component and fibre columns of the concrete result tables in the UI, for
 * both header cells and row cells. The converter parameter picks the table and cell kind. The
 * first bound value supplies the cross-section result, and later bound values supply the row's
 * indices. When the cross-section has more than one concrete component, each output pairs two
 * parts as "a/b". Otherwise only the single part is shown.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.Concrete.Results;
using CI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.Converters;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	[ValueConversion(typeof(IExtremeResultsOnCSS), typeof(string))]
	public class AddPhaseToOutputConveter: IMultiValueConverter
	{
		#region IMultiValueConverter Members

		public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
		{
			// The cross-section result comes from the first binding; anything else, including
			// null, gives an empty string before the parameter is read.
			IExtremeResultsOnCSS result = values[0] as IExtremeResultsOnCSS;
			if ( result == null )
			{
				return String.Empty;
			}

			string parString = parameter.ToString();
			switch ( parString )
			{
				case "HeaderValueDetailedConcreteTable":
					if (result.DoesTheCrossSectionContainMoreThanOneConcreteComponent) {
						return Resources.ConcreteFibre + "/" + Resources.ConcreteComponent;
					}
					return Resources.ConcreteFibre;
				// values[1] is the component index, shown as given, and values[2] is a zero-based
				// fibre index shifted to one-based; for example, 2 and 0 give "2/1".
				case "CommonValueDetailedConcreteTable":
					if (result.DoesTheCrossSectionContainMoreThanOneConcreteComponent) {
						int index = ((int)values[1]);
						int fiberIndex = (int)values[2];
						return index.ToString() + "/" + (fiberIndex + 1).ToString();
					}
					return values[1].ToString();
				case "CommonValueResponseSummaryTable":
					// Without a decisive component there is nothing to show, so null is returned
					// rather than text.
					if (result.ResultComponentWithEpscc == null)
					{
						return null;
					}

					// Both indices are shifted to one-based; for example, component 0 with extreme
					// fibre 3 gives "1/4".
					if (result.DoesTheCrossSectionContainMoreThanOneConcreteComponent){
							return (result.ResultComponentWithEpscc.Index + 1).ToString() + "/" + (result.ResultComponentWithEpscc.IndexOfExtremeFiberWithMinStrain + 1).ToString();
					}
						return (result.ResultComponentWithEpscc.IndexOfExtremeFiberWithMinStrain + 1).ToString();
				case "HeaderValueResponseSummaryTable":
					if (result.DoesTheCrossSectionContainMoreThanOneConcreteComponent) {
						return Resources.ConcreteComponent + "/" + Resources.ExtremeInFibre;
					}
					return Resources.ExtremeInFibre;
				case "HeaderValueStressLimitationDecissiveFiberTable":
					if (result.DoesTheCrossSectionContainMoreThanOneConcreteComponent) {
						return Resources.ConcreteFibre + "/" + Resources.ConcreteComponent;
					}
					return Resources.ConcreteFibre;
				case "CommonValueStressLimitationDecissiveFiberTable":
				// Both row-cell cases share this output and print values[1] and values[2] exactly
				// as bound, with no index shift.
				case "CommonValueStressLimitationSummaryTable":
						if (result.DoesTheCrossSectionContainMoreThanOneConcreteComponent) {
							return values[1].ToString() + "/" + values[2].ToString();
						}
						return values[1].ToString();
				case "HeaderValueStressLimitationSummaryTable":
						if (result.DoesTheCrossSectionContainMoreThanOneConcreteComponent) {
							return Resources.ConcreteIndex + "/" + Resources.ConcreteComponent;
						}
						return Resources.ConcreteIndex;
			}
			// Any parameter not matched above ends here and throws.
			throw new NotImplementedException();
		}

		public object[] ConvertBack( object values, Type[] targetType, object parameter, CultureInfo culture )
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
