using GALVENO.StructModel;

namespace GALVENO.Results
{
	/// <summary>
	/// The last step of a results service's settings: how an object picked in the scene changes
	/// the active result property.
	/// </summary>
	public interface IResultsSettingsFinal
	{
		void UpdateSettings(IStructuralModel structModel, IResultsSettings idaResultsSetings, object obj);
	}
}
