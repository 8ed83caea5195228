namespace PrideZa.SMember.ViewModels.Structure
{
	/// <summary>
	/// A grid row that is edited as one batch: a paste into the grid begins the edit of every
	/// row and ends it once all its cells are set (PointLoadsOnLineView).
	/// </summary>
	public interface IMultiEditableObject
	{
		void BeginEdit();

		void EndEdit();
	}
}
