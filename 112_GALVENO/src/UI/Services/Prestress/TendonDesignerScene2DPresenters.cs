namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// The 2D pictures the tendon designer draws, on screen and in the report. The first eight keep
	/// the numbers of the older GALVENO.UI.Services.Prestress.Protocol.TendonDesignerScene2DPresenters,
	/// which the report settings store.
	/// </summary>
	public enum TendonDesignerScene2DPresenters
	{
		NoResult = 0,
		DesignBeamGeometry = 1,
		Positions = 2,
		TendonGeometry = 3,
		EquivalentLoad = 4,
		Losses = 5,
		TendonGeometryWithGridX = 6,
		TendonGeometryWithGridYZ = 7,
		Crosssection,
		Forces,
		GeometryProfileAgainstBond,
		LinearElasticStress,
		LoadBalancing,
		ShortTermlosses,
		SpacerYZ,
		Stress,
		Tendon3DLeftView,
		TendonBottomView,
		TendonLibrary,
		TendonLosses,
		TendonProfileMaximalStress,
		TendonProfileMaximalTanAlpha,
		TendonProfileMinimalRadius,
		TendonSection,
		TendonTopView,
	}
}
