/*
 * Carries a design member to update and calls no service, so it holds only that reference.
 */
using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class UpdateDesignMemberInSubstructureAction : IChangeModelAction
	{
		private readonly IDesignMemberInSubStructure _designMember;

		public UpdateDesignMemberInSubstructureAction(IDesignMemberInSubStructure designMember)
		{
			_designMember = designMember;
		}

		public IDesignMemberInSubStructure DesignMember => _designMember;

		public override string ToString( )
		{
			// The constructor accepts null, so a null member makes this line throw
			// NullReferenceException.
			var id = DesignMember.Id;
			return id.ToString();
		}
	}
}
