using CI.Common.CheckMember;
using GALVENO.StructModel.Structure;

namespace GALVENO.Results
{
	/// <summary>
	/// Gathers which results a change in the model makes out of date, and removes them when the
	/// changes are committed.
	/// </summary>
	public interface IResultValidationService
	{
		void InvalidateResOnWholeStructure(ResultType request);

		void InvalidateResCheckMember(ICheckMember checkMember, ResultType resultType, bool affectDesignMembers);

		bool IsInvalidateResCheckMember(ICheckMember checkMember, ResultType resultType);

		void InvalidateResDesignMember(IDesignMember designMember, ResultType resultType, bool affectOwningCheckMember);

		void InvalidateResMember1D(IMember1D member, ResultType resultType);

		void CommitChanges();
	}
}
