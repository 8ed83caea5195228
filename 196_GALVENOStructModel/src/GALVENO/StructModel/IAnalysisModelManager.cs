using System.Collections.Generic;

namespace GALVENO.StructModel
{
	/// <summary>
	/// The descriptors of the structure's analysis models, kept in the model's storage.
	/// </summary>
	public interface IAnalysisModelManager
	{
		/// <summary>Gets the number of descriptors.</summary>
		int Count { get; }

		/// <summary>Gets the descriptor of the primary (first) analysis model; null when there is none.</summary>
		IAnalysisModelDescriptor AnalysisModelDescriptorData { get; }

		void AddDescriptor(IAnalysisModelDescriptor descriptor);

		IEnumerable<IAnalysisModelDescriptor> GetDescriptors();

		/// <summary>The descriptors whose kind of analysis is in the group (one kind or several).</summary>
		IEnumerable<IAnalysisModelDescriptor> GetDescriptors(AnalysisType group);
	}
}
