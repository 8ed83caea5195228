/*
 * Code-behind for a read-only stressing-bed table. Each DataContext change removes the rows whose
 * inputs are switched off in the IStressingBedSIA data and marks the table as no longer empty.
 * IsTableEmpty reports whether that has happened yet.
 */
using GALVENO.UI.Common;
using GALVENO.UI.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Libraries.Prestress;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Prestress.SIA
{
    public partial class StressingBedSIATable
    {
        /// <summary>
        /// Indicates whether the table is empty.
        /// </summary>
        private bool tableIsEmpty;

        /// <summary>
        /// Default constructor.
        /// Initializes a new instance of the <see cref="StressingBedSIATable"/> class.
        /// </summary>
        public StressingBedSIATable()
        {
            this.InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
            // Stays true until SetItemsSource completes for a first data context.
            this.tableIsEmpty = true;
        }

        /// <summary>
        /// Gets true if the table is empty, false otherwise.
        /// </summary>
        public bool IsTableEmpty
        {
            get
            {
                return this.tableIsEmpty;
            }
        }

        /// <summary>
        /// This is a static handler; sender is the table that raised the event.
        /// </summary>
        static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as StressingBedSIATable).SetItemsSource();
        }

        /// <summary>
        /// Sets the data context as ItemsSource for the document.
        /// </summary>
        private void SetItemsSource()
        {
            var context = this.DataContext as IStressingBedSIA;
            if (!context.DeformationCalculation)
            {
                // Rows are removed from the first row group only, and nothing adds them back, so a
                // later DataContext with these options switched on still lacks them.
                this.mainTable.RowGroups[0].Rows.Remove(this.StressingBedDefiningNumberOfPrestressingUnits);
                this.mainTable.RowGroups[0].Rows.Remove(this.StressingBedNumberOfPrestressingUnits);
                this.mainTable.RowGroups[0].Rows.Remove(this.StressingBedTShorteningStressingBedDueStressingAllPrestressingUnits);
            }
            if (context.DefiningNumberOfUnits != TypeOfDefiningNumberOfUnits.Custom)
            {
                // When deformation is off, this row was already removed above, so this removal
                // then finds nothing.
                this.mainTable.RowGroups[0].Rows.Remove(this.StressingBedNumberOfPrestressingUnits);
            }
            if (!context.TemperatureCalculation)
            {
                this.mainTable.RowGroups[0].Rows.Remove(this.StressingBedTemperatureCoeff);
                this.mainTable.RowGroups[0].Rows.Remove(this.StressingBedTmax);
                this.mainTable.RowGroups[0].Rows.Remove(this.StressingBedT0);
            }

            this.tableIsEmpty = false;
        }
    }
}
