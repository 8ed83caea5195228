using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Material;
using PrideZa.Plugin;
using PrideZa.TeklaShared.Descriptors;
using Tekla.Structures.Geometry3d;
using TeklaSolid = Tekla.Structures.Solid;
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;
using Tekla.Structures.Model;
using CI.Geometry3D;
using System.Collections.Generic;
using SyneLin.OpenModel;
using Tekla.Structures;
using System.Windows.Media.Media3D;
using SyneLin.OpenModel.Result;
using PrideZa.TeklaShared.IdeaToTekla;
using PrideZa.TeklaShared.Tools.Extensions;
using SyneLin.OpenModel.Geometry3D;
using Beam = Tekla.Structures.Model.Beam;
using Vector = Tekla.Structures.Geometry3d.Vector;
using Point = Tekla.Structures.Geometry3d.Point;
using Tekla.Structures.Geometry3d.Transformation;
using PrideZa.TeklaShared.Tools;
using SyneLin.OpenModel.Connection;
using Face = Tekla.Structures.Solid.Face;
using Solid = Tekla.Structures.Model.Solid;


namespace PrideZa.TeklaShared.TeklaToIOM
{
    // Tekla Structures' own namespace: within PrideZa the namespace PrideZa.Tekla would be found first.
    using Tekla = global::Tekla;

	/// <summary>
	/// Class creating PrideZa model from Tekla Structures
	/// </summary>
	public partial class TeklaToIOM
    {
		/// <summary>
		/// Gets or sets the table reinforcement.
		/// </summary>
		/// <value>
		/// The table reinforcement.
		/// </value>
		public ConversionDictionaryString TableReinforcement { get; set; } = new ConversionDictionaryString();

		/// <summary>
		/// Gets or sets the table cross section.
		/// </summary>
		/// <value>
		/// The table cross section.
		/// </value>
		public ConversionDictionaryString TableCrossSection { get; set; } = new ConversionDictionaryString();

		/// <summary>
		/// Gets or sets the table materials.
		/// </summary>
		/// <value>
		/// The table materials.
		/// </value>
		public ConversionDictionaryString TableMaterials { get; set; } = new ConversionDictionaryString();

		private int CssId = 1;

		private int MaterialId = 1;

		private readonly IDictionary<string, SyneLin.OpenModel.Material.Material> dictMaterial = new Dictionary<string, SyneLin.OpenModel.Material.Material>();
		// dictionary containing cross section parameters(tag. d, bf, cf ...)
		private readonly IDictionary<string, CrossSection> dictCrossSectionParameter = new Dictionary<string, CrossSection>();

		/// <summary>
		/// Creates the plate from a solid.
		/// </summary>
		/// <param name="openModel">The open model.</param>
		/// <param name="part">The part.</param>
		/// <param name="descriptor">The descriptor.</param>
		/// <param name="pltId">The PLT identifier.</param>
		/// <returns></returns>
		private PlateData CreatePlateFromSolid(OpenModel openModel, Tekla.Structures.Model.Part part, ConnectionDescriptor descriptor, ref int pltId)
		{
			var material = GetMaterial2(openModel, part.Material);

			Hashtable result = new Hashtable();
			// The Hashtable is filled by the call; WidthKey must be among PltThickness_ParamNames,
			// otherwise the unboxing cast below throws on a missing entry.
			_ = part.GetDoubleReportProperties(PltThickness_ParamNames, ref result);

			var plateData = new PlateData()
			{
				Thickness = (double)result[WidthKey] * 0.001, // from [mm] to [m]
			};

			plateData.Id = pltId;
			plateData.Material = material.Name;

			plateData.OriginalModelId = part.Identifier.ID.ToString();
			plateData.Region = "";

			var solids = part.GetSolid(Solid.SolidCreationTypeEnum.RAW);
			CoordinateSystem cs = part.GetCoordinateSystem();
			// The plate normal is X cross Y of the part coordinate system; it is used both to pick
			// the outline face and as AxisZ of the local system, so those two must stay
			// consistent.
			var normal = System.Windows.Media.Media3D.Vector3D.CrossProduct(cs.AxisX.ToMediaVector(), cs.AxisY.ToMediaVector());
			normal.Normalize();

			var faceEnum = solids.GetFaceEnumerator();
			Face face = null;
			while (faceEnum.MoveNext())
			{
				Face currentFace = faceEnum.Current;
				System.Windows.Media.Media3D.Vector3D currentFaceNormal = currentFace.Normal.ToMediaVector();
				currentFaceNormal.Normalize();
				if (GeomOperation.IsEqual(currentFaceNormal, normal))
				{
					face = currentFace;
					break;
				}
			}

			// When no face normal matches the part's local Z, the enumerator has run past its last
			// face, so Current is whatever the enumerator yields after MoveNext returned false;
			// the loop below relies on that value being a usable face.
			if(face == null)
			{
				// if Beam is C-Section (no material is assigned to the part) and 
				// we dont find similar normal vector then the solids contains only two faces in our case
				// then we assign other face mandatory for the following loop enumarator
				// We don't compare only strict index of face because logic is by face normal.
				face = faceEnum.Current;
			}

			// Only the first loop of the face is used; further loops, such as holes, are not part
			// of the region.
			var fps = face.GetLoopEnumerator();
			if (!fps.MoveNext())
			{
				throw new ArgumentException("Invalid loop");
			}

			var vertices = fps.Current.GetVertexEnumerator();
			List<System.Windows.Media.Media3D.Point3D> polyPoints = new List<System.Windows.Media.Media3D.Point3D>();
			while (vertices.MoveNext())
				polyPoints.Add(vertices.Current.ToMediaPoint());

			// For beam-type parts the origin is the midpoint of the centre line, halfway between
			// its first and last points, instead of the coordinate system origin.
			var cpBeam = (part as Beam);
			Point cpStart = cs.Origin;
			if (cpBeam != null)
			{
				var cp = cpBeam.GetCenterLine(false);
				var pt0 = cp[0] as Point;
				var pt1 = cp[cp.Count - 1] as Point;
				cpStart = new Point((pt0.X + pt1.X) / 2, (pt0.Y + pt1.Y) / 2, (pt0.Z + pt1.Z) / 2);
			}

			var axisX = cs.AxisX.ToMediaVector();
			axisX.Normalize();
			var axisY = cs.AxisY.ToMediaVector();
			axisY.Normalize();

			plateData.Origin = new SyneLin.OpenModel.Geometry3D.Point3D() { X = cpStart.X * 0.001, Y = cpStart.Y * 0.001, Z = cpStart.Z * 0.001 };
			plateData.AxisX = new SyneLin.OpenModel.Geometry3D.Vector3D() { X = axisX.X, Y = axisX.Y, Z = axisX.Z };
			plateData.AxisY = new SyneLin.OpenModel.Geometry3D.Vector3D() { X = axisY.X, Y = axisY.Y, Z = axisY.Z };
			plateData.AxisZ = new SyneLin.OpenModel.Geometry3D.Vector3D() { X = normal.X, Y = normal.Y, Z = normal.Z };

			// Points are scaled to metres before transformation, so the origin set on this matrix
			// must also be in metres to match.
			var gcsToLcs = new Matrix44
				(
					GeomOperation.ToIndoVector3D(axisX),
					GeomOperation.ToIndoVector3D(axisY),
					GeomOperation.ToIndoVector3D(normal)
				);

			var midpointMedia = cpStart.ToMediaPoint();

			var ms = new System.Windows.Media.Media3D.Point3D { X = midpointMedia.X * 0.001, Y = midpointMedia.Y * 0.001, Z = midpointMedia.Z * 0.001 };
			gcsToLcs.SetOrigin(ms);

			var ptInLCS = new System.Windows.Media.Media3D.Point3D
			{
				X = polyPoints[0].X * 0.001,
				Y = polyPoints[0].Y * 0.001,
				Z = polyPoints[0].Z * 0.001
			};
			// Only X and Y of the local point are written to the path; the Z offset to the plate
			// plane is dropped.
			ptInLCS = gcsToLcs.TransformToLCS(ptInLCS);
			var sb = new StringBuilder();
			var first = new System.Windows.Point(ptInLCS.X, ptInLCS.Y);
			// Invariant culture keeps a dot as decimal separator so the path parses the same on
			// any locale.
			sb.AppendFormat("M {0} {1}",
				first.X.ToString(numberFormat, CultureInfo.InvariantCulture),
				first.Y.ToString(numberFormat, CultureInfo.InvariantCulture));

			for (int j = 1; j < polyPoints.Count; j++)
			{
				var o = new System.Windows.Media.Media3D.Point3D
				{
					X = polyPoints[j].X * 0.001,
					Y = polyPoints[j].Y * 0.001,
					Z = polyPoints[j].Z * 0.001
				};
				o = gcsToLcs.TransformToLCS(o);
				var next = new System.Windows.Point(o.X, o.Y);
				sb.AppendFormat(" L {0} {1}",
					next.X.ToString(numberFormat, CultureInfo.InvariantCulture),
					next.Y.ToString(numberFormat, CultureInfo.InvariantCulture));
			}

			// The first vertex is appended again so the region path ends where it started; the
			// path is closed by repeating the point rather than by a close command.
			var ptEnd = new System.Windows.Media.Media3D.Point3D
			{
				X = polyPoints[0].X * 0.001,
				Y = polyPoints[0].Y * 0.001,
				Z = polyPoints[0].Z * 0.001
			};
			ptEnd = gcsToLcs.TransformToLCS(ptEnd);
			var last = new System.Windows.Point(ptEnd.X, ptEnd.Y);
			sb.AppendFormat(" L {0} {1}",
				last.X.ToString(numberFormat, CultureInfo.InvariantCulture),
				last.Y.ToString(numberFormat, CultureInfo.InvariantCulture));

			plateData.Region = sb.ToString();

			// Plates are appended to the last connection in the model, creating one if the model
			// has none yet.
			if (openModel.Connections.Count == 0)
				openModel.Connections.Add(new ConnectionData());

			var currentAddedConnection = openModel.Connections[openModel.Connections.Count - 1];
			(currentAddedConnection.Plates ?? (currentAddedConnection.Plates = new List<PlateData>())).Add(plateData);
			// Dictionary.Add throws if the same part is converted twice into one descriptor.
			descriptor.PltIdMap.Add(part.Identifier, pltId);
			pltId++;

			return plateData;
		}

		/// <summary>
		/// Adds the welds.
		/// </summary>
		/// <param name="openModel">The open model.</param>
		/// <param name="conDescriptor">The con descriptor.</param>
		public void AddWelds(OpenModel openModel, ConnectionDescriptor conDescriptor)
		{
            int weldId = 1;
			foreach (BaseWeld baseWeld in conDescriptor.Welds.Values)
			{
				var weldData = new SyneLin.OpenModel.Connection.WeldData
					{
						Id = weldId++,
						ConnectedPartIds = new System.Collections.Generic.List<string>(),
						
					};
				bool markToTextBox = false;
				bool sizeToTextBox = false;
				// These options are read once per weld even though they do not depend on the weld.
				TeklaStructuresSettings.GetAdvancedOption("XS_AISC_WELD_MARK", ref markToTextBox);
				TeklaStructuresSettings.GetAdvancedOption("XS_ISO_LEG_LENGTH_AS_WELDSIZE", ref sizeToTextBox);

				// ***************   Calculating arbitrary weld coordinates    ****************       
				Solid weldSolid = baseWeld.GetSolid();
				// Start and end are the corners of the weld solid's bounding box in metres, not
				// points along the weld axis.
				weldData.Start = new SyneLin.OpenModel.Geometry3D.Point3D() { X = weldSolid.MinimumPoint.X * 0.001, Y = weldSolid.MinimumPoint.Y * 0.001, Z = weldSolid.MinimumPoint.Z * 0.001 };
				weldData.End = new SyneLin.OpenModel.Geometry3D.Point3D() { X = weldSolid.MaximumPoint.X * 0.001, Y = weldSolid.MaximumPoint.Y * 0.001, Z = weldSolid.MaximumPoint.Z * 0.001 };
				// ***************    Finding connected parts     ***************       
				// Get all parts connected to the weld
				int id1 = baseWeld.MainObject.Identifier.ID;
				int id2 = baseWeld.SecondaryObject.Identifier.ID;

				weldData.ConnectedPartIds.Add(id1.ToString());
				weldData.ConnectedPartIds.Add(id2.ToString());

				WeldType weldType = WeldType.Fillet;
				double size = 0;
				// A type on both sides gives a K-fillet regardless of which types they are.
				if (baseWeld.TypeAbove != BaseWeld.WeldTypeEnum.WELD_TYPE_NONE && baseWeld.TypeBelow != BaseWeld.WeldTypeEnum.WELD_TYPE_NONE)
				{
					weldType = WeldType.KFillet;
				}
				else
				{
					BaseWeld.WeldTypeEnum weldTypeEnum = BaseWeld.WeldTypeEnum.WELD_TYPE_NONE;
					if (baseWeld.TypeAbove != BaseWeld.WeldTypeEnum.WELD_TYPE_NONE)
					{
						weldTypeEnum = baseWeld.TypeAbove;
					}
					else
						weldTypeEnum = baseWeld.TypeBelow;

					// Welds with no type on either side are skipped without being added, but
					// weldId has already been incremented, so the ids of added welds can have
					// gaps.
					if (weldTypeEnum == BaseWeld.WeldTypeEnum.WELD_TYPE_NONE)
					{
						//skip weldwithout specified type
						continue;
					}

					// Only these five single-sided bevel types map to a bevel groove; every other
					// single-sided type is treated as a fillet.
					if (weldTypeEnum == BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT
						|| weldTypeEnum == BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT
						|| weldTypeEnum == BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_BACKING
						|| weldTypeEnum == BaseWeld.WeldTypeEnum.WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT
						|| weldTypeEnum == BaseWeld.WeldTypeEnum.WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT)
					{
						weldType = WeldType.BevelGroove;
					}
					else
					{
						weldType = WeldType.Fillet;
					}
				}

				// The larger of the two side sizes is used, so for a K-fillet the smaller side is
				// ignored.
				size = Math.Max(baseWeld.SizeAbove, baseWeld.SizeBelow);
				// Size is divided by the square root of two whenever either advanced option is
				// set; for example a stored size of 8 mm becomes about 5.66 mm, which is the
				// throat of an equal-leg fillet.
				if (markToTextBox == true || (markToTextBox == false && sizeToTextBox == true))
				{
					//The convert mark to size: if user wants use Mark instead of Size
					size = size / Math.Sqrt(2);
				}

				// Size is converted from millimetres to metres.
				weldData.Thickness = size * 0.001;
				weldData.WeldType = weldType;

				// Welds go to the last connection; this throws if the model has no connections, so
				// plates must have been added first.
				if (openModel.Connections[openModel.Connections.Count - 1].Welds == null)
					openModel.Connections[openModel.Connections.Count - 1].Welds = new List<SyneLin.OpenModel.Connection.WeldData>();

				openModel.Connections[openModel.Connections.Count - 1].Welds.Add(weldData);
			}
		}
	}
}

namespace PrideZa.TeklaShared.Descriptors
{
    // Tekla Structures' own namespace: within PrideZa the namespace PrideZa.Tekla would be found first.
    using Tekla = global::Tekla;
    using ConnectedEndType = SyneLin.TeklaLink.ConnectedEndType;

    internal class BeamDescriptor
    {
        internal BeamDescriptor()
        {
            Fittings = new List<GeometricPlane>();
            CentOfGravityOffsetGCS = new System.Windows.Media.Media3D.Vector3D();

        }
        internal Beam Beam { get; set; }

        internal ConnectedEndType ConnectedEnd { get; set; }

        internal double EccentricityX { get; set; }

        internal double EccentricityY { get; set; }

        internal double EccentricityZ { get; set; }

        internal System.Windows.Media.Media3D.Point3D InsertPoint { get; set; }

        internal System.Windows.Media.Media3D.Vector3D DirVect { get; set; }

        internal bool IsContinuous { get; set; }

        internal double Alpha { get; set; }

        internal double Beta { get; set; }

        internal double RotationX { get; set; }

        internal bool IsOpositeOrient { get; set; }

        internal System.Windows.Media.Media3D.Point3D PointInConnection { get; set; }

        internal Matrix44 LcsSegmentMatrix { get; set; }

        internal double Length { get; set; }
        internal List<GeometricPlane> Fittings { get; set; }

        /// <summary>
        /// Calculate the center of gravity of the profile in connection 
        /// coordinates because Tekla use global for display offsetinput
        /// </summary>
        internal System.Windows.Media.Media3D.Vector3D CentOfGravityOffsetGCS { get; set; }
        /// <summary>
        /// Tekla 
        /// When Input is inserted by correct direction the solid.min is equal to PointInConnection and
        /// vica versa
        /// </summary>
        internal bool IsNegativeObject { get; set; }
    }

    /// <summary>
    /// Define connection from Tekla model connection
    /// </summary>
    public class ConnectionDescriptor
    {
        internal ConnectionDescriptor()
        {
            Beams = new List<BeamDescriptor>();
            AddedBeams = new List<BeamDescriptor>();
            Parts = new List<global::Tekla.Structures.Model.Part>();
            Bolts = new Dictionary<global::Tekla.Structures.Identifier, global::Tekla.Structures.Model.BoltGroup>();
            Openings = new Dictionary<global::Tekla.Structures.Identifier, global::Tekla.Structures.Model.BoltGroup>();
            Welds = new Dictionary<global::Tekla.Structures.Identifier, BaseWeld>();
            BeamIdMap = new System.Collections.Generic.Dictionary<Tekla.Structures.Identifier, int>();
            PltIdMap = new System.Collections.Generic.Dictionary<Tekla.Structures.Identifier, int>();
            BeamDescriptorsMap = new System.Collections.Generic.Dictionary<Tekla.Structures.Identifier, BeamDescriptor>();
            PartsOfConnection = new HashSet<Identifier>();
            MainBeams = new HashSet<Identifier>();
            BeamNotches = new List<NotchInBeamDescriptor>();
			WeldPartsSet = new HashSet<string>();
			BentPlates = new List<BentPlate>();
        }

        /// <summary>
        /// Gets or sets the main connection point.
        /// </summary>
        /// <value>
        /// The main connection point.
        /// </value>
        internal Point MainConnectionPoint { get; set; }

        /// <summary>
        /// Gets or sets the main beams.
        /// </summary>
        /// <value>
        /// The main beams.
        /// </value>
        internal List<BeamDescriptor> Beams { get; set; }


		internal List<BeamDescriptor> AddedBeams { get; set; }

        /// <summary>
        /// Gets or sets the plates.
        /// </summary>
        /// <value>
        /// The plates.
        /// </value>
        internal List<Part> Parts { get; set; }

        /// <summary>
        /// Gets or sets the openings.
        /// </summary>
        /// <value>
        /// The openings.
        /// </value>
        internal Dictionary<Identifier, BoltGroup> Openings { get; set; }

        /// <summary>
        /// Gets or sets the bolts.
        /// </summary>
        /// <value>
        /// The bolts.
        /// </value>
        internal Dictionary<Identifier, BoltGroup> Bolts { get; set; }

        /// <summary>
        /// Gets or sets the welds.
        /// </summary>
        /// <value>
        /// The welds.
        /// </value>
        internal Dictionary<Identifier, BaseWeld> Welds { get; set; }

        /// <summary>
        /// Gets or sets the PLT ids map identifier.
        /// </summary>
        /// <value>
        /// The PLT ids map identifier.
        /// </value>
        internal Dictionary<Identifier, int> PltIdMap { get; set; }


        /// <summary>
        /// id map for ann beam that are not appear in Part identifier
        /// At the time identifier was description of object instance in model
        /// </summary>
        internal Dictionary<Identifier, int> BeamIdMap { get; set; }

        /// <summary>
        /// Map for descriptors
        /// </summary>
        internal Dictionary<Identifier, BeamDescriptor> BeamDescriptorsMap { get; set; }

        /// <summary>
        /// Contains all IDs of the connection to retrieve result by PartID
        /// </summary>
        internal HashSet<Identifier> PartsOfConnection { get; set; }

        internal HashSet<Identifier> MainBeams { get; set; }

        internal List<NotchInBeamDescriptor> BeamNotches { get; set; }
		internal CI.Geometry3D.BoundingBox3D ConnectionBoundingBox { get; set; }
		internal HashSet<string> WeldPartsSet { get; set; }

		internal List<BentPlate> BentPlates { get; set; }
		/// <summary>
		/// Yields the primary beams first, then the added beams, in list order.
		/// </summary>
		internal IEnumerable<BeamDescriptor> GetAllBeamsDescriptors()
        {
            foreach (var b in Beams)
                yield return b;

            foreach (var b in AddedBeams)
                yield return b;
        }

    }
}
