/*
 * Builds and redraws a 3D scene of a structure in a viewport, in either a geometry view or a check
 * view. Each draw call copies drawing options into one shared presentation setup and then asks a
 * structure scene builder to fill a single lazily created scene data model. The builder comes from
 * SceneBuilderFactory, which registers node builders under keys 0, 1, 3 and 26. The geometry view
 * passes keys 0, 3 and 1, and the check view passes key 26. A remembered transparency mode lets a
 * geometry draw that follows a check draw clear the scene first. Dispose clears the scene and
 * releases the cached presenter.
 */
using System;
using System.Collections.Generic;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.Store.Presentation;
using ConModeler.ConnectionPlugIn;
using CI.DataModel;
using GALVENO.Presenter;
using CI.GraphicModel;
using SyneLin.ConnectionService;
using ConModeler.ConnectionPlugIn.Service.Scene3D;
using System.Linq;
using PrideZa.AppAutomation;
using PrideZa.Services.Structure.Scene3D;
using static PrideZa.Services.Scene3D.Scene3DStructureController;

namespace PrideZa.Services.Scene3D
{
	/// <summary>
	/// Holds a viewport, one presentation setup shared by all draws, and one scene data model with
	/// its presenter; the caller must call Dispose to release the presenter.
	/// </summary>
	public class Scene3DStructureController : IDisposable
	{
		private readonly Dictionary<int, ISceneModelBuilder<IConnectionDataRepository, ConSceneBuilderSetup>> connectionSceneBuilders;

		private readonly IStructMemberPresenterSetup myPresentationSetup;

		private readonly SceneModelBuilder<IPresentationData, SceneBuilderSetup> structureSceneBuilder;

		private bool disposed;

		/// <summary>
		/// Holds the mode of the most recent draw: Complete after a geometry draw, Check after a
		/// check draw. DrawGeometryView reads it to decide whether the scene must be cleared.
		/// </summary>
		private eConnectionTransparency lastUsedTransparency;

		/// <summary>
		/// Created on the first GetPresentationDataModel call, which the constructor makes;
		/// ClearScene reads this field directly and relies on that.
		/// </summary>
		private IDataModel myPresentationDataModel;

		private PresenterBase myPresenter;

		private IViewport myViewport;

		/// <summary>
		/// The palette is loaded before the scene builder is created, and creating the builder also
		/// creates the scene data model. Trace listeners are added only when the matching session
		/// setting exists and converts to true.
		/// </summary>
		public Scene3DStructureController(IViewport viewport, IModuleService moduleService)
		{
			myViewport = viewport;
			myPresentationSetup = new StructMemberPresentationSetup();
			ReloadPaletteSettings();
			connectionSceneBuilders = new Dictionary<int, ISceneModelBuilder<IConnectionDataRepository, ConSceneBuilderSetup>>();
			structureSceneBuilder = SceneBuilderFactory.CreateSceneBuilder(GetPresentationDataModel(myViewport), moduleService);

			SessionSettings.Instance.Values.TryGetValue(874, out object drawingScenesDebugging);
			if (drawingScenesDebugging != null && Convert.ToBoolean(drawingScenesDebugging))
			{
				myViewport.AddTraceListener(TraceListeners.DrawingScenes);
			}

			SessionSettings.Instance.Values.TryGetValue(875, out object presentationTrace);
			if (presentationTrace != null && Convert.ToBoolean(presentationTrace))
			{
				myViewport.AddTraceListener(TraceListeners.Presentation);
			}
		}

		public IConnectionPresenterSetup PresentationSetup => myPresentationSetup;

		private PresenterBase ConModelPresenter
		{
			// The presenter is built on first access and cached, so every later call shares one
			// instance until Dispose releases it.
			get { return myPresenter ?? (myPresenter = GetPresentationDataModel(myViewport).DrawingPresenter(myViewport, myPresentationSetup)); }
		}

		/// <summary>
		/// Cleanup runs only when the model still holds viewports, but presenter and builder resets
		/// run on every call.
		/// </summary>
		public void ClearScene()
		{
			if (myPresentationDataModel.Viewports.Count > 0)
			{
				myPresentationDataModel.Remove(myPresentationDataModel.Viewports);
				myPresentationDataModel.Update();
				myPresentationDataModel.Viewports.Clear();
				myViewport.ResetView();
			}

			// Read before DestroyedGeometry so the flag passed to DestroyedCheck describes the
			// check items that existed before the geometry was torn down.
			bool hasCheckItems = ConModelPresenter.Scene.CheckItems.Any();
			ConModelPresenter.DestroyedGeometry();
			ConModelPresenter.DestroyedCheck(hasCheckItems);
			structureSceneBuilder.ResetSceneBuilder();
			foreach (KeyValuePair<int, ISceneModelBuilder<IConnectionDataRepository, ConSceneBuilderSetup>> connectionSceneBuilder in connectionSceneBuilders)
			{
				connectionSceneBuilder.Value.ResetSceneBuilder();
			}
		}

		public void DrawGeometryView(IPresentationData source, DrawingSetup drawingSetup, bool zoomAll)
		{
			ConnectionDrawingSetup drawSetup = new ConnectionDrawingSetup();
			drawSetup.ConnectionPresentation = eSelectedPresentation.Geometry;
			drawSetup.DisplayCheckInfo = false;
			drawingSetup.ApplyTo(drawSetup);

			SetPresentationSetup(drawSetup, source);

			// Leaving the check view removes everything it drew, so check content is not mixed
			// into the geometry scene.
			if (lastUsedTransparency == eConnectionTransparency.Check)
			{
				ClearScene();
			}
			myViewport.DisplayType = DisplayTypeMode.ModelIcon;
			lastUsedTransparency = eConnectionTransparency.Complete;
			// Check content is removed on every geometry draw, even when the previous draw was
			// also a geometry draw.
			ConModelPresenter.DestroyedCheck(true);

			SceneBuilderSetup setup = new SceneBuilderSetup();
			setup.DrawingSetup = drawSetup;
			setup.StructMemberPresentationSetup = myPresentationSetup;
			setup.SceneBuilderSize = drawingSetup.GetSceneSizeFactor();
			SceneAction action = drawingSetup.GetSceneAction();

			// These are the keys under which SceneBuilderFactory registers the substructure,
			// design result and cost node builders; the check node key 26 is left out.
			List<int> entireConnectionIds = new List<int>();
			entireConnectionIds.Add(0);
			entireConnectionIds.Add(3);
			entireConnectionIds.Add(1);	
			structureSceneBuilder.TransformAndSelect(source, entireConnectionIds, new List<int>(), new List<int>(), setup, true);

			// Runs after the scene is built so the setup's item list matches the current main
			// selection before the model is updated.
			SetSelectedItems(source);
			GetPresentationDataModel(myViewport).Update();

			if (zoomAll)
			{
				this.ZoomAll();
			}
		}

		public void DrawCheckView(IPresentationData source, DrawingSetup drawingSetup, bool zoomAll)
		{
			// Returns without drawing when no viewport or scene presentation exists, so
			// SetPresentationSetup never writes to a null ScenePresentation on this path.
			if (myViewport is null || myPresentationSetup.ScenePresentation is null)
			{
				return;
			}

			ConnectionDrawingSetup drawSetup = new ConnectionDrawingSetup();
			drawSetup.DisplayCheckInfo = false;
			drawingSetup.ApplyTo(drawSetup);

			SetPresentationSetup(drawSetup, source);
			CheckSetupData checkSetup = new CheckSetupData();
			checkSetup.TableType = CheckSetupData.TypeTable.Check;

			List<int> entireConnectionIds = new List<int>();
			// Only the check result node builder, registered under key 26, is passed; the member
			// and plate id lists stay empty.
			entireConnectionIds.Add(26);

			List<int> affectedMemberInForceViewIds = new List<int>();

			List<int> affectedPlateInDetailedViewIds = new List<int>();
			SceneBuilderSetup setup = new SceneBuilderSetup();
			setup.CheckSetupData = checkSetup;
			setup.DrawingSetup = drawSetup;
			setup.StructMemberPresentationSetup = myPresentationSetup;
			setup.SceneBuilderSize = drawingSetup.GetSceneSizeFactor();

			SetDisplayTypeMode(drawSetup);
			lastUsedTransparency = eConnectionTransparency.Check;
			structureSceneBuilder.TransformAndSelect(source, entireConnectionIds, affectedMemberInForceViewIds, affectedPlateInDetailedViewIds, setup, true);
			GetPresentationDataModel(myViewport).Update();
			if (zoomAll)
			{
				this.ZoomAll();
			}
		}

		public void ZoomAll()
		{
			// Zooming is skipped when the viewport is null or not loaded yet.
			if (myViewport?.IsLoaded == true)
			{
				myViewport.ZoomExtents();
				myViewport.ScaleToFit();
			}
		}

		internal void ReloadPaletteSettings()
		{
			myPresentationSetup.CustomPalette = SessionSettings.CustomPalette;
		}

		private IDataModel GetPresentationDataModel(IViewport viewport)
		{
			if (myPresentationDataModel == null)
			{
				myPresentationDataModel = Scene3DModel.Create();
			}
			return myPresentationDataModel;
		}

		private void SetDisplayTypeMode(ConnectionDrawingSetup drawSetup)
		{
			// Plain Model display is used only when the setup ignores transparency, the draw uses
			// check transparency and the presentation is not the connection model; otherwise icons
			// are kept.
			if (!myPresentationSetup.ConsiderTransparency && drawSetup.Transparency == eConnectionTransparency.Check && drawSetup.ConnectionPresentation != eSelectedPresentation.ConnectionModel)
			{
				myViewport.InvalidateCache();
				myViewport.DisplayType = DisplayTypeMode.Model;
			}
			else
			{
				myViewport.DisplayType = DisplayTypeMode.ModelIcon;
			}
		}

		private void SetPresentationSetup(ConnectionDrawingSetup drawSetup, IPresentationData source)
		{
			// If no scene presentation exists yet, palette settings are reloaded before any of its
			// properties are written.
			if (myPresentationSetup.ScenePresentation is null)
			{
				ReloadPaletteSettings();
			}
			// OnlyPlates and AllCuts both map to cut transparency, and every other mode maps to
			// none; only AllCuts also turns on the detailed connection view below.
			if (drawSetup.Transparency == eConnectionTransparency.OnlyPlates || drawSetup.Transparency == eConnectionTransparency.AllCuts)
			{
				myPresentationSetup.ScenePresentation.Transparency = ConModeler.ConnectionPlugIn.Transparency.Cuts;
			}
			else
			{
				myPresentationSetup.ScenePresentation.Transparency = ConModeler.ConnectionPlugIn.Transparency.None;
			}
			myPresentationSetup.BoltPresentation = drawSetup.BoltPresentation;
			myPresentationSetup.WeldPresentation = drawSetup.WeldPresentation;
			myPresentationSetup.HideCut = drawSetup.HideCut;
			myPresentationSetup.PlatePresentation = drawSetup.PlatePresentation;
			myPresentationSetup.MergeBolts = drawSetup.MergeBolts;
			myPresentationSetup.ShowDetailedConnection = drawSetup.Transparency == eConnectionTransparency.AllCuts;
			myPresentationSetup.CloseWeldThroat = drawSetup.CloseWeldThroat;
			myPresentationSetup.ForceDisplayType = drawSetup.ForceDisplayType;

			GALVENO.Services.Common.Setup.Scene3DSetup scene3DSetup = new GALVENO.Services.Common.Setup.Scene3DSetup();
			myPresentationSetup.ArrowLength = scene3DSetup.GetForceScale();
			myPresentationSetup.PlateColor = source.ProjectSettings.Colors.PlateColor;
			myPresentationSetup.BoltColor = source.ProjectSettings.Colors.BoltColor;
			myPresentationSetup.WeldColor = source.ProjectSettings.Colors.WeldColor;
			GALVENO.StructModel.IStructuralModel model = source.IdeaProject?.GetProjectInput()?.GetStructuralModel();
			if (model != null)
			{
				// The structural model is read inside a read-only transaction, and the finally
				// block ends it even if reading member results throws.
				model.DataModel.BeginUpdate(TransactionType.ReadOnly);
				try
				{
					// The scale starts at 1.0, so it never drops below 1. Members with maxima of
					// 0.4 and 0.7 give 1.0, maxima of 0.4 and 2.5 give 2.5, and no members give
					// 1.0. When the model is null, the previous scale is kept.
					double maxForce = 1.0;
					foreach (GALVENO.StructModel.Structure.IMember1D member in model.DataModel.GetContainer<GALVENO.StructModel.Structure.IMember1D>().Items.ToDesignMembers())
					{
						double m = 0;
						m += member.ForceResults.MaxValue;
						maxForce = Math.Max(maxForce, m);
					}
					myPresentationSetup.FilletWeldSizeMaxForceScale = maxForce;
				}
				finally
				{
					model.DataModel.EndUpdate();
				}
			}
		}

		private void SetSelectedItems(IPresentationData source)
		{
			// Cleared first so items from earlier draws do not pile up.
			myPresentationSetup.Items.Clear();
			IContainerStorage selectionService = source.SelectionService();
			myPresentationSetup.Items.AddRange(GetSelectedItems(selectionService.GetMainSelectedElements(source.DataModel)));
		}

		private static IEnumerable<IModelItem> GetSelectedItems(IEnumerable<IModelItem> items)
		{
			// A substructure yields each of its design members and then itself. If its geometry or
			// member list is null, only the substructure is yielded, and any other item is passed
			// through unchanged.
			foreach (IModelItem item in items)
			{
				if (item is GALVENO.StructModel.Structure.ISubStructure s)
				{
					IList<GALVENO.StructModel.Structure.IDesignMemberInSubStructure> members = s.StructureGeometry?.MemberCollection;
					if (members != null)
					{
						foreach (GALVENO.StructModel.Structure.IDesignMemberInSubStructure member in members)
						{
							yield return member.DesignMember;
						}
					}
				}
				yield return item;
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The disposed flag is set only after cleanup succeeds inside the try. Any exception is
		/// swallowed and leaves the flag false, so a later call tries again. When disposing is
		/// false, nothing is done.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			if (disposing)
			{
				try
				{
					this.ClearScene();
					if (myPresenter != null)
					{
						myPresenter.Dispose();
						myPresenter = null;
					}
					myViewport = null;
					disposed = true;
				}
				catch
				{
				}
			}
		}

		#endregion IDisposable Members

		public enum SceneType
		{
			Design,
			Results
		}
	}
}
