using GALVENO.UI.Common;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    public partial class ChapterInteractionSIA : HtmlProtocolChapter
    {
        /// <summary>
        /// The chapter rebuilds on data context change; SetItemsSource is declared in the other
        /// part of this partial class.
        /// </summary>
        public ChapterInteractionSIA()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterInteractionSIA).SetItemsSource();
        }
    }
}
