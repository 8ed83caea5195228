/*
 * Renders one creep-coefficient table from an IEnumerable<IResCreep> supplied as DataContext and
 * records in IsEmpty whether anything was added. SetItemsSource runs on each DataContext change.
 * It removes duplicate entries with Distinct and chooses the automatic or the user table type from
 * the Automatic flag of the first distinct entry. Because IsEmpty is set only during that run,
 * callers should read it after DataContext has been assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.ConcServicePresentation.Presenters.SIA;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    public class ChapterCreepSIA : HtmlProtocolChapter
    {
        /// <summary>
        /// Passed unchanged to AddTable so the table includes explanations of the listed values.
        /// </summary>
        private bool addExplanations;
        /// <summary>
        /// Set to true whenever no table is added. It is only ever set to true inside
        /// SetItemsSource.
        /// </summary>
        private bool isEmpty = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="addExplanations">Add explanations about listed values to document</param>
        public ChapterCreepSIA(bool addExplanations)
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
            // Stays false until a DataContext change marks the chapter empty.
            get { return isEmpty; }
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterCreepSIA).SetItemsSource();
        }

        private void SetItemsSource()
        {
            IEnumerable<IResCreep> creeps = DataContext as IEnumerable<IResCreep>;
            // A DataContext that is not a sequence of IResCreep marks the chapter empty and adds
            // nothing.
            if (creeps == null)
            {
                isEmpty = true;
                return;
            }

            //using distinct due to distinct europlan time dependent and creep
            var distinctCreeps = creeps.Distinct();
            // Distinct uses the default equality of the IResCreep items. If every entry is
            // removed, nothing is rendered.
            if (distinctCreeps.Count() == 0)
            {
                isEmpty = true;
                return;
            }

            // The SIA dictionary is merged only when there is data to show.
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationSIA/DictionaryConcreteResultsSia.xaml")
            });

            // The first distinct entry decides the table type for the whole set.
            if (distinctCreeps.ElementAt(0).Automatic)
            {
                var ds=new GALVENO.ConcServicePresentation.Presenters.SIA.HtmlCreepTableSIAAutomatic(distinctCreeps, Resources).Table();

                //Creep
                if (ds != null)
                {
                    AddTable(ds, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableCreepCoefficient, false, addExplanations);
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
                var ds1=new GALVENO.ConcServicePresentation.Presenters.SIA.HtmlCreepTableSIAUser(creeps, Resources).Table();

                //Creep
                if (ds1 != null)
                {
                    AddTable(ds1, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableCreepCoefficient, false, addExplanations);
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
