/*
 * Adds blocks straight into the chapter's Blocks on each DataContext change. It adds the
 * explanation table when explanations are requested and the table has content, and the
 * nonconformities section when nonconformities are requested.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.Ec2;
using GALVENO.UI.Concrete.ServicePoint.Presenters.Ec2.Ec2Fire;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    /// <summary>
    /// Derives from ProtocolChapter rather than HtmlProtocolChapter and adds to Blocks directly
    /// instead of using table helpers.
    /// </summary>
    public class TemplateChapter : ProtocolChapter
    {
        ResultCheckViewModel result;

        /// <summary>
        /// Ctor
        /// </summary>
        public TemplateChapter()
        {
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as TemplateChapter).SetItemsSource();
        }

        private void SetItemsSource()
        {
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml") });
            result = DataContext as ResultCheckViewModel;
            if (result.AddExplanations)
            {
                // The explanation table is generated first and added only if it turned out
                // non-empty.
                Explanations.GenerateExplanationTable();
                if (!Explanations.IsTableEmpty)
                    Blocks.Add(Explanations.Table);
            }

            if (result.AddNonConformities)
                Blocks.Add(ResultPresentationHelper.CreateNonconformitiesSection(result));
        }

    }
}
