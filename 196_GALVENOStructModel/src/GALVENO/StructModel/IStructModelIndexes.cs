namespace GALVENO.StructModel
{
	/// <summary>
	/// The lookup indexes of a structural model's items, which a model's proxy carries beside its
	/// item factories.
	/// </summary>
	public interface IStructModelIndexes
	{
		/// <summary>
		/// Builds every index from the items that the model's storage holds now.
		/// </summary>
		void CreateAllIndexes();
	}
}
