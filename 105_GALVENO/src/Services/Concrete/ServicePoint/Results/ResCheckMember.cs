using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// A check member's result: its overall check (the envelope of its sections' overall checks)
	/// and the issues met when its data was imported.
	/// </summary>
	public class ResCheckMember
	{
		public IResultCheckBase Result { get; set; }

		public INonConformityIssues NonConformities { get; set; }
	}
}
