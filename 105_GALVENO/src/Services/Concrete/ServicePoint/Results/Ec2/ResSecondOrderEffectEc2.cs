using CI.Common;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The design forces of a column in one ULS combination (EN 1992-1-1 5.8), as the calculation
	/// fills them.
	/// </summary>
	public class ResSecondOrderEffectEc2 : ResOneCombiBase, IResSecondOrderEffectEc2
	{
		public InternalForce LinearForce { get; set; }

		public IResSecondOrderEffectOneDirEc2 ResultDataY { get; set; }

		public IResSecondOrderEffectOneDirEc2 ResultDataZ { get; set; }

		public IResSecondOrderEffectOneDirEc2 ResultData1 { get; set; }

		public IResSecondOrderEffectOneDirEc2 ResultData2 { get; set; }

		public IResBiaxialBendingEc2 BiaxialBending { get; set; }

		public IResBiaxialBendingEc2 BiaxialBending12 { get; set; }

		public InputValue ImperfectionsInput { get; set; }

		public ColumnsCalculatedEffects CalculatedEffects { get; set; }

		public SecondOrderEffectMethodEc2 Method { get; set; }
	}
}
