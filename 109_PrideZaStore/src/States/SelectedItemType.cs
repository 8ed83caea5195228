using System;

namespace PrideZa.Store.States
{
	/// <summary>
	/// Each type is one bit, so types can be combined; for example, ConnectionPoint | Member gives
	/// 3.
	/// </summary>
	[Flags]
	public enum SelectedItemType
	{
		None = 0,
		ConnectionPoint = 1 << 0,
		Member = 1 << 1,
		Rcs = 1 << 2,
		Point = 1 << 3,
		Member1D = 1 << 4,
		PointSupport = 1 << 5,
		RigidLink = 1 << 6,
		DesignMember = 1 << 7,
		Material = 1 << 10,
		/// <summary>
		/// cross section
		/// </summary>
		CrossSection = 1 << 11,
		BoltAssembly = 1 << 12,
		/// <summary>
		/// Local is a separate flag bit that can be combined with any item type bit.
		/// </summary>
		Local = 1 << 20,
		// Values that files of another version name (026's ProjectService, QueueContext, QueueLoader,
		// ContextMenuConverter, ProjectItem, ReportDataViewModel, ModelEntitiesViewModel): appended in the
		// flags that the enum leaves free, so stored numbers keep theirs.
		ReinforcedConcrete = 1 << 8,
		Connection = 1 << 9,
		SubStructure = 1 << 13,
		Substructure = 1 << 14,
		ConPoint = 1 << 15,
		CONNECTION = 1 << 16,
		MEMBER = 1 << 17,
		CONNECTIONCHECK = 1 << 18,
		MEMBER1D = 1 << 19,
		DESIGNMEMBER = 1 << 21,
		NONE = 1 << 22,
		InConnection = 1 << 23,
		NotInConnection = 1 << 24,
		NotContainered = 1 << 25
	}
}
