/*
 * Builds an overview chapter that lists many design members in one table. The constructor stores
 * the flag and the sequence, merges the same two XAML resource dictionaries and then adds a table.
 * When disableRcsCheck is false the table comes from HtmlTableSetupListControl; when it is true it
 * comes from HtmlTableSetupListControlNoRcs, which lacks the check value and result columns.
 */
using System;
using System.Collections.Generic;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using PrideZa.Translation;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.UI.Services.Converters;

namespace GALVENO.UI.Services.Prestress
{
	public class ChapterProtocolOverView : HtmlProtocolChapter
	{
		IEnumerable<DesignMemberViewModel> designMemberViewModels;
		bool disableRcsCheck;

		public ChapterProtocolOverView(bool disableRcsCheck, IEnumerable<DesignMemberViewModel> designMemberViewModels)
		{
			this.designMemberViewModels = designMemberViewModels;
			this.disableRcsCheck = disableRcsCheck;
			SetItemsSource();
		}

		void SetItemsSource()
		{
			this.Resources.MergedDictionaries.Add(new ResourceDictionary()
			{
				Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml")
			});

			this.Resources.MergedDictionaries.Add(new ResourceDictionary()
			{
				Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/Ec2/DictionaryTendonDesignerEc2.xaml")
			});

			// This test is the reverse of the one in ChapterProtocolDesignBeam, so here false
			// selects the fuller table. An empty sequence yields a null table, and then nothing is
			// added.
			if (!disableRcsCheck)
			{
				SimpleTable tableRes = new HtmlTableSetupListControl(Resources, designMemberViewModels).Table();

				if (tableRes != null)
					AddTable(tableRes);
			}
			else
			{
				SimpleTable tableRes = new HtmlTableSetupListControlNoRcs(Resources, designMemberViewModels).Table();

				if (tableRes != null)
					AddTable(tableRes);
			}
		}
	}
}
