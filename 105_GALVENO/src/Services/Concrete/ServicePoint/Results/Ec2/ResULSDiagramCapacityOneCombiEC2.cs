namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The capacity of a section in one ULS combination (EN 1992-1-1), with the column's design
	/// forces where the section is a column's.
	/// </summary>
	public class ResULSDiagramCapacityOneCombiEC2 : ResultDiagramCapacityOneCombi
	{
		/// <summary>Gets or sets the column's design forces (null for a section of no column).</summary>
		public IResSecondOrderEffectEc2 ResSecondOrderEffectEc2 { get; set; }
	}
}
