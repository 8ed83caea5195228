using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A hook bent at an end of a bar.
	/// </summary>
	public interface IRebarHookBend : IRebarHookBase
	{
		/// <summary>Gets or sets the angle the hook is bent by.</summary>
		double BendAngle { get; set; }

		/// <summary>Gets or sets the mandrel diameter as a multiple of the bar's diameter.</summary>
		double BendDiameterFactor { get; set; }

		/// <summary>Gets or sets the radius the hook is bent to.</summary>
		double BendRadius { get; set; }

		/// <summary>Gets or sets the diameter of the mandrel.</summary>
		double DiameterMandrel { get; set; }

		/// <summary>Gets or sets the direction the hook points in.</summary>
		Vector3D Direction { get; set; }

		/// <summary>Gets or sets the direction of the hook's straight end.</summary>
		Vector3D HookDirection { get; set; }

		/// <summary>Gets or sets the rotation of the hook's straight end.</summary>
		double FlatSectionRotation { get; set; }

		/// <summary>Gets or sets the length of the hook.</summary>
		double HookLength { get; set; }

		/// <summary>Gets or sets whether the normal of the bend is reversed.</summary>
		bool IsNormalInHookBendInvers { get; set; }

		/// <summary>Gets or sets the least length of the straight end.</summary>
		double MinLengthEnd { get; set; }

		/// <summary>Gets or sets whether the hook points against its direction.</summary>
		bool NegativeDirection { get; set; }

		/// <summary>Gets or sets the rotation of the hook about the bar.</summary>
		double RotationAngle { get; set; }

		/// <summary>Gets or sets the angle the hook starts from.</summary>
		double StartOrientationAngle { get; set; }
	}
}
