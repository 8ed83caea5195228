namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	/// <summary>
	/// Reinforced concrete section data
	/// </summary>
	public class RcsData
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public RcsData()
		{
			// No positions until assigned; readers must handle a null map.
			CheckPositionMap = null;
			// Column nonconformity evaluation starts disabled.
			ColumnNonconformities = false;
		}

		public CheckPositionMap CheckPositionMap { get; set; }

		public bool ColumnNonconformities { get; set; }
	}
}
