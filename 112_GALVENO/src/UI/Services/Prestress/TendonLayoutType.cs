namespace GALVENO.UI.Services.Prestress
{
    using System;
    using CI.Common.CheckMember;
    using GALVENO.Prestress.Calculations;
    using GALVENO.StructModel.Structure;
    using GALVENO.UI.Common;

    using Prism.Commands;

    /// <summary>
    /// Tendon Layout Type.
    /// </summary>
    public class TendonLayoutType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TendonLayoutType" /> class.
        /// </summary>
        /// <param name="mainVM">The main view model.</param>
        /// <param name="typ">The type.</param>
        public TendonLayoutType(TendonDesignerViewModel mainVM, int typ)
        {
            // The tendons and command are read from the main view model on creation and are not
            // refreshed later.
            this.Tendons = mainVM.Tendons;
            this.TendonCommand = mainVM.TendonCommand;
            // 0 means no tendons, 1 only bonded, 2 only pretensioned, 3 both, as set by
            // TendonsViewModel.LayoutType.
            this.Typ = typ;
        }

        /// <summary>
        /// Gets or sets the tendons.
        /// </summary>
        /// <value>The tendons.</value>
        public TendonsViewModel Tendons { get; set; }

        /// <summary>
        /// Gets or sets the typ.
        /// </summary>
        /// <value>The typ.</value>
        public int Typ { get; set; }

        /// <summary>
        /// Gets or sets the tendon command.
        /// </summary>
        /// <value>The tendon command.</value>
        public DelegateCommand<object> TendonCommand { get; set; }
    }
}
