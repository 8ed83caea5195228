using System;

namespace GALVENO.StructModel
{
	/// <summary>
	/// The setup that the analysis model of the structure is made with; its hash tells whether a model made
	/// before was made with the same setup.
	/// </summary>
	public interface IAnalysisModelSetup : ICloneable
	{
		Guid GuidHash { get; set; }
	}
}
