/*
 * Fills a protocol chapter with the reinforcement tables of a section whenever its DataContext
 * changes to an IReinforcedSection. The handler adds the tables in this order: weight, slab
 * layers, all longitudinal bars, stirrups with their vertexes, and links. Each table is built by
 * an HtmlTable subclass that receives this chapter's Resources. Any other DataContext value adds
 * nothing.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.Services.Concrete.ReinforcedSection;
using PrideZa.Translation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableReinforcement : HtmlProtocolChapter
    {
        public HtmlTableReinforcement()
        {
            DataContextChanged += OnDataContextChanged;

            // The reinforcement-section resource dictionary is merged into Resources here, before
            // any table is built, because every child table is given this same Resources instance.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(@"pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ReinfSectionPresentations/ReinfSectionDictionary.xaml") });
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            IReinforcedSection reinfSection = this.DataContext as IReinforcedSection;
            if (reinfSection == null)
            {
                return;
            }

            ReinforcementWeight();

            // Tracks whether the longitudinal-reinforcement title is still free. Once the slab
            // layer table has used it, the bars table is added with a null title, so the heading
            // appears only once.
            bool isLongReinfSection = true;
            if (reinfSection.LongReinf.Groups.Any(l => l is IReinfBarsGroupUniformTwoWaySlab))
            {
                HtmlTable table = new HtmlTableSlabReinforcementLayers(reinfSection.LongReinf.Groups.Where(l => l is IReinfBarsGroupUniformTwoWaySlab), Resources);

                SimpleTable t = table.Table();
                if (t != null)
                {
                    AddTable(t, PrideZa.Translation.Resources.ReinfSectionDictionary_longReinf, hasSpaceBefore: true, hasTitle: true);
                    isLongReinfSection = false;
                }
            }

            // Bars from every group are collected, including the slab groups already shown as
            // layers above, so those bars also appear in the bars table.
            List<IReinfBarBase> bars = new List<IReinfBarBase>();
            foreach (IReinfBarsGroupBase group in reinfSection.LongReinf.Groups)
            {
                foreach (IReinfBarBase bar in group.Bars)
                {
                    bars.Add(bar);
                }
            }

            if (bars.Count > 0)
            {
                HtmlTable htmlBars = new HtmlTableReinforcementBars(bars, Resources);
                SimpleTable t = htmlBars.Table();
                if (t != null)
                {
                    AddTable(t, (isLongReinfSection)? PrideZa.Translation.Resources.ReinfSectionDictionary_longReinf: null, hasSpaceBefore: true, hasTitle: true);
                }
            }

            if (reinfSection.ShearReinf != null)
            {
                if (reinfSection.ShearReinf.Stirrups != null && reinfSection.ShearReinf.Stirrups.Count > 0)
                {
                    HtmlTable htmlStirrups = new HtmlTableStirrups(reinfSection.ShearReinf.Stirrups, Resources);
                    AddTable(htmlStirrups.Table(), PrideZa.Translation.Resources.ReinfSectionDictionary_stirrups, hasSpaceBefore: true, hasTitle: true);

                    // The vertex table is built only when stirrups exist. It is added right after
                    // the stirrup table and has no title of its own.
                    SimpleTable tStResults = new HtmlTableStirrupsVertexes(reinfSection.ShearReinf, Resources).Table();
                    if (tStResults != null)
                    {
                        AddTable(tStResults, hasSpaceBefore: true, hasTitle: true);
                    }
                }

                if (reinfSection.ShearReinf.LoopedBars != null && reinfSection.ShearReinf.LoopedBars.Count > 0)
                {
                    HtmlTable htmlLinks = new HtmlTableLinks(reinfSection.ShearReinf.LoopedBars, Resources);
                    AddTable(htmlLinks.Table(), PrideZa.Translation.Resources.ReinfSectionDictionary_links, hasSpaceBefore: true, hasTitle: true);
                }
            }
        }

        /// <summary>
        /// Reads DataContext itself instead of taking the section as an argument, so it adds
        /// nothing when DataContext is not a reinforced section. The weight table goes in without a
        /// title.
        /// </summary>
        private void ReinforcementWeight()
        {
            IReinforcedSection reinfSection = this.DataContext as IReinforcedSection;
            if (reinfSection == null)
            {
                return;
            }

            HtmlTable htmlWeight = new HtmlTableReinforcementWeight(reinfSection, this.Resources);
            SimpleTable tWeight = htmlWeight.Table();
            if (tWeight != null)
            {
                AddTable(tWeight, hasSpaceBefore: true);
            }
        }
    }
}
