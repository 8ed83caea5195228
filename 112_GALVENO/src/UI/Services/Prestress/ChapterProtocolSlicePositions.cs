/*
 * Builds a chapter for check positions. It merges one XAML resource dictionary, adds a heading
 * taken from that dictionary's "Positions" entry, and then adds a table from HtmlSlicePosition, or
 * no table when there are no positions.
 */
using System;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using PrideZa.Translation;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.UI.Services.Converters;

namespace GALVENO.UI.Services.Prestress
{
	public class ChapterProtocolSlicePositions : HtmlProtocolChapter
	{
		CheckPositionsViewModel checkPositionsViewModel;

		public ChapterProtocolSlicePositions(CheckPositionsViewModel checkPositionsViewModel)
		{
			this.checkPositionsViewModel = checkPositionsViewModel;
			SetItemsSource();
		}

		void SetItemsSource()
		{
			this.Resources.MergedDictionaries.Add(new ResourceDictionary()
			{
				Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml")
			});

			// This lookup relies on the dictionary merged just above. The as-string cast gives
			// null if the entry is not a string.
			AddChapterDestription(Resources["Positions"] as string, 1);

			SimpleTable tableRes = new HtmlSlicePosition(Resources, checkPositionsViewModel).Table();

			if (tableRes != null)
				AddTable(tableRes);
		}
	}
}
