using System.Collections.Generic;
using System.Xml.Serialization;
using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.Material
{
	[XmlInclude(typeof(MatConcrete))]
	[XmlInclude(typeof(MatConcreteACI))]
	[XmlInclude(typeof(MatConcreteAUS))]
	[XmlInclude(typeof(MatConcreteCAN))]
	[XmlInclude(typeof(MatConcreteCHN))]
	[XmlInclude(typeof(MatConcreteEc2))]
	[XmlInclude(typeof(MatConcreteHKG))]
	[XmlInclude(typeof(MatConcreteIND))]
	[XmlInclude(typeof(MatConcreteRUS))]
	[XmlInclude(typeof(MatConcreteSIA))]
	[XmlInclude(typeof(MatPrestressSteel))]
	[XmlInclude(typeof(MatPrestressSteelEc2))]
	[XmlInclude(typeof(MatPrestressSteelSIA))]
	[XmlInclude(typeof(MatReinforcement))]
	[XmlInclude(typeof(MatReinforcementACI))]
	[XmlInclude(typeof(MatReinforcementEc2))]
	[XmlInclude(typeof(MatSteel))]
	[XmlInclude(typeof(MatSteelAISC))]
	[XmlInclude(typeof(MatSteelAUS))]
	[XmlInclude(typeof(MatSteelCHN))]
	[XmlInclude(typeof(MatSteelCISC))]
	[XmlInclude(typeof(MatSteelEc2))]
	[XmlInclude(typeof(MatSteelHKG))]
	[XmlInclude(typeof(MatSteelIND))]
	[XmlInclude(typeof(MatSteelRUS))]
	[XmlInclude(typeof(MaterialBoltGrade))]
	public abstract class Material : OpenElementId
	{
		public string Name { get; set; }
		public double E { get; set; }
		public double G { get; set; }
		public double Poisson { get; set; }
		public double UnitMass { get; set; }
		public double SpecificHeat { get; set; }
		public double ThermalExpansion { get; set; }
		public double ThermalConductivity { get; set; }
		public bool LoadFromLibrary { get; set; }
		public bool IsDefaultMaterial { get; set; }
		public int OrderInCode { get; set; }
		public ThermalConductivityState StateOfThermalConductivity { get; set; }
		public ThermalExpansionState StateOfThermalExpansion { get; set; }
		public ThermalSpecificHeatState StateOfThermalSpecificHeat { get; set; }
		public ThermalStrainState StateOfThermalStrain { get; set; }
		public ThermalStressStrainState StateOfThermalStressStrain { get; set; }
		public Polygon2D UserThermalConductivityCurvature { get; set; }
		public Polygon2D UserThermalExpansionCurvature { get; set; }
		public Polygon2D UserThermalSpecificHeatCurvature { get; set; }
		public Polygon2D UserThermalStrainCurvature { get; set; }
		public List<TemperatureCurve2D> UserThermalStressStrainCurvature { get; set; } = new List<TemperatureCurve2D>();
	}
}
