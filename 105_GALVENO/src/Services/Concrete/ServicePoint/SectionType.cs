namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// The kind of a checked section. Only the value its callers name is here; the other kinds
	/// can't be told from them.
	/// </summary>
	public enum SectionType
	{
		Unknown
	}
}
