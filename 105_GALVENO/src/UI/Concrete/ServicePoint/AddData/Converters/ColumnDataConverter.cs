/*
 * Turns column design data into the localized text shown in read-only cells. Convert first checks
 * whether the value is a ColumnData and whether it is the Ec2 or the SIA variant. It then uses the
 * binding's ConverterParameter string to pick one property and passes that property to a small
 * private helper that maps the enum or bool to a Resources string. A value that is the
 * SecondOrderEffectMethodEc2 enum itself is also accepted. Anything not matched, including a
 * parameter the chosen variant does not handle, ends as an empty string, and the conversion is
 * one-way.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.AddData.Converters
{
	/// <summary>
	/// The attribute only declares the intended source and target types for tooling; Convert still
	/// accepts any object and tests its type itself.
	/// </summary>
	[ValueConversion(typeof(ColumnData), typeof(string))]
	public class ColumnDataConverter : IValueConverter
	{
		/// <summary>
		/// The parameter is compared with Equals against fixed property names, so it must be the
		/// exact, case-sensitive string set in the binding, such as "SupportTopY".
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is ColumnData)
			{
				// The Ec2 and SIA variants expose different properties; a ColumnData of any other
				// type skips both blocks and reaches the final empty-string return.
				if (value is GALVENO.Services.MemberData.Concrete.Ec2.ColumnDataEc2)
				{
					GALVENO.Services.MemberData.Concrete.Ec2.ColumnDataEc2 columnDataEc = value as GALVENO.Services.MemberData.Concrete.Ec2.ColumnDataEc2;
					// Each test returns at once, so only the first matching name is converted; for
					// example "BracedZ" with BracedZ false yields Resources.No.
					if (parameter.Equals("EffectiveLength"))
					{
						return EffectiveLength(columnDataEc.EffectiveLength);
					}
					if (parameter.Equals("SupportTopY"))
					{
						return GetSupport(columnDataEc.SupportTopY);
					}
					if (parameter.Equals("SupportTopZ"))
					{
						return GetSupport(columnDataEc.SupportTopZ);
					}
					if (parameter.Equals("SupportBottomY"))
					{
						return GetSupport(columnDataEc.SupportBottomY);
					}
					if (parameter.Equals("SupportBottomZ"))
					{
						return GetSupport(columnDataEc.SupportBottomZ);
					}
					if (parameter.Equals("BracedY"))
					{
						return YesNo(columnDataEc.BracedY);
					}
					if (parameter.Equals("BracedZ"))
					{
						return YesNo(columnDataEc.BracedZ);
					}
					if (parameter.Equals("GeometricImperfectionsULS"))
					{
						return YesNo(columnDataEc.GeometricImperfectionsULS);
					}
					if (parameter.Equals("GeometricImperfectionsSLS"))
					{
						return YesNo(columnDataEc.GeometricImperfectionsSLS);
					}
					// Enum values outside the two listed members map to an empty string rather
					// than failing.
					if (parameter.Equals("EffectConsidered"))
					{
						return columnDataEc.EffectConsidered switch
						{
							GALVENO.Services.Concrete.Ec2.EffectConsideredType.IsolatedMemeber => Resources.IsolatedMember,
							GALVENO.Services.Concrete.Ec2.EffectConsideredType.BracingSystem => Resources.BracingSystem,
							_ => string.Empty,
						};
					}
					if (parameter.Equals("Calculation2ndOrderEffect"))
					{
						return YesNo(columnDataEc.Calculation2ndOrderEffect);
					}
					if (parameter.Equals("SecondOrderEffectMethod"))
					{
						return columnDataEc.SecondOrderEffectMethod switch
						{
							GALVENO.Services.Concrete.Ec2.SecondOrderEffectMethodEc2.NominalStiffness => Resources.NominalStiffness,
							GALVENO.Services.Concrete.Ec2.SecondOrderEffectMethodEc2.NominalCurvature => Resources.NominalCurvature,
							_ => string.Empty,
						};
					}
					// The c0 and c values use two different Ec2 enums, hence the separate TypeOfc0
					// and TypeOfc helpers for the Y and Z axes.
					if (parameter.Equals("ValueTypeOfc0Y"))
					{
						return TypeOfc0(columnDataEc.ValueTypeOfc0Y);
					}
					if (parameter.Equals("ValueTypeOfc0Z"))
					{
						return TypeOfc0(columnDataEc.ValueTypeOfc0Z);
					}
					if (parameter.Equals("ValueTypeOfcY"))
					{
						return TypeOfc(columnDataEc.ValueTypeOfcY);
					}
					if (parameter.Equals("ValueTypeOfcZ"))
					{
						return TypeOfc(columnDataEc.ValueTypeOfcZ);
					}
				}
				else if (value is GALVENO.Services.MemberData.Concrete.SIA.ColumnDataSIA)
				{
					GALVENO.Services.MemberData.Concrete.SIA.ColumnDataSIA columnDataSia = value as GALVENO.Services.MemberData.Concrete.SIA.ColumnDataSIA;
					if (parameter.Equals("EffectiveLength"))
					{
						return EffectiveLength(columnDataSia.EffectiveLength);
					}
					// Unlike the Ec2 block, the SIA factor combines two properties: the value type
					// decides whether the number entered by the user or a predefined text is
					// shown.
					if (parameter.Equals("ColumnFactorCYAxis"))
					{
						return ColumnFactorC(columnDataSia.ValueTypeOfcY, columnDataSia.UserValuecY);
					}
					if (parameter.Equals("ColumnFactorCZAxis"))
					{
						return ColumnFactorC(columnDataSia.ValueTypeOfcZ, columnDataSia.UserValuecZ);
					}
					if (parameter.Equals("SupportTopY"))
					{
						return GetSupport(columnDataSia.SupportTopY);
					}
					if (parameter.Equals("SupportTopZ"))
					{
						return GetSupport(columnDataSia.SupportTopZ);
					}
					if (parameter.Equals("SupportBottomY"))
					{
						return GetSupport(columnDataSia.SupportBottomY);
					}
					if (parameter.Equals("SupportBottomZ"))
					{
						return GetSupport(columnDataSia.SupportBottomZ);
					}
					if (parameter.Equals("TypeCalcMaxCurvature"))
					{
						return GetTypeCalcMaxCurvature(columnDataSia.TypeCalcMaxCurvature);
					}
				}
			}
			// Handles a binding whose source is the method enum directly, for example the items of
			// a selection list, and gives the same texts as the "SecondOrderEffectMethod"
			// parameter above.
			if (value is GALVENO.Services.Concrete.Ec2.SecondOrderEffectMethodEc2)
			{
				return (GALVENO.Services.Concrete.Ec2.SecondOrderEffectMethodEc2)value switch
				{
					GALVENO.Services.Concrete.Ec2.SecondOrderEffectMethodEc2.NominalStiffness => Resources.NominalStiffness,
					GALVENO.Services.Concrete.Ec2.SecondOrderEffectMethodEc2.NominalCurvature => Resources.NominalCurvature,
					_ => string.Empty,
				};
			}
			// Reached for null, for unknown types and for parameter names that the matching
			// variant does not handle.
			return string.Empty;
		}

		/// <summary>
		/// Only display is supported; a two-way binding that tries to write back gets
		/// NotSupportedException.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Maps how the effective length is obtained: entered by the user, derived from the
		/// supports, or taken from FEM.
		/// </summary>
		private string EffectiveLength(InputValue inputValue)
		{
			return inputValue switch
			{
				InputValue.UserInput => Resources.UserInput,
				InputValue.CalculatedFromSupport => Resources.CalculatedFromSupport,
				InputValue.CalculatedFromFem => Resources.CalculatedFromFEM,
				_ => string.Empty,
			};
		}

		private string GetSupport(SupportType supportType)
		{
			return supportType switch
			{
				SupportType.Free => Resources.Free,
				SupportType.Hinge => Resources.Hinge,
				SupportType.Rigid => Resources.Rigid,
				_ => string.Empty,
			};
		}

		/// <summary>
		/// Shared by every bool property, not only bracing; true gives Resources.Yes and false
		/// gives Resources.No.
		/// </summary>
		private string YesNo(bool braced)
		{
			if (!braced)
			{
				return Resources.No;
			}
			return Resources.Yes;
		}

		private string TypeOfc0(GALVENO.Services.Concrete.Ec2.ValueTypec0 valueType)
		{
			return valueType switch
			{
				GALVENO.Services.Concrete.Ec2.ValueTypec0.UserDefined => Resources.UserDefined,
				GALVENO.Services.Concrete.Ec2.ValueTypec0.ConstantDistributionMoment => Resources.ConstantDistributionMoment,
				GALVENO.Services.Concrete.Ec2.ValueTypec0.ParabolicDistributionMoment => Resources.ParabolicDistributionMoment,
				GALVENO.Services.Concrete.Ec2.ValueTypec0.TriangularDistributionMoment => Resources.TriangularDistributionMoment,
				_ => string.Empty,
			};
		}

		private string TypeOfc(GALVENO.Services.Concrete.Ec2.ValueTypec valueType)
		{
			return valueType switch
			{
				GALVENO.Services.Concrete.Ec2.ValueTypec.UserDefined => Resources.UserDefined,
				GALVENO.Services.Concrete.Ec2.ValueTypec.ConstantCurvatureDistribution => Resources.ConstantCurvatureDistribution,
				GALVENO.Services.Concrete.Ec2.ValueTypec.SinusoidalCurvatureDistribution => Resources.SinusoidalCurvatureDistribution,
				_ => string.Empty,
			};
		}

		/// <summary>
		/// For UserDefined the numeric value is formatted by CoeffConverter, called with a null
		/// parameter and culture; every other member returns a fixed resource text and ignores the
		/// value.
		/// </summary>
		private string ColumnFactorC(GALVENO.Services.MemberData.Concrete.SIA.ValueTypecSia inputValue, double value)
		{
			switch (inputValue)
			{
			case GALVENO.Services.MemberData.Concrete.SIA.ValueTypecSia.UserDefined:
			{
				// A new converter is built on each call, and its result is cast straight to
				// string.
				CoeffConverter coeffConverter = new CoeffConverter();
				return (string)coeffConverter.Convert(value, typeof(double), null, null);
			}
			case GALVENO.Services.MemberData.Concrete.SIA.ValueTypecSia.General:
				return Resources.TypeOfcGeneral;
			case GALVENO.Services.MemberData.Concrete.SIA.ValueTypecSia.ReforcedMoment:
				return Resources.TypeOfcRectangularMoment;
			case GALVENO.Services.MemberData.Concrete.SIA.ValueTypecSia.TriangularMoment:
				return Resources.TypeOfcTriangularMoment;
			case GALVENO.Services.MemberData.Concrete.SIA.ValueTypecSia.UniformLoadCantilever:
				return Resources.TypeOfcUnifomLoadCantilever;
			case GALVENO.Services.MemberData.Concrete.SIA.ValueTypecSia.UniformLoadFixedSupport:
				return Resources.TypeOfcUniformLoadFixedSupport;
			case GALVENO.Services.MemberData.Concrete.SIA.ValueTypecSia.UniformLoadSimpleColumn:
				return Resources.TypeOfcUniformLoadSimpleColumn;
			case GALVENO.Services.MemberData.Concrete.SIA.ValueTypecSia.Formula:
				return Resources.TypeOfcFormulaBemessungsbeispiele;
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// Only the Form77 and Form78 members have texts; any other value gives an empty string.
		/// </summary>
		private string GetTypeCalcMaxCurvature(GALVENO.Services.MemberData.Concrete.SIA.TypeCalcMaxCurvatureSIA typeCalcMaxCurvature)
		{
			if (typeCalcMaxCurvature == GALVENO.Services.MemberData.Concrete.SIA.TypeCalcMaxCurvatureSIA.TypeCalcMaxCurvatureForm77)
			{
				return Resources.TypeCalcMaxCurvatureForm77;
			}
			if (typeCalcMaxCurvature == GALVENO.Services.MemberData.Concrete.SIA.TypeCalcMaxCurvatureSIA.TypeCalcMaxCurvatureForm78)
			{
				return Resources.TypeCalcMaxCurvatureForm78;
			}
			return string.Empty;
		}
	}
}
