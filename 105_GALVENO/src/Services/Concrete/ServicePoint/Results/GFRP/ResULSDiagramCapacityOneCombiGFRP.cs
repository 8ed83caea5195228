namespace GALVENO.Services.Concrete.ServicePoint.Results.GFRP
{
	/// <summary>
	/// The capacity of a section reinforced with GFRP bars in one ULS combination.
	/// </summary>
	public class ResULSDiagramCapacityOneCombiGFRP : ResultDiagramCapacityOneCombi
	{
	}
}
