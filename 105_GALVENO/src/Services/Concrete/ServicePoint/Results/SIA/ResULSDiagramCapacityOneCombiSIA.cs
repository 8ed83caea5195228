namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The capacity of a section in one ULS combination (SIA 262), with the column's design forces
	/// where the section is a column's.
	/// </summary>
	public class ResULSDiagramCapacityOneCombiSIA : ResultDiagramCapacityOneCombi
	{
		/// <summary>Gets or sets the column's design forces (null for a section of no column).</summary>
		public IResColumnForcesSia ResColumnForcesSia { get; set; }
	}
}
