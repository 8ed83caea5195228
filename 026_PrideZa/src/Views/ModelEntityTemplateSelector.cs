/*
 * Picks tree item templates by view-model type and converts project-item state into WPF display
 * values. ModelEntityTemplateSelector maps ProjectGroup and ProjectItem to their templates.
 * ProjectItemStatusToImageConverter combines four bound values into a status mark: success or
 * failure, a not-configured cross, or the to-be-calculated result.
 * ProjectItemsToVisibilityConverter shows an element only when the selected project items pass a
 * shared helper check. Each converter is reached through a static Instance that is created on
 * first access and then reused, and each rejects ConvertBack.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using PrideZa.ViewModels;
using PrideZa.Plugin.Converters;
using System.Collections.Generic;
using System.Windows.Shapes;
using CI.DataModel.MaterialDB.CrosssectionDB;

namespace PrideZa.Views
{
    public class ModelEntityTemplateSelector : DataTemplateSelector
    {
		public DataTemplate NoneTemplate { get; set; }
        public DataTemplate ProjectGroupTemplate { get; set; }
		public DataTemplate ProjectItemTemplate { get; set; }
		
        public override DataTemplate SelectTemplate(
                            object item, DependencyObject container)
        {
            // ProjectGroup is tested before ProjectItem, so an object matching both would get the
            // group template.
            if (item is ProjectGroup)
                return ProjectGroupTemplate;

            else if (item is ProjectItem)
            {
                return ProjectItemTemplate;
            }
			else
			{
                // Any other item gets NoneTemplate when it is set, otherwise the base selector's
                // default.
                return NoneTemplate != null ? NoneTemplate : base.SelectTemplate(item,container);
			}
		}
    }
    internal class ProjectItemStatusToImageConverter : IMultiValueConverter
    {
        private static object instance;

        public static object Instance => instance ?? (instance = new ProjectItemStatusToImageConverter());

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expected order is status flag, calculate flag, check results and messages; any other
            // shape, or non-bool flags, leaves the target untouched.
            if (values != null && values.Length == 4)
            {
                if (values[0] is bool && values[1] is bool)
                {
                    bool status = (bool)values[0];
                    bool calculateStatus = (bool)values[1];
                    // Example: status true and calculateStatus false skips to the not-configured
                    // mark at the end of this block.
                    if (status && calculateStatus)
                    {
                        // A non-enumerable or empty results value falls through to the
                        // to-be-calculated mark.
                        if (values[2] is System.Collections.IEnumerable checkResValues)
                        {
                            // if there are some results
                            if (checkResValues.OfType<object>().Any())
                            {
                                // ok starts false, so a non-empty result list holding neither
                                // CheckResSummary nor IResultsStatus items ends up as a failure
                                // mark.
                                bool ok = false;
                                var summaryResults = checkResValues.OfType<SyneLin.OpenModel.Connection.CheckResSummary>();
                                // When any CheckResSummary is present, IResultsStatus items in the
                                // same list are not consulted.
                                if (summaryResults.Any())
                                {
                                    ok = summaryResults.All(res => res.Success());
                                }
                                else
                                {
                                    var viResults = checkResValues.OfType<IResultsStatus>();
                                    if (viResults.Any())
                                    {
                                        ok = viResults.All(res => res.Success());
                                    }
                                }

                                // Messages can only turn a success into a failure: a single
                                // message whose number carries the FtError flag forces ok to
                                // false.
                                var messages = (values[3] as System.Collections.IEnumerable);
                                if (messages != null)
                                {
                                    // test if there is some fatal error
                                    if (messages.OfType<SyneLin.OpenModel.Message.OpenMessage>()
                                        .Any(m => m.GetMessageNumber().HasFlag(SyneLin.OpenModel.Message.MessageNumber.FtError)))
                                    {
                                        ok = false;
                                    }
                                }

                                // The final bool becomes a Path through the shared status-mark
                                // converter.
                                return BoolToStatusMarkConverter.Instance.Convert(ok, typeof(Path), null, culture);
                            }
                        }
                        return this.CreateToBeCalculatedMark();
                    }
                    return this.CreateNotConfiguredMark();
                }
            }
            return Binding.DoNothing;
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        private System.Windows.Shapes.Path CreateNotConfiguredMark()
        {
            StringBuilder myPathData = new StringBuilder();
            myPathData.Append("M 3.0175781 1.9863281 L 1.9863281 3.0175781 ");
            myPathData.Append("L 8.9511719 9 L 1.9863281 15.982422 ");
            myPathData.Append("L 3.0175781 17.013672 L 9 11.048828 ");
            myPathData.Append("L 14.982422 17.013672 L 16.013672 15.982422 ");
            myPathData.Append("L 11.048828 9 L 16.013672 3.0175781 L 14.982422 1.9863281 L 9 7.9511719 Z");
            return new Path { Data = System.Windows.Media.Geometry.Parse(myPathData.ToString()), Fill = SystemColors.ControlTextBrush };
        }

        private object CreateToBeCalculatedMark()
        {
            return null;
        }
    }

    public class ProjectItemsToVisibilityConverter : IValueConverter
    {
        private static IValueConverter instance;

        public static IValueConverter Instance => instance ?? (instance = new ProjectItemsToVisibilityConverter());

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is IEnumerable<ProjectItem> projectItems)
            {
                // Example: an empty sequence collapses at once without calling the helper;
                // otherwise each item's Model is collected into an array and the helper's answer
                // decides.
                if (!projectItems.Any() || !AbstractConverter.HasCheckedClonesOfSelectedProjectItems(projectItems.Select(i => i.Model).ToArray()))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }

            // Values that are not a ProjectItem sequence leave the target unchanged.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
