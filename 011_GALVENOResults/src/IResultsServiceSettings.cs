using GALVENO.Services.Common;
using GALVENO.StructModel;

namespace GALVENO.Results
{
	/// <summary>
	/// What a results service works on: the structural model, the service's input and the results'
	/// settings for the command it runs.
	/// </summary>
	public interface IResultsServiceSettings
	{
		IStructuralModel StructuralModel { get; }

		IServiceInputParam ServiceInputParam { get; }

		ResultsSettings ResultsSettings { get; set; }
	}
}
