namespace SyneLin.Connections
{
	/// <summary>
	/// The parameters of a stub operation: a member segment joined by the plate-to-plate
	/// connection it carries.
	/// </summary>
	public interface IBeamSegmentStubParam
	{
		int OperationId { get; }

		IPlate2PlateParam Plate2Plate { get; }
	}
}
