using System;

namespace GALVENO.StructModel
{
	/// <summary>
	/// The setup of an analysis model; a new setup gets a hash of its own.
	/// </summary>
	public class AnalysisModelSetup : IAnalysisModelSetup
	{
		public Guid GuidHash { get; set; } = Guid.NewGuid();

		public object Clone()
		{
			return new AnalysisModelSetup { GuidHash = GuidHash };
		}
	}
}
