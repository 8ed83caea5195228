/*
 * Declares callback-based geometry services for a geometric-items editor. They draw general and
 * thin-walled shapes as Scene2D, turn general-shape data into a Region, and discretize a polyline
 * by an angle.
 */
namespace SyneLin.GeometricItems
{
	using CI.SceneDrw2D;
	using SyneLin.WsLibCssService;
	using SyneLin.WsLibCssService.Model;


	/// IGeomItemsEditorDAL
	public interface IGeomItemsEditorDAL
	{
		/// <summary>
		/// GetGeneralShapeScene2D
		/// </summary>
		void GeneralShapeScene2D(GeneralShapeData data, GeomItemDrwSetup drawingSetup, System.Action<Scene2D> callback);

		/// <summary>
		/// GetReulat Data
		/// </summary>
		void ResultData(GeneralShapeData data, System.Action<Region> callback);


		void CFShapeScene2D(ThinWalledSectCenterline data, GeomItemDrwSetup drawingSetup, System.Action<Scene2D> callback);

		void DiscretizePolyline(Polyline polyline, double discretisationAngle, System.Action<Polyline> callback);
	}
}
