/*
 * Writes the initial state of the cross-section as one table per load combination. Used as a
 * standalone chapter, a data-context change merges the concrete-results string dictionary and
 * passes the view model's result and reference points to the static Body. Other chapters call Body
 * directly, with their own chapter as the target. Body adds the chapter heading and then, for each
 * combination that passes the filter, builds a table from that combination's initial-state
 * history. Each table is titled with a prefix followed by a readable combination name.
 */
using GALVENO.Analysis;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    public class ChapterInitialStateOfCSSSIA : HtmlProtocolChapter
    {
        public ChapterInitialStateOfCSSSIA() : base()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender,
                DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterInitialStateOfCSSSIA).SetItemsSource();
        }

        private void SetItemsSource()
        {
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            { Source = new Uri(@"pack://application:,,,/CI.ConcServicePresentation;component/" +
                @"Presenters/ResultsPresentations/DictionaryConcreteResultsString.xaml") });

            ResultCheckViewModel resResult = DataContext as ResultCheckViewModel;
            var resInitialStateOfCrossSection = resResult.Result as ResInitialStateOfCrossSection;

            Body(resResult, resInitialStateOfCrossSection, this, Resources, resResult.ReferencePoints);
        }

        /// <summary>
        /// Writes into htmlProtocolChapter, which may be a different chapter from the one that
        /// calls it. resources and referencePoints go straight to the table presenter. The heading
        /// is added even when no combination produces a table.
        /// </summary>
        public static void Body(ResultCheckViewModel result, ResInitialStateOfCrossSection resInitialStateOfCrossSection, HtmlProtocolChapter htmlProtocolChapter, ResourceDictionary resources, System.Collections.Generic.IDictionary<double, Point> referencePoints)
        {
            htmlProtocolChapter.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.InitialStateOfCrossSection, 1);
           
            var combinations = resInitialStateOfCrossSection.GetCombinations();

            var times = resInitialStateOfCrossSection.GetTimes();            
            foreach (var item in combinations)
            {
                //filter result
                if (Filtr(item))
                {
                    // For each combination, its own initial-state history is fetched again from
                    // the result, so every table shows a single combination.
                    var listInitialState = resInitialStateOfCrossSection.GetHistoryComponentInitial(item);
                   
                 
                    var simpleTable = new GALVENO.ConcServicePresentation.Presenters.HtmlTableinitialStateOfCSS(resources, listInitialState, referencePoints).Table();
                    if (simpleTable is not null)
                    {
                        // For example, SLSFrequent gives the ResultCombination text followed
                        // directly by the Frequent text, with no separator added here.
                        var name = ActualResutlCombinationName(item);
                        var nameChapter = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + name;
                        htmlProtocolChapter.AddTable(simpleTable, nameChapter, sorttable: false, needTransposition: true);
                    }
                }
            }         
        }
              
        /// <summary>
        /// Maps a combination type to its display text. The sup and inf variants reuse the base
        /// text with ",sup" or ",inf" added, so SLSCharacteristicInf gives the Characteristic text
        /// plus ",inf". None, or any type not listed, gives an empty string. Body never reaches the
        /// sup and inf cases, because Filtr rejects them first.
        /// </summary>
        private static string ActualResutlCombinationName(CombinationType combiType)
        {
            switch (combiType)
            {
                case CombinationType.ULSAccidental:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Accidental;
                case CombinationType.ULSFundamental:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Fundamental;
                case CombinationType.ULSFatigue:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Fatigue;
                case CombinationType.ULSFatigueCyclicCombi:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.FatigueCyclicCombi;
                case CombinationType.SLSFrequent:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Frequent;
                case CombinationType.SLSCharacteristic:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Characteristic;
                case CombinationType.SLSQuasipermanent:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.QuasiPermanent;
                case CombinationType.SLSFrequentSup:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Frequent + ",sup";
                case CombinationType.SLSCharacteristicSup:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Characteristic + ",sup";
                case CombinationType.SLSQuasipermanentSup:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.QuasiPermanent + ",sup";
                case CombinationType.SLSFrequentInf:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Frequent + ",inf";
                case CombinationType.SLSCharacteristicInf:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Characteristic + ",inf";
                case CombinationType.SLSQuasipermanentInf:
                    return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.QuasiPermanent + ",inf";
                case CombinationType.None:
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns false for exactly the six SLS sup and inf combinations, and true for every other
        /// type, including None and all ULS types.
        /// </summary>
        private static bool Filtr(CombinationType combiType)
        {
            switch (combiType)
            {                                                
                case CombinationType.SLSFrequentSup:                    
                    return false;  
                case CombinationType.SLSCharacteristicSup:
                    return false;
                case CombinationType.SLSQuasipermanentSup:
                    return false;                
                case CombinationType.SLSFrequentInf:
                    return false;
                case CombinationType.SLSCharacteristicInf:
                    return false;
                case CombinationType.SLSQuasipermanentInf:
                    return false;
                default:
                    return true;
            }
        }
        
    }
}
