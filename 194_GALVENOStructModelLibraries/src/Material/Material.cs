using System;
using CI.DataModel;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Base of the library's materials: the properties every material has. The shear modulus is
	/// worked out from E and Poisson's ratio unless it was given.
	/// </summary>
	[Serializable]
	public abstract class Material : ElementBase, IMaterial
	{
		private double? g;

		public double E { get; set; }

		public double G
		{
			get { return g ?? E / (2.0 * (1.0 + Poisson)); }
			set { g = value; }
		}

		public double Poisson { get; set; }

		public double UnitMass { get; set; }

		public double ThermalExpansion { get; set; }

		public double SpecificHeat { get; set; }

		public double ThermalConductivity { get; set; }
	}
}
