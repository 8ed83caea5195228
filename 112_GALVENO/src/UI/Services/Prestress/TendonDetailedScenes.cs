using CI.SceneDrw2D;


namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Sceny pro graficou reprezentaci detailní dialogu
	/// </summary>
	class TendonDetailedScenes
	{
		/// <summary>
		/// The constructor assigns nothing, so every scene property stays null until a caller sets
		/// it.
		/// </summary>
		public TendonDetailedScenes()
		{
		}

		internal Scene2D TendonName { get; set; }
		internal Scene2D TendonShape { get; set; }
		internal Scene2D Stationing { get; set; }
		internal Scene2D StationingLabel { get; set; }
		internal Scene2D SegmentCurvatureLabel { get; set; }
		internal Scene2D DimGridXStationing { get; set; }
		internal Scene2D DimGridXPositionsYZ { get; set; }
		internal Scene2D DimGridXPositionsYZLabelFrom { get; set; }
		internal Scene2D DimGridYZStationing { get; set; }
		internal Scene2D DimGridYZStationingLabel { get; set; }
		internal Scene2D DimGridYZLabelLevels { get; set; }

		/// <summary>
		/// Celkový počet grafických primitiv v Kartézském souřadném systému, které jsou třeba k úplné reprezentaci v detailním dialogu.
		/// </summary>
		internal int GetNumSceneLines()
		{
			// This is a fixed count that does not depend on which scene properties are assigned or
			// how many of them there are.
			return 7;
		}
	}
}
