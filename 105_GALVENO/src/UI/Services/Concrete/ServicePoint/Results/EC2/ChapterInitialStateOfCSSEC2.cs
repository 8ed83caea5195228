/*
 * Writes the EC2 initial-state-of-cross-section chapter of the HTML protocol: a heading, then for
 * each reported load combination a concrete table and a reinforcement table built from that
 * combination's history items. Body is static so that other chapters, such as the action-stages
 * chapter, can embed the same output into their own HtmlProtocolChapter. SetItemsSource is the
 * entry point when this class is the chapter itself. Filtr drops the sup/inf combination variants,
 * and ActualResutlCombinationName supplies the localized combination name used in each table
 * header.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using ServicePointResources = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
	public class ChapterInitialStateOfCSSEC2 : HtmlProtocolChapter
	{
		public ChapterInitialStateOfCSSEC2()
		{
			DataContextChanged += OnDataContextChanged;
		}

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((ChapterInitialStateOfCSSEC2) sender).SetItemsSource();
		}

		/// <summary>
		/// Runs on each DataContext change and assumes the DataContext is a ResultCheckViewModel
		/// whose Result is a ResInitialStateOfCrossSection, since both are used directly.
		/// </summary>
		private void SetItemsSource()
		{
			// The dictionary is merged before Body runs, so the Resources passed to the table
			// builders already contain it.
			Resources.MergedDictionaries.Add(new ResourceDictionary
			{
				Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResultsString.xaml")
			});
            var result = DataContext as ResultCheckViewModel;
			var resInitStateEC2 = result.Result as ResInitialStateOfCrossSection;
			Body(result, resInitStateEC2, this, Resources, result.ReferencePoints);
		}

		/// <summary>
		/// Combinations are visited in the order GetCombinations returns them. Both tables of a
		/// combination use the same history items and reference points, and each table is added
		/// only when its builder returns a non-null table, so a combination may contribute zero,
		/// one or two tables.
		/// </summary>
		public static void Body(ResultCheckViewModel result, ResInitialStateOfCrossSection resInitialStateOfCrossSection, HtmlProtocolChapter htmlProtocolChapter, ResourceDictionary resources, IDictionary<double, Point> referencePoints)
		{
            htmlProtocolChapter.AddChapterDestription(ServicePointResources.InitialStateOfCrossSection);//heading of chapter must alway be in protocol, no condition here bacause it is check from many components of setup such as active materials and thera are nonconformities. It is alsto order by results combination
			foreach (CombinationType combiType in resInitialStateOfCrossSection.GetCombinations())
            {
                // Sup/inf variants are skipped here; see Filtr.
                if (Filtr(combiType))
                {
                    var historyItems = resInitialStateOfCrossSection.GetHistoryComponentInitial(combiType);
				
                    var htmlTableCss = new HtmlTableinitialStateOfCSS(resources, historyItems, referencePoints).Table();
                    if (htmlTableCss != null)
                    {
                        var titleResCombi = ActualResutlCombinationName(combiType);
                        // The header is the ResultCombination text followed directly by the
                        // combination name, e.g. the Fundamental text for CombinationType.ULS; for
                        // Residual the name is empty, leaving only the prefix.
                        var tableHeader = ServicePointResources.ResultCombination + titleResCombi;
                        htmlProtocolChapter.AddTable(htmlTableCss, tableHeader);					
                    }
                    var htmlTable = new HtmlTableinitialStateOfReinforcement(resources, historyItems, referencePoints).Table();
                    if (htmlTable != null)
                    {
                        var titleResCombi = ActualResutlCombinationName(combiType);
                        htmlProtocolChapter.AddTable(htmlTable, ServicePointResources.ResultCombination + titleResCombi);
                    }
                }
			}

		}

		/// <summary>
		/// Maps a combination to its localized long name. The sup/inf variants reuse the base name
		/// with a suffix, e.g. FrequentSup gives the Frequent text followed by ",sup"; Residual and
		/// any unlisted member give an empty string.
		/// </summary>
		internal static string ActualResutlCombinationName(CombinationType combiType)
		{
			switch (combiType)
			{
				case CombinationType.Accidental:
				    return ServicePointResources.Accidental;
				case CombinationType.ULS:
				    return ServicePointResources.Fundamental;					
                case CombinationType.Fatigue:
                    return ServicePointResources.Fatigue;		
				case CombinationType.FatigueCyclicCombi:
                    return ServicePointResources.FatigueCyclicCombi;		
				case CombinationType.Frequent:
				    return ServicePointResources.Frequent;					
				case CombinationType.Characteristic:
				    return ServicePointResources.Characteristic;						
				case CombinationType.QuasiPermanent:
				    return ServicePointResources.QuasiPermanent;						
				case CombinationType.Fire:
				    return ServicePointResources.FireResistance;					
				case CombinationType.FrequentSup:
#pragma warning disable 618
                    return ServicePointResources.Frequent + ",sup";
				case CombinationType.CharacteristicSup:
						return ServicePointResources.Characteristic + ",sup";
				case CombinationType.QuasiPermanentSup:
						return ServicePointResources.QuasiPermanent + ",sup";
				case CombinationType.FrequentInf:
						return ServicePointResources.Frequent + ",inf";
				case CombinationType.CharacteristicInf:
						return ServicePointResources.Characteristic + ",inf";
				case CombinationType.QuasiPermanentInf:
						return ServicePointResources.QuasiPermanent + ",inf";
				case CombinationType.Residual:
					return string.Empty;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Maps a combination to its localized short label. Unlike ActualResutlCombinationName,
		/// each sup/inf variant has its own resource string instead of a suffix; Residual or an
		/// unlisted member yields an empty string.
		/// </summary>
		internal static string ResultCombinationShortName(CombinationType combiType)
		{
		    switch (combiType)
		    {
		        case CombinationType.Accidental:
		            return ServicePointResources.Convertor_Acc;
		        case CombinationType.ULS:
		            return ServicePointResources.Convertor_Fun;
		        case CombinationType.Fatigue:
		            return ServicePointResources.Convertor_Fat;
		        case CombinationType.FatigueCyclicCombi:
		            return ServicePointResources.Convertor_FatCyclic;
		        case CombinationType.Frequent:
		            return ServicePointResources.Convertor_Freq;
		        case CombinationType.Characteristic:
		            return ServicePointResources.Convertor_Char;
		        case CombinationType.QuasiPermanent:
		            return ServicePointResources.Convertor_Quasi;
		        case CombinationType.Fire:
		            return ServicePointResources.Convertor_Fire;
		        case CombinationType.FrequentSup:
#pragma warning restore 618
		            return ServicePointResources.Convertor_Freq_sup;
		        case CombinationType.CharacteristicSup:
		            return ServicePointResources.Convertor_Char_sup;
		        case CombinationType.QuasiPermanentSup:
		            return ServicePointResources.Convertor_Quasi_sup;
		        case CombinationType.FrequentInf:
		            return ServicePointResources.Convertor_Freq_inf;
		        case CombinationType.CharacteristicInf:
		            return ServicePointResources.Convertor_Char_inf;
		        case CombinationType.QuasiPermanentInf:
		            return ServicePointResources.Convertor_Quasi_inf;
		        case CombinationType.Residual:
		            return string.Empty;
		        default:
		            return string.Empty;
		    }
		}

		/// <summary>
		/// Returns false for the six sup/inf variants and true for every other combination, so Body
		/// reports only the base combinations.
		/// </summary>
		private static bool Filtr(CombinationType combiType)
		{
			if (combiType == CombinationType.FrequentSup)
				return false; 
			if (combiType == CombinationType.CharacteristicSup)
				return false;
			if (combiType == CombinationType.QuasiPermanentSup)
				return false;
			if (combiType == CombinationType.FrequentInf)
				return false;
			if (combiType == CombinationType.CharacteristicInf)
				return false;
			if (combiType == CombinationType.QuasiPermanentInf)
				return false;
			return true;
		}
	}
}
