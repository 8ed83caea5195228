namespace PropertyGrid.Models.PropertyItemModels
{
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Carries a new cross-section, the materials it introduces and the existing materials it
    /// changed. Nothing here initializes them, so each stays null until set.
    /// </summary>
    public class AddCrossSectionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets NewCrossSection
        /// </summary>
        public ICrossSection NewCrossSection { get; set; }

        /// <summary>
        /// Gets or sets NewMaterials
        /// </summary>
        public IList<IMaterial> NewMaterials { get; set; }

        /// <summary>
        /// Gets or sets UpdatedMaterials
        /// </summary>
        public IList<IMaterial> UpdatedMaterials { get; set; }
    }
}
