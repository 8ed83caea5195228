namespace GALVENO.UI.Common
{
	/// <summary>
	/// One item of a list comparison: where it stood in the old list and where it stands in the
	/// new one; -1 for an item that is new (no old index) or was removed (no new index).
	/// </summary>
	public sealed class ComparisonDiff
	{
		public ComparisonDiff(int oldIndex, int newIndex)
		{
			OldIndex = oldIndex;
			NewIndex = newIndex;
		}

		public int OldIndex { get; }

		public int NewIndex { get; }
	}
}
