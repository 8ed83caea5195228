/*
 * Report chapter that fills itself when its DataContext becomes a
 * DesignMemberConstrStagesViewModel: it adds a heading, merges a resource dictionary and appends
 * the construction-stages table. The constructor subscribes to DataContextChanged, and the handler
 * forwards to SetItemsSource on the chapter that raised the event.
 */
namespace GALVENO.UI.Services.Prestress
{
    using System;
    using GALVENO.UI.Common;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Services.Prestress.Properties;
    using System.Windows;

    public class HtmlProtocolBeamConstructionStagesChapter : HtmlProtocolChapter
    {
        #region Construnctor

        public HtmlProtocolBeamConstructionStagesChapter()
            : base()
        {
            this.DataContextChanged += OnDataContextChanged;
        }

        #endregion


        #region Event handlers

        private static void OnDataContextChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            var chapter = sender as HtmlProtocolBeamConstructionStagesChapter;
            chapter.SetItemsSource();
        }
                

        #endregion

        #region Methods

        private void SetItemsSource()
        {
            // Any other data context adds nothing, so the chapter stays empty for it.
            if (DataContext is DesignMemberConstrStagesViewModel)
            {
                AddChapterDestription(Properties.Resources.ConstructionStages, 1);

                var data = this.DataContext as DesignMemberConstrStagesViewModel;
                // Merged before the table is constructed, so the Resources passed to the table
                // already include this dictionary.
                this.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(@"pack://application:,,,/CI.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml") });

                SimpleTable table = new HtmlProtocolBeamConstructionStagesTable(data, Resources).Table();
                if (table != null)
                {
                    AddTable(table, null, true, true, true, -1);
                }
            }
                

        }
        #endregion
    }
}
