/*
 * Renders an EC2 stressing bed as an HTML table and passes it to the protocol chapter base as one
 * titled text block. Whenever the chapter's DataContext changes, the handler rebuilds the whole
 * table from the IStressingBedEc2 then set, so nothing appears until a data context is assigned.
 * Rows are appended in a fixed order, and the rows that depend on the relaxation mode, the
 * deformation flag and the temperature flag are written only when those settings call for them.
 * Most measured values go through a unit converter twice, once for the number and once for the
 * text written after it.
 */
using System;
using System.Text;
using System.Windows;
using CI.Common.UnitConverters;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Converters;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.StructModel.Libraries.Prestress.Ec2
{
    public class StressingBedEc2Chapter : HtmlProtocolChapter
    {
        /// <summary>
        /// Subscribing here means every later assignment of DataContext, including the first one,
        /// triggers a rebuild.
        /// </summary>
        public StressingBedEc2Chapter()
        {
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// The handler is static, so the sender is cast back to the chapter whose DataContext
        /// changed in order to rebuild that instance.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as StressingBedEc2Chapter)!.SetItemsSource();
        }

        /// <summary>
        /// Builds the table as one HTML string in a StringBuilder that starts at a capacity of 1000
        /// characters and grows as needed; nothing is handed to the chapter until the table is
        /// closed and AddText is called.
        /// </summary>
        private void SetItemsSource()
        {
            var rd = new ResourceDictionary()
            {
                Source = new Uri(@"pack://application:,,,/GALVENO.LibrariesPresentation;component/Prestress/StressingBedDictionary.xaml")
            };
            // Makes the resources defined in the stressing bed dictionary available through this
            // chapter's Resources.
            Resources.MergedDictionaries.Add(rd);

            // Precondition: DataContext must be an IStressingBedEc2, because the as-cast yields
            // null otherwise and every row below reads from item.
            IStressingBedEc2 item = DataContext as IStressingBedEc2;
            var sb = new StringBuilder(1000);

            // Each converter is created once per rebuild and reused for every row of the same
            // kind.
            var lengthConverter = new GLConverter();
            var forceConverter = new PLConverter();
            var coeffConverter = new CoeffConverter();
            var shortTime = new ShortTimeConverter();
            var temperature = new TemperatureConverter();
            var booleanWorker = new BooleanToOnOffStringConverter();

            sb.AppendLine(@"<div> <table>");
            sb.AppendLine("\t<tbody>");
            sb.Append("\t\t<tr>");
            sb.AppendFormat("\t\t\t<td style=\"width: 398px\"> {0} </td>", TranslationResources.StressingBedDictionary_StressingBedLengthPrestressingUnits);
            // The first Convert call, with target type double, gives the number; the second, with
            // target type string and parameter "signOnly", gives the text placed after it in the
            // same cell.
            sb.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} {1} </td>", lengthConverter.Convert(item.LengthPrestressingUnits, typeof(double), null, null), lengthConverter.Convert(item.LengthPrestressingUnits, typeof(string), "signOnly", null));
            sb.Append("\t\t</tr>");
            sb.Append("\t\t<tr>");
            sb.AppendFormat("\t\t\t<td> {0} </td>", TranslationResources.StressingBedDictionary_StressingType);
            // This row always shows the same translated procedure text, whatever the item holds.
            sb.AppendFormat("\t\t\t<td> {0} </td>", TranslationResources.StressingBedDictionary_ProcedureType6);
            sb.Append("\t\t</tr>");
            // Relaxation Calculation
            sb.Append("\t\t<tr>");
            sb.AppendFormat("\t\t\t<td> {0} </td>", TranslationResources.StressingBedDictionary_RelaxationCalculation);
            // The relaxation mode is shown as text from its own block converter, and the branches
            // below add the detail rows that belong to that mode.
            sb.AppendFormat("\t\t\t<td> {0} </td>", new DefiningRelaxationCalculationBlockConverter().Convert(item.RelaxationCalculation, typeof(double), null, null));
            sb.Append("\t\t</tr>");
            // Duration mode adds two rows (keeping-stress time and short-term relaxation time),
            // percentage mode adds one row, and any other mode adds none.
            if (item.RelaxationCalculation == TypeOfRelaxationCalculation.DefiningByDuration)
            {
                sb.Append("\t\t<tr>");
                // Detail rows start their label cell with extra spaces, which sets them apart from
                // the setting they belong to.
                sb.AppendFormat("\t\t\t<td>      {0} </td>", TranslationResources.StressingBedDictionary_DurationKeepingStress);
                sb.AppendFormat("\t\t\t<td> {0} {1} </td>", shortTime.Convert(item.DurationOfKeepingStress, typeof(double), null, null), shortTime.Convert(item.DurationOfKeepingStress, typeof(string), "signOnly", null));
                sb.Append("\t\t</tr>");
                sb.Append("\t\t<tr>");
                sb.AppendFormat("\t\t\t<td>      {0} </td>", TranslationResources.StressingBedDictionary_DurationShorttermRelaxation);
                sb.AppendFormat("\t\t\t<td> {0} {1} </td>", shortTime.Convert(item.DurationOfShortTermRelaxation, typeof(double), null, null), shortTime.Convert(item.DurationOfShortTermRelaxation, typeof(string), "signOnly", null));
                sb.Append("\t\t</tr>");
            }
            else if (item.RelaxationCalculation == TypeOfRelaxationCalculation.DefiningScriptPercentageOfRelaxation)
            {
                sb.Append("\t\t<tr>");
                sb.AppendFormat("\t\t\t<td>      {0} </td>", TranslationResources.StressingBedDictionary_PercentageOfRelaxation);
                sb.AppendFormat("\t\t\t<td> {0} {1} </td>", coeffConverter.Convert(item.PercentageOfRelaxation, typeof(double), null, null), coeffConverter.Convert(item.PercentageOfRelaxation, typeof(string), "signOnly", null));
                sb.Append("\t\t</tr>");
            }
            sb.Append("\t\t<tr>");
            sb.AppendFormat("\t\t\t<td> {0} </td>", TranslationResources.StressingBedDictionary_StressingBedDeformationCalculation);
            sb.AppendFormat("\t\t\t<td> {0} </td>", booleanWorker.Convert(item.DeformationCalculation, typeof(string), null, null));
            sb.Append("\t\t</tr>");
            // Deformation detail rows appear only when the flag is true; within them, the
            // unit-count row appears only when the count is defined by input.
            if (item.DeformationCalculation)
            {
                sb.Append("\t\t<tr>");
                sb.AppendFormat("\t\t\t<td>      {0} </td>", TranslationResources.StressingBedDictionary_DefiningNumberUnit);
                sb.AppendFormat("\t\t\t<td> {0} </td>", new DefiningNumberUnitsBlockConverter().Convert(item.DefiningNumberOfUnits, typeof(string), null, null));
                sb.Append("\t\t</tr>");
                if (item.DefiningNumberOfUnits == TypeOfDefiningNumberOfUnits.DefiningByInput)
                {
                    sb.Append("\t\t<tr>");
                    sb.AppendFormat("\t\t\t<td>      {0} </td>", TranslationResources.StressingBedDictionary_StressingBedNumberOfPrestressingUnits);
                    // The count is written as-is by AppendFormat, with no converter and no unit
                    // text.
                    sb.AppendFormat("\t\t\t<td> {0} </td>", item.NumberOfPrestressingUnits);
                    sb.Append("\t\t</tr>");
                }
                sb.Append("\t\t<tr>");
                sb.AppendFormat("\t\t\t<td>      {0} </td>", TranslationResources.StressingBedDictionary_StressingBedTShorteningStressingBedDueStressingAllPrestressingUnits);
                sb.AppendFormat("\t\t\t<td> {0} {1} </td>", forceConverter.Convert(item.ShorteningStressingBedDueStressingAllPrestressingUnits, typeof(double), null, null), forceConverter.Convert(item.ShorteningStressingBedDueStressingAllPrestressingUnits, typeof(string), "signOnly", null));
                sb.Append("\t\t</tr>");
            }
            sb.Append("\t\t<tr>");
            sb.AppendFormat("\t\t\t<td> {0} </td>", TranslationResources.StressingBedDictionary_StressingBedAnchorageSet);
            // The anchorage set row is written whatever the flags above are, and it uses the same
            // force converter as the shortening row.
            sb.AppendFormat("\t\t\t<td> {0} {1} </td>", forceConverter.Convert(item.AnchorageSet, typeof(double), null, null), forceConverter.Convert(item.AnchorageSet, typeof(string), "signOnly", null));
            sb.Append("\t\t</tr>");
            sb.Append("\t\t<tr>");
            sb.AppendFormat("\t\t\t<td> {0} </td>", TranslationResources.StressingBedDictionary_StressingBedTemperatureCalculation);
            sb.AppendFormat("\t\t\t<td> {0} </td>", booleanWorker.Convert(item.TemperatureCalculation, typeof(string), null, null));
            sb.Append("\t\t</tr>");
            // When the flag is set, three rows follow: the temperature coefficient, Tmax and T0.
            if (item.TemperatureCalculation)
            {
                sb.Append("\t\t<tr>");
                sb.AppendFormat("\t\t\t<td>      {0} </td>", TranslationResources.StressingBedDictionary_StressingBedTemperatureCoeff);
                sb.AppendFormat("\t\t\t<td> {0} {1} </td>", coeffConverter.Convert(item.TemperatureCoeff, typeof(double), null, null), coeffConverter.Convert(item.TemperatureCoeff, typeof(string), "signOnly", null));
                sb.Append("\t\t</tr>");
                sb.Append("\t\t<tr>");
                // The labels for the two temperatures are built by WriteSubscriptValue from a base
                // letter and a subscript instead of coming from translation resources.
                sb.AppendFormat("\t\t\t<td>      {0} </td>", ProtocolHelpersCs.WriteSubscriptValue("T", "max"));
                sb.AppendFormat("\t\t\t<td> {0} {1} </td>", temperature.Convert(item.TemperatureTmax, typeof(double), null, null), temperature.Convert(item.TemperatureTmax, typeof(string), "signOnly", null));
                sb.Append("\t\t</tr>");
                sb.Append("\t\t<tr>");
                sb.AppendFormat("\t\t\t<td>      {0} </td>", ProtocolHelpersCs.WriteSubscriptValue("T", "0"));
                sb.AppendFormat("\t\t\t<td> {0} {1} </td>", temperature.Convert(item.TemperatureT0, typeof(double), null, null), temperature.Convert(item.TemperatureT0, typeof(string), "signOnly", null));
                sb.Append("\t\t</tr>");
            }
            sb.Append("\t\t<tr>");
            sb.AppendFormat("\t\t\t<td> {0} </td>", TranslationResources.StressingBedDictionary_StressingBedTendonReleasing);
            // The tendon releasing mode is the final row and is always written.
            sb.AppendFormat("\t\t\t<td> {0} </td>", new TendonReleasingBlockConverter().Convert(item.TendonReleasing, typeof(double), null, null));
            sb.Append("\t\t</tr>");

            sb.AppendLine("\t</tbody>");
            sb.AppendLine(@"</table></div>");
            // The title joins the translated stressing bed caption and the item's name with one
            // space; for example, a bed named B1 gets the caption followed by " B1".
            AddText(sb.ToString(), TranslationResources.StressingBedDictionary_StressingBed + " " + item.Name, false);
        }
    }
}
