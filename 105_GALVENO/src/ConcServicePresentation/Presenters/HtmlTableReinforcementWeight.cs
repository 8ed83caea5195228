/*
 * Builds the single-row table of reinforcement weights for a section, plus two converters that
 * turn a mass into text and add a per-metre or per-square-metre unit when the unit sign is
 * requested. Table takes its values from ReinforcementWeightVM and returns null unless the view
 * model reports WeightOK. A ReinfSection2D gets per-area columns and any other section gets
 * per-length columns. Both end with a mass-per-concrete column.
 */
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using System.Collections.Generic;
using GALVENO.Services.Concrete.ReinforcedSection;
using static GALVENO.Extension;
using System;
using System.Globalization;
using System.Windows.Data;
using PrideZa.Translation;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    #region Converters
    /// <summary>
    /// Prevede delkovou hmotnost.
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    internal class MassConverter_L : IValueConverter
    {
        /// <summary>
        /// Adds "/m" to the unit only when the parameter asks for the unit sign, which makes the
        /// mass per metre of member length. Any other parameter, or none, returns the plain converted
        /// value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CI.Common.UnitConverters.MassConverter converter = new CI.Common.UnitConverters.MassConverter();
            object val = converter.Convert(value, targetType, parameter, culture);

            // The suffix is appended to the string from MassConverter. If that result is not a
            // string, the as cast gives null and only "/m" is returned.
            if (parameter != null && (parameter.ToString() == "signOnly" || parameter.ToString() == "htmlSign"))
            {
                return (val as string) + "/m";
            }

            return val;
        }

       
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CI.Common.UnitConverters.MassConverter converter = new CI.Common.UnitConverters.MassConverter();
            return converter.Convert(value, targetType, parameter, culture);
        }
    }

    /// <summary>
    /// Prevede plosnou hmotnost.
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    class MassConverter_LL : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CI.Common.UnitConverters.MassConverter converter = new CI.Common.UnitConverters.MassConverter();
            object val = converter.Convert(value, targetType, parameter, culture);

            // Only the parameters signOnly and htmlSign add "/m2"; any other parameter returns
            // MassConverter's value unchanged.
            if (parameter != null && (parameter.ToString() == "signOnly" || parameter.ToString() == "htmlSign"))
            {
                return (val as string) + "/m2";
            }

            return val;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CI.Common.UnitConverters.MassConverter converter = new CI.Common.UnitConverters.MassConverter();
            return converter.Convert(value, targetType, parameter, culture);
        }
    }
    #endregion converters


    public class HtmlTableReinforcementWeight : HtmlTable
    {
        private IReinforcedSection reinfSection;
        public HtmlTableReinforcementWeight(IReinforcedSection reinfSection, ResourceDictionary resources) : base(resources)
        {
            this.reinfSection = reinfSection;
        }

        public override SimpleTable Table()
        {
            // The view model computes every weight from the section. When WeightOK is false, no
            // columns are built and the method returns null.
            ReinforcementWeightVM vm = new ReinforcementWeightVM(this.reinfSection);
            if (vm.WeightOK)
            {
                List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
                // This is a check on the concrete type ReinfSection2D, not an interface, so only
                // that class and its subclasses get per-area units.
                if (reinfSection is ReinfSection2D)
                {
                    columns.Add(new TableColumnDefinition("ReinfWeight", PrideZa.Translation.Resources.ReinfSectionDictionary_longReinf, new MassConverter_LL()));
                    // For 2D sections, the stirrup and total columns appear only when
                    // StirrupWeight passes IsGreater(0.1, 1e-10). Otherwise only the longitudinal
                    // weight and the mass per concrete are shown.
                    if (vm.StirrupWeight.IsGreater(0.1, 1e-10))
                    {
                        columns.Add(new TableColumnDefinition("StirrupWeight", PrideZa.Translation.Resources.ReinfSectionDictionary_shearReinf, new MassConverter_LL()));
                        columns.Add(new TableColumnDefinition("TotalWeight", PrideZa.Translation.Resources.ReinfSectionDictionary_totalMass, new MassConverter_LL()));
                    }
                }
                else
                {
                    columns.Add(new TableColumnDefinition("ReinfWeight", PrideZa.Translation.Resources.ReinfSectionDictionary_longReinf, new MassConverter_L()));
                    // A NaN in BentUpWeight leaves its column out. For these sections the stirrup
                    // and total columns are always shown.
                    if (!double.IsNaN(vm.BentUpWeight))
                    {
                        columns.Add(new TableColumnDefinition("BentUpWeight", PrideZa.Translation.Resources.ReinfSectionDictionary_bentUpBars, new MassConverter_L()));
                    }
                    columns.Add(new TableColumnDefinition("StirrupWeight", PrideZa.Translation.Resources.ReinfSectionDictionary_shearReinf, new MassConverter_L()));
                    columns.Add(new TableColumnDefinition("TotalWeight", PrideZa.Translation.Resources.ReinfSectionDictionary_totalMass, new MassConverter_L()));
                }
                // Added for both section kinds, using a unit-weight converter instead of one of
                // the mass converters above.
                columns.Add(new TableColumnDefinition("TotalWeightInConcr", PrideZa.Translation.Resources.ReinfSectionDictionary_massPerConcrete, new CI.Common.UnitConverters.UnitWeightConverter()));

                // The single view model becomes the table's only row.
                return new SimpleTable(new List<ReinforcementWeightVM>() { vm }, columns);
            }

            return null;
        }
    }
}
