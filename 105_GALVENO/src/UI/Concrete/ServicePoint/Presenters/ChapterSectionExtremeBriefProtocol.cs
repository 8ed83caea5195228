/*
 * Turns a collection of section view models into a report chapter: each time the data context
 * changes, the handler adds a level-1 heading and then the extremes table from
 * HtmlBriefProtocolExtremes, if that builder returns one.
 */
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.Collections;
using System.Collections.Generic;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters
{
    public class ChapterSectionExtremeBriefProtocol : HtmlProtocolChapter
    {
        public ChapterSectionExtremeBriefProtocol()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private void SetItemsSource()
        {
            // A null or non-collection context adds nothing at all, not even the heading.
            if (DataContext is IEnumerable)
            {
                AddChapterDestription(Properties.Resources.BriefSummaryExtremes, 1);

                SimpleTable simpleTable = new HtmlBriefProtocolExtremes(DataContext as IEnumerable<ISectionViewModel>, Resources).Table();
                // A null result from Table() leaves the chapter with only its heading.
                if (simpleTable != null)
                    AddTable(simpleTable);
            }
        }
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var chapterSectionExtremeBriefProtocol = sender as ChapterSectionExtremeBriefProtocol;
            chapterSectionExtremeBriefProtocol.SetItemsSource();
        }
    }
}
