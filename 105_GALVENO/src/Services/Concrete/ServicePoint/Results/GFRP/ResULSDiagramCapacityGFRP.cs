namespace GALVENO.Services.Concrete.ServicePoint.Results.GFRP
{
	/// <summary>
	/// The capacity of a section reinforced with GFRP bars for its ULS combinations: per combination
	/// the resisting forces on the ray of the design forces and the design forces' share of them,
	/// as the EC2 capacity holds them.
	/// </summary>
	public class ResULSDiagramCapacityGFRP : ResULSDiagramCapacity
	{
	}
}
