using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A plate of a connection: its outline in the global system as made by its operation, the
	/// outline after the cuts and edits that changed it, its coordinate system (its mid-plane is
	/// the XY plane) and thickness.
	/// </summary>
	public class Plate : ConnectionPartBase, IPlate
	{
		private IRegion3D originalGeometry;

		private IRegion3D modifiedGeometry;

		public Plate()
		{
		}

		/// <summary>
		/// A copy of the plate: the same outline, coordinate system, thickness, material and kind.
		/// </summary>
		public Plate(IPlate source)
		{
			Id = source.Id;
			OCSId = source.OCSId;
			Name = source.Name;
			OperationId = source.OperationId;
			Material = source.Material;
			LCS = source.LCS == null ? null : new Matrix44(source.LCS);
			Thickness = source.Thickness;
			PartType = source.PartType;
			PartTypeSequenceNum = source.PartTypeSequenceNum;
			OriginalModelId = source.OriginalModelId;
			Assembly = source.Assembly;
			Position = source.Position;
			originalGeometry = source.OriginalGeometry == null ? null : new Region3D(source.OriginalGeometry);
			modifiedGeometry = source.Geometry == null || source.Geometry == source.OriginalGeometry ? null : new Region3D(source.Geometry);
		}

		public ICompoundConnectionPart Assembly { get; set; }

		public ICompoundConnectionPart CompoundPart => Assembly;

		public double Thickness { get; set; }

		/// <summary>
		/// The outline as the plate stands now: edited, else as its operation made it.
		/// </summary>
		public IRegion3D Geometry => modifiedGeometry ?? originalGeometry;

		public IRegion3D OriginalGeometry => originalGeometry;

		public ConnectionPartType PartType { get; set; }

		/// <summary>
		/// The side of the member the plate stands on.
		/// </summary>
		public PositionCode Position { get; set; }

		public int PartTypeSequenceNum { get; set; }

		public object Parameters { get; set; }

		public string OriginalModelId { get; set; }

		/// <summary>
		/// What the plate editor started from when it changed this plate.
		/// </summary>
		public PlateEditorSource PlateEditorSource { get; set; }

		public PlateSurface CenterPlane => GetSurface(0.0);

		public PlateSurface UpperPlane => GetSurface(Thickness / 2.0);

		public PlateSurface LowerPlane => GetSurface(-Thickness / 2.0);

		public BoundingBox3D GetBoundingBox()
		{
			var box = new BoundingBox3D();
			if (Geometry?.Outline != null)
			{
				foreach (var point in GeomOperation.GetPolylinePoints(Geometry.Outline))
				{
					box.Inflate(point);
				}
			}

			return box;
		}

		/// <summary>
		/// Drops the edits; a given outline becomes the plate's outline as made.
		/// </summary>
		public void ResetGeometry(IRegion3D pltGeometry = null)
		{
			if (pltGeometry != null)
			{
				originalGeometry = pltGeometry;
			}

			modifiedGeometry = null;
		}

		public void SetModifiedGeometry(IRegion3D modifiedGeometry)
		{
			this.modifiedGeometry = modifiedGeometry;
		}

		public PlateEditorSource GetPlateEditorSource()
		{
			return PlateEditorSource;
		}

		/// <summary>
		/// Gives the plate the new outline, drawn in its own plane, as its edited outline.
		/// </summary>
		public void AdaptPlateGeometry(IScriptExecutionContext context, IConnectionModel model, IRegion2D newGeometry, IDictionary<int, int> edgeConversionTable, IList<int> supportedEdges)
		{
			IRegion3D inPlane = GeomOperation.ConvertTo3D(newGeometry);
			modifiedGeometry = LCS == null ? inPlane : LCS.TransformToGCS(inPlane);
		}

		private PlateSurface GetSurface(double offset)
		{
			if (LCS == null)
			{
				return null;
			}

			Vector3D normal = LCS.AxisZ.GetNormalized();
			return new PlateSurface { PointOnPlane = GeomOperation.Add(LCS.Origin, normal * offset).ToMediaPoint(), NormalVector = normal.ToMediaVector() };
		}
	}
}
