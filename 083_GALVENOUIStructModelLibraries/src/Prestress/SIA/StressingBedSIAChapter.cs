/*
 * Builds an HTML protocol chapter describing one stressing bed. When the data context changes, it
 * reads the bed from DataContext, writes a two-column table of translated labels and converted
 * values, and passes that markup to the inherited AddText together with a heading. Rows are
 * written in a fixed order, and several appear only when a flag or enumeration on the bed selects
 * them, so the table follows the options chosen for that bed. All markup is built in a local
 * StringBuilder, and nothing is kept between rebuilds.
 */
using CI.Common.UnitConverters;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Converters;
using PrideZa.Translation;
using System;
using System.Linq;
using System.Text;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Prestress.SIA
{
    /// <summary>
    /// HTML protocol chapter for an IStressingBedSIA whose whole content is produced in
    /// SetItemsSource each time DataContext changes.
    /// </summary>
    public class StressingBedSIAChapter : HtmlProtocolChapter
    {
        /// <summary>
        /// Subscribing here means that setting DataContext, not construction, triggers building the
        /// table.
        /// </summary>
        public StressingBedSIAChapter() : base()
        {
            this.DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Static handler shared by all instances; it gets the chapter from sender and rebuilds its
        /// content for the new data context.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as StressingBedSIAChapter).SetItemsSource();
        }

        /// <summary>
        /// Precondition: DataContext must implement IStressingBedSIA, otherwise the cast yields
        /// null and the first property read throws a NullReferenceException. Each call writes the
        /// whole table anew from the bed's current values.
        /// </summary>
        private void SetItemsSource()
        {
            // Merges the stressing bed resource dictionary into this chapter's resources before
            // any content is built; a new dictionary is added on every call.
            this.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.LibrariesPresentation;component/Prestress/StressingBedDictionary.xaml") });

            IStressingBedSIA stressingBedSIA = DataContext as IStressingBedSIA;

            // The capacity of 1000 characters is only a starting size, and the builder grows as
            // rows are appended.
            StringBuilder proStressingBed = new StringBuilder(1000);
            // One converter instance per kind of quantity is reused for every row of that kind.
            // Each value cell calls Convert twice: first with target type double and no parameter
            // for the number, then with target type string and the parameter "signOnly" for the
            // text printed after it.
            GLConverter consLongConv = new GLConverter();
            PLConverter consShortConv = new PLConverter();
            CoeffConverter consShortConvAlfa = new CoeffConverter();
            ShortTimeConverter consShortConvY = new ShortTimeConverter();
            TemperatureConverter temperatureConverter = new TemperatureConverter();
            // Turns the boolean option flags into the text shown in their value cells.
            BooleanToOnOffStringConverter converter = new BooleanToOnOffStringConverter();


            // Every row follows one pattern: open tr, a label cell from the translation resources,
            // a value cell, then close tr.
            proStressingBed.AppendLine("<div> <table>");
            proStressingBed.AppendLine("\t<tbody>");

            proStressingBed.Append("\t\t<tr>");
            // Only this first row sets column widths (398px for labels, 250px for values); later
            // cells follow that column layout.
            proStressingBed.AppendFormat("\t\t\t<td style=\"width: 398px\"> {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_StressingBedLengthPrestressingUnits);
            proStressingBed.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} {1} </td>", consLongConv.Convert(stressingBedSIA.LengthPrestressingUnits,typeof(double), null, null), consLongConv.Convert(stressingBedSIA.LengthPrestressingUnits, typeof(string), "signOnly", null));
            proStressingBed.Append("\t\t</tr>");

            proStressingBed.Append("\t\t<tr>");
            proStressingBed.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_StressingType);
            // The stressing type value is a fixed resource text and is not read from the bed, so
            // this row reads the same for every bed.
            proStressingBed.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_ProcedureType6);
            proStressingBed.Append("\t\t</tr>");

            proStressingBed.Append("\t\t<tr>");
            proStressingBed.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_RelaxationCalculation);
            // Shows the relaxation method as text through its block converter; the same value then
            // decides which of the following rows appear.
            proStressingBed.AppendFormat("\t\t\t<td> {0} </td>", new DefiningRelaxationCalculationBlockConverter().Convert(stressingBedSIA.RelaxationCalculation, typeof(double), null, null));
            proStressingBed.Append("\t\t</tr>");

            //Duration of keeping stress or Percentage of relaxation
            if (stressingBedSIA.RelaxationCalculation == TypeOfRelaxationCalculation.ByStandardAutomaticly)
            {
                // Written only for relaxation computed automatically by standard: two duration
                // rows. Their label cells carry extra leading spaces, as do all rows that depend
                // on an option row above them.
                proStressingBed.Append("\t\t<tr>");
                proStressingBed.AppendFormat("\t\t\t<td>      {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_DurationKeepingStress);
                proStressingBed.AppendFormat("\t\t\t<td> {0} {1} </td>", consShortConvY.Convert(stressingBedSIA.DurationOfKeepingStress, typeof(double), null, null), consShortConvY.Convert(stressingBedSIA.DurationOfKeepingStress, typeof(string), "signOnly", null));
                proStressingBed.Append("\t\t</tr>");

                proStressingBed.Append("\t\t<tr>");
                proStressingBed.AppendFormat("\t\t\t<td>      {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_DurationShorttermRelaxation);
                proStressingBed.AppendFormat("\t\t\t<td> {0} {1} </td>", consShortConvY.Convert(stressingBedSIA.DurationOfShortTermRelaxation, typeof(double), null, null), consShortConvY.Convert(stressingBedSIA.DurationOfShortTermRelaxation, typeof(string), "signOnly", null));
                proStressingBed.Append("\t\t</tr>");
            }

            // Written only for relaxation entered by the user: the percentage row. The two checks
            // are separate, so a relaxation type that matches neither writes neither block.
            if (stressingBedSIA.RelaxationCalculation == TypeOfRelaxationCalculation.ByInputUser)
            {
                proStressingBed.Append("\t\t<tr>");
                proStressingBed.AppendFormat("\t\t\t<td>      {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_PercentageOfRelaxation);
                proStressingBed.AppendFormat("\t\t\t<td> {0} {1} </td>", consShortConvAlfa.Convert(stressingBedSIA.PercentageOfRelaxation, typeof(double), null, null), consShortConvAlfa.Convert(stressingBedSIA.PercentageOfRelaxation, typeof(string), "signOnly", null));
                proStressingBed.Append("\t\t</tr>");
            }

            proStressingBed.Append("\t\t<tr>");
            proStressingBed.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_StressingBedDeformationCalculation);
            // Deformation flag shown as text; when it is false, the unit count and shortening rows
            // below are skipped.
            proStressingBed.AppendFormat("\t\t\t<td> {0} </td>", converter.Convert(stressingBedSIA.DeformationCalculation, typeof(string),null,null));
            proStressingBed.Append("\t\t</tr>");

            if (stressingBedSIA.DeformationCalculation)
            {
                proStressingBed.Append("\t\t<tr>");
                proStressingBed.AppendFormat("\t\t\t<td>      {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_DefiningNumberUnit);
                proStressingBed.AppendFormat("\t\t\t<td> {0} </td>", new DefiningNumberUnitsBlockConverter().Convert(stressingBedSIA.DefiningNumberOfUnits, typeof(string), null, null));
                proStressingBed.Append("\t\t</tr>");

                // The unit count row appears only when the number of units is defined by the user,
                // and it prints NumberOfPrestressingUnits as it is, with no converter.
                if (stressingBedSIA.DefiningNumberOfUnits == TypeOfDefiningNumberOfUnits.ByUser)
                {
                    proStressingBed.Append("\t\t<tr>");
                    proStressingBed.AppendFormat("\t\t\t<td>      {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_StressingBedNumberOfPrestressingUnits);
                    proStressingBed.AppendFormat("\t\t\t<td> {0} </td>", stressingBedSIA.NumberOfPrestressingUnits);
                    proStressingBed.Append("\t\t</tr>");
                }

                proStressingBed.Append("\t\t<tr>");
                proStressingBed.AppendFormat("\t\t\t<td>      {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_StressingBedTShorteningStressingBedDueStressingAllPrestressingUnits);
                proStressingBed.AppendFormat("\t\t\t<td> {0} {1} </td>", consShortConv.Convert(stressingBedSIA.ShorteningStressingBedDueStressingAllPrestressingUnits, typeof(double), null, null), consShortConv.Convert(stressingBedSIA.ShorteningStressingBedDueStressingAllPrestressingUnits, typeof(string), "signOnly", null));
                proStressingBed.Append("\t\t</tr>");
            }

            proStressingBed.Append("\t\t<tr>");
            // The anchorage set row is written for every bed, whatever the option flags are.
            proStressingBed.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_StressingBedAnchorageSet);
            proStressingBed.AppendFormat("\t\t\t<td> {0} {1} </td>", consShortConv.Convert(stressingBedSIA.AnchorageSet, typeof(double), null, null), consShortConv.Convert(stressingBedSIA.AnchorageSet, typeof(string), "signOnly", null));
            proStressingBed.Append("\t\t</tr>");

            proStressingBed.Append("\t\t<tr>");
            proStressingBed.AppendFormat("\t\t\t<td> {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_StressingBedTemperatureCalculation);
            proStressingBed.AppendFormat("\t\t\t<td> {0} </td>", converter.Convert(stressingBedSIA.TemperatureCalculation, typeof(string), null, null));
            proStressingBed.Append("\t\t</tr>");

            // With temperature calculation switched on, three rows follow: the coefficient, Tmax
            // and T0.
            if (stressingBedSIA.TemperatureCalculation)
            {
                proStressingBed.Append("\t\t<tr>");
                proStressingBed.AppendFormat("\t\t\t<td>      {0} </td>", PrideZa.Translation.Resources.StressingBedDictionary_StressingBedTemperatureCoeff);
                proStressingBed.AppendFormat("\t\t\t<td> {0} {1} </td>", consShortConvAlfa.Convert(stressingBedSIA.TemperatureCoeff, typeof(double), null, null), consShortConvAlfa.Convert(stressingBedSIA.TemperatureCoeff, typeof(string), "signOnly", null));
                proStressingBed.Append("\t\t</tr>");

                proStressingBed.Append("\t\t<tr>");
                // The Tmax and T0 labels come from the subscript helper instead of the translation
                // resources.
                proStressingBed.AppendFormat("\t\t\t<td>      {0} </td>", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("T", "max"));
                proStressingBed.AppendFormat("\t\t\t<td> {0} {1} </td>", temperatureConverter.Convert(stressingBedSIA.TemperatureTmax, typeof(double), null, null), temperatureConverter.Convert(stressingBedSIA.TemperatureTmax, typeof(string), "signOnly", null));
                proStressingBed.Append("\t\t</tr>");

                proStressingBed.Append("\t\t<tr>");
                proStressingBed.AppendFormat("\t\t\t<td>      {0} </td>", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("T", "0"));
                proStressingBed.AppendFormat("\t\t\t<td> {0} {1} </td>", temperatureConverter.Convert(stressingBedSIA.TemperatureT0, typeof(double), null, null), temperatureConverter.Convert(stressingBedSIA.TemperatureT0, typeof(string), "signOnly", null));
                proStressingBed.Append("\t\t</tr>");
            }

            // Closes the tbody, table and div opened at the top, so the markup stays balanced
            // whichever optional rows were written.
            proStressingBed.AppendLine("\t</tbody>");
            proStressingBed.AppendLine("</table></div>");

            // The heading is the translated stressing bed title, a space, then the bed's Name; for
            // example, the title "Stressing bed" and the Name "B1" give "Stressing bed B1".
            AddText(proStressingBed.ToString(), PrideZa.Translation.Resources.StressingBedDictionary_StressingBed + " " + stressingBedSIA.Name);
        }
    }
}
