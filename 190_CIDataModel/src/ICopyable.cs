namespace CI.DataModel
{
	/// <summary>
	/// Data that makes a copy of itself that shares its values.
	/// </summary>
	public interface ICopyable
	{
		/// <summary>Returns the copy.</summary>
		object GetShallowCopy();
	}
}
