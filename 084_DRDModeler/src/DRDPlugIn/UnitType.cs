using SyneLin.Common;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// The units that the check result wrappers give their values (<see cref="ModelUnitsResource.AddEntry"/>),
    /// in the wrappers' one numbering of <see cref="MyUnit"/>.
    /// </summary>
    public enum UnitType
    {
        /// <summary>A value shown as it is.</summary>
        None = MyUnit.None,

        /// <summary>A percentage.</summary>
        Percentage = MyUnit.Percentage,
    }
}
