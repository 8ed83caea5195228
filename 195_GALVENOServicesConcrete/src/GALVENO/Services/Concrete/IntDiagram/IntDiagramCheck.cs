namespace GALVENO.Services.Concrete.IntDiagram
{
	/// <summary>
	/// The interaction diagram check of a section: which path the section's forces take to the diagram.
	/// </summary>
	public static class IntDiagramCheck
	{
		/// <summary>
		/// Gets the path of the forces to the diagram that a setup's check method stands for
		/// (none for a method that names no path: a surface's or an export's kind).
		/// </summary>
		public static IntDiagCheckMethodFlags GetFlagFromMethod(IntDiagCheckMethod method)
		{
			switch (method)
			{
				case IntDiagCheckMethod.NuMuMu:
					return IntDiagCheckMethodFlags.NuMxMy;
				case IntDiagCheckMethod.NMuMu:
					return IntDiagCheckMethodFlags.NMuMuConst;
				case IntDiagCheckMethod.NuMM:
					return IntDiagCheckMethodFlags.NuMxMyConstMarginal;
				default:
					return 0;
			}
		}
	}
}
