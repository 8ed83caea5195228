/*
 * Turns project data objects into display strings for WPF bindings, picking the text from the
 * runtime type of the bound value and from a converter parameter such as "ExposureClasses",
 * "DesignWorkingLife", "AnnexCode" or "Code". Convert tests the value's type in a fixed order. It
 * passes concrete view models to ExposureClassList, which builds a newline-separated list of
 * localized exposure-class labels, and national annex codes to ConvertNA, which returns localized
 * annex names. Combinations of type and parameter that no branch handles fall through to an empty
 * string. The conversion is one way, and ConvertBack refuses every call.
 */
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.Concrete.GFRP;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.Services.Setup.Concrete.SIA;
using CI.ProjectData;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Converts project data to display strings
    /// </summary>
    [ValueConversion(typeof(ProjectDataConverter), typeof(string))]
    public class ProjectDataConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert value from ProjectData relationship to string
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            // The type tests run in this order and the first matching type decides the branch. A
            // value that matches here never reaches the later tests, so a view model bound with
            // parameter "Code" ends at the empty string at the bottom.
            if (value is ProjectDataViewModel)
            {
                ProjectDataViewModel model = value as ProjectDataViewModel;

                if (model != null)
                {
                    // Equals is called on the parameter itself, so every binding through this
                    // converter must supply a non-null ConverterParameter. When the parameter is a
                    // string the match is exact and case-sensitive, so "annexcode" matches
                    // nothing.
                    if (parameter.Equals("ExposureClasses"))
                    {
                        // Only the EC2 and SIA concrete view models produce text here; any other
                        // concrete view model gives an empty string.
                        return ExposureClassList(model);
                    }
                    else
                        if (parameter.Equals("DesignWorkingLife"))
                        {
                            // Only the five listed lifetimes in years map to localized labels. Any
                            // other value shows as an empty string here, unlike the raw-integer
                            // branch further down, which prints the number instead.
                            switch (model.ProjectDataConcreteVM.GetDesignWorkingLife())
                            {
                                case 50:
                                    return Resources.Years50;
                                case 70:
                                    return Resources.Years70;
                                case 75:
                                    return Resources.Years75;
                                case 80:
                                    return Resources.Years80;
                                case 100:
                                    return Resources.Years100;
                                default:
                                    return "";
                            }
                        }
                        else
                            if (parameter.Equals("AnnexCode"))
                            {
                                // Annex codes are read only from the EC2 concrete view model; for
                                // any other concrete view model this branch returns nothing and
                                // control falls through to the empty string at the end.
                                if (model.ProjectDataConcreteVM is ProjectDataConcreteEC2ViewModel)
                                {
                                    // The enum value read from the view model is turned into its
                                    // display name by ConvertNA, which also supplies the fallback
                                    // for unlisted annexes.
                                    return ConvertNA((model.ProjectDataConcreteVM as ProjectDataConcreteEC2ViewModel).AnnexCode);
                                }
                            }
                }
            }
            else
            {
                if (value is ProjectDataConcreteEc2)
                {
                    ProjectDataConcreteEc2 concrete = value as ProjectDataConcreteEc2;

                    // Only the "Code" parameter is handled for this type; any other parameter
                    // gives an empty string.
                    if (concrete != null && parameter.Equals("Code"))
                    {
                        // The EN 1992-2 flag is tested first, so it wins when both flags are set,
                        // e.g. both true shows "EN 1992-1-1, EN 1992-2". With neither flag set,
                        // only the base code is listed.
                        if (concrete.CodeEN1992_2)
                        {
                            return "EN 1992-1-1, EN 1992-2";
                        }
                        else
                            if (concrete.CodeEN1992_3)
                            {
                                return "EN 1992-1-1, EN 1992-3";
                            }
                            else
                            {
                                return "EN 1992-1-1";
                            }
                    }
                }
                else
                {
                    if (value is ProjectDataConcreteSIA)
                    {
                        // Any value except the Unknown member shows the SIA code name. Unknown, or
                        // a parameter other than "Code", leaves the result empty.
                        if ((ProjectDataConcreteSIA)value != ProjectDataConcreteSIA.Unknown && parameter.Equals("Code"))
                        {
                            return "SIA 262";
                        }
                    }
                    else
                    {
                        if (value is ProjectDataConcreteGFRP)
                        {
                            // Same rule as the SIA branch: any value other than Unknown, with
                            // parameter "Code", shows the GFRP code text, and everything else
                            // gives an empty string.
                            if ((ProjectDataConcreteGFRP)value != ProjectDataConcreteGFRP.Unknown && parameter.Equals("Code"))
                            {
                                return "EN 1992-1-1, GFRP";
                            }
                        }
                        else
                        {
                            if (value is IProjectData)
                            {
                                IProjectData model = value as IProjectData;

                                if (model != null)
                                {
                                    // For IProjectData only "AnnexCode" is handled;
                                    // "DesignWorkingLife" or "Code" on such a value returns an
                                    // empty string.
                                    if (parameter.Equals("AnnexCode"))
                                    {
                                        // The annex is shown only for Eurocode projects whose
                                        // code-dependent data implements IProjectDataEc. Other
                                        // country codes, missing data or a different data type
                                        // give an empty string.
                                        if (model.Code == CountryCode.EUROCODE)
                                        {
                                            if (model.CodeDependentData != null && model.CodeDependentData is IProjectDataEc)
                                            {
                                                return ConvertNA((model.CodeDependentData as IProjectDataEc).AnnexCode);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A value of none of the tested types is treated as a design
                                // working life in years when the parameter asks for it. The
                                // unboxing cast needs a boxed int, so a boxed long, a double or a
                                // string here throws InvalidCastException.
                                if (parameter.Equals("DesignWorkingLife"))
                                {
                                    int test = (int)value;
                                    switch (test)
                                    {
                                        case 50:
                                            return Resources.Years50;
                                        case 70:
                                            return Resources.Years70;
                                        case 75:
                                            return Resources.Years75;
                                        case 80:
                                            return Resources.Years80;
                                        case 100:
                                            return Resources.Years100;
                                        default:
                                            // A lifetime without a label is shown as its number,
                                            // e.g. 60 becomes "60", formatted with the current
                                            // thread culture rather than the culture argument.
                                            return test.ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Every branch that returned nothing above ends here, as does any value whose type
            // matches none of the tests under a parameter other than "DesignWorkingLife".
            return "";
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            // Conversion is display-only. A binding that uses this converter must not write back,
            // because any attempt to convert a value back throws.
            throw new NotSupportedException();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Convert NationalAnnexCode to string.
        /// </summary>
        private string ConvertNA(NationalAnnexCode na)
        {
            // Only the listed annexes get their own name. Any other enum value falls back to "EN",
            // the same text as the EN case, so in the display it cannot be told apart from the
            // base code.
            switch (na)
            {
                case NationalAnnexCode.EN:
                    return "EN";
                case NationalAnnexCode.Czech:
                    // Annex names other than EN come from a separate resource class from the
                    // Resources used elsewhere in this converter, so their wording and
                    // localization follow that resource set.
                    return SyneLin.WsResources.Properties.Resources.AnnexCodeCzech;
                case NationalAnnexCode.Slovak:
                    return SyneLin.WsResources.Properties.Resources.AnnexCodeSlovak;
                case NationalAnnexCode.Dutch:
                    return SyneLin.WsResources.Properties.Resources.AnnexCodeDutch;
                case NationalAnnexCode.Austria:
                    return SyneLin.WsResources.Properties.Resources.AnnexCodeAustria;
                case NationalAnnexCode.Belgium:
                    return SyneLin.WsResources.Properties.Resources.AnnexCodeBelgium;
                case NationalAnnexCode.Germany:
                    return SyneLin.WsResources.Properties.Resources.AnnexCodeGermany;
                case NationalAnnexCode.Singapore:
                    return SyneLin.WsResources.Properties.Resources.AnnexCodeSingapore;
                case NationalAnnexCode.Poland:
                    return SyneLin.WsResources.Properties.Resources.AnnexCodePoland;
                case NationalAnnexCode.British:
                    return SyneLin.WsResources.Properties.Resources.AnnexCodeBritish;
                default:
                    return "EN";
            }
        }
        /// <summary>
        /// Convert exposure classes to string List
        /// </summary>
        private string ExposureClassList(ProjectDataViewModel viewModel)
        {
            // Starts empty, so a view model of another concrete type, or an empty class list,
            // returns an empty string.
            string result = string.Empty;

            if (viewModel.ProjectDataConcreteVM is ProjectDataConcreteEC2ViewModel)
            {
                // The EC2 list is fetched with both flags set to true. The loop below reads each
                // entry in the list's own order and calls Last on it on every pass.
                IList<ExposureClassEc2> exposureClassesData = (viewModel.ProjectDataConcreteVM as ProjectDataConcreteEC2ViewModel).ExposureClassesData.ExposureClasses(true, true);

                exposureClassesData.OrderBy(c => c);

                foreach (ExposureClassEc2 exposureClass in exposureClassesData)
                {
                    // Each recognized class appends its localized label. A class with no case adds
                    // no text, but it can still be followed by a separator below.
                    switch (exposureClass)
                    {
                        case ExposureClassEc2.X0:
                            result += Resources.X0;
                            break;
                        case ExposureClassEc2.XC1:
                            result += Resources.XC1;
                            break;
                        case ExposureClassEc2.XC2:
                            result += Resources.XC2;
                            break;
                        case ExposureClassEc2.XC3:
                            result += Resources.XC3;
                            break;
                        case ExposureClassEc2.XC4:
                            result += Resources.XC4;
                            break;
                        case ExposureClassEc2.XD1:
                            result += Resources.XD1;
                            break;
                        case ExposureClassEc2.XD2:
                            result += Resources.XD2;
                            break;
                        case ExposureClassEc2.XD3:
                            result += Resources.XD3;
                            break;                        
                        case ExposureClassEc2.XS1:
                            result += Resources.XS1;
                            break;
                        case ExposureClassEc2.XS2:
                            result += Resources.XS2;
                            break;
                        case ExposureClassEc2.XS3:
                            result += Resources.XS3;
                            break;
                        case ExposureClassEc2.XF1:
                            result += Resources.XF1;
                            break;
                        case ExposureClassEc2.XF2:
                            result += Resources.XF2;
                            break;
                        case ExposureClassEc2.XF3:
                            result += Resources.XF3;
                            break;
                        case ExposureClassEc2.XF4:
                            result += Resources.XF4;
                            break;
                        case ExposureClassEc2.XA1:
                            result += Resources.XA1;
                            break;
                        case ExposureClassEc2.XA2:
                            result += Resources.XA2;
                            break;
                        case ExposureClassEc2.XA3:
                            result += Resources.XA3;
                            break;
                        default:
                            break;
                    }
                    // A newline follows every entry that differs from the list's last element, so
                    // the text has no trailing separator. For XC1 then XD1 the result is the XC1
                    // label, a newline, then the XD1 label. An entry equal to the last element
                    // gets no newline wherever it stands in the list.
                    if (exposureClassesData.Last() != exposureClass)
                    {
                        result += "\n";
                    }
                }
            }
            else
                if (viewModel.ProjectDataConcreteVM is ProjectDataConcreteSIAViewModel)
                {
                    // The SIA list is read without arguments. Its labels match the EC2 ones except
                    // that XD2 is split into separate XD2a and XD2b entries.
                    IList<ExposureClassSIA> exposureClassesData = (viewModel.ProjectDataConcreteVM as ProjectDataConcreteSIAViewModel).ExposureClassesData.ExposureClasses();

                    exposureClassesData.OrderBy(c => c);

                    foreach (ExposureClassSIA exposureClass in exposureClassesData)
                    {
                        switch (exposureClass)
                        {
                            case ExposureClassSIA.X0:
                                result += Resources.X0;
                                break;
                            case ExposureClassSIA.XC1:
                                result += Resources.XC1;
                                break;
                            case ExposureClassSIA.XC2:
                                result += Resources.XC2;
                                break;
                            case ExposureClassSIA.XC3:
                                result += Resources.XC3;
                                break;
                            case ExposureClassSIA.XC4:
                                result += Resources.XC4;
                                break;
                            case ExposureClassSIA.XD1:
                                result += Resources.XD1;
                                break;
                            case ExposureClassSIA.XD2a:
                                result += Resources.XD2a;
                                break;
                            case ExposureClassSIA.XD2b:
                                result += Resources.XD2b;
                                break;
                            case ExposureClassSIA.XD3:
                                result += Resources.XD3;
                                break;
                            case ExposureClassSIA.XS1:
                                result += Resources.XS1;
                                break;
                            case ExposureClassSIA.XS2:
                                result += Resources.XS2;
                                break;
                            case ExposureClassSIA.XS3:
                                result += Resources.XS3;
                                break;
                            case ExposureClassSIA.XF1:
                                result += Resources.XF1;
                                break;
                            case ExposureClassSIA.XF2:
                                result += Resources.XF2;
                                break;
                            case ExposureClassSIA.XF3:
                                result += Resources.XF3;
                                break;
                            case ExposureClassSIA.XF4:
                                result += Resources.XF4;
                                break;
                            case ExposureClassSIA.XA1:
                                result += Resources.XA1;
                                break;
                            case ExposureClassSIA.XA2:
                                result += Resources.XA2;
                                break;
                            case ExposureClassSIA.XA3:
                                result += Resources.XA3;
                                break;
                            default:
                                break;
                        }
                        // Same separator rule as the EC2 loop: no newline after any entry equal to
                        // the list's last element, and Last is evaluated on each pass.
                        if (exposureClassesData.Last() != exposureClass)
                        {
                            result += "\n";
                        }
                    }
                }

            // The result holds the labels joined by newlines, or is empty when the view model type
            // matched neither branch or the list had no entries.
            return result;
        }
        #endregion
    }
}
