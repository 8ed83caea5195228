using System;

namespace GALVENO.Services.Concrete.IntDiagram
{
	/// <summary>
	/// How a section's forces are checked against its interaction diagram.
	/// </summary>
	[Flags]
	public enum IntDiagCheckMethodFlags
	{
		/// <summary>N, My and Mz grow together from zero until they reach the diagram.</summary>
		NuMxMy = 1,

		/// <summary>N stays as it is; the moments grow until they reach the diagram.</summary>
		NMuMuConst = 2,

		/// <summary>The moments stay as they are; N grows until it reaches the diagram.</summary>
		NuMxMyConstMarginal = 4,
	}
}
