/*
 * Builds a protocol chapter for one design member. The constructor stores its arguments and fills
 * the chapter at once: it merges two XAML resource dictionaries from the GALVENO.PrestressUI
 * assembly, then adds one table. The disableRcsCheck flag picks HtmlTableNoRcs when true and
 * HtmlTableRcs when false; each builds a one-row table for the member.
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
	public class ChapterProtocolDesignBeam : HtmlProtocolChapter
	{
		bool disableRcsCheck;
		DesignMemberViewModel designMemberViewModel;

		public ChapterProtocolDesignBeam(bool disableRcsCheck, DesignMemberViewModel designMemberViewModel)
		{
			this.disableRcsCheck = disableRcsCheck;
			this.designMemberViewModel = designMemberViewModel;
			// Both fields must be set before this call, because SetItemsSource reads them.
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

			// The dictionaries are merged before either table is built, so the Resources handed to
			// the table already hold their entries; HtmlTableRcs reads its "Value" header from
			// them. A null member yields a null table, and the chapter then gets no table.
			if (disableRcsCheck)
			{
				SimpleTable tableRes = new HtmlTableNoRcs(Resources, designMemberViewModel).Table();

				if (tableRes != null)
					AddTable(tableRes);
			}
			else
			{
				SimpleTable tableRes = new HtmlTableRcs(Resources, designMemberViewModel).Table();

				if (tableRes != null)
					AddTable(tableRes);
			}
		}
	}
}
