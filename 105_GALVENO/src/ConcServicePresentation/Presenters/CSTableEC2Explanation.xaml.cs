/*
 * Builds a WPF table row group whose rows are declared in the XAML markup, then cuts it down to
 * one creep-and-shrinkage variant. Each constructor first calls InitializeComponent, which creates
 * the named rows. It then calls SetItemsSource, which removes the rows the chosen variant does not
 * show and records whether any rows are left. IsTableEmpty exposes that result so a caller can
 * tell an empty group apart.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public partial class CSTableEC2Explanation : TableRowGroup
    {
        /// <summary>
        /// Set only at the end of SetItemsSource and false until then.
        /// </summary>
        private bool tableIsEmpty;

        public CSTableEC2Explanation(CreepAndShrinkageTables creepAndShrinkageTables)
        {
            // Must run first: it loads the XAML and assigns the row fields, such as phi0 and
            // timeT, that SetItemsSource removes.
            InitializeComponent();
            this.tableIsEmpty = false;
            this.SetItemsSource(creepAndShrinkageTables);
        }

        /// <summary>
        /// true selects Automatic and false selects Manual; the Data_* variants can only be reached
        /// through the other constructor.
        /// </summary>
        public CSTableEC2Explanation(bool automatic)
        {
            InitializeComponent();
            this.tableIsEmpty = false;
            if (automatic)
                this.SetItemsSource(CreepAndShrinkageTables.Automatic);
            else
                this.SetItemsSource(CreepAndShrinkageTables.Manual);
        }

        // Indicator for empty table
        public bool IsTableEmpty
        {
            get
            {
                return this.tableIsEmpty;
            }
        }

        // Setting unnecessary table rows
        private void SetItemsSource(CreepAndShrinkageTables creepAndShrinkageTables)
        {
            // Rows are only removed, never restored, so the group keeps the XAML rows minus the
            // ones listed for the chosen case. Data_creep_diff, for example, keeps every row
            // except shrinkageValue.
            switch (creepAndShrinkageTables)
            {
                case CreepAndShrinkageTables.Automatic:
                    // Remove unnecessary row
                    this.Rows.Remove(this.phi0);
                    this.Rows.Remove(this.betac);
                    this.Rows.Remove(this.shrinkageValue);
                    break;
                case CreepAndShrinkageTables.Manual:
                    // Remove unnecessary row
                    this.Rows.Remove(this.timeT);
                    this.Rows.Remove(this.timeT0);
                    this.Rows.Remove(this.timeTs);
                    this.Rows.Remove(this.humidityRh);
                    this.Rows.Remove(this.phi0);
                    this.Rows.Remove(this.betac);
                    this.Rows.Remove(this.gammalt);
                    this.Rows.Remove(this.shrinkageValue);
                    break;
                case CreepAndShrinkageTables.Data_creep_diff:
                    // Remove unnecessary row
                    this.Rows.Remove(this.shrinkageValue);
                    break;
                case CreepAndShrinkageTables.Data_creep_H0:
                    // Remove unnecessary row
                    this.Rows.Remove(this.timeT0);
                    this.Rows.Remove(this.phi0);
                    this.Rows.Remove(this.betac);
                    this.Rows.Remove(this.shrinkageValue);
                    break;
                case CreepAndShrinkageTables.Data_shrinkage_diff:
                    // Remove unnecessary row
                    this.Rows.Remove(this.phi0);
                    this.Rows.Remove(this.betac);
                    break;
                case CreepAndShrinkageTables.Data_shrinkage_H0:
                    // Remove unnecessary row
                    this.Rows.Remove(this.timeT0);
                    this.Rows.Remove(this.phi0);
                    this.Rows.Remove(this.betac);
                    break;
                // This variant, like any value not listed, keeps every row.
                case CreepAndShrinkageTables.HasMoreElementsButNoValue:
                    break;
                default:
                    break;
            }

            // Counted after removal. For Manual eight rows go, so if the XAML declares no others
            // the count is 0 and IsTableEmpty returns true.
            this.tableIsEmpty = this.Rows.Count <= 0;
        }
    }
}
