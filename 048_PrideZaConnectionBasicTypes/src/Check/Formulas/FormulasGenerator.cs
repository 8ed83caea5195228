using CI.Common.UnitConverters;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using System.Globalization;
using System.Windows.Data;

namespace PrideZa.ConnectionBasicTypes.Check.Formulas
{
	/// <summary>
	/// Base of the generators that write the formulas of one kind of check result for the report. It
	/// writes the numbers in the units chosen by the user through the unit converters.
	/// </summary>
	public abstract class FormulasGenerator : IFormulaStringUtil
	{
		/// <summary>
		/// Gets the converters the numbers are written with.
		/// </summary>
		public static IUnitConverterWrapper UnitConverterWrapper { get; } = new UnitConverterWrapper();

		/// <summary>
		/// The formula blocks of the result being written; a generator starts a new one for each result.
		/// </summary>
		protected TexGenerator texGenerator;

		/// <summary>
		/// Gets or sets the design code the formulas follow.
		/// </summary>
		public CodeType CodeType { get; set; }

		/// <summary>
		/// Writes the formulas of the check result as HTML.
		/// </summary>
		public abstract string GetFormulas(IBaseCheckResData results);

		/// <summary>
		/// Writes a value given in the base unit with the converter of its kind.
		/// </summary>
		public static string ResultsConverter(IValueConverter converter, double value)
		{
			return (string)converter.Convert(value, typeof(string), null, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// A block that holds only a note in place of formulas: its header (none when empty), with
		/// the code reference if one is given, and the note's text.
		/// </summary>
		protected string GetFormulasInfoMessage(string header, string message, string codeReference = null)
		{
			FormulasBlock block = new FormulasBlock();
			if (!string.IsNullOrEmpty(header))
			{
				block.NewHeader(header, codeReference);
			}
			block.NewPlainHtml(message, true);
			block.NewBlankLine(1);
			return block.GetFormulasBlock();
		}

		/// <summary>
		/// Gets whether the user works in metric units.
		/// </summary>
		public static bool AreUnitsMetric()
		{
			return UnitsSetting.Current.IsMetricUnitSystem();
		}

		/// <inheritdoc/>
		public string ForceUnitStr => UnitSign(UnitConverterWrapper.ForceConverter);

		/// <inheritdoc/>
		public string StressUnitStr => UnitSign(UnitConverterWrapper.StressConverter);

		/// <inheritdoc/>
		public string AreaUnitStr => UnitSign(UnitConverterWrapper.AreaConverter);

		/// <inheritdoc/>
		public string MomentUnitStr => UnitSign(UnitConverterWrapper.BendMomentConverter);

		/// <inheritdoc/>
		public string LengthUnitStr => UnitSign(UnitConverterWrapper.LengthConverter);

		/// <inheritdoc/>
		public string AngleUnitStr => UnitSign(UnitConverterWrapper.AngleConverter);

		/// <inheritdoc/>
		public string Length3UnitStr => UnitSign(UnitConverterWrapper.ConverterLLL);

		/// <inheritdoc/>
		public string Length4UnitStr => UnitSign(UnitConverterWrapper.ConverterLLLL);

		/// <summary>
		/// Writes the value in the unit of its kind; a result is written in the unit of the quantity
		/// it is, and a number without a unit with the decimals of coefficients.
		/// </summary>
		public string ToStr(double value, ConverterType converterType)
		{
			switch (converterType)
			{
				case ConverterType.Force:
				case ConverterType.ResultForce:
				case ConverterType.ToForce:
				case ConverterType.eGenericForce:
					return ResultsConverter(UnitConverterWrapper.ForceConverter, value);
				case ConverterType.Stress:
				case ConverterType.ResultStress:
				case ConverterType.ToStress:
				case ConverterType.eGenericStress:
					return ResultsConverter(UnitConverterWrapper.StressConverter, value);
				case ConverterType.Length:
				case ConverterType.ToLength:
				case ConverterType.DiscreteInput:
					return ResultsConverter(UnitConverterWrapper.LengthConverter, value);
				case ConverterType.Area:
				case ConverterType.ResultArea:
				case ConverterType.ToArea:
				case ConverterType.eGenericArea:
					return ResultsConverter(UnitConverterWrapper.AreaConverter, value);
				case ConverterType.Angle:
				case ConverterType.ResultAngle:
					return ResultsConverter(UnitConverterWrapper.AngleConverter, value);
				case ConverterType.Moment:
				case ConverterType.ToMoment:
					return ResultsConverter(UnitConverterWrapper.BendMomentConverter, value);
				case ConverterType.MomentOfInertia:
				case ConverterType.ToLength4:
					return ResultsConverter(UnitConverterWrapper.ConverterLLLL, value);
				case ConverterType.Volume:
				case ConverterType.ToLength3:
					return ResultsConverter(UnitConverterWrapper.ConverterLLL, value);
				case ConverterType.Efficiency:
					return ResultsConverter(UnitConverterWrapper.CheckValueConverter, value);
				case ConverterType.NotRound:
					return ToStr(value, true);
				default:
					return ToStr(value);
			}
		}

		/// <summary>
		/// Writes a number without a unit with the decimals of coefficients.
		/// </summary>
		public string ToStr(double value)
		{
			return ResultsConverter(UnitConverterWrapper.CoeffConverter, value);
		}

		/// <summary>
		/// Writes a number without a unit; with notRound it keeps all its digits.
		/// </summary>
		public string ToStr(double value, bool notRound)
		{
			return notRound ? value.ToString(CultureInfo.CurrentCulture) : ToStr(value);
		}

		private static string UnitSign(IValueConverter converter)
		{
			return (string)converter.Convert(1.0, typeof(string), "htmlSign", CultureInfo.CurrentCulture);
		}
	}
}
