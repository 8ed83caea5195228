/*
 * Renders one shrinkage-coefficient table from an IEnumerable<IResShrinkage> supplied as
 * DataContext and records in IsEmpty whether anything was added. SetItemsSource runs on each
 * DataContext change. It resets IsEmpty, rejects a null or empty sequence, and removes duplicates
 * with Distinct. The automatic or user table type is chosen from the Automatic flag of the first
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.ConcServicePresentation.Presenters.SIA;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.Services.Concrete.ServicePoint.Calculations;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    public class ChapterShrinkageSIA : HtmlProtocolChapter
    {
        /// <summary>
        /// Passed unchanged to AddTable so the table includes explanations of the listed values.
        /// </summary>
        private bool addExplanations;
        /// <summary>
        /// True after a run that added no table. It is reset at the start of each run.
        /// </summary>
        private bool isEmpty = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="addExplanations">Add explanations about listed values to document</param>
        public ChapterShrinkageSIA(bool addExplanations)
        {
            DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
            isEmpty = false;
            this.addExplanations = addExplanations;
        }

        /// <summary>
        /// Read only
        /// True if chapter is empty
        /// </summary>
        public bool IsEmpty
        {
            // Reflects only the most recent DataContext change.
            get { return isEmpty; }
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterShrinkageSIA).SetItemsSource();
        }

        private void SetItemsSource()
        {
            IEnumerable<IResShrinkage> shrinkage = DataContext as IEnumerable<IResShrinkage>;
            // The reset lets a later non-empty DataContext clear an earlier empty state.
            isEmpty = false;

            // Count() walks the whole sequence. Null and zero entries both leave the chapter
            // empty.
            if (shrinkage == null || shrinkage.Count() == 0)
            {
                isEmpty = true;
                return;
            }

            // Both table types below receive the distinct entries.
            var distinctShrinkages = shrinkage.Distinct();

            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationSIA/DictionaryConcreteResultsSia.xaml")
            });
            // The first entry's Automatic flag picks the table type for every entry.
            if (shrinkage.ElementAt(0).Automatic)
            {
                //AUTO
                var ds=new GALVENO.ConcServicePresentation.Presenters.SIA.HtmlShrinkageTableSIAAutomatic(distinctShrinkages,Resources).Table();

                //Shrinkage
                if (ds != null)
                {
                    AddTable(ds, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableShrinkageCoefficient, false, addExplanations);
                }
                else
                {
                    // A null table counts as an empty chapter.
                    isEmpty = true;
                }

            }

            else
            {
                //USER
                var ds1=new GALVENO.ConcServicePresentation.Presenters.SIA.HtmlShrinkageTableSIAUser(distinctShrinkages, Resources).Table();

                //Shrinkage
                if (ds1 != null)
                {
                    AddTable(ds1, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableShrinkageCoefficient, false, addExplanations);
                }
                else
                {
                    // The user branch marks emptiness the same way as the automatic branch.
                    isEmpty = true;
                }
            }
        }
    }
}
