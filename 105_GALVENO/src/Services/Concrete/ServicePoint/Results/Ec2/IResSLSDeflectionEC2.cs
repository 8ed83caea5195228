using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The deflection check of a section by EN 1992-1-1 7.4.
	/// </summary>
	public interface IResSLSDeflectionEC2 : IResultCheckBase
	{
		/// <summary>Gets the check by the limit span to depth ratio (7.4.2), null where it was not made.</summary>
		IResSLSDeflectionCheckByLimitSpanToDepthEC2 ResSLSDeflectionCheckByLimitSpanToDepthEC2 { get; }
	}
}
