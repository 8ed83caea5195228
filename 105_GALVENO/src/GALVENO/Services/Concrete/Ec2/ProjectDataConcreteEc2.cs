using System.Xml.Linq;
using CI.DataModel;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.Ec2
{
	/// <summary>
	/// The concrete data of a project checked by EN 1992: the default materials, the parts of the
	/// code applied and the exposure of the concrete.
	/// </summary>
	public class ProjectDataConcreteEc2 : ElementBase, IProjectDataConcreteEc2
	{
		public IMatConcrete DefaultConcreteMaterial { get; set; }

		public IMatReinforcement DefaultReinforcementMaterial { get; set; }

		public IDocumentSetting DocumentSetting { get; set; } = new DocumentSetting();

		public bool DefaultStagedSection { get; set; }

		public bool CodeEN1992_2 { get; set; }

		public bool CodeEN1992_3 { get; set; }

		public Setup.Concrete.Ec2.EC2CodeType CodeType { get; set; }

		public IExposureClassesDataEc2 ExposureClassesData { get; set; } = new ExposureClassesDataEc2(Setup.Concrete.Ec2.ExposureClassEc2.XC1);

		public IMatPrestressSteel DefaultTendonMaterial { get; set; }

		public bool UserLoadedSetup { get; set; }

		public XElement XMLSetupElement { get; set; }

		/// <summary>Gets or sets the design working life in years; 50 years (a building structure, EN 1990 Table 2.1) unless set.</summary>
		public int DesignWorkingLife { get; set; } = 50;

		public bool DesignReinforcement { get; set; }

		/// <summary>
		/// Makes a copy whose exposure classes and loaded setup are its own, and which tells no
		/// listener of this data about its changes.
		/// </summary>
		public override object Clone()
		{
			var copy = (ProjectDataConcreteEc2)base.Clone();
			copy.UnRegisterEvents();
			copy.ExposureClassesData = this.ExposureClassesData?.Clone();
			copy.XMLSetupElement = this.XMLSetupElement == null ? null : new XElement(this.XMLSetupElement);
			return copy;
		}
	}
}
