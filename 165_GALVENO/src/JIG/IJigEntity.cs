using CI.Geometry3D;

namespace GALVENO.JIG
{
	/// <summary>
	/// A preview entity that a jig shows in the viewport while the user picks points: its end follows
	/// the cursor.
	/// </summary>
	public interface IJigEntity
	{
		/// <summary>
		/// Moves the entity's free end to the point (the cursor's position in the model).
		/// </summary>
		void MoveEndPointTo(IPoint3D point);
	}
}
