using CI.Common;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The design forces of a column in one ULS combination (EN 1992-1-1 5.8): the first order
	/// forces, the values of each direction of the section's axes and, where they differ, of its
	/// principal axes, and the biaxial bending.
	/// </summary>
	public interface IResSecondOrderEffectEc2 : IResOneCombiBase
	{
		/// <summary>Gets the first order forces.</summary>
		InternalForce LinearForce { get; }

		/// <summary>Gets the values of the y direction.</summary>
		IResSecondOrderEffectOneDirEc2 ResultDataY { get; }

		/// <summary>Gets the values of the z direction.</summary>
		IResSecondOrderEffectOneDirEc2 ResultDataZ { get; }

		/// <summary>Gets the values of the first principal direction (null where the principal axes are the section's).</summary>
		IResSecondOrderEffectOneDirEc2 ResultData1 { get; }

		/// <summary>Gets the values of the second principal direction (null where the principal axes are the section's).</summary>
		IResSecondOrderEffectOneDirEc2 ResultData2 { get; }

		/// <summary>Gets the biaxial bending in the section's axes (null where it is not checked).</summary>
		IResBiaxialBendingEc2 BiaxialBending { get; }

		/// <summary>Gets the biaxial bending in the principal axes (null where it is not checked).</summary>
		IResBiaxialBendingEc2 BiaxialBending12 { get; }

		/// <summary>Gets how the imperfection was given.</summary>
		InputValue ImperfectionsInput { get; }

		/// <summary>Gets the effects that were worked out.</summary>
		ColumnsCalculatedEffects CalculatedEffects { get; }

		/// <summary>Gets the method of the second order effects.</summary>
		SecondOrderEffectMethodEc2 Method { get; }
	}
}
