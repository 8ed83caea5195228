/*
 * Fills a protocol chapter with up to two tables, one of tendon bars and one of tendon-duct bars,
 * whenever the chapter's data context changes. The constructor subscribes to DataContextChanged
 * and merges the reinforcement-section resource dictionary. OnDataContextChanged flattens the bars
 * of every layer, passes them to HtmlTableReinforcementBars and adds each table that comes back.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Enables representation (in the HTML protocol) of the tendons and tendon ducts of the reinforced section.
    /// </summary>
    public class HtmlTableTendons : HtmlProtocolChapter
    {
        public HtmlTableTendons() : base()
        {
            // Because of this subscription, tables are built only when a data context is assigned
            // or replaced, not at construction.
            DataContextChanged += OnDataContextChanged;

            // The dictionary is merged before any table is built, so the element's Resources
            // passed to HtmlTableReinforcementBars already include it.
            Resources.MergedDictionaries.Add(new ResourceDictionary()
                { Source = new System.Uri($"pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ReinfSectionPresentations/ReinfSectionDictionary.xaml") });
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            IReinforcedSection reinforcedSection = DataContext as IReinforcedSection;
            if (reinforcedSection == null)
                return;
            // Both lists must be non-null: if either is null, no table is built, even when the
            // other list holds bars. Processing goes on when at least one of the lists has layers.
            if(reinforcedSection.TendonLayers == null || reinforcedSection.TendonDuctLayers == null )
                return;
            if (reinforcedSection.TendonLayers.Count < 1 && reinforcedSection.TendonDuctLayers.Count < 1)
                return;

            // Bars from all tendon layers go into one list, so a single table covers every layer.
            IList<IReinfBarBase> allBars = new List<IReinfBarBase>();
            foreach (var layer in reinforcedSection.TendonLayers)
            {
                foreach (var bar in layer.Bars)
                {
                    allBars.Add(bar);
                }
            }
            if (allBars.Count > 0)
            {
                var table = new HtmlTableReinforcementBars(allBars, Resources).Table();
                if(table!=null)
                    AddTable(table, PrideZa.Translation.Resources.ReinfSectionDictionary_tendons);
            }


            // A fresh list is used for the ducts so that the tendon bars do not reappear in the
            // duct table.
            allBars = new List<IReinfBarBase>();
            foreach (var layer in reinforcedSection.TendonDuctLayers)
            {
                foreach (var bar in layer.Bars)
                {
                    allBars.Add(bar);
                }
            }
            if (allBars.Count > 0)
            {
                var table = new HtmlTableReinforcementBars(allBars, Resources).Table();
                if (table != null)
                    AddTable(table, PrideZa.Translation.Resources.ReinfSectionDictionary_tendonDucts);
            }
        }
    }
}
