using CI.Common.UnitConverters;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
	using Analysis = GALVENO.Analysis;

	/// <summary>
	/// The chapter with the prestressing stresses after long-term losses
	/// </summary>
	public class ChapterPrestressingAfterLongTermLosses : HtmlProtocolChapter
	{
		/// <summary>
		/// Initializes instance of the <see cref="ChapterPrestressingAfterLongTermLosses"/> class.
		/// </summary>

		public ChapterPrestressingAfterLongTermLosses() : base()
		{
			DataContextChanged += OnDataContextChanged;
		}

		/// <summary>
		/// Called when [data context changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ChapterPrestressingAfterLongTermLosses).SetItemsSource();
		}

		/// <summary>
		/// Builds one table per block of up to seven distinct times, each holding one row per
		/// tendon.
		/// </summary>
		private void SetItemsSource()
		{
			Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml") });
			// Any data context that is not an IList of InputLoadInComponent leaves the chapter
			// without tables.
			var inputLoadsInComponents = DataContext as IList<InputLoadInComponent>;
			if (inputLoadsInComponents != null && inputLoadsInComponents.Any())
			{
				// Times are deduplicated and sorted ascending, so the columns run in chronological
				// order.
				List<double> times = inputLoadsInComponents.Select(c => c.Time).Distinct().OrderBy(c => c).ToList();
				var tendons = new List<int>();

				// A load can name several components, so the tendon list is flattened and then
				// deduplicated.
				inputLoadsInComponents.ForEach(c => tendons.AddRange(c.ComponentId));
				tendons = tendons.Distinct().ToList();

				// Only the first table carries the caption; it covers times 0 to 6.
				var subtimes = times.GetRange(0, Math.Min(7,times.Count));
				if (subtimes != null && subtimes.Any())
				{
					// Create Table
					SimpleTable table = new HtmlTablePrestressingAfterLongTermLosses(inputLoadsInComponents, tendons, subtimes, Resources).Table();

					// The Caption and table
					if (table != null)
						AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressAfterLongTermLosses);
				}

				// Every later block of seven gets its own uncaptioned table. With 14 times, range
				// is 2; block 2 starts at 14 with zero items and is skipped by the Any check.
				int range = times.Count / 7;
				for (int i = 1; i <= range; i++)
				{
					subtimes = times.GetRange(i * 7, Math.Min(7, times.Count-i * 7));
					if (subtimes != null && subtimes.Any())
					{
						// Create Table
						SimpleTable table = new HtmlTablePrestressingAfterLongTermLosses(inputLoadsInComponents, tendons, subtimes, Resources).Table();

						// The Caption and table
						if (table != null)
							AddTable(table, null);
					}
				}
			}
		}
	}
}
