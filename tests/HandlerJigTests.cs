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
			public CI.GraphicModel.GraphicEntities.EntityList Entities { get; } = new CI.GraphicModel.GraphicEntities.EntityList();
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
			public void ZoomFit(IList<CI.GraphicModel.GraphicEntities.IEntity> entities, bool includeHidden) { }
			public int[] GetAllCrossingEntities(System.Windows.Point mouseLocation, bool firstOnly, bool visibleOnly) => new int[0];
			public int[] GetAllCrossingEntities(System.Windows.Point mouseLocation, int pickWidth, int pickHeight) => new int[0];
			public int[] GetAllEntitiesUnderMouseCursor(System.Windows.Point mouseLocation) => new int[0];
			public IDrawEntity GetDrawEntity(int index) => null;
			public void Focus() { }
			public List<IDrawEntity> GetAllDrawEntity(int[] entityIndexes) => new List<IDrawEntity>();
			public void ScreenToWorld(int screenX, int screenY, out IPoint3D worldPoint, Plane plane) => worldPoint = new Point3D(screenX, screenY, 0);
			public bool AutoHideLabes { get; set; }
			public Tuple<double, double, double, double> CameraRotation { get; set; }
			public IPoint3D CameraLocation { get; set; }
			public IPoint3D CameraTarget { get; set; }
			public double ZoomFactor { get; set; }
			public string WatermarkText { get; set; }
			public bool ShadowVisible { get; set; }
			public void HideCoordinateSymbol() { }
			public void HideOriginSymbol() { }
			public void HiddenLinesEntityColor() { }
			public void SetViewToHome() { }
			public void Init() { }
			public void Unlock() { }
			public event System.Windows.Forms.MouseEventHandler MouseMove { add { } remove { } }
			public event System.Windows.Forms.MouseEventHandler MouseDown { add { } remove { } }
			public event System.Windows.Forms.MouseEventHandler MouseUp { add { } remove { } }
			public void callMethodByName(string methodName) { }
			public ViewportLayout.FocusManCloudLabelEnum FocusManCloudLabel { get; set; }
			public bool FocusManCloudEnabled { get; set; }
			public bool BackfaceMaterial { get; set; }
			public bool EyeshotRenderer { get; set; }
			public float PerspectiveZoomFactor { get; set; }
			public int AntialiasingGrade { get; set; }
			public double MouseWheelZoomSpeed { get; set; }
			public string FloatingTooltip { get; set; }
			public int GetEntityUnderMouseCursor(System.Windows.Point mouseLocation) => -1;
			public CI.GraphicModel.GraphicEntities.IEntity GetEntity(int index) => null;
			public int EntitiesCount => Entities.Count;
		}
	}
}
