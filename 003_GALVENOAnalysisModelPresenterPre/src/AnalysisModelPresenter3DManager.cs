/*
 * Creates and caches the presenters that turn model items into 3D draw entities, and owns the
 * scene and the single layer they are drawn into. GetPresenter dispatches on the item's type. A 2D
 * element gets an Element2DPresenter built from the analysis model and the 2D setup. A 1D member
 * gets a Member1DPresenter that also uses the structural model's container storage and the member
 * setup. Any other item type gets no presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.Presenter;
using CI.GraphicModel;
using GALVENO.AnalysisModelPresenter.Presenter3D.ElementPresenters;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.GraphicModel.Strategy.PolylineStrategy;
using CI.GraphicModel.Strategy.OrientationAndSizeStrategy;
using GALVENO.PresentationStrategy;
using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.StructModel;
using GALVENO.Presenter.Presenter2D;
using GALVENO.StructModel.Geometry2D;
using GALVENO.Results.DxDyValueNode;
using GALVENO.Results;
using GALVENO.StructModel.Structure;
using AnalysisModel;

namespace GALVENO.AnalysisModelPresenter.Presenter3D
{
	public class AnalysisModelPresenter3DManager : IPresenterManager
	{
		IStructuralModel structuralModel;
		IAnalysisModel analysisModel;
		private Element2DPresenterSetup element2DPresenterSetup;
		private StructuralModelPresenterSetup smdSetup;

		IScene3D scene3D;
		Layer defaultLayer;
		//Backup of existing presenters
		IDictionary<Guid, Lazy<IPresenter>> presenterCollection = new Dictionary<Guid, Lazy<IPresenter>>();
		/// <summary>
		/// Cache of one presenter per runtime type of model item, filled by GetPresenter.
		/// </summary>
		IDictionary<Type, IPresenter> dictElemPresenter = new Dictionary<Type, IPresenter>();

		public AnalysisModelPresenter3DManager()
		{
			scene3D = new Scene3D();
			defaultLayer = new Layer(0, "Default");
		}

		//FEM PRESENTER
		public AnalysisModelPresenter3DManager(IStructuralModel structuralModel, IAnalysisModel analysisModel,
			Element2DPresenterSetup element2DPresenterSetup, StructuralModelPresenterSetup smdSetup)
		{
			this.structuralModel = structuralModel;
			this.analysisModel = analysisModel;
			
			this.element2DPresenterSetup = element2DPresenterSetup;
			this.smdSetup = smdSetup;

			scene3D = new Scene3D();
			defaultLayer = new Layer(0, "Default");

		}

		protected IStructuralModel StructuralModel
		{
			get { return structuralModel; }
		}

		/// <summary>
		/// One presenter is kept per runtime type and reused by setting its DataElement, so a
		/// presenter returned earlier then describes the newest item. Callers must finish with one
		/// item before asking for another of the same type. Null items and unsupported types return
		/// null and are not cached.
		/// </summary>
		public IPresenter GetPresenter(IModelItem dataElement)
		{
			if (dataElement != null)
			{
				IPresenter presenter = null;
				//Get existing presenter object from Dictionary
				if (dictElemPresenter.TryGetValue(dataElement.GetType(), out presenter))
				{
					presenter.DataElement = dataElement;
					return presenter;
				}
				//Create new Presenter object, add to Dictionary
				presenter = GetPresenterObjectForInterface(dataElement);
				if (presenter != null)
				{
					dictElemPresenter.Add(dataElement.GetType(), presenter);
					return presenter;
				}
			}
			return null;
		}

		public IScene3D GetScene()
		{
			return scene3D;
		}

		/// <summary>
		/// Every item goes on the single default layer created in the constructor, whatever the
		/// argument.
		/// </summary>
		public ILayer GetLayer(IModelItem dataElement)
		{
			return defaultLayer;
		}

		/// <summary>
		/// Keyed by the type's GUID, so Dictionary.Add throws if a presenter for that type was
		/// already added.
		/// </summary>
		public void AddPresenter(Type type, Lazy<IPresenter> presenter)
		{
			presenterCollection.Add(type.GUID, presenter);
		}

		public IPresenter GetActualPresenter(IElement2D dataElmt)
		{
			return new Element2DPresenter(dataElmt, analysisModel, element2DPresenterSetup);
		}

		public IPresenter GetActualPresenter(IMember1D dataElmt)
		{
			// A manager built without a structural model has no beam presenter.
			if (StructuralModel == null)
				return null;
			return new Member1DPresenter(dataElmt, StructuralModel.ContainerStorage, smdSetup, analysisModel, 
				element2DPresenterSetup);
		}

		/// <summary>
		/// IElement2D is tested first, so an item implementing both interfaces gets a 2D element
		/// presenter.
		/// </summary>
		private IPresenter GetPresenterObjectForInterface(IModelItem dataElmt)
		{
			if (dataElmt is IElement2D)
			{
				return GetActualPresenter(dataElmt as IElement2D);
			}
			if (dataElmt is IMember1D)
			{
				return GetActualPresenter(dataElmt as IMember1D);
			}
			return null;
		}

	}
}
