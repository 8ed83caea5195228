using System;
using System.Runtime.InteropServices;

namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// An internal error of the application stopped a check: its results can't be used.
	/// </summary>
	[Guid("3B0F2A1E-7C4D-4E55-9A61-0D2C8E5F7B19")]
	public class ApplicationInternalError : NonConformityIssue
	{
		public ApplicationInternalError()
		{
			this.Severity = NonConformitySeverity.Fatal;
		}

		public override string Description => "Internal error of the application";

		protected override Guid GetMyGuid()
		{
			return typeof(ApplicationInternalError).GUID;
		}
	}
}
