using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Material
{

	[XmlInclude(typeof(MatConcrete))]
	[XmlInclude(typeof(MatConcreteEc2))]
	[XmlInclude(typeof(MatPrestressSteel))]
	[XmlInclude(typeof(MatPrestressSteelEc2))]
	[XmlInclude(typeof(MatReinforcement))]
	[XmlInclude(typeof(MatReinforcementEc2))]
	[XmlInclude(typeof(MatSteel))]
	[XmlInclude(typeof(MatSteelEc2))]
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
	}
}
