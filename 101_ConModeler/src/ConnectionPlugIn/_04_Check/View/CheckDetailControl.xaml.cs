/*
 * Shows or hides RadGridView columns by matching each column's binding path against property
 * names, and recolors complex-symbol headers when the sorting state changes. The helpers are
 * static and keep no state, so each call affects only the columns it is given. Column types are
 * told apart by testing the SyneLin data column, the SyneLin convert column and the Telerik data
 * column in a fixed order that differs between methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ConModeler.ConnectionPlugIn._04_Check.View
{
    /// <summary>
    /// Interaction logic for CheckDetailControl.xaml
    /// </summary>
    public partial class CheckDetailControl : UserControl
    {
        public CheckDetailControl()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Each method compares a column's DataMemberBinding path with the given names by exact,
    /// case-sensitive string equality.
    /// </summary>
    public static class VisibilityManager
    {
        /// <summary>
        /// Sets IsVisible only on columns whose binding path equals itemName, and every other
        /// column keeps its current visibility. For example, itemName "A" with isvisible false
        /// hides just the column bound to A.
        /// </summary>
        public static void SetColumnVisibility(Telerik.Windows.Controls.RadGridView radGridView, bool isvisible, string itemName)
        {
            foreach (var col in radGridView.Columns)
            {
                // The SyneLin column types are tested first. A column matching more than one test
                // is handled by the first match.
                if (col is SyneLin.Controls.GridViewDataColumn)
                {
                    SyneLin.Controls.GridViewDataColumn c = col as SyneLin.Controls.GridViewDataColumn;
                    if ((c.DataMemberBinding != null) && (c.DataMemberBinding.Path != null) && (c.DataMemberBinding.Path.Path == itemName))
                    {
                        col.IsVisible = isvisible;
                    }
                }
                else if (col is SyneLin.Controls.GridViewConvertDataColumn)
                {
                    SyneLin.Controls.GridViewConvertDataColumn c = col as SyneLin.Controls.GridViewConvertDataColumn;
                    if ((c.DataMemberBinding != null) && (c.DataMemberBinding.Path != null) && (c.DataMemberBinding.Path.Path == itemName))
                    {
                        col.IsVisible = isvisible;
                    }
                }
                else if (col is Telerik.Windows.Controls.GridViewDataColumn)
                {
                    Telerik.Windows.Controls.GridViewDataColumn c = col as Telerik.Windows.Controls.GridViewDataColumn;
                    if ((c.DataMemberBinding != null) && (c.DataMemberBinding.Path != null) && (c.DataMemberBinding.Path.Path == itemName))
                    {
                        col.IsVisible = isvisible;
                    }
                }
            }
        }

        public static void SetColumnVisibility(Telerik.Windows.Controls.RadGridView radGridView, params string[] visiblePropNames)
        {
            foreach (var col in radGridView.Columns)
            {
                // Every column starts hidden, so a column is shown only when one of the tests
                // below turns it back on.
                col.IsVisible = false;
                if (col is SyneLin.Controls.GridViewDataColumn)
                {
                    var dc = (col as SyneLin.Controls.GridViewDataColumn);
                    // With a binding path, the path is matched against the names. Without one, the
                    // header text is matched instead, so a header "A" is shown when "A" is in the
                    // list.
                    if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null)
                        col.IsVisible = visiblePropNames.Any(p => p.Equals(dc.DataMemberBinding.Path.Path));
                    else
                        col.IsVisible = visiblePropNames.Any(p => p.Equals(dc.Header.ToString()));
                }
                else if (col is SyneLin.Controls.GridViewConvertDataColumn)
                {
                    var dc = (col as SyneLin.Controls.GridViewConvertDataColumn);
                    // A convert column without a binding path stays hidden.
                    if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null)
                        col.IsVisible = visiblePropNames.Any(p => p.Equals(dc.DataMemberBinding.Path.Path));
                }
                else
                {
                    // Columns of any other type, including the Telerik data column, are always
                    // shown by this overload.
                    col.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Applies the rule to the columns of all given grids as one sequence. Unlike the overload
        /// above, it does not hide columns first, so a Telerik or convert column without a binding
        /// path keeps its current visibility.
        /// </summary>
        public static void SetColumnVisibilityByAnchorageCalculationType(IList<string> visiblePropNames, params RadGridView[] radGridViews)
        {
            foreach (var col in
                     radGridViews.SelectMany(r => r.Columns)
                    )
            {
                if (col is SyneLin.Controls.GridViewDataColumn)
                {
                    // SyneLin data columns are always shown, whatever the list holds.
                    col.IsVisible = true;
                }
                else if (col is Telerik.Windows.Controls.GridViewDataColumn)
                {
                    var dc = (col as Telerik.Windows.Controls.GridViewDataColumn);
                    if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null)
                        col.IsVisible = visiblePropNames.Any(p => p.Equals(dc.DataMemberBinding.Path.Path));
                }
                else if (col is SyneLin.Controls.GridViewConvertDataColumn)
                {
                    var dc = (col as SyneLin.Controls.GridViewConvertDataColumn);
                    if (dc.DataMemberBinding != null && dc.DataMemberBinding.Path != null)
                        col.IsVisible = visiblePropNames.Any(p => p.Equals(dc.DataMemberBinding.Path.Path));
                }
            }
        }

        /// <summary>
        /// Handles a column's sorting-state change; the sender must be a Telerik
        /// GridViewDataColumn, or the cast throws. Only ComplexSymbolControl headers are recolored:
        /// #444444 when unsorted and #F9F9F9 when sorted in either direction.
        /// </summary>
        public static void OnSortingStateChanged(object sender, Telerik.Windows.RadRoutedPropertyChangedEventArgs<Telerik.Windows.Controls.SortingState> e)
        {
            GridViewDataColumn column = (GridViewDataColumn)sender;
            SolidColorBrush foreground = new SolidColorBrush();
            var header = column.Header as SyneLin.Controls.ComplexSymbolControl;
            if (header != null)
            {
                switch (e.NewValue)
                {
                    case SortingState.None:
                        {
                            foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#444444");
                            break;
                        }
                    case SortingState.Ascending:
                    case SortingState.Descending:
                        {
                            foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#F9F9F9");
                            break;
                        }
                }
                header.Foreground = foreground;
            }
        }
    }
}
