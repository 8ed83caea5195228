using System.Collections.Generic;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// What a tendon's result chapter shows: the tendon, its losses' view model and the short-term
    /// losses presented along it. The tendon designer fills it and hands it to the chapter
    /// registered under the code's type name (<see cref="TendonResultViewModelEc2"/>,
    /// <see cref="TendonResultViewModelSIA"/>).
    /// </summary>
    public abstract class TendonResultViewModel
    {
        public ITendon Tendon { get; set; }

        public TendonLossesViewModel TendonResult { get; set; }

        public IList<IShortTermLosses> ListShortTermLosses { get; set; }
    }
}
