using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.GADrawingEntities;
using GALVENO.JIG;
using Xunit;

namespace Tests
{
	/// <summary>
	/// 165's jigs as the geometry handlers drive them: clicks go to UpdateJigGeometry, mouse moves to
	/// UpdateJigOnMove, the end of the input to IsValidInput and OnJigEnd.
	/// </summary>
	public class HandlerJigTests : IDisposable
	{
		private readonly bool weakEvents = CI.Common.OSHelper.DisableWeakEventListening;

		// WPF's weak event manager does not run on Mono: the dimension line and the handlers listen
		// directly to the model items, as in the suite's calculation services (028's Initializer).
		public HandlerJigTests()
		{
			CI.Common.OSHelper.DisableWeakEventListening = true;
		}

		public void Dispose()
		{
			CI.Common.OSHelper.DisableWeakEventListening = this.weakEvents;
		}

		// A region clicked at three corners is closed by IsValidInput into a triangle; while the
		// mouse moves, the rubber band (last point to cursor) and the closing line (first point to
		// cursor) are in the viewport, and ending the jig takes them out and starts a new region.
		[Fact]
		public void RegionJigTakesClicksIntoAClosedOutline()
		{
			var viewport = new TestViewport();
			var jig = new RegionJig(viewport);

			Assert.True(jig.UpdateJigGeometry(new Point3D(0, 0, 0)));
			Assert.True(jig.UpdateJigGeometry(new Point3D(4, 0, 0)));
			jig.UpdateJigOnMove(new Point3D(4, 3, 0));
			Assert.Equal(2, viewport.Entities.Count);
			Assert.True(jig.UpdateJigGeometry(new Point3D(4, 3, 0)));
			Assert.Equal(3, jig.PointCount);

			Assert.True(jig.IsValidInput());
			IRegion3D region = jig.BaseRegion;
			Assert.Equal(3, region.Outline.Count);
			Assert.True(region.Outline.IsClosed);
			Assert.Equal(12.0, GeomOperation.GetLength(region.Outline), 9);

			jig.OnJigEnd();
			Assert.Empty(viewport.Entities);
			Assert.NotSame(region, jig.BaseRegion);
			Assert.Equal(0, jig.PointCount);
		}

		// A spiral whose clicked edges never cross: the edge closing it back to the first point
		// crosses the edge (1,1)-(3,1), so the outline is refused and left open.
		[Fact]
		public void RegionJigRefusesAClosingEdgeThatCrossesTheOutline()
		{
			var jig = new RegionJig(new TestViewport());
			foreach (var p in new[] { (0, 0), (4, 0), (4, 4), (1, 4), (1, 1), (3, 1), (3, 2) })
			{
				Assert.True(jig.UpdateJigGeometry(new Point3D(p.Item1, p.Item2, 0)));
			}

			Assert.False(jig.IsValidInput());
			Assert.Equal(6, jig.BaseRegion.Outline.Count);
			Assert.False(jig.BaseRegion.Outline.IsClosed);
		}

		// Two clicks at opposite corners give the rectangle between them in the working plane.
		[Fact]
		public void RectangleRegionJigMakesTheRectangleOfTwoCorners()
		{
			var viewport = new TestViewport();
			var jig = new RectangleRegionJig(viewport);

			jig.UpdateJigGeometry(new Point3D(1, 1, 0));
			jig.UpdateJigOnMove(new Point3D(2, 5, 0));
			Assert.Single(viewport.Entities);
			Assert.True(jig.UpdateJigGeometry(new Point3D(4, 3, 0)));

			IPolyLine3D outline = jig.BaseRegion.Outline;
			Assert.Equal(4, outline.Count);
			Assert.True(outline.IsClosed);
			Assert.Equal(6.0, GeomOperation.GetArea(outline), 9);
		}

		// A drag's dimension measures from the node to the dragged point taken into its plane
		// (normal z): the cursor's height above the plane is left out.
		[Fact]
		public void DimensionJigFollowsTheDraggedPointInItsPlane()
		{
			var viewport = new TestViewport();
			var jig = new DimensionJig(viewport, 1, 0.2);
			var node = new Point3D(1, 1, 0);

			jig.CreateAlignedDimension(node, node);
			jig.UpdateEndPosition(new Point3D(4, 5, 2));

			ISegment3D measured = jig.Dimension.DimensionGeometry;
			Assert.Equal(5.0, GeomOperation.GetLength(measured), 9);
			Assert.Equal(0.0, measured.EndPoint.Z, 9);
			Assert.Equal(1.0, node.X, 9);
			Assert.Equal(1.0, jig.Dimension.DimensionPosition, 9);
			Assert.True(JigManipulater.GetInstance().IsJigCreated);

			JigManipulater.GetInstance().EndJig(viewport);
			Assert.Empty(viewport.Entities);
		}

		// The drag moves a point on a member's line along the line: a displacement off the line
		// puts it at the line's point nearest to where the displacement takes it.
		[Fact]
		public void APointOnALineMovedOffItStaysOnItsLine()
		{
			var line = new PolyLine3D();
			line.Add(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(10, 0, 0)));
			var point = new PointOnLine(line, 0.2);

			point.Move(new Vector3D(3, 2, 0));

			Assert.Equal(0.5, point.Position, 9);
			Assert.Equal(5.0, point.X, 9);
			Assert.Equal(0.0, point.Y, 9);
		}

		// A polyline drawn by two clicks and ended (ESC) is handed to CreateObject as a model item,
		// stored with its segment and points, and given a node at each end. A handler's controller
		// names WPF's Window and UIElement, which Mono lacks: the test runs on .NET Framework only.
		[WpfFact]
		public void PolylineHandlerCreatesTheDrawnLineWithItsNodes()
		{
			var controller = new TestHandlerController();
			var handler = new TestPolylineHandler(controller);

			handler.Execute();
			handler.Click(0, 0);
			handler.Click(3, 4);
			handler.EndAction();

			var line = Assert.IsType<PolyLine3D>(handler.Given);
			Assert.Equal(5.0, GeomOperation.GetLength(line), 9);
			Assert.Same(line, Assert.Single(controller.Storage.GetContainer<IPolyLine3D>()));
			Assert.True(line.Id > 0);
			Assert.Equal(2, controller.Storage.GetContainer<IPoint3D>().Count());
			var nodes = controller.Created.OfType<CI.Geometry3D.GeometryModel.Node>().ToList();
			Assert.Equal(new[] { 0.0, 3.0 }, nodes.Select(n => n.BasePoint.X));
			Assert.Same(line, controller.Created.Last());
		}

		// Grid spacings typed with a repeat, or as coordinates from the origin.
		[Fact]
		public void GridSpacingsAreReadFromRepeatsAndCoordinates()
		{
			var spacings = new List<double>();
			Assert.True(SpacingConverter.ParseLinegrid("3*2.5 4", spacings, SpacingType.Spacing));
			Assert.Equal(new[] { 2.5, 2.5, 2.5, 4.0 }, spacings);

			Assert.True(SpacingConverter.ParseLinegrid("0; 3; 7", spacings, SpacingType.Coordinate));
			Assert.Equal(new[] { 3.0, 4.0 }, spacings);
		}

		// Coordinates that go back give a negative spacing: the text is refused and the spacings
		// stay as they were.
		[Fact]
		public void GridCoordinatesGoingBackAreRefused()
		{
			var spacings = new List<double> { 6.0 };
			Assert.False(SpacingConverter.ParseLinegrid("0 5 3", spacings, SpacingType.Coordinate));
			Assert.Equal(new[] { 6.0 }, spacings);
		}

		/// <summary>
		/// A test that needs WPF's assemblies: skipped on Mono, which has none.
		/// </summary>
		private sealed class WpfFactAttribute : FactAttribute
		{
			public WpfFactAttribute()
			{
				if (Type.GetType("Mono.Runtime") != null)
				{
					Skip = "Mono has no WPF: a handler controller names Window and UIElement";
				}
			}
		}

		/// <summary>
		/// A polyline handler as a model's line handler is made: it draws new lines only, and the
		/// item it creates is the line it is given.
		/// </summary>
		private sealed class TestPolylineHandler : GALVENO.HandlerBase.PolylineHandlerBase
		{
			public TestPolylineHandler(TestHandlerController controller)
				: base(controller, controller.Storage)
			{
			}

			public CI.DataModel.ElementBase Given { get; private set; }

			public void Click(double x, double y) => UpdateMousePoint(new System.Windows.Point(x, y), new Point3D(x, y, 0));

			protected override GALVENO.HandlerBase.ActionFilter GetActionFilters() => GALVENO.HandlerBase.ActionFilter.FA;

			protected override CI.DataModel.ElementBase GetDefaultDataElement() => new CI.DataModel.ElementBase();

			protected override CI.DataModel.ElementBase CreateObject(CI.DataModel.ElementBase element, Enum strategyType = null) => Given = element;
		}

		/// <summary>
		/// The handlers' controller over the tests' viewport and a storage: it keeps what it is told
		/// was created, and finds no geometry under a point.
		/// </summary>
		private sealed class TestHandlerController : GALVENO.HandlerBase.IHandlerController, CI.Geometry3D.GeometryModel.IGeometryModelFactory
		{
			public CI.DataModel.ContainerStorage Storage { get; } = new CI.DataModel.ContainerStorage();
			public List<CI.DataModel.IModelItem> Created { get; } = new List<CI.DataModel.IModelItem>();
			public IViewport Viewport { get; } = new TestViewport();
			public System.Windows.Window MainViewWindow => null;
			public object PropertyObjectDataContext { get; set; }
			public System.Windows.UIElement View3DElementHost => null;
			public GALVENO.HandlerBase.IModelBuilder ModelBuilder => null;
			public CI.DataModel.IModelFactory ModelFactory => null;
			public CI.Geometry3D.GeometryModel.IGeometryModelFactory GeometryModelFactory => this;
			public IGeomItemFactory3D GeomItem3DFactory => new GeomItemFactory3D(Storage);
			public GALVENO.UI.Common.Selection.ISelectionController SelController => null;
			public Unity.IUnityContainer Container => null;
			public CI.DataModel.IModelItem Selected1DMember => null;
			public List<IDrawEntity> SelectedEntityList => new List<IDrawEntity>();
			public Plane WorkingPlane => default(Plane);
			public GALVENO.HandlerBase.IDefaultItemContainer DefaultItemsContainer { get; set; } = new GALVENO.HandlerBase.DefaultItemsContainer();
			public Dictionary<Type, int> SelectionPriority { get; set; }
			public SnapFilter SnapFilters => default(SnapFilter);
			public void OnFinishedExecution() { }
			public void ObjectCreated(CI.DataModel.IModelItem dataElement) => Created.Add(dataElement);
			public void ObjectModified(CI.DataModel.IModelItem dataElement) { }
			public void ObjectDeleted(CI.DataModel.IModelItem dataElement) { }
			public void ObjectDeleted(IList<CI.DataModel.IModelItem> dataElements) { }
			public void NotifyDataModel() { }
			public void NotifyOnComplete(bool refreshRequired = true) { }
			public IPoint3D GetGeometryAtPoint(IPoint3D point) => null;
			public void ChangeInfo(IPointOnLine pointOnLine) { }
			public IModelPresenter GetActivePresenter() => null;
			public List<IDrawEntity> GetAllCrossingEntities(System.Windows.Point mouseLocation, bool objectPriority = true) => new List<IDrawEntity>();
			public void SetSelectionPriority() { }
			public CI.DataModel.ElementBase CreateNode(IPoint3D point) => new CI.Geometry3D.GeometryModel.Node(point) { Id = Created.Count + 1 };
			public CI.Geometry3D.GeometryModel.INodeOnLine CreateNodeOnLine(IPointOnLine pointOnLine) => null;
			public CI.DataModel.ElementBase CreateNodeOnRegion(IPointOnRegion pointOnRegion) => null;
		}

		/// <summary>
		/// A viewport that keeps the entities shown in it; nothing is drawn.
		/// </summary>
		private sealed class TestViewport : IViewport
		{
			public bool IsInitialized => true;
			public event EventHandler WhenLoadedInThread { add { } remove { } }
			public event System.Windows.Forms.KeyEventHandler OnViewportKeyDown { add { } remove { } }
			public event System.Windows.Forms.KeyEventHandler OnViewportKeyUp { add { } remove { } }
			public event System.Windows.Forms.MouseEventHandler OnViewportMouseDown { add { } remove { } }
			public event System.Windows.Forms.MouseEventHandler OnViewportMouseMove { add { } remove { } }
			public event System.Windows.Forms.MouseEventHandler OnViewportMouseUp { add { } remove { } }
			public event System.Windows.Forms.MouseEventHandler OnMouseIdle { add { } remove { } }
			public ViewportState ViewState { get; set; }
			public ViewActionMode ViewActionMode { get; set; }
			public ViewType TypeOfView { get; set; }
			public DisplayTypeMode DisplayTypeMode { get; set; }
			public bool IsLoaded => true;
			public DisplayTypeMode DisplayType { get; set; }
			public CameraProjection CameraProjectionType { get; set; }
			public System.Windows.Forms.ContextMenuStrip ContextMenuStrip { get; set; }
			public IList<object> Entities { get; } = new List<object>();
			public double CameraDistance { get; set; }
			public void Add(IScene3D scene) { }
			public void Clear() => Entities.Clear();
			public void ShowScene(IScene3D scene) { }
			public void HideScene(IScene3D scene) { }
			public void Invalidate() { }
			public void RefreshScene() { }
			public void Refresh() { }
			public void UpdateControl() { }
			public void InvalidateCache() { }
			public void ResetView() { }
			public void ScaleToFit() { }
			public void ZoomExtents() { }
			public System.Drawing.Image RenderToBitmap(int width, int height) => null;
			public void ZoomFit() { }
			public void ZoomFit(IList<object> entities, bool includeHidden) { }
			public int[] GetAllCrossingEntities(System.Windows.Point mouseLocation, bool firstOnly, bool visibleOnly) => new int[0];
			public int[] GetAllCrossingEntities(System.Windows.Point mouseLocation, int pickWidth, int pickHeight) => new int[0];
			public int[] GetAllEntitiesUnderMouseCursor(System.Windows.Point mouseLocation) => new int[0];
			public IDrawEntity GetDrawEntity(int index) => null;
			public void Focus() { }
			public List<IDrawEntity> GetAllDrawEntity(int[] entityIndexes) => new List<IDrawEntity>();
			public void ScreenToWorld(int screenX, int screenY, out IPoint3D worldPoint, Plane plane) => worldPoint = new Point3D(screenX, screenY, 0);
		}
	}
}
