namespace SyneLin.Common
{
	/// <summary>
	/// One file of the recently opened list.
	/// </summary>
	public interface IRecentFileElement
	{
		string FileName { get; }
	}
}
