using System.Windows;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
    /// <summary>
    /// Chapter of the overall check of a section (a ResOverallCheck result): the table of every
    /// check with its internal forces and check value.
    /// </summary>
    public class ChapterOverallCheck : HtmlProtocolChapter
    {
        public ChapterOverallCheck()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterOverallCheck).SetItemsSource();
        }

        private void SetItemsSource()
        {
            var result = DataContext as ResultCheckViewModel;
            var overall = result?.Result as ResOverallCheck;
            if (overall == null)
            {
                return;
            }

            var table = new HtmlTableOverallCheck(overall, result.ReferencePoint, Resources).Table();
            if (table != null)
            {
                AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OverallCheck);
            }
        }
    }
}
