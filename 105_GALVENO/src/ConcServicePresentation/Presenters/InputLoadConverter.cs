/*
 * Turns load descriptors and enum values into localized display text for bindings and report
 * tables. InputLoadConverter.Convert dispatches on the runtime type of the value. For InputLoad
 * and InputLoadSlab objects, the parameter string chooses between the combination type and the
 * load type, while bare CombinationType and LoadType values are translated directly. Every path
 * ends in the static lookup helpers, which are internal and so also callable elsewhere in the
 * assembly. InputLoadsActionStagesConverter maps three other enums to tooltip texts; in both
 * converters unmatched input becomes an empty string and ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.ConcServicePresentation.Presenters
{
    [ValueConversion(typeof(InputLoadConverter), typeof(String))]
    public class InputLoadConverter : IValueConverter
    {
        /// <summary>
        /// Example: an InputLoad whose LoadType is Gkj, converted with parameter LoadType, returns
        /// Resources.Permanent_Gkj; the same load with parameter Time matches neither test and
        /// falls through to the empty string at the end.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is InputLoad)
            {
                var dataLoad = (InputLoad) value;
                if (dataLoad != null)
                {
                    // The parameter is compared with Equals, so it must be exactly the string
                    // CombiType or LoadType; the table columns set these through
                    // ConverterParameter.
                    if (parameter.Equals("CombiType"))
                    {
                        return GetCombiType(dataLoad.CombiType);
                    }
                    if (parameter.Equals("LoadType"))
                    {
                        return GetTypeLoad(dataLoad.LoadType);
                    }
                }
            }
            // slabs
            else if (value is InputLoadSlab)
            {
                // Slab loads use the same two parameter strings and the same lookup helpers as
                // InputLoad.
                var dataLoad = (InputLoadSlab) value;
                if (dataLoad != null)
                {
                    if (parameter.Equals("CombiType"))
                    {
                        return GetCombiType(dataLoad.CombiType);
                    }
                    if (parameter.Equals("LoadType"))
                    {
                        return GetTypeLoad(dataLoad.LoadType);
                    }
                }
            }
            // single types
            else if (value is CombinationType)
            {
                // A bare enum value is translated without looking at the parameter.
                var dataType = (CombinationType) value;
                return GetCombiType(dataType);
            }
            else if (value is LoadType)
            {
                var dataType = (LoadType) value;
                return GetTypeLoad(dataType);
            }

            // Reached for null, for any other value type, and for a load whose parameter matched
            // neither string.
            return String.Empty;
        }

        /// <summary>
        /// Bindings using this converter must be one-way, since writing back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns an empty string for any CombinationType member not listed and for undefined
        /// numeric values cast to the enum.
        /// </summary>
        internal static string GetCombiType(CombinationType combiType)
        {
            switch (combiType)
            {
                case CombinationType.Fundamental:
                    return Resources.Fundamental;
                case CombinationType.Accidental:
                    return Resources.Accidental;
                case CombinationType.FatigueMax:
                    return Resources.MaxCyclicLoad;
                case CombinationType.FatigueMin:
                    return Resources.MinCyclicLoad;
                case CombinationType.Seismic:
                    return Resources.Seismic;
                case CombinationType.Characteristic:
                    return Resources.Characteristic;
                case CombinationType.Frequent:
                    return Resources.Frequent;
                case CombinationType.QuasiPermanent:
                    return Resources.QuasiPermanent;
                case CombinationType.InFrequent:
                    return Resources.InFrequent;
                case CombinationType.ULS:
                    return Resources.ULS;
                case CombinationType.SLS:
                    return Resources.SLS;
                case CombinationType.All:
                    return Resources.All;
                case CombinationType.FireResistance:
                    return Resources.FireResistance;
            }
            return String.Empty;
        }


        /// <summary>
        /// Covers fewer members than GetCombiType: Seismic, InFrequent, ULS, SLS and All have no
        /// tooltip and yield an empty string, and FatigueMax and FatigueMin map to different
        /// tooltip resources.
        /// </summary>
        internal static string GetCombiTypeToolTip(CombinationType combiType)
        {
            switch (combiType)
            {
                case CombinationType.Fundamental:
                    return Resources.FundamentalToolTip;
                case CombinationType.Accidental:
                    return Resources.AccidentalToolTip;
                case CombinationType.FatigueMax:
                    return Resources.FatigueToolTip;
                case CombinationType.FatigueMin:
                    return Resources.FatigueCyclicToolTip;
                case CombinationType.Characteristic:
                    return Resources.CharacteristicToolTip;
                case CombinationType.Frequent:
                    return Resources.FrequentToolTip;
                case CombinationType.QuasiPermanent:
                    return Resources.QuasiPermanentToolTip;
                case CombinationType.FireResistance:
                    return Resources.FireResistanceToolTip;
            }
            return String.Empty;
        }

        /// <summary>
        /// InitialNonPrestress maps to the InitialReinforcement text, and PrestressBegin and
        /// PrestressEnd map to the plain Begin and End texts; unlisted members yield an empty
        /// string.
        /// </summary>
        internal static string GetTypeLoad(LoadType loadType)
        {
            switch (loadType)
            {
                case LoadType.Total:
                    return Resources.Total;
                case LoadType.Qk1:
                    return Resources.Variable_Qk1;
                case LoadType.SumQkj:
                    return Resources.Variable_Sum_Qki;
                case LoadType.Ad:
                    return Resources.Variable_Ad;
                case LoadType.Aed:
                    return Resources.Variable_Aed;
                case LoadType.SumGkj:
                    return Resources.Permanent_Sum_Gkj;
                case LoadType.PrimaryLoads:
                    return Resources.PrimaryLoadType;
                case LoadType.SecondaryLoads:
                    return Resources.SecondaryLoadType;
                case LoadType.Prestress:
                    return Resources.Prestress;
                case LoadType.InitialTendon:
                    return Resources.InitialTendon;
                case LoadType.InitialConcrete:
                    return Resources.InitialConcrete;
                case LoadType.InitialNonPrestress:
                    return Resources.InitialReinforcement;
                case LoadType.Gkj:
                    return Resources.Permanent_Gkj;
                case LoadType.PrestressBegin:
                    return Resources.Begin;
                case LoadType.PrestressEnd:
                    return Resources.End;
                case LoadType.Imperfections:
                    return Resources.Imperfections;
                case LoadType.SecondOrderEffects:
                    return Resources.SecondOrderEffects;
                case LoadType.Redistribution:
                    return Resources.Redistribution;
                case LoadType.Reduction:
                    return Resources.Reduction;
            }
            return String.Empty;
        }

        /// <summary>
        /// Gives shorter labels for the two prestress load kinds; every other LoadType, including
        /// Prestress itself, returns an empty string.
        /// </summary>
        internal static string GetPrestressTypeLoad(LoadType loadType)
        {
            switch (loadType)
            {
                case LoadType.PrimaryLoads:
                    return Resources.Primary;
                case LoadType.SecondaryLoads:
                    return Resources.Secondary;
            }

            return String.Empty;
        }
    }

    /// <summary>
    /// Tooltip converter for three unrelated enums, testing the value against each in turn and
    /// returning the first match.
    /// </summary>
    [ValueConversion(typeof (PrestressInputType), typeof (String))]
    public class InputLoadsActionStagesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as-cast yields null for a value of another type, such as a CssEffectType, so
            // each block runs only for the enum it tests.
            var prestressInputTypeVal = value as PrestressInputType?;
            if (prestressInputTypeVal != null)
            {
                switch (prestressInputTypeVal.Value)
                {
                    case PrestressInputType.STAge:
                        return Resources.InputStressAfterTransferToolTip;
                    case PrestressInputType.UserInput:
                        return Resources.InputStressUserInputToolTip;
                    case PrestressInputType.LTAge:
                        return Resources.InputStressAfterLongTermToolTip;
                }
            }

            // A PrestressInputType member not listed above also reaches this check, fails it and
            // the next one, and ends as an empty string.
            var effectType = value as CssEffectType?;
            if (effectType != null) 
            {
                switch (effectType.Value)
                {
                    case CssEffectType.CssTypeForce:
                        return Resources.InitialForceToolTip;
                    case CssEffectType.CssTypePlane:
                        return Resources.InitialPlaneToolTip;
                }
            }

            // Only Estimated and UserInput have tooltips here.
            var typeDetermination = value as InitialDetermination?;
            if (typeDetermination != null)
            {
                switch (typeDetermination.Value)
                {
                    case InitialDetermination.Estimated:
                        return Resources.InitialCalculationToolTip;
                    case InitialDetermination.UserInput:
                        return Resources.InitialUserInputToolTip;
                }
            }

            // Empty for null, for unmatched types and for unlisted enum members.
            return string.Empty;
        }


        /// <summary>
        /// One-way only, as with InputLoadConverter.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
