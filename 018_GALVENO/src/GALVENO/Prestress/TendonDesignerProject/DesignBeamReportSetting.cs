/*
 * Keeps two report options for a design beam: a print flag that starts as true, and a reference to
 * document settings. Each setter raises a property-changed notification named after its property,
 * but only when the new value differs from the stored one. Neither setter calls Modify.
 */
using System;
using CI.DataModel;
using GALVENO.Services.Prestress;

namespace GALVENO.Prestress.TendonDesignerProject
{
    [Obsolete]
    internal class DesignBeamReportSetting : ElementBase, IDesignBeamReportSetting
    {
        #region PrintDesignBeamResult

        public DesignBeamReportSetting()
        {
            this.print = true;
        }

        #endregion

        public bool Print
        {
            get { return this.print; }
            set
            {
                if (this.print != value)
                {
                    this.print = value;
                    this.OnPropertyChanged("Print");
                }
            }
        }

        public IDesignBeamDocumentSetting DocumentSettings
        {
            get { return this.documentSettings; }
            set
            {
                // Compared by reference, so assigning a different settings object with equal
                // content still counts as a change and notifies.
                if (!ReferenceEquals(this.documentSettings, value))
                {
                    this.documentSettings = value;
                    this.OnPropertyChanged("DocumentSettings");
                }
            }
        }

        #region Fields

        private bool print;

        private IDesignBeamDocumentSetting documentSettings;

        #endregion
    }
}
