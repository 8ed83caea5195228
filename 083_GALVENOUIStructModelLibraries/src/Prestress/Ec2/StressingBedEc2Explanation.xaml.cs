/*
 * Loads a table row group from its XAML and then removes the deformation rows and the temperature
 * rows when the stressing bed has those calculations switched off. It records whether any rows
 * remain, so a caller can check IsTableEmpty.
 */
using System.Windows.Documents;
using GALVENO.StructModel.Libraries.Prestress;

namespace GALVENO.UI.StructModel.Libraries.Prestress.Ec2
{
    /// <summary>
    /// Interaction logic for StressingBedEc2Explanation.xaml
    /// </summary>
    public partial class StressingBedEc2Explanation : TableRowGroup
    {
        /// <summary>
        /// This is set only at the end of SetItemsSource, after the optional rows have been
        /// removed.
        /// </summary>
        bool tableIsEmpty;
        IStressingBedEc2 stressingBedEc2;

        public StressingBedEc2Explanation(IStressingBedEc2 stressingBedEc2)
        {
            InitializeComponent();

            this.stressingBedEc2 = stressingBedEc2;
            tableIsEmpty = false;

            SetItemsSource();
        }

        public bool IsTableEmpty
        {
            get { return tableIsEmpty; }
        }

        private void SetItemsSource()
        {
            // With deformation off, the length row is removed together with the unit-count row and
            // the shortening row.
            if (!stressingBedEc2.DeformationCalculation)
            {
                Rows.Remove(StressingBedNumberOfPrestressingUnits);
                Rows.Remove(StressingBedLengthPrestressingUnits);
                Rows.Remove(StressingBedTShorteningStressingBedDueStressingAllPrestressingUnits);
            }
            if (!stressingBedEc2.TemperatureCalculation)
            {
                Rows.Remove(StressingBedTemperatureCoeff);
                Rows.Remove(StressingBedTmax);
                Rows.Remove(StressingBedT0);
            }

            // This is true only when every row defined in the XAML was removed above.
            tableIsEmpty = Rows.Count <= 0;

            return;
        }
    }
}
