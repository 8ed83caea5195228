namespace GALVENO.Services.Concrete.IntDiagram
{
	/// <summary>
	/// How a section's interaction diagram is made, as the concrete setup gives it: into how many
	/// strain steps the limiting planes are divided.
	/// </summary>
	public class IntDiagramSetting
	{
		/// <summary>The number of strain steps between two limiting planes of the diagram.</summary>
		public int DivisionStrain { get; set; }
	}
}
