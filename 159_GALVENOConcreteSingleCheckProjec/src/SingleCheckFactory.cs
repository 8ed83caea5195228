using CI.DataModel;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// Makes the items of a single-check project and adds them to its containers (which give them
	/// their ids).
	/// </summary>
	public class SingleCheckFactory
	{
		private readonly IContainerStorage storage;

		public SingleCheckFactory(IContainerStorage storage)
		{
			this.storage = storage;
		}

		/// <summary>A new member with concrete member data (not added).</summary>
		public ICheckMember CreateCheckMember()
		{
			var member = new CheckMember();
			member.AddAttribute(new ConcreteMemberData());
			return member;
		}

		public ISectionDocumentSetting CreateSectionDocumentSettings()
		{
			return new SectionDocumentSetting();
		}

		public void AddCheckMember(ICheckMember member)
		{
			this.storage.GetContainer<ICheckMember>().Add(member);
		}

		public void AddReinforcedSection(IReinforcedSection reinforcedSection)
		{
			this.storage.GetContainer<IReinforcedSection>().Add(reinforcedSection);
		}

		public void AddSingleCheckSection(ISingleCheckSection section)
		{
			this.storage.GetContainer<ISingleCheckSection>().Add(section);
		}
		/// <summary>Adds a cross-section to the project, before the reinforced section that refers to it.</summary>
		public void AddCrossSection(ICrossSection crossSection)
		{
			this.storage.GetContainer<ICrossSection>().Add(crossSection);
		}
	}
}
