/*
 * Table row group that explains a stressing bed's options. After the XAML rows are created, it
 * removes the deformation and temperature rows when the bed switches those options off, and
 * IsTableEmpty reports whether any row is left.
 */
using CI.Common.UnitConverters;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Converters;
using PrideZa.Translation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GALVENO.UI.StructModel.Libraries.Prestress.SIA
{
    /// <summary>
    /// Interaction logic for StressingBedSIAExplanation.xaml
    /// </summary>
    public partial class StressingBedSIAExplanation: TableRowGroup
    {
        /// <summary>
        /// Set only during construction; it becomes true only when no rows remain after
        /// SetItemsSource.
        /// </summary>
        private bool tableIsEmpty;
        private IStressingBedSIA stressingBedSIA;

        public StressingBedSIAExplanation( IStressingBedSIA stressingBedSIA) : base()
        {
            // Must run before SetItemsSource, because InitializeComponent creates the named row
            // fields that are removed there.
            InitializeComponent();
            this.stressingBedSIA = stressingBedSIA;
            this.tableIsEmpty = false;
            SetItemsSource();
        }

        public bool IsTableEmpty
        {
            get
            {
                return this.tableIsEmpty;
            }
        }
        private void SetItemsSource()
        {
          
            // With deformation calculation off, the unit count, unit length and shortening rows
            // are removed.
            if (!stressingBedSIA.DeformationCalculation)
            {
                this.Rows.Remove(this.StressingBedNumberOfPrestressingUnits);
                this.Rows.Remove(this.StressingBedLengthPrestressingUnits);
                this.Rows.Remove(this.StressingBedTShorteningStressingBedDueStressingAllPrestressingUnits);
            }
            if (!stressingBedSIA.TemperatureCalculation)
            {
                this.Rows.Remove(this.StressingBedTemperatureCoeff);
                this.Rows.Remove(this.StressingBedTmax);
                this.Rows.Remove(this.StressingBedT0);
            }
            // Checked after both removals, so it reflects the final set of rows.
            if(this.Rows.Count <= 0)
            {
                this.tableIsEmpty = true;
            }
        }
     
    }
}
