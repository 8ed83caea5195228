namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// The relaxation data of a prestressing steel: the material it belongs to, told by
	/// <see cref="Modify"/> when its rows have been changed.
	/// </summary>
	public interface IRelaxationTable
	{
		/// <summary>
		/// The prestressing steel that the table belongs to.
		/// </summary>
		IMatPrestressSteel Material { get; }

		/// <summary>
		/// Tells the material that the table's data have changed.
		/// </summary>
		void Modify();
	}
}
