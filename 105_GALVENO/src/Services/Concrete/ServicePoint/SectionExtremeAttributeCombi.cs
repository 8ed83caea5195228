namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// The data a combination leaves on a section's extreme.
	/// </summary>
	public class SectionExtremeAttributeCombi : ISectionExtremeAttributeCombi
	{
		public double? CrackAngle { get; set; }

		public string CombiName { get; set; }

		public string CombiDescription { get; set; }

		public int CombiDescriptionId { get; set; }

		public string Extreme { get; set; }

		public string Position { get; set; }
	}
}
