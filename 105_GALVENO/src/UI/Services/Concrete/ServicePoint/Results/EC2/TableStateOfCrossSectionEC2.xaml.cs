/*
 * Binds the state of cross-section combination results to an items control and reports whether
 * there is anything to show. The constructor loads the markup, subscribes to DataContextChanged
 * and starts in the empty state. Each DataContext change sets ItemsSource to the CombiResults list
 * of the ResStateOfCrossSection and records whether that list has entries. IsTableEmpty exposes
 * that record to the chapter, which decides whether to add the table.
 */
using System.Windows;
using System.Windows.Automation;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2;
using global::GALVENO.Services.Concrete.ServicePoint.Check;
using Result = GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    public partial class TableStateOfCrossSectionEC2 : GALVENO.UI.Common.ItemsContent
    {
        #region Members
        /// <summary>
        /// Table is components empty.
        /// </summary>
        private bool tableIsEmpty;
      
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public TableStateOfCrossSectionEC2()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            // Starting as true makes a table whose DataContext is never set count as empty.
            tableIsEmpty = true;
         }
        #endregion

        #region EventHandlers

        /// <summary>
        /// OnDataContextChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((TableStateOfCrossSectionEC2)sender).SetItemsSource();
        }

        /// <summary>
        /// SetItemsSource: connect objects + data
        /// </summary>
        private void SetItemsSource()
        {
            // DataContext must be a ResStateOfCrossSection with a non-null CombiResults, because
            // both are dereferenced below without checks.
            var res = DataContext as global::GALVENO.Services.Concrete.ServicePoint.Results.ResStateOfCrossSection;
          
            // An empty list marks the table empty and shows no rows.
            if (res.CombiResults.Count != 0)
            {
                ItemsSource = res.CombiResults;
                tableIsEmpty = false;
            }
            else
            {
                // ItemsSource is bound even when the list is empty, so rows from an earlier
                // DataContext are replaced, not left on display.
                ItemsSource = res.CombiResults;
                tableIsEmpty = true;
            }
        }
        #endregion

        #region Public properties

        /// <summary>
        /// IsTableEmpty property.
        /// </summary>
        public bool IsTableEmpty
        {
            get
            {
                // The value reflects only the most recent DataContext change.
                return tableIsEmpty;
            }
        }

        #endregion

    }
}
