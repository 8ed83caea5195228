/*
 * Shows construction stages as a chapter whose content comes from its DataContext. The constructor
 * subscribes to DataContextChanged, and each change runs SetItemsSource. That method adds a
 * heading; when the context is a non-empty IList of IConstructionStage, it also merges a resource
 * dictionary and adds a stages table. ProtocolConstructionStages creates this chapter and sets the
 * DataContext as its last step, which triggers the content.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using SyneLin.StructModel.Libraries.ConstructionStage;
using System;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// A chapter with a table about construction stages
	/// </summary>
	public class HtmlProtocolConstructionStagesChapter : HtmlProtocolChapter
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public HtmlProtocolConstructionStagesChapter()
			: base()
		{
			// Nothing is built here. The chapter stays empty until a DataContext is assigned, and
			// each later assignment runs the same steps again.
			this.DataContextChanged += OnDataContextChanged;
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var chapter = sender as HtmlProtocolConstructionStagesChapter;
			chapter.SetItemsSource();
		}

		/// <summary>
		/// Creates the construction stages chapter
		/// </summary>
		private void SetItemsSource()
		{
			// Any IEnumerable passes this test and gets the heading. Only an
			// IList<IConstructionStage> with at least one item also gets the table; the List from
			// ToList that ProtocolConstructionStages supplies meets both conditions.
			if (DataContext is System.Collections.IEnumerable)
			{
				this.AddChapterDestription(Properties.Resources.ConstructionStages, 1);
				var resultItem = DataContext as System.Collections.Generic.IList<IConstructionStage>;
				if (resultItem != null && resultItem.Any())
				{
					if (resultItem.Any())
					{
						this.Resources.MergedDictionaries.Add(new ResourceDictionary()
						{
							Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml")
						});

						SimpleTable tableRes = new HtmlProtocolConstructionStagesTable(resultItem, Resources).Table();

						// Passes null and two true flags as well; the other chapters here call
						// AddTable with the table alone.
						if (tableRes != null)
							AddTable(tableRes, null, true, true);
					}
				}
			}
		}
	}
}
