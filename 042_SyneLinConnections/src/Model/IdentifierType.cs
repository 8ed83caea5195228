namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The kind of part that an identifier of <see cref="ConnectionModelTools.GetIdentifier(uint, IdentifierType)"/>
	/// names within its operation: its value is the part's id there (a plate made by an operation is its part 1).
	/// </summary>
	public enum IdentifierType : uint
	{
		Plate = 1,
	}
}
