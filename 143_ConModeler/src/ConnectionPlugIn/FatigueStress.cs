namespace ConModeler.ConnectionPlugIn
{
	/// <summary>The stresses of a plate node on its top (Up) and bottom (Down) surfaces.</summary>
	public class FatigueStress
	{
		public Tensor Up { get; set; }

		public Tensor Down { get; set; }
	}
}
