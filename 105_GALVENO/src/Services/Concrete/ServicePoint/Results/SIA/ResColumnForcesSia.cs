using CI.Common;

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The design forces of a column in one ULS combination (SIA 262 4.3.7), as the calculation
	/// fills them.
	/// </summary>
	public class ResColumnForcesSia : ResOneCombiBase, IResColumnForcesSia
	{
		public InternalForce LinearForce { get; set; }

		public InternalForce TotalDesignForce { get; set; }

		public IResNominalCurvatureSia ResultDataY { get; set; }

		public IResNominalCurvatureSia ResultDataZ { get; set; }

		public bool GeomImperfectionCalculated { get; set; }

		public bool SecondOrderCalculated { get; set; }
	}
}
