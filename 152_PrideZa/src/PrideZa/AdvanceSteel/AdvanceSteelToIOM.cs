/*
 * Converts an Advance Steel anchor pattern into an anchor grid and adds it to the last connection
 * already in an open model. AddAnchor copies the anchor's sizes from millimetres to metres and
 * copies its coordinate system with the Y and Z axes reversed. It then records the local bolt
 * positions and the ids of the supported parts. If the anchor's auto-construction host is an
 * isolated footing, it also attaches a concrete block. Counters on the converter instance persist
 * between calls, so each AddAnchor call gives its grid the next Id.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using PrideZa.AdvanceSteelPlugin;
using PrideZa.Plugin;
using Point3dApi = Autodesk.AdvanceSteel.Geometry.Point3d;
using Vector3dApi = Autodesk.AdvanceSteel.Geometry.Vector3d;
using Point3D = SyneLin.OpenModel.Geometry3D.Point3D;
using Vector3D = SyneLin.OpenModel.Geometry3D.Vector3D;
#endregion

namespace PrideZa.AdvanceSteel
{
	/// <summary>
	/// Main converter from AS to IDEA model.
	/// </summary>
    public partial class AdvanceSteelToIOM
    {
        public PrideZa.LinkTools.ConversionIdTable ConversionPointIdTable;
        public PrideZa.LinkTools.ConversionIdTable ConversionSelectionIdTable;
        public PrideZa.LinkTools.ConversionIdTable ConversionMemberIdTable;
        internal const ProfileType.eCommonData DefaultProfileType = ProfileType.eCommonData.eHot;

        private CountryCode countryCode;
        private IDictionary<string, IList<Guid>> nonConformity;
        private ConnectionDescriptor connectionDescriptor;
        private const double FeetPerMeter = 3.28083989501312;
        /// <summary>
        /// Converts Advance Steel millimetre values to metres, e.g. a ScrewDiameter of 20 becomes
        /// 0.02.
        /// </summary>
        private const double MillimeterScale = 0.001;
        internal const double ModelLengthScale = 0.001;
        /// <summary>
        /// Custom .NET format that prints up to eight decimals and drops trailing zeros, so 1.5
        /// prints as "1.5".
        /// </summary>
        internal const string NumberFormat = "0.########";
        /// <summary>
        /// These counters start at 1 and are post-incremented, so the first item gets 1 and the
        /// next gets 2.
        /// </summary>
        internal int anchorCounter = 1;
        internal int selectionCounter = 1;
        internal int BoltSequence = 1;
        private int pointCounter = 1;
        private int memberCounter = 1;
        public System.Collections.Generic.Dictionary<string, Point3D> myPoint3D = new System.Collections.Generic.Dictionary<string, Point3D>();
        public Dictionary<string, LoadCase> myLoadCases = new Dictionary<string, LoadCase>();
        private ConversionDictionaryString tableCrossSection = new ConversionDictionaryString();

        private ConversionDictionaryString tableMaterials = new ConversionDictionaryString();

        private readonly IDictionary<string, Material> MaterialCache = new Dictionary<string, Material>();
        private readonly IDictionary<string, CSStParameter> csStParameters = new Dictionary<string, CSStParameter>();
        private readonly IDictionary<long, string> pointNames = new Dictionary<long, string>();
        internal int NextPlateId = 1;
        internal double Threshold = 0.000000001;
        internal int weldCounter = 1;
        public AdvanceSteelToIOM()
        {
            this.connectionDescriptor = new ConnectionDescriptor();
        }

        public void AddAnchor(OpenModel openModel, Autodesk.AdvanceSteel.Modelling.AnchorPattern anchor)
        {
            Point3dApi origin;
            Vector3dApi xaxis;
            Vector3dApi yaxis;
            Vector3dApi zaxis;
            Point3d[] pts = null;
            IEnumerable<ObjectId> plates;

            var connAnchor = new AnchorGrid();
            // Post-increment: on the first call the grid gets Id 1 and anchorCounter moves to 2.
            connAnchor.Id = anchorCounter++;
            connAnchor.ConnectedPartIds = new List<string>();
            connAnchor.Diameter = anchor.ScrewDiameter * MillimeterScale;
            // When HeadDiameter is not positive, the nut diameter is used instead. The diagonal
            // head diameter on the next line uses the same fallback, so both start equal.
            connAnchor.HeadDiameter = MillimeterScale * (anchor.HeadDiameter > 0 ? anchor.HeadDiameter : anchor.NutDiameter);
            connAnchor.DiagonalHeadDiameter = MillimeterScale * (anchor.HeadDiameter > 0 ? anchor.HeadDiameter : anchor.NutDiameter);
            // A missing head height falls back to the screw diameter, e.g. a headless 20 mm anchor
            // gets 0.02 m.
            connAnchor.HeadHeight = MillimeterScale * (anchor.HeadHeight > 0 ? anchor.HeadHeight : anchor.ScrewDiameter);
            // The bore hole is the screw diameter plus the hole tolerance, e.g. 20 + 2 mm gives
            // 0.022 m.
            connAnchor.BoreHole = MillimeterScale * (anchor.ScrewDiameter + anchor.HoleTolerance);
            // The calculator gets the grade as text and the unscaled millimetre screw diameter,
            // unlike the scaled fields around it.
            connAnchor.TensileStressArea = new BoltTensileAreaCalculator().GetTensileStressArea(anchor.Grade.ToString(), anchor.ScrewDiameter, true);
            connAnchor.WasherSize = MillimeterScale * (anchor.WasherDiameter > 0 ? anchor.WasherDiameter : anchor.NutDiameter);
            connAnchor.AnchorLen = anchor.ScrewLength * MillimeterScale;
            connAnchor.Material = anchor.Material;
            connAnchor.Standard = anchor.Standard;

            // A head no wider than the shaft (equal within 1e-10) is widened to 1.25 times the
            // diameter, e.g. 0.02 m becomes 0.025 m.
            if (Math.Abs(connAnchor.Diameter - connAnchor.HeadDiameter) < 0.0000000001)
                connAnchor.HeadDiameter = connAnchor.Diameter * 1.25;

            if (Math.Abs(connAnchor.Diameter - connAnchor.DiagonalHeadDiameter) < 0.0000000001)
                connAnchor.DiagonalHeadDiameter = connAnchor.Diameter * 1.25;

            anchor.CS.GetCoordSystem(out origin, out xaxis, out yaxis, out zaxis);

            // Reversing both Y and Z while keeping X is a half-turn about X, so the frame keeps
            // its right-handed orientation.
            yaxis = yaxis.Inverted();
            zaxis = zaxis.Inverted();

            // coordSystem is the same object as connAnchor, so the assignments below set the
            // grid's own origin and axes.
            var coordSystem = connAnchor;

            var origin1 = new Point3D();
            // Only the origin is scaled to metres; the axes are directions and are copied
            // unchanged.
            origin1.X = origin.x * MillimeterScale;
            origin1.Y = origin.y * MillimeterScale;
            origin1.Z = origin.z * MillimeterScale;

            coordSystem.Origin = origin1;

            var xAxis = new Vector3D();
            xAxis.X = xaxis.x;
            xAxis.Y = xaxis.y;
            xAxis.Z = xaxis.z;

            coordSystem.AxisX = xAxis;

            var yAxis = new Vector3D();
            yAxis.X = yaxis.x;
            yAxis.Y = yaxis.y;
            yAxis.Z = yaxis.z;

            coordSystem.AxisY = yAxis;

            var zAxis = new Vector3D();
            zAxis.X = zaxis.x;
            zAxis.Y = zaxis.y;
            zAxis.Z = zaxis.z;

            coordSystem.AxisZ = zAxis;

            // GetLocalPoints fills pts with the bolt positions in the anchor's local system, which
            // are then scaled one by one.
            anchor.GetLocalPoints(ref pts);

            foreach (Point3dApi point in pts)
            {
                // Positions is created on the first point if it is still null; when pts is empty,
                // this loop creates no list.
                List<Point3D> localPoints = connAnchor.Positions;

                if (localPoints == null)
                {
                    List<Point3D> point3DS;
                    connAnchor.Positions = point3DS = new List<Point3D>();
                    localPoints = point3DS;
                }

                Point3D point3D = new Point3D
                {
                    X = point.x * MillimeterScale,
                    Y = point.y * MillimeterScale,
                    Z = point.z * MillimeterScale
                };

                localPoints.Add(point3D);
            }

            // Asks for the plates the anchor supports, passing the anchor's Length.
            anchor.GetSupportedPlates(out plates, anchor.Length);

            foreach (ObjectId plateId in plates.ToArray())
            {
                FilerObject objectById = FilerObject.GetFilerObjectByHandle(plateId.Handle);

                // A non-plate part is identified by its unique id alone. For a plate, the handle
                // is appended, e.g. unique id 42 and handle "1A3" give "421A3".
                long uniqueId = objectById.GetUniqueId();
                string id = uniqueId.ToString();

                Plate plate = objectById as Plate;

                if (plate != null)
                {
                    uniqueId = plate.GetUniqueId();
                    id = string.Concat(uniqueId.ToString(), plate.Handle);
                }

                var strList = connAnchor.ConnectedPartIds;

                if (strList == null)
                    connAnchor.ConnectedPartIds = strList = new List<string>();
                strList.Add(id);
            }

            FootingIsolated footingIsolated = null;

            // Only auto-constructed anchors whose construction object is a
            // UserAutoConstructionObject are searched for a footing.
            if (anchor.IsAutoConstruction())
            {
                UserAutoConstructionObject constructionObject = anchor.GetAutoConstructionObject() as UserAutoConstructionObject;

                if (constructionObject != null)
                {
                    // Every hosting object is checked, so if several are isolated footings, the
                    // last one found is used. The enumerator is disposed in finally, as foreach
                    // would do.
                    IEnumerator<ObjectId> strToNode = constructionObject.GetHostingObjects().GetEnumerator();

                    try
                    {
                        while (strToNode.MoveNext())
                        {
                            FilerObject objectById = DatabaseManager.Open(strToNode.Current);

                            if (objectById.GetDBObjectTypeCode() == FilerObject.eTypeCode.FootingIsolated)
                            {
                                footingIsolated = objectById as FootingIsolated;
                            }
                        }
                    }
                    finally
                    {
                        if (strToNode != null)
                            strToNode.Dispose();
                    }
                }
            }

            if (footingIsolated != null)
            {
                // The footing's material goes through GetOrCreateMaterial, and the block refers to
                // the resulting material by name.
                Material material = GetOrCreateMaterial(openModel, footingIsolated.Material);
                var connectedConcreteBlock = new ConcreteBlock();

                connectedConcreteBlock.Material = material.Name;

                // The footing's Thickness becomes the block's Height; all three sizes are scaled
                // to metres.
                connectedConcreteBlock.Length = footingIsolated.Length * MillimeterScale;
                connectedConcreteBlock.Width = footingIsolated.Width * MillimeterScale;
                connectedConcreteBlock.Height = footingIsolated.Thickness * MillimeterScale;

                connAnchor.ConcreteBlock = connectedConcreteBlock;
            }

            // Expects openModel.Connections to hold at least one connection already; the anchor
            // grid joins the one added last.
            ConnectionData lastConnection = openModel.Connections[openModel.Connections.Count - 1];
            List<AnchorGrid> list = lastConnection.AnchorGrids;

            // AnchorGrids is created on first use, so earlier grids on the same connection are
            // kept and this one is appended.
            if (list == null)
                lastConnection.AnchorGrids = list = new List<AnchorGrid>();

            list.Add(connAnchor);
        }

    }
}
