/*
 * Fills a chapter with short- and long-term loss tables for one tendon once its data context is
 * set to a TendonResultViewModelSIA. An error table comes first when the short-term loss result is
 * not Ok, then the first stress check. Every further table needs an Ok result. Post-tensioned and
 * pretensioned tendons then take parallel branches, each with its own check, info and short-term
 * tables, and the pretensioned branch adds transmission lengths at both ends. In both branches,
 * each short-term loss point is combined with the stage stresses to make one short-term row and,
 * when a long-term stress is known, one long-term row.
 */
using GALVENO.Results.Checks;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	public class ChapterTendonResultLossesSIA : HtmlProtocolChapter
    {
		public ChapterTendonResultLossesSIA()
		{
			// Content is built from DataContext, so nothing is added until a context is assigned.
			DataContextChanged += OnDataContextChanged;
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ChapterTendonResultLossesSIA).SetItemsSource();
		}

		private void SetItemsSource()
		{
			TendonResultViewModelSIA vm = DataContext as TendonResultViewModelSIA;

			Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml") });

			// The error table explains a failed short-term loss check and is added only in that
			// case.
			if (vm.TendonResult.ResultSTL != CheckResult.Ok)
			{
				var tableError = new HtmlTableShortTermLossesErrorInfoSIA(Resources, vm.TendonResult).Table();
				if (tableError != null)
					AddTable(tableError);
			}

			var tableCheck1 = new HtmlTableShortTermLossesStressCheck1SIA(Resources, vm.TendonResult).Table();
			if (tableCheck1 != null)
			{
				AddTable(tableCheck1, title: Resources["Check1"] as string);
			}

			// Only an Ok short-term result leads on to the stage-based tables; otherwise the
			// chapter ends after the first check.
			if (vm.TendonResult.ResultSTL == CheckResult.Ok)
			{
				// Any tendon that is not an IPretensionedTendon takes the post-tensioned path.
				if (!(vm.Tendon is IPretensionedTendon))
				{
					var tableCheck2 = new HtmlTableShortTermLossesStressCheckSIA(Resources, vm.TendonResult).Table();
					if (tableCheck2 != null)
					{
						AddTable(tableCheck2, addSpace: false, title: Resources["Check2"] as string);
					}

					var tableInfo = new HtmlTableShortTermLossesInfoSIA(Resources, vm.TendonResult, vm.Tendon);
					if (tableInfo != null)
					{
						AddText(Resources["Information"] as string, inH: 5);
						AddText(tableInfo.GetTable().ToString());
					}

					List<IShortTermLosses> listSTL = new List<IShortTermLosses>();
					List<LongTermLossesVM> listLTL = new List<LongTermLossesVM>();

					foreach (var ltl in vm.ListShortTermLosses)
					{
						// Without a stage result, the row keeps the point's own transfer stress, a
						// SigmaP of negative infinity and no long-term stress. With a stage
						// result, all three values are recomputed below.
						double SigmaP = vm.TendonResult.StageResult != null ? +double.NaN : double.NegativeInfinity;
						double SigmaTransfer = ltl.SigmaTransfer;
						double SigmaLTL = +double.NaN;
						if (vm.TendonResult.StageResult != null)
						{
							Tuple<double, double> tendonStress = vm.TendonResult.StageResult.GetStress(ltl.Point.Position);

							// Example: a stage stress Item1 of 1200 and a point transfer stress of
							// 1100 give SigmaP = 100 and SigmaTransfer = 1200. A non-NaN Item2 of
							// 80 overrides this to SigmaP = 80 and SigmaTransfer = 1100 + 80 =
							// 1180.
							SigmaP = tendonStress.Item1 - ltl.SigmaTransfer;
							SigmaTransfer = tendonStress.Item1;
							if (!double.IsNaN(tendonStress.Item2))
							{
								SigmaP = tendonStress.Item2;
								SigmaTransfer = ltl.SigmaTransfer + SigmaP;
							}

							// The long-term stress comes from the separate long-term stage result
							// at the same position; without that result it stays NaN.
							tendonStress = vm.TendonResult.StageResultLTL != null ? vm.TendonResult.StageResultLTL.GetStress(ltl.Point.Position) : null;
							SigmaLTL = tendonStress != null ? tendonStress.Item1 : +double.NaN;

							// A point whose transfer stress is within 1e-9 of zero is shown with
							// zero stresses and no long-term stress, so it gets no long-term row.
							if (ltl.SigmaTransfer.IsZero(1e-9))
							{
								SigmaTransfer = 0;
								SigmaP = 0;
								SigmaLTL = +double.NaN;
							}
						}
						ShortTermLossesPostten stl = new ShortTermLossesPostten(ltl, SigmaP, SigmaTransfer, SigmaLTL);
						listSTL.Add(stl);

						// NaN marks a missing long-term stress, so only points that have a value
						// reach the long-term table.
						if (!double.IsNaN(SigmaLTL))
							listLTL.Add(new LongTermLossesVM() { Position = ltl.Point.Position, SigmaTransfer = SigmaTransfer, SigmaLTL = SigmaLTL });
					}

					var tableSTL = new HtmlTableShortTermLosses(Resources, listSTL).Table();
					if (tableSTL != null)
					{
						AddTable(tableSTL, title: Resources["STLHeader"] as string);
					}

					// The long-term table is left out entirely when no point had a long-term
					// stress.
					if (listLTL.Any())
					{
						var tableLTL = new HtmlTableLongTermLosses(Resources, listLTL).Table();
						if (tableLTL != null)
						{
							AddTable(tableLTL, title: Resources["LTLHeader"] as string);
						}
					}
				}
				else
				{
					// The pretensioned branch uses its own check table and title in place of the
					// second post-tensioned stress check.
					var tableCheck2 = new HtmlTableShortTermLossesStressCheckPretenSIA(Resources, vm.TendonResult).Table();
					if (tableCheck2 != null)
					{
						AddTable(tableCheck2, title: Resources["CheckPreten"] as string);
					}

					var tableInfo = new HtmlTableShortTermLossesInfoPretenSIA(Resources, vm.TendonResult, vm.Tendon);
					if (tableInfo != null)
					{
						AddText(Resources["Information"] as string, inH: 5);
						AddText(tableInfo.GetTable().ToString());
					}

					// Transmission lengths at the begin and end are reported separately, each
					// under its own title.
					var tableTrLenghtBegin = new HtmlTableTransmissionLengthSIA(Resources, vm.TendonResult.TransmissionLengthBegin).Table();
					if (tableTrLenghtBegin != null)
						AddTable(tableTrLenghtBegin, title: Resources["TransmissionLengthBegin"] as string);

					var tableTrLenghtEnd = new HtmlTableTransmissionLengthSIA(Resources, vm.TendonResult.TransmissionLengthEnd).Table();
					if (tableTrLenghtEnd != null)
						AddTable(tableTrLenghtEnd, title: Resources["TransmissionLengthEnd"] as string);

					List<IShortTermLosses> listSTL = new List<IShortTermLosses>();
					List<LongTermLossesVM> listLTL = new List<LongTermLossesVM>();

					foreach (var ltl in vm.ListShortTermLosses)
					{
						// The stress derivation is the same as in the post-tensioned loop; only
						// the row type ShortTermLossesPreten and the table that lists it differ.
						double SigmaP = vm.TendonResult.StageResult != null ? +double.NaN : double.NegativeInfinity;
						double SigmaTransfer = ltl.SigmaTransfer;
						double SigmaLTL = +double.NaN;
						if (vm.TendonResult.StageResult != null)
						{
							Tuple<double, double> tendonStress = vm.TendonResult.StageResult.GetStress(ltl.Point.Position);

							SigmaP = tendonStress.Item1 - ltl.SigmaTransfer;
							SigmaTransfer = tendonStress.Item1;
							if (!double.IsNaN(tendonStress.Item2))
							{
								SigmaP = tendonStress.Item2;
								SigmaTransfer = ltl.SigmaTransfer + SigmaP;
							}

							tendonStress = vm.TendonResult.StageResultLTL != null ? vm.TendonResult.StageResultLTL.GetStress(ltl.Point.Position) : null;
							SigmaLTL = tendonStress != null ? tendonStress.Item1 : +double.NaN;

							if (ltl.SigmaTransfer.IsZero(1e-9))
							{
								SigmaTransfer = 0;
								SigmaP = 0;
								SigmaLTL = +double.NaN;
							}
						}
						ShortTermLossesPreten stl = new ShortTermLossesPreten(ltl, SigmaP, SigmaTransfer, SigmaLTL);
						listSTL.Add(stl);

						if (!double.IsNaN(SigmaLTL))
							listLTL.Add(new LongTermLossesVM() { Position = ltl.Point.Position, SigmaTransfer = SigmaTransfer, SigmaLTL = SigmaLTL });
					}

					var tableSTL = new HtmlTableShortTermLossesPreten(Resources, listSTL).Table();
					if (tableSTL != null)
					{
						AddTable(tableSTL, title: Resources["STLHeader"] as string);
					}

					if (listLTL.Any())
					{
						var tableLTL = new HtmlTableLongTermLosses(Resources, listLTL).Table();
						if (tableLTL != null)
						{
							AddTable(tableLTL, title: Resources["LTLHeader"] as string);
						}
					}
				}
			}
		}
	}
}
