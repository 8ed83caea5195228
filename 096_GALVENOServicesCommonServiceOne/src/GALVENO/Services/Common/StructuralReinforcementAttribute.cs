using CI.DataModel;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// The reinforcement attribute a check zone carries (see <see cref="IStructuralReinforcementAttribute"/>).
	/// </summary>
	public class StructuralReinforcementAttribute : IStructuralReinforcementAttribute
	{
		/// <inheritdoc/>
		public IReinforcementType ReinforcementType { get; set; }

		/// <inheritdoc/>
		public IModelItem ReinforcedSection { get; set; }
	}
}
