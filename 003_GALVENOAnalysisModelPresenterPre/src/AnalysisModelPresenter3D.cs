/*
 * Hosts a 3D view of the analysis model. Each constructor creates an
 * AnalysisModelPresenter3DManager, adds that manager's scene to the viewport and keeps the manager
 * so GetPresenterManager can hand it out. The base class can then ask the manager for a presenter
 * for each model item.
 */
using CI.DataModel;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.GraphicModel.Strategy.PolylineStrategy;
using GALVENO.PresentationStrategy;
using CI.Geometry3D;
using GALVENO.Presenter.Presenter2D;
using GALVENO.PresenterSetup;
using AnalysisModel;
using GALVENO.StructModel;
using GALVENO.Presenter;
using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.Commands.Presenter;
using GALVENO.StructModel.Structure;

namespace GALVENO.AnalysisModelPresenter.Presenter3D
{
	public class AnalysisModelPresenter3D : PresenterBase
	{
		IPresenterManager presenterManager;
		private IStructuralModel structuralModel;

		/// <summary>
		/// Builds a manager with no structural or analysis model, so 2D element presenters get null
		/// model and setup, and members get no presenter.
		/// </summary>
		public AnalysisModelPresenter3D(IDataModel floorModel, IViewport viewport)
			: base(floorModel, viewport)
		{
			presenterManager = new AnalysisModelPresenter3DManager();
			
			base.Viewport.Add(presenterManager.GetScene());
			
		}

		//FEM PRESENTER
		public AnalysisModelPresenter3D(IDataModel dataModel, IViewport viewport, IStructuralModel structuralModel, IAnalysisModel analysisModel,
			Element2DPresenterSetup element2DPresenterSetup, StructuralModelPresenterSetup smdSetup)
			: base(dataModel, viewport, structuralModel.ContainerStorage)
		{
			presenterManager = new AnalysisModelPresenter3DManager(structuralModel, analysisModel, element2DPresenterSetup, smdSetup); 
			base.Viewport.Add(presenterManager.GetScene());
			this.structuralModel = structuralModel;
		}

		public override IPresenterManager GetPresenterManager()
		{
			return presenterManager;
		}

		/// <summary>
		/// Public access to the base class's draw-entity lookup for one model item.
		/// </summary>
		public IDrawEntity GetDrawEntityElement(IModelItem dataElement)
		{
			return base.GetDrawEntity(dataElement);
		}
	}
}
