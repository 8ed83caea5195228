namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// Which redistribution and reduction of its forces a member checked by the SIA code takes
	/// (beams and one-way slabs), and whether its shear check is limited.
	/// </summary>
	public interface IReductionRedistributionDataSIA
	{
		bool MomentRedistribution { get; }

		bool MomentReduction { get; }

		bool ShearForceReduction { get; }

		bool ShearCheckLimit { get; }
	}
}
