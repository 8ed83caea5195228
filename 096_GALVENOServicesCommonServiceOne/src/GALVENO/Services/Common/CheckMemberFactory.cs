using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// Makes the design members and check members of a model in their containers of its storage,
	/// and the data that the check members carry.
	/// </summary>
	public class CheckMemberFactory
	{
		private readonly IContainerStorage storage;

		/// <summary>
		/// Initializes a new instance of the <see cref="CheckMemberFactory"/> class.
		/// </summary>
		/// <param name="storage">The storage that the items are put into.</param>
		public CheckMemberFactory(IContainerStorage storage)
		{
			this.storage = storage;
		}

		/// <summary>Makes an empty design member under a new id.</summary>
		public IDesignMember CreateDesignMember()
		{
			var designMember = new DesignMember();
			this.storage.GetContainer<IDesignMember>().Add(designMember);
			return designMember;
		}

		/// <summary>Makes an empty design member under the id, in place of what was there.</summary>
		public IDesignMember CreateDesignMember(int id)
		{
			var designMember = new DesignMember();
			this.storage.GetContainer<IDesignMember>().AddWithId(designMember, id);
			return designMember;
		}

		/// <summary>Makes an empty compound check member under a new id.</summary>
		public ICompoundCheckMember1D CreateCompoundCheckMember1D(IValidator validator)
		{
			var checkMember = new CompoundCheckMember1D(validator);
			this.storage.GetContainer<ICheckMember>().Add(checkMember);
			return checkMember;
		}

		/// <summary>Makes an empty compound check member under the id, in place of what was there.</summary>
		public ICheckMember CreateCompoundCheckMember(int id, IValidator validator)
		{
			var checkMember = new CompoundCheckMember1D(validator);
			this.storage.GetContainer<ICheckMember>().AddWithId(checkMember, id);
			return checkMember;
		}

		/// <summary>Makes a reinforcement type of a 1D member, of no reinforced section yet.</summary>
		public IReinforcementType CreateReinforcementType()
		{
			return new ReinforcementType1D();
		}

		/// <summary>Makes the attribute that gives a check zone its reinforcement.</summary>
		public IStructuralReinforcementAttribute CreateStructuralReinforcementAttribute()
		{
			return new StructuralReinforcementAttribute();
		}

		/// <summary>Makes the prestressing data of a design member, not yet attached to it.</summary>
		public GALVENO.Services.Prestress.IPrestressedAttribute CreatePrestressedAttribute()
		{
			return new GALVENO.Services.Prestress.PrestressedAttribute();
		}

		/// <summary>Makes a design member's construction stage for the model's stage, of no combination yet.</summary>
		public GALVENO.Services.Prestress.IDesignMemberConstructionStage CreateDesignMemberConstructionStage(SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stage)
		{
			return new GALVENO.Services.Prestress.DesignMemberConstructionStage(stage);
		}
	}
}
