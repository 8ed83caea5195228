using System;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Base of the materials of the DR 2D model (concrete, reinforcement, prestressing and
    /// structural steel): the elastic, mass and thermal properties that every material has.
    /// </summary>
    public abstract class DRMaterial : Model2DBase, IMaterial
    {
        /// <summary>Gets the id of the container that keeps the material; a model's material has none.</summary>
        public Guid ContainerID => Guid.Empty;

        /// <summary>Gets or sets the modulus of elasticity.</summary>
        public double E { get; set; }

        /// <summary>Gets or sets the shear modulus.</summary>
        public double G { get; set; }

        /// <summary>Gets or sets Poisson's ratio.</summary>
        public double Poisson { get; set; }

        /// <summary>Gets or sets the mass of a unit of volume.</summary>
        public double UnitMass { get; set; }

        /// <summary>Gets or sets the mass of a unit of volume, the same value as <see cref="UnitMass"/>.</summary>
        public double Density
        {
            get { return UnitMass; }
            set { UnitMass = value; }
        }

        public double ThermalExpansion { get; set; }

        public double SpecificHeat { get; set; }

        public double ThermalConductivity { get; set; }

        /// <summary>Orders the materials by id; a material comes after anything that is no model item.</summary>
        public int CompareTo(object obj)
        {
            return obj is CI.DataModel.IModelItem other ? this.Id.CompareTo(other.Id) : 1;
        }

        /// <summary>A model's material is not saved on its own, so there is nothing to mark.</summary>
        public void Modify()
        {
        }

        /// <summary>A model's material has no listeners to tell.</summary>
        public void NotifyAllChanges()
        {
        }
    }
}
