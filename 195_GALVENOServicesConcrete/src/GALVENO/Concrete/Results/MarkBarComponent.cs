namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The mark a check gives a bar or tendon in the results' tables. Its marks are named in no file;
	/// a component carries the default until a check sets one.
	/// </summary>
	public enum MarkBarComponent
	{
	}
}
