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
        /// Writes the wizard's changes of the structural model to its storage, in one write
        /// transaction, as a project commits its model.
        /// </summary>
        public void SaveModel()
        {
            var model = this.resultStructure?.StructuralModel;
            if (model == null)
            {
                return;
            }
            model.ContainerStorage?.BeginTransaction(CI.DataModel.TransactionType.Write);
            try
            {
                model.Commit();
            }
            finally
            {
                model.ContainerStorage?.EndTransaction();
            }
        }

        /// <summary>
        /// Tells the wizard's views that the model changed.
        /// </summary>
        public void Refresh()
        {
            this.Refreshed?.Invoke(this, EventArgs.Empty);
        }
    }
}
