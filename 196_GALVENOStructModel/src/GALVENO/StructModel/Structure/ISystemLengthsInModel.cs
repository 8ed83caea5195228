using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The buckling systems a structural model has made so far, found by any of their members.
	/// </summary>
	public interface ISystemLengthsInModel
	{
		/// <summary>Finds the system that holds the member.</summary>
		bool GetSystemByIdMember1D(IMember1D member, out ISystemLength1D systemLength);

		/// <summary>Keeps a new system under each of its members.</summary>
		void AddSystemLengthToCreatedSystem(ISystemLength1D systemLength);

		/// <summary>Forgets the system that holds the member, for all its members.</summary>
		void RemoveSysLengthForIdMember(IModelItem member);

		/// <summary>Forgets every system.</summary>
		void CleanSysLength();
	}
}
