/*
 * Builds the chapter of recalculated column internal forces, plus a small holder for
 * nominal-curvature values. On each data-context change the chapter goes through the column-force
 * results of the check list and keeps only the fundamental and accidental ULS combinations. It
 * writes the chapter heading once, before the first kept result. For each kept result it adds the
 * recalculated forces table, then a nonconformity table if one is needed, then the imperfection
 * table and the second-order table when those were calculated. Both resource dictionaries are
 * merged in the constructor, before any data context arrives.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.Analysis;

using System;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    class ChapterColumnForcesSia : HtmlProtocolChapter
    {
        public ChapterColumnForcesSia() : base()
        {
            DataContextChanged += OnDataContextChanged;

            // Merging here, once per instance, means the dictionaries are already present when the
            // first DataContextChanged handler builds its tables.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(@"pack://application:,,,/CI.ConcServicePresentation;component/" + @"Presenters/ResultsPresentations/DictionaryConcreteResults.xaml") }); 
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(@"pack://application:,,,/CI.ConcServicePresentation;component/" + @"Presenters/ResultsPresentationSIA/DictionaryConcreteResultsSiaString.xaml") });        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The new value is read from the event arguments rather than from DataContext; any
            // value that is not a ResultCheckViewModel becomes null.
            var result = e.NewValue as ResultCheckViewModel;

            // Records whether the heading still has to be written. It is cleared only after a
            // combination passes the switch, so combinations that are skipped never write the
            // heading. If no combination qualifies, the chapter stays empty.
            bool firstChapterName = true;
            
            // When the result is not IResListChecks, the ?. yields null and the foreach goes over
            // an empty sequence.
            foreach (var item in (result?.Result as IResListChecks)?.CombiResults.OfType<IResColumnForcesSia>() ?? Enumerable.Empty<IResColumnForcesSia>())
            {
                if(item is null)
                {
                    continue;
                }

                string nameHeaderTable=string.Empty;
                // Only ULSFundamental and ULSAccidental get a header. Any other combination type
                // skips the whole item through continue, so no tables are added for it.
                switch (item.CombiType)
                {
                    case CombinationType.ULSFundamental:
                        nameHeaderTable = PrideZa.Translation.Resources.DictionaryConcreteResultsString_headerTableULSFundamental;
                        break;                        
                    case CombinationType.ULSAccidental:
                        nameHeaderTable = PrideZa.Translation.Resources.DictionaryConcreteResultsString_headerTableULSAccidental;
                        break;
                    default:
                        continue;
                }

                if (firstChapterName)
                {
                    AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameRecalculationInternalForces, 1);
                }
                firstChapterName = false;
                

                var table = new HtmlTableResRecalcForcesColumnSia(item, Resources).Table();
                AddTable(table, nameHeaderTable, sorttable: false, needTransposition: true);

                // A nonconformity table appears only when the view model asks for nonconformities
                // and the section holds at least one item; with zero items no empty table is
                // written.
                if (result.AddNonConformities)
                {
                    if (item.NonConformityInSection.Items.Count > 0)
                    {
                        var nonconformity = result.Setup.NonConformity;
                        AddText(ProtocolHelpersCs.WriteNonconformityTable(item.NonConformityInSection, result.Setup.NonConformity,
                            true, true).ToString(),
                            PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                    }
                }

                // The imperfection and second-order tables are independent of each other. Either,
                // both or neither may follow the forces table, and when both are present they
                // appear in this order.
                if (item.GeomImperfectionCalculated)
                {
                    var t = new HtmlTableResGeomImperfectionColumnSia(item, Resources).Table();
                    AddTable(t, PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_TableNameGeomImperfectionSia, sorttable: false, needTransposition: true);
                }

                if (item.SecondOrderCalculated)
                {
                    var t = new HtmlTableResSecondOrderColumnSia(item, Resources).Table();
                    AddTable(t, PrideZa.Translation.Resources.DictionaryConcreteResultsSiaString_TableNameSecondOrderEffectSia, sorttable: false, needTransposition: true);
                }
            }
        }
    }

    /// <summary>
    /// Copies the nominal-curvature values of one result so they can be shown in a table. A null
    /// result sets each double value to NaN instead of copying it.
    /// </summary>
    class HtmlTableResGeomImperfectionColumnSiaVM
    {
        internal HtmlTableResGeomImperfectionColumnSiaVM(IResNominalCurvatureSia result)
        {
            if (result is not null)
            {
                this.Length = result.Length;
                this.Lcr = result.Lcr;
                this.AlphaI = result.AlphaI;
                this.AlphaIM = result.AlphaIM;
                this.M = result.M;
                this.D= result.D;
            }
            else
            {
                this.Length = double.NaN;
                this.Lcr = double.NaN;
                this.AlphaI = double.NaN;
                this.AlphaIM = double.NaN;                
                this.D =  double.NaN;
            }
        }

        internal string Axis { get; set; }
        internal double Length { get; set; }
        internal double Lcr { get; set; }
        internal double AlphaI { get; set; }
        internal double AlphaIM { get; set; }
        internal int M { get; set; }
        internal double D { get; set; }        
    }
}
