/*
 * Renders the linear elastic stress chapter. On each DataContext change it merges the concrete
 * results dictionary, reads the ResLinearStress from the ResultCheckViewModel and adds its stress
 * table under the LinearElasticStress heading.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    public class ChapterLinearStress : HtmlProtocolChapter
    {
        /// <summary>
        /// Holds the view model of the latest rebuild.
        /// </summary>
        ResultCheckViewModel result;

        /// <summary>
        /// Ctor
        /// </summary>
        public ChapterLinearStress()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterLinearStress).SetItemsSource();
        }

        private void SetItemsSource()
        {
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new System.Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml") });

            result = DataContext as ResultCheckViewModel;
            ResLinearStress stress = (DataContext as ResultCheckViewModel).Result as ResLinearStress;
            var vm = new HtmlTableConcreteStressResult(Resources, stress);
            var table = vm.Table();
            // The table is added only when the builder returns one, so otherwise the chapter stays
            // empty.
            if (table != null)
            {
                AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.LinearElasticStress);
            }
        }
    }
}
