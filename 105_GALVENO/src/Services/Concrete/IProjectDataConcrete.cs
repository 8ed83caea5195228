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
	}
}
