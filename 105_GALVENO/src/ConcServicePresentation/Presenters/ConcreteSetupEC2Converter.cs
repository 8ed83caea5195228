/*
 * Turns a concrete setup value into the label text shown for it in a WPF binding. Convert casts
 * the bound object to SetupValueBaseEc, reads its Id as a ConcSetupEc2.SetupValue member and picks
 * the label in one switch. A label comes out only when the converter parameter is the string
 * "Name"; in every other case the result is an empty string. Conversion runs one way only, since
 * ConvertBack throws.
 */
namespace GALVENO.ConcServicePresentation.Presenters
{
    using GALVENO.Services.Concrete;
    using GALVENO.Services.Setup;
    using GALVENO.Services.Setup.Concrete.Ec2;
    using GALVENO.UI.Common.UnitPresenters;
    using System;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Converter class produce names for concrete setup values.
    /// </summary>
    [ValueConversion(typeof(ConcreteSetupEC2Converter), typeof(string))]
    public class ConcreteSetupEC2Converter : IValueConverter
    {
         /// <summary>
         /// Initializes a new instance of the ConcreteSetupEC2Converter class.
         /// </summary>
        public ConcreteSetupEC2Converter()
        {
           
        }

        #region Implementation of IValueConverter

        /// <summary>
        /// Converts a concrete setup value to its name, produces nothing if parameter of the converter doesn't equal "Name".
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns> A converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // This is a direct cast, not an as-cast. A null value passes through as null and ends
            // at the empty-string return below, but a bound object of any other type throws
            // InvalidCastException here.
            SetupValueBaseEc setupvalue = (SetupValueBaseEc)value;
            // Both tests must pass to produce a label. Equals is called on parameter itself, so a
            // ConverterParameter has to be set whenever value is non-null. The string comparison
            // is exact: "name" or " Name" gives an empty string, and a non-string parameter never
            // matches.
            if (setupvalue != null && parameter.Equals("Name"))
            {
                // descriptions
                switch ((ConcSetupEc2.SetupValue)setupvalue.Id)
                {
                    // Id is cast to the enum before the switch, so each case matches on the enum's
                    // numeric value. The first three members get spelled-out phrases, for example
                    // GammaC gives "Gamma C". Most of the others return identifier-like keys.
                    case ConcSetupEc2.SetupValue.LimitCheckValue:
                        return "Limit check value";
                    case ConcSetupEc2.SetupValue.GammaC:
                        return "Gamma C";
                    case ConcSetupEc2.SetupValue.GammaS:
                        return "Gamma S";
                    case ConcSetupEc2.SetupValue.IterationPrecission:
                        return "IterationPrecission";
                    case ConcSetupEc2.SetupValue.IterationSteps:
                        return "IterationSteps";
                    case ConcSetupEc2.SetupValue.InteractionDiagramCheckType:
                        return "InteractionDiagramCheckType";
                    // Coeff_7_2_K1 to Coeff_7_2_K5 and the two Coeff_7_3_4 members return the
                    // member name without its Coeff_ prefix. For example, Coeff_7_3_4_K3 gives
                    // "7_3_4_K3".
                    case ConcSetupEc2.SetupValue.Coeff_7_2_K1:
                        return "7_2_K1";
                    case ConcSetupEc2.SetupValue.Coeff_7_2_K2:
                        return "7_2_K2";
                    case ConcSetupEc2.SetupValue.Coeff_7_2_K3:
                        return "7_2_K3";
                    case ConcSetupEc2.SetupValue.Coeff_7_2_K4:
                        return "7_2_K4";
                    case ConcSetupEc2.SetupValue.Coeff_7_2_K5:
                        return "7_2_K5";
                    case ConcSetupEc2.SetupValue.Coeff_7_3_4_K3:
                        return "7_3_4_K3";
                    case ConcSetupEc2.SetupValue.Coeff_7_3_4_K4:
                        return "7_3_4_K4";
                    // DecompressionLimitValue drops the Value suffix to give "DecompressionLimit",
                    // and the second-state variant appends "_2". When the two are compared in a
                    // table, they differ only by that suffix.
                    case ConcSetupEc2.SetupValue.DecompressionLimitValue:
                        return "DecompressionLimit";
                    case ConcSetupEc2.SetupValue.DecompressionLimitValueForSecondStat:
                        return "DecompressionLimit_2";
                    case ConcSetupEc2.SetupValue.LoadDuration:
                        return "LoadDuration";
                    case ConcSetupEc2.SetupValue.CoeffEpsudByEpsuk:
                        return "CoeffEpsudByEpsuk";
                    // From here the label text stops following the member name. Coeff_7_1 gives
                    // "NA_Alphacc_92_1_1" rather than a 7_1 key, and Coeff_7_1a and Coeff_7_2a
                    // give the _92_2 variants. When tracing where a displayed label comes from,
                    // search for the returned text, not the member name.
                    case ConcSetupEc2.SetupValue.Coeff_7_1:
                        return "NA_Alphacc_92_1_1";
                    case ConcSetupEc2.SetupValue.Coeff_7_2:
                        return "NA_Alphact_92_1_1";
                    case ConcSetupEc2.SetupValue.Coeff_7_3:
                        return "NA_Alphaccpl_92_1_1";
                    case ConcSetupEc2.SetupValue.Coeff_7_4:
                        return "NA_Alphactpl_92_1_1";
                    case ConcSetupEc2.SetupValue.Coeff_7_1a:
                        return "NA_Alphacc_92_2";
                    case ConcSetupEc2.SetupValue.Coeff_7_2a:
                        return "NA_Alphact_92_2";
                    case ConcSetupEc2.SetupValue.Theta:
                        return "Theta";
                    case ConcSetupEc2.SetupValue.ThetaMin:
                        return "ThetaMin";
                    case ConcSetupEc2.SetupValue.ThetaMax:
                        return "ThetaMax";
                    case ConcSetupEc2.SetupValue.CoeffCrdc:
                        return "CoeffCrdc";
                    case ConcSetupEc2.SetupValue.CoeffK1:
                        return "CoeffK1";
                    case ConcSetupEc2.SetupValue.CoeffVmin:
                        return "CoeffVmin";
                    case ConcSetupEc2.SetupValue.CoeffNi1:
                        return "CoeffNi1";
                    case ConcSetupEc2.SetupValue.AlphacW:
                        return "AlphaCw";
                    // The label "CoeffKp" belongs to CoeffK. The member actually named CoeffKp,
                    // further down, returns "NA_k_p", so adding or renaming either case needs both
                    // kept in mind.
                    case ConcSetupEc2.SetupValue.CoeffK:
                        return "CoeffKp";
                    case ConcSetupEc2.SetupValue.MinLongReinfPercBeam:
                        return "MinLongReinfPercBeam";
                    case ConcSetupEc2.SetupValue.MaxLongReinfPercBeam:
                        return "MaxLongReinfPercBeam";
                    case ConcSetupEc2.SetupValue.MinLongReinfDistBeam:
                        return "MinLongReinfDist";
                    case ConcSetupEc2.SetupValue.MaxLongReinfDistBeam:
                        return "MaxLongReinfDist";
                    case ConcSetupEc2.SetupValue.MinShearReinfPercBeam:
                        return "MinShearReinfPercBeam";
                    case ConcSetupEc2.SetupValue.MaxShearReinfPercBeam:
                        return "MaxShearReinfPercBeam";
                    case ConcSetupEc2.SetupValue.MaxShearReinfDistBeam:
                        return "MaxShearReinfDistBeam";
                    case ConcSetupEc2.SetupValue.MaxShearReinfDistTrans:
                        return ".MaxShearReinfTransDist";
                    case ConcSetupEc2.SetupValue.MinLongReinfPercColumn:
                        return ".MinLongReinfPercColumn";
                    case ConcSetupEc2.SetupValue.MaxLongReinfPercColumn:
                        return ".MaxLongReinfPercColumn";
                    case ConcSetupEc2.SetupValue.MinLongReinfDiamColumn:
                        return "MinLongReinfDiamColumn";
                    case ConcSetupEc2.SetupValue.MinNoBarCircColumn:
                        return "MinNoBarCircColumn";
                    case ConcSetupEc2.SetupValue.MaxShearReinfDistColumn:
                        return "MaxShearReinfDistColumn";
                    case ConcSetupEc2.SetupValue.MinShearReinfDiamColumn:
                        return "MinShearReinfDiamColumn:";
                    // SigmaLimitType is another member whose label does not follow its name: it
                    // returns "StressLimit_TypeFctm". A lookup from that text leads here, not to
                    // any member called StressLimit.
                    case ConcSetupEc2.SetupValue.SigmaLimitType:
                        return "StressLimit_TypeFctm";
                    case ConcSetupEc2.SetupValue.CoeffKl:
                        return "CoeffKl";
                    case ConcSetupEc2.SetupValue.Theta_t:
                        return "Theta_t";
                    case ConcSetupEc2.SetupValue.Theta_c:
                        return "Theta_c";
                    case ConcSetupEc2.SetupValue.Theta_min_t:
                        return "Theta_min_t";
                    case ConcSetupEc2.SetupValue.Theta_min_c:
                        return "Theta_min_c";
                    case ConcSetupEc2.SetupValue.Theta_max_f:
                        return "Theta_max_f";
                    case ConcSetupEc2.SetupValue.MaxDisplayCheckValue:
                        return "MaxDisplayCheckValue";
                    // Members from here to DecompressionDistance mostly get an "NA_" prefix in
                    // front of a shortened name. For example, Coeff5_8_6_3_GammaCe gives
                    // "NA_5_8_6_3_GammaCe" and DecompressionDistance gives
                    // "NA_7_3_1_DecompressionDistance".
                    case ConcSetupEc2.SetupValue.Coeff5_2_5_theta0:
                        return "NA_5_2_5_Theta0";
                    case ConcSetupEc2.SetupValue.Coeff5_8_6_3_GammaCe:
                        return "NA_5_8_6_3_GammaCe";
                    case ConcSetupEc2.SetupValue.GammaSp:
                        return "NA_GammaSP";
                    case ConcSetupEc2.SetupValue.CoeffKp:
                        return "NA_k_p";
                    case ConcSetupEc2.SetupValue.CoeffEpsudByEpsuk_p:
                        return "NA_CoeffEpsudByEpsuk_p";
                    case ConcSetupEc2.SetupValue.WeakenedByBars:
                        return "WeakenedByBars";
                    case ConcSetupEc2.SetupValue.WeakenedByTendons:
                        return "WeakenedByTendons";
                    case ConcSetupEc2.SetupValue.WeakenedByDucts:
                        return "WeakenedByDucts";
                    case ConcSetupEc2.SetupValue.ModulusType:
                        return "ModulusType";
                    case ConcSetupEc2.SetupValue.Coeff5_10_9_r_sup_pre:
                        return "NA_5_10_9_r_sup_pre";
                    case ConcSetupEc2.SetupValue.Coeff5_10_9_r_inf_pre:
                        return "NA_5_10_9_r_inf_pre";
                    case ConcSetupEc2.SetupValue.Coeff5_10_9_r_sup_post:
                        return "NA_5_10_9_r_sup_post";
                    case ConcSetupEc2.SetupValue.Coeff5_10_9_r_inf_post:
                        return "NA_5_10_9_r_inf_post";
                    case ConcSetupEc2.SetupValue.Coeff_2_4_2_2_Gamma_p_fav:
                        return "NA_2_4_2_2_Gamma_p_fav";
                    case ConcSetupEc2.SetupValue.Coeff_2_4_2_2_Gamma_p_unfav:
                        return "NA_2_4_2_2_Gamma_p_unfav";
                    case ConcSetupEc2.SetupValue.DecompressionDistance:
                        return "NA_7_3_1_DecompressionDistance";
                    case ConcSetupEc2.SetupValue.PlaneDiagramCount:
                        return "PlaneDiagramCount";
                    case ConcSetupEc2.SetupValue.DivisionStrain:
                        return "DivisionStrain";
                    // Any Id without a case gets an empty label instead of an exception. This
                    // includes an integer that is outside the enum altogether, since the cast
                    // above accepts it. A new enum member therefore shows blank until a case is
                    // added for it.
                    default:
                        return "";
                }
            }
            // Reached when value is null or the parameter is not "Name". The binding target then
            // shows empty text rather than the object's ToString.
            return "";
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that use this converter must be one-way. With a two-way binding, WPF calls
            // ConvertBack when the target changes, and that call would throw here.
            throw new NotSupportedException();
        }
        #endregion
    }
}
