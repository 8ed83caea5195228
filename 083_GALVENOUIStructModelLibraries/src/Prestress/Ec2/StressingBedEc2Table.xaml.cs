/*
 * Lists a stressing bed in a flow-document table. On a data context change it removes the rows for
 * inputs the model's flags leave unused, then marks the table as filled, which IsTableEmpty
 * reports.
 */
using GALVENO.StructModel.Libraries.Prestress;
using System.Windows;
using System.Windows.Documents;

namespace GALVENO.UI.StructModel.Libraries.Prestress.Ec2
{
    public partial class StressingBedEc2Table : Section
    {
        /// <summary>
        /// This starts true and turns false only once SetItemsSource has run.
        /// </summary>
        bool tableIsEmpty;
        public StressingBedEc2Table() : base()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            tableIsEmpty = true;
        }
        public bool IsTableEmpty { get { return tableIsEmpty; } }
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as StressingBedEc2Table).SetItemsSource();
        }
        private void SetItemsSource()
        {
            // The context must be an IStressingBedEc2. Rows removed here are not put back on a
            // later context change.
            var model = DataContext as IStressingBedEc2;
            // Without deformation, all three deformation rows are removed. With deformation, only
            // the unit count row is removed, and only when the count is not user-defined.
            if (model.DeformationCalculation == false)
            {
                this.mainTable.RowGroups[0].Rows.Remove(StressingBedDefiningNumberOfPrestressingUnits);
                this.mainTable.RowGroups[0].Rows.Remove(StressingBedNumberOfPrestressingUnits);
                this.mainTable.RowGroups[0].Rows.Remove(StressingBedTShorteningStressingBedDueStressingAllPrestressingUnits);
            }
            else if (model.DefiningNumberOfUnits != TypeOfDefiningNumberOfUnits.UserDefinition) { this.mainTable.RowGroups[0].Rows.Remove(StressingBedNumberOfPrestressingUnits); }

            if (model.TemperatureCalculation == false)
            {
                this.mainTable.RowGroups[0].Rows.Remove(StressingBedTemperatureCoeff);
                this.mainTable.RowGroups[0].Rows.Remove(StressingBedTmax);
                this.mainTable.RowGroups[0].Rows.Remove(StressingBedT0);
            }
            tableIsEmpty = false;
        }
    }
}
