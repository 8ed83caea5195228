/*
 * Event data for a changed cross-section, carrying the changed section together with lists of
 * newly added and updated materials.
 */
namespace PropertyGrid.Models.PropertyItemModels
{
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using System;
    using System.Collections.Generic;

    public class ChangedCrossSectionEventArgs : EventArgs
    {
        public ICrossSection ChangedCrossSection { get; set; }
        public IList<IMaterial> NewMaterials { get; set; }
        public IList<IMaterial> UpdatedMaterials { get; set; }
    }
}
