namespace SyneLin.Common
{
	/// <summary>
	/// A row of an editable list that tells whether the user may delete it.
	/// </summary>
	public interface IDeletable
	{
		bool IsDeletable { get; }
	}
}
