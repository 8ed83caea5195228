using System;
using GALVENO.Services.Common;

namespace SyneLin.Wizard
{
    /// <summary>
    /// The structural model a BIM import wizard makes and edits.
    /// </summary>
    public class BIMWizardBase
    {
        public IServiceInputParam resultStructure { get; set; }

        public event EventHandler Refreshed;

        /// <summary>
        /// Tells the wizard's views that the model changed.
        /// </summary>
        public void Refresh()
        {
            this.Refreshed?.Invoke(this, EventArgs.Empty);
        }
    }
}
