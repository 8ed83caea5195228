namespace SyneLin.Connections.Data
{
	/// <summary>
	/// None is explicitly zero, so a default value means no alignment is applied.
	/// </summary>
	public enum AlignmentType
	{
		None = 0,
		ToMemberPlate,
		ToMemberPlateRotateThenTranslate,

		// Values that files of another version name (SegmentLibCmd): appended, so stored numbers keep theirs.
		NonAligned = 3,
		AlignedToPlate = 4,
		// Values that 101's first-commit ConnectionEditorWr names (its copy of a member's operation): appended, so stored numbers keep theirs.
		Straight = 5
	}
}
