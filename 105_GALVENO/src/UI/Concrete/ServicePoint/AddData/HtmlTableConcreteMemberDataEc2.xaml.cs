/*
 * Builds one HTML table of concrete member data from an IConcreteMemberDataEc2 when the data
 * context changes, and passes it to AddText. Rows for member type, exposure class, relative
 * humidity, creep coefficient and member importance are always written. Further rows depend on the
 * annex and the EN1992-3 flag, and, under FatigueCheck, on the fatigue annex flag, the EN1992-2
 * flag and the bridge type. All of these are properties of this chapter read during the build, so
 * they must be set before the data context is assigned.
 */
using System;
using System.Text;
using System.Windows;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Services.Setup;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.AddData.Converters;
using PrideZa.Translation;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Report chapter with the concrete member data table
    /// </summary>
    public class HtmlTableConcreteMemberDataEc2 : HtmlProtocolChapter
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public HtmlTableConcreteMemberDataEc2()
        {
            // The table is built only when the data context changes.
            DataContextChanged += OnDataContextChanged;
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/AddData/AddDataDictionary.xaml")
            });
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/AddData/EC2/AddDataENDictionary.xaml")
            });
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the fatigue check is ON/OFF.
        /// </summary>
        internal bool FatigueCheck { get; set; }

        /// <summary>
        /// Is annex Annex NN.
        /// </summary>
        internal bool FatigueAnnexNN { get; set; }

        /// <summary>
        /// Is release EN1992-2 set
        /// </summary>
        internal bool Code1992_2 { get; set; }

        /// <summary>
        /// Is release EN1992-3 set
        /// </summary>
        internal bool Code1992_3 { get; set; }

        /// <summary>
        /// National NationalAnnexCode Code.
        /// </summary>
        internal NationalAnnexCode Annex { get; set; }

        /// <summary>
        /// The bridge type is consulted only inside the fatigue block. It is this chapter's own
        /// setting, separate from the TypeOfBridge text the member data converter prints.
        /// </summary>
        internal TypeOfBridgeEc2 TypeOfBridgeEc2 { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// Uses e.NewValue; null or any other type returns without output. Unlike the column
        /// chapter, no heading is written before the table.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

            var concreteMemberData = e.NewValue as IConcreteMemberDataEc2;

            if (concreteMemberData == null)
                return;

            var sb = new StringBuilder(1000);
            sb.AppendLine("<div> <table>");
            sb.AppendLine("\t<tbody>");

            // The member data converter turns a property name into display text; the humidity
            // converter supplies the number and unit text; CoeffConverter formats plain
            // coefficients.
            var machine = new ConcreteMemberDataConverterEc2();
            var converter = new RelativeHumidityConverter();
            var converterCoeff = new CoeffConverter();

            // Two-way slabs keep the member type label but show the TwoWaySlabType text in place
            // of the MemberType text.
            if (concreteMemberData.MemberType != GALVENO.StructModel.Structure.MemberType.TwoWaySlab)
            {
                sb.Append("\t\t<tr>");
                sb.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_memberType);
                sb.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", machine.Convert(concreteMemberData, typeof(string), "MemberType", null));
                sb.Append("\t\t</tr>");
            }
            else
            {
                sb.Append("\t\t<tr>");
                sb.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_memberType);
                sb.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} </td>", machine.Convert(concreteMemberData, typeof(string), "TwoWaySlabType", null));
                sb.Append("\t\t</tr>");
            }
                        
            sb.Append("\t\t<tr>");
            sb.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_exposureClass);
            sb.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(concreteMemberData, typeof(string), "ExposureClass", null));
            sb.Append("\t\t</tr>");

            sb.Append("\t\t<tr>");
            sb.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_RelativeHumidity);
            // The humidity number and its "signOnly" unit text share one cell.
            sb.AppendFormat("\t\t\t<td> {0} </td>", $"{converter.Convert(concreteMemberData.RelativeHumidity, typeof(double), null, null)} {converter.Convert(concreteMemberData.RelativeHumidity, typeof(string), "signOnly", null)}");
            sb.Append("\t\t</tr>");

            sb.Append("\t\t<tr>");
            sb.Append("\t\t\t<td> Φ<sub>inf</sub> </td>");
            sb.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(concreteMemberData, typeof(string), "CreepCoeffInfinity", null));
            sb.Append("\t\t</tr>");

            sb.Append("\t\t<tr>");
            sb.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_MemberImportance);
            sb.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(concreteMemberData, typeof(string), "MemberImportance", null));
            sb.Append("\t\t</tr>");

            // The kx row appears only for the Estonian national annex. Its value comes from
            // CoeffKxForWmax through CoeffConverter.
            if(Annex == NationalAnnexCode.EstonianNationalAnnexToEN_2004)
            {
                sb.Append("\t\t<tr>");
                sb.AppendFormat("\t\t\t<td> {0} kx (7.3.1(5)) </td>", PrideZa.Translation.Resources.AddDataENDictionary_kx);
                sb.AppendFormat("\t\t\t<td> {0} </td>", converterCoeff.Convert(concreteMemberData.CoeffKxForWmax, typeof(double), null, null));
                sb.Append("\t\t</tr>");
            }

            // The tightness classification row is written only when EN1992-3 is set.
            if (Code1992_3)
            {
                sb.Append("\t\t<tr>");
                sb.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataDictionary_ClassificationOfTightness);
                sb.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(concreteMemberData, typeof(string), "ClassificationOfTightness", null));
                sb.Append("\t\t</tr>");
            }

            // With FatigueCheck false, none of the four groups below is written, whatever the
            // other flags hold.
            if (FatigueCheck)
            {
                //EN1992-3 - fatigue check content only for fatigue code 1992-2
                if (FatigueAnnexNN && Code1992_2)
                {
                    sb.Append("\t\t<tr>");
                    sb.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_TypeOfBridges);
                    sb.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(concreteMemberData, typeof(string), "TypeOfBridge", null));
                    sb.Append("\t\t</tr>");
                }

                // Traffic categories need EN1992-2 and a roadway bridge, but not the annex NN
                // flag. Example: EN1992-2 on, annex NN off and Roadway give this row alone from
                // the fatigue block.
                if (Code1992_2 && TypeOfBridgeEc2 == TypeOfBridgeEc2.Roadway)
                {
                    sb.Append("\t\t<tr>");
                    sb.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.AddDataENDictionary_trafficCategories);
                    sb.AppendFormat("\t\t\t<td> {0} </td>", machine.Convert(concreteMemberData, typeof(string), "TrafficCategories", null));
                    sb.Append("\t\t</tr>");
                }

                // The railway and roadway groups exclude each other because the property holds one
                // value. Both need FatigueAnnexNN but not Code1992_2, so Railway with annex NN on
                // and EN1992-2 off gives the three railway rows without the bridge type row.
                if (TypeOfBridgeEc2 == TypeOfBridgeEc2.Railway && FatigueAnnexNN)
                {
                    sb.Append("\t\t<tr>");
                    sb.AppendFormat("\t\t\t<td> {0} λ<sub>C</sub> {1} </td>", PrideZa.Translation.Resources.AddDataENDictionary_kx, PrideZa.Translation.Resources.AddDataENDictionary_CoeffLambdaCFatigueArticle_Railway);
                    sb.AppendFormat("\t\t\t<td> {0} </td>", converterCoeff.Convert(concreteMemberData.LambdaCannexNN, typeof(double), null, null));
                    sb.Append("\t\t</tr>");

                    sb.Append("\t\t<tr>");
                    sb.AppendFormat("\t\t\t<td> {0} λ<sub>S</sub> {1} </td>", PrideZa.Translation.Resources.AddDataENDictionary_kx, PrideZa.Translation.Resources.AddDataENDictionary_CoeffLambdaSFatigueArticle_Railway);
                    sb.AppendFormat("\t\t\t<td> {0} </td>", converterCoeff.Convert(concreteMemberData.LambdaSannexNN, typeof(double), null, null));
                    sb.Append("\t\t</tr>");

                    sb.Append("\t\t<tr>");
                    sb.AppendFormat("\t\t\t<td> {0} Φ </td>", PrideZa.Translation.Resources.AddDataENDictionary_DynamicFactor);
                    sb.AppendFormat("\t\t\t<td> {0} </td>", converterCoeff.Convert(concreteMemberData.DynamicFactor, typeof(double), null, null));
                    sb.Append("\t\t</tr>");
                }

                // Roadway with annex NN and EN1992-2 both on gives four fatigue rows: bridge type,
                // traffic categories, λS and Φfat.
                if (TypeOfBridgeEc2 == TypeOfBridgeEc2.Roadway && FatigueAnnexNN)
                {
                    sb.Append("\t\t<tr>");
                    sb.AppendFormat("\t\t\t<td> {0} λ<sub>S</sub> {1} </td>", PrideZa.Translation.Resources.AddDataENDictionary_kx, PrideZa.Translation.Resources.AddDataENDictionary_CoeffLambdaSFatigueArticle_Roadway);
                    sb.AppendFormat("\t\t\t<td> {0} </td>", converterCoeff.Convert(concreteMemberData.RoadwayLambdaS, typeof(double), null, null));
                    sb.Append("\t\t</tr>");

                    sb.Append("\t\t<tr>");
                    sb.AppendFormat("\t\t\t<td> {0} Φ<sub>fat</sub></td>", PrideZa.Translation.Resources.AddDataENDictionary_FifatFactor);   
                    sb.AppendFormat("\t\t\t<td> {0} </td>", converterCoeff.Convert(concreteMemberData.FiFatFactor, typeof(double), null, null));
                    sb.Append("\t\t</tr>");
                }
            }

            // The table is closed on every path that reaches this point, so AddText always
            // receives a complete table.
            sb.AppendLine("\t</tbody>");
            sb.AppendLine("</table></div>");

            AddText(sb.ToString());
        }

        #endregion
    }
}
