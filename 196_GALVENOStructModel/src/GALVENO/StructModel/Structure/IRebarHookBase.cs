using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A hook at an end of a bar.
	/// </summary>
	public interface IRebarHookBase
	{
		/// <summary>Gets or sets where the hook is on the bar.</summary>
		double Location { get; set; }
	}
}
