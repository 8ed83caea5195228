namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// The data a combination leaves on a section's extreme.
	/// </summary>
	public class SectionExtremeAttributeCombi : ISectionExtremeAttributeCombi
	{
		public double? CrackAngle { get; set; }
	}
}
