namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>How the tendons of a stressing bed are released onto the concrete.</summary>
	public enum TendonReleasing
	{
		NoDetailedAssignment,
		Gradual,
		Sudden
	}
}
