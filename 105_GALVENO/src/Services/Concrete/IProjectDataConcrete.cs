using System.Xml.Linq;
using CI.DataModel;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete
{
	/// <summary>
	/// The concrete data of a project: the materials new sections and bars take.
	/// </summary>
	public interface IProjectDataConcrete : IModelItem
	{
		/// <summary>Gets or sets the concrete of new sections.</summary>
		IMatConcrete DefaultConcreteMaterial { get; set; }

		/// <summary>Gets or sets the reinforcement of new bars and stirrups.</summary>
		IMatReinforcement DefaultReinforcementMaterial { get; set; }

		/// <summary>Gets or sets which chapters the project's report holds.</summary>
		IDocumentSetting DocumentSetting { get; set; }

		/// <summary>Gets or sets whether a new section is a staged one.</summary>
		bool DefaultStagedSection { get; set; }

		/// <summary>Gets or sets the prestressing steel of new tendons.</summary>
		IMatPrestressSteel DefaultTendonMaterial { get; set; }

		/// <summary>Gets or sets whether the project's calculation setup was loaded by the user (from <see cref="XMLSetupElement"/>).</summary>
		bool UserLoadedSetup { get; set; }

		/// <summary>Gets or sets the calculation setup the user loaded, as XML (null where none was loaded).</summary>
		XElement XMLSetupElement { get; set; }

		/// <summary>Makes a copy of the data that can be edited without changing this one.</summary>
		object Clone();

		/// <summary>Gets or sets the design working life (years) that the sections' time axes run to.</summary>
		int DesignWorkingLife { get; set; }
	}
}
