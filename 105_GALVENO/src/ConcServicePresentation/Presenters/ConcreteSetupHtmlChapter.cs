/*
 * Turns a code-values view model into an HTML chapter each time a new data context arrives.
 * OnDataContextChanged decides between an intro text plus table, a "no changed values" text, or
 * just the table, and hands the result to AddText. GetTable sorts the view model's item array by
 * clause, skips indices for which GetSetupItem(i, true) returns null, and sends each remaining
 * item to one of three row writers: nested table, single value, or several values. Each writer
 * closes the row GetTable opened and adds its own follow-up rows. Every item fills a clause cell
 * plus exactly three further column slots, matching the header.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services;
using GALVENO.UI.Services.CodeValuesPresenter;
using PrideZa.Translation;
using System;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class ConcreteSetupHtmlChapter : HtmlProtocolChapter
    {
        public ConcreteSetupHtmlChapter()
            : base()
        {
            // Chapter content is produced only when a data context is set, not in the constructor.
            DataContextChanged += OnDataContextChanged;
            // Merges the code-values resource dictionary from the pack URI into this element's
            // resources, so its entries resolve here.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/CodeValuesPresenter/CodeValuesDictionary.xaml") });
            // Defaults to on; being internal, only code in the same assembly can turn the altRow
            // class off.
            UseAlternatingRowBackground = true;
        }

        #region Properties        
        internal bool UseAlternatingRowBackground { get; set; }
        #endregion

        #region Event handlers
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Precondition: the new data context must be an HtmlCodeValuesViewModel, because the
            // as-cast yields null for any other type and the next line reads its members.
            HtmlCodeValuesViewModel dataContext = e.NewValue as HtmlCodeValuesViewModel;
            if (dataContext.OnlyChangedValues)
            {
                bool existsValue = false;
                // Stops at the first item GetSetupItem returns; with Count 0 the flag stays false
                // and only the no-changed-values text is added.
                for (int i = 0; i < dataContext.Count; i++)
                {
                    if (dataContext.GetSetupItem(i, true) != null)
                    {
                        existsValue = true;
                        break;
                    }
                }
                if (existsValue)
                {
                    AddText(PrideZa.Translation.Resources.CodeValuesDictionary_OnlyChangedValuesPresented);
                    // GetTable applies the same null check per index, so only items found by this
                    // kind of scan become rows.
                    AddText(GetTable(dataContext));
                }
                else
                    AddText(PrideZa.Translation.Resources.CodeValuesDictionary_NoChangedValues);
            }
            else
                AddText(GetTable(dataContext));
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Gets the HTML code values table.
        /// </summary>
        /// <param name="vm">Code values view model.</param>
        /// <returns>HTML table.</returns>
        private string GetTable(HtmlCodeValuesViewModel vm)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("<table class=\"ConcreteSetup\">");
            sb.AppendLine("		<thead><tr>");

            // Formatted with "0.###" plus a percent sign, so 20 becomes "20%" and 12.5 would
            // become "12.5%".
            double width = 20;
            sb.Append("			<th");
            sb.AppendFormat(" style=\"width: {0}\"", string.Format("{0:0.###}%", width));
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_clause);
            sb.AppendLine("</th>");
            sb.Append("			<th");
            // Spans the three slots (name, prefix, value) that every item writer fills after the
            // clause cell.
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat("><div>{0}</div>", PrideZa.Translation.Resources.CodeValuesDictionary_value);    
            sb.AppendLine("</th>");
            sb.AppendLine("		</tr></thead>");
            sb.AppendLine("	<tbody>");

            // Starts true so the first toggle below makes it false: the 1st, 2nd and 3rd emitted
            // items get no class, altRow and no class. Skipped null items do not toggle it.
            bool alternatingRowBackground = true;

            //sort by clause
            Array.Sort(vm.ItemsConcreteSetupVM, new ClauseComparer());
                        

            for (int i = 0; i < vm.Count; i++)
            {
                var item = vm.GetSetupItem(i, true);
                if (item != null)  //only if there are a value presented
                {
                    sb.Append("		<tr");
                    // Toggled once per item, and the same value is passed to the writers, so every
                    // row belonging to one item shares one background.
                    alternatingRowBackground = !alternatingRowBackground;
                    if (UseAlternatingRowBackground && alternatingRowBackground)
                        sb.Append(" class=\"altRow\"");
                    sb.AppendLine(">");

                    // Nested-table items come first; all other items go to the standard writer,
                    // which branches again on the value count.
                    if (item.IsItemTableInTable())
                    {
                        AddItemTableInTable(sb, item, alternatingRowBackground);
                    }
                    else
                    {
                        AddItemStandard(sb, item, alternatingRowBackground);
                    }
                }
            }
            sb.AppendLine("	</tbody>");
            sb.AppendLine("</table>");
            return sb.ToString();
        }
        #endregion

        #region AddItem
        /// <summary>
        /// Writes a name row and a nested-table row, plus a description row when there is one,
        /// under one clause cell. It closes the row opened by GetTable and repeats the altRow class
        /// on each row it opens.
        /// </summary>
        private void AddItemTableInTable(System.Text.StringBuilder sb, ItemConcreteSetupVM item, bool alternatingRowBackground)
        {
            string description = item.Description;
            // The clause cell spans the name row and the nested-table row, plus the description
            // row if present: empty description gives 2, otherwise 3.
            int rowSpan = string.IsNullOrEmpty(description) ? 2 : 3;
            sb.Append("    <td");
            sb.AppendFormat(" rowspan=\"{0}\"", rowSpan);
            sb.AppendFormat(">{0}</td>", item.Clause);
            sb.Append("    <td");
            sb.Append(" colspan=\"3\"");
            sb.AppendFormat(">{0}</td>", item.Name);
            sb.AppendLine(Environment.NewLine + "		</tr>");
            sb.Append("		<tr");
            if (UseAlternatingRowBackground && alternatingRowBackground)
                sb.Append(" class=\"altRow\"");
            sb.AppendLine(">");
            sb.Append("    <td");
            sb.Append(" colspan=\"3\"");
            // The nested-table markup from GetTableInTable fills all three value slots of its own
            // row.
            sb.AppendFormat(">{0}</td>", item.GetTableInTable());
            sb.AppendLine(Environment.NewLine + "		</tr>");

            //operators are not presented for items with tables in the table

            if (!string.IsNullOrEmpty(description))
            {
                sb.Append("		<tr");
                if (UseAlternatingRowBackground && alternatingRowBackground)
                    sb.Append(" class=\"altRow\"");
                sb.AppendLine(">");
                sb.Append("    <td");
                sb.Append(" colspan=\"3\"");
                // Control characters are removed and the text is HTML-encoded, so markup in the
                // description shows as literal text.
                sb.AppendFormat(">{0}</td>", System.Web.HttpUtility.HtmlEncode( Helpers.RemoveControlChars(description)));
                sb.AppendLine(Environment.NewLine + "		</tr>");
            }
        }

        /// <summary>
        /// Items with more than one value go to the multi-value writer. Otherwise it writes one row
        /// whose clause cell spans a second description row when a description exists.
        /// </summary>
        private void AddItemStandard(System.Text.StringBuilder sb, ItemConcreteSetupVM item, bool alternatingRowBackground)
        {
            if (item.GetNumberOfValues() > 1)
            {
                AddItemStandardMultiValue(sb, item, alternatingRowBackground);
                return;
            }

            // the item with one value presented
            string description = item.Description;
            sb.Append("    <td");
            if (!string.IsNullOrEmpty(description))
                sb.Append(" rowspan=\"2\"");
            sb.AppendFormat(">{0}</td>", item.Clause);
            string prefix = item.Prefix;
            // Name spans two slots only when there is no prefix and JoinEmptyPrefixToValue is
            // false.
            int colSpan = string.IsNullOrEmpty(prefix) && !item.JoinEmptyPrefixToValue ? 2 : 0;
           
            sb.Append("    <td");
            if (colSpan > 0)
                sb.Append(" colspan=\"2\"");
            sb.AppendFormat(">{0}</td>", item.Name);

            if (!string.IsNullOrEmpty(prefix))
            {
                sb.Append("    <td");
                sb.AppendFormat(">{0}</td>", prefix);
            }

            // Value spans two slots only when there is no prefix and JoinEmptyPrefixToValue is
            // true. Example: prefix "" and join false gives name 2 + value 1; prefix "" and join
            // true gives name 1 + value 2; prefix "mm" gives name 1 + prefix 1 + value 1. Each
            // case totals three slots.
            colSpan = (string.IsNullOrEmpty(prefix) && item.JoinEmptyPrefixToValue) ? 2 : 0;
            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            if (colSpan > 0)
                sb.Append(" colspan=\"2\"");
            sb.AppendFormat(">{0}</td>", item.Value);

            sb.AppendLine(Environment.NewLine + "		</tr>");


            // The description row fills the three slots beside the clause cell, which spans into
            // it through rowspan 2.
            if (!string.IsNullOrEmpty(description))
            {
                sb.Append("		<tr");
                if (UseAlternatingRowBackground && alternatingRowBackground)
                    sb.Append(" class=\"altRow\"");
                sb.AppendLine(">");
                sb.Append("    <td");
                sb.Append(" colspan=\"3\"");
                sb.AppendFormat(">{0}</td>", System.Web.HttpUtility.HtmlEncode(Helpers.RemoveControlChars(description)));
                sb.AppendLine(Environment.NewLine + "		</tr>");
            }
        }

        /// <summary>
        /// Writes one row per value, and the clause and name cells span those rows. Example: three
        /// values with a description give a clause cell spanning 4 rows, a name cell spanning 3,
        /// two further value rows, then the description row.
        /// </summary>
        private void AddItemStandardMultiValue(System.Text.StringBuilder sb, ItemConcreteSetupVM item, bool alternatingRowBackground)
        {
            // has more than one value
            string description = item.Description;
            // Adds one row to the clause span when a description row will follow.
            int cellSpan = string.IsNullOrEmpty(description) ? 0 : 1;
            int numberOfValues = item.GetNumberOfValues();
            bool usePrefix = item.AddPrefix();

            // the first row
            sb.Append("    <td");
            sb.AppendFormat(" rowspan=\"{0}\"", numberOfValues + cellSpan);
            sb.AppendFormat(">{0}</td>", item.Clause);
            sb.Append("    <td");
            sb.AppendFormat(" rowspan=\"{0}\"", numberOfValues);
            // Without prefixes, the name cell and an empty spacer spanning all value rows have
            // transparent facing borders, so together they read as one wide cell.
            if (!usePrefix)
                sb.Append(" style=\"border-right: transparent\"");
            sb.AppendFormat(">{0}</td>", item.Name);

            if (usePrefix)
            {
                sb.Append("    <td");
                sb.AppendFormat(">{0}</td>", item.GetPrefix(0));
            }
            else
            {
                sb.Append("    <td");
                sb.AppendFormat(" rowspan=\"{0}\" style=\"border-left: transparent\"></td>", numberOfValues);
            }

            sb.Append("    <td");
            sb.Append(" class=\"right\"");
            sb.AppendFormat(">{0}</td>", item.GetValue(0));
            sb.AppendLine(Environment.NewLine + "		</tr>");

            // Later rows hold only the prefix (if used) and the value, because the clause, name
            // and spacer cells already span them.
            for (int i = 1; i < numberOfValues; i++)
            {
                sb.Append("		<tr");
                if (UseAlternatingRowBackground && alternatingRowBackground)
                    sb.Append(" class=\"altRow\"");
                sb.AppendLine(">");

                if (usePrefix)
                {
                    sb.Append("    <td");
                    sb.AppendFormat(">{0}</td>", item.GetPrefix(i));
                }

                sb.Append("    <td");
                sb.Append(" class=\"right\"");
                sb.AppendFormat(">{0}</td>", item.GetValue(i));
                sb.AppendLine(Environment.NewLine + "		</tr>");
            }

            if (!string.IsNullOrEmpty(description))
            {
                sb.Append("		<tr");
                if (UseAlternatingRowBackground && alternatingRowBackground)
                    sb.Append(" class=\"altRow\"");
                sb.AppendLine(">");
                sb.Append("    <td");
                sb.Append(" colspan=\"3\"");
                sb.AppendFormat(">{0}</td>", System.Web.HttpUtility.HtmlEncode( Helpers.RemoveControlChars(description)));
                sb.AppendLine(Environment.NewLine + "		</tr>");
            }
        }
        #endregion
    }
}
