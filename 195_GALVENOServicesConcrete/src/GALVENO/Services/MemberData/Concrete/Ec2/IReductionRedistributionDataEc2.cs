namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>
	/// Which redistribution and reduction of its forces a member checked to EN 1992-1-1 takes
	/// (beams and one-way slabs), and whether its shear check is limited.
	/// </summary>
	public interface IReductionRedistributionDataEc2
	{
		bool MomentRedistribution { get; }

		bool MomentReduction { get; }

		bool ShearForceReduction { get; }

		bool ShearCheckLimit { get; }
	}
}
