/*
 * Writes a result chapter for one tendon when its data context is set to a
 * TendonResultViewModelSIA. The chapter holds a description, the tendon name, and a nested losses
 * chapter that receives the same view model.
 */
using GALVENO.Results.Checks;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using System;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	public class ChapterTendonResultSIA : HtmlProtocolChapter
    {
		public ChapterTendonResultSIA()
		{
			DataContextChanged += OnDataContextChanged;
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ChapterTendonResultSIA).SetItemsSource();
		}

		private void SetItemsSource()
		{
			TendonResultViewModelSIA vm = DataContext as TendonResultViewModelSIA;

			Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml") });

			AddChapterDestription(Resources["TendonResult"] as string);
			AddText((Resources["Tendon"] as string) + ":" + vm.Tendon.Name);

			// Assigning DataContext here triggers the nested chapter's own handler, which builds
			// the loss tables.
			var chapterShrinkageLosses = new ChapterTendonResultLossesSIA() { DataContext = vm };
			AddProtocolChapter(chapterShrinkageLosses);
		}
    }
}
