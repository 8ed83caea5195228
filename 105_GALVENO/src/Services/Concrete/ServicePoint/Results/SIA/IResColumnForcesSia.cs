using CI.Common;

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The design forces of a column in one ULS combination (SIA 262 4.3.7): the first order
	/// forces, the forces with the imperfection and the second order effects, and the values of
	/// each direction.
	/// </summary>
	public interface IResColumnForcesSia : IResOneCombiBase
	{
		/// <summary>Gets the first order forces.</summary>
		InternalForce LinearForce { get; }

		/// <summary>Gets the design forces with the imperfection and the second order effects.</summary>
		InternalForce TotalDesignForce { get; }

		/// <summary>Gets the values of the y direction.</summary>
		IResNominalCurvatureSia ResultDataY { get; }

		/// <summary>Gets the values of the z direction.</summary>
		IResNominalCurvatureSia ResultDataZ { get; }

		/// <summary>Gets a value indicating whether the imperfection is worked out.</summary>
		bool GeomImperfectionCalculated { get; }

		/// <summary>Gets a value indicating whether the second order effects are worked out.</summary>
		bool SecondOrderCalculated { get; }
	}
}
