using GALVENO.Services.Concrete.ServicePoint.Calculations;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The EC2 crack width check of a section in one combination (EN 1992-1-1 7.3).
	/// </summary>
	public interface IResSLSCrackWidthOneCombiEC2 : IResOneCombiExtended
	{
		/// <summary>Gets what the check compares (crack width, stress, decompression ...).</summary>
		TypeSLSCrackWidthCheck TypeCheck { get; }

		/// <summary>Gets the generation of EN 1992-1-1 the section is checked by.</summary>
		GALVENO.Services.Setup.Concrete.Ec2.EC2CodeType CodeType { get; }
	}
}
