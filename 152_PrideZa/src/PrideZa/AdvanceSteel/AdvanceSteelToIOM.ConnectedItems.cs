/*
 * Converts an Advance Steel selection into entries of an OpenModel connection model. AddBeams is
 * the entry step: it turns the selection point into a shared node, derives a connection id from
 * the sorted beam handles, appends a ConnectionData entry and adds each selected beam against that
 * point. AddConnedtedItems then dispatches each connected object by its Advance Steel type to the
 * matching add method, and AddCutBeamByBeams fills cut data on the last connection, so both work
 * on whichever connection was appended most recently. IsEqual is a standalone tolerance
 * comparison, and AddNodeToOpenModel reuses points already in the model when their scaled
 * coordinates match exactly.
 */
namespace PrideZa.AdvanceSteel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Autodesk.AdvanceSteel.CADAccess;
    using Autodesk.AdvanceSteel.CADLink.Database;
    using Autodesk.AdvanceSteel.Geometry;
    using Autodesk.AdvanceSteel.Modelling;

    using SyneLin.OpenModel;
    using SyneLin.OpenModel.Connection;
    using SyneLin.OpenModel.Geometry3D;

    using PrideZa.AdvanceSteelPlugin;
    using PrideZa.CADCommon;
    using PrideZa.LinkTools;

    using Beam = Autodesk.AdvanceSteel.Modelling.Beam;
    using Point = Autodesk.AdvanceSteel.Geometry.Point3d;

    /// <summary>
    /// Main link driver
    /// </summary>
    public partial class AdvanceSteelToIOM
    {
        /// <summary>
        /// Add AS beams from the selection
        /// </summary>
        /// <param name="openModel">An openModel</param>
        /// <param name="selection">AS selection</param>
        public void AddBeams(OpenModel openModel, SelectionDescriptor selection)
        {
            // The connection point is added to the model only at the end, after its node, id and
            // name are set and the beams have been added.
            ConnectionPoint connectionPointData = new ConnectionPoint();

            Point point1Data = new Point(
                selection.Point1.X,
                selection.Point1.Y,
                selection.Point1.Z);

            // Returns an existing model point when one with the same scaled coordinates is already
            // present, so connections at one location share a node.
            Point3D point1 = AddNodeToOpenModel(point1Data, openModel);
            connectionPointData.Node = new ReferenceElement(point1);

            List<string> members = new List<string>();
            foreach (Beam beam in selection.Beams)
            {
                members.Add(beam.Handle.Value.ToString());
            }

            // Sorting makes the key independent of selection order: for handle strings "20" and
            // "105" the joined key is "105_20" whichever beam was picked first, so the same set of
            // beams maps to the same connection id.
            members.Sort();
            // The joined handle key is turned into the connection id through the selection id
            // table, and the name is that id's string form.
            connectionPointData.Id = ConversionSelectionIdTable.GetOpenConnectionId(string.Join("_", members));
            connectionPointData.Name = string.Format("{0}", (object)connectionPointData.Id);

            var connectionData = openModel.Connections;

            // The ConnectionData entry is appended before the beams are added, so it is the last
            // item of Connections while AddBeam runs and when later steps read Connections[Count -
            // 1].
            var connectionPoint = new ConnectionData() { ConenctionPointId = connectionPointData.Id };

            connectionData.Add(connectionPoint);

            foreach (Beam beam in selection.Beams)
            {
                // Every selected beam is added with false as the last argument, while connected
                // beams found later use the two-argument overload instead.
                this.AddBeam(openModel, beam, connectionPointData, false);
            }

            openModel.AddObject(connectionPointData);
        }

        /// <summary>
        /// Add Connected items from the selection
        /// </summary>
        /// <param name="openModel">An openModel</param>
        /// <param name="selection">AS selection</param>
        public void AddConnedtedItems(OpenModel openModel, SelectionDescriptor selection)
        {
            // Objects whose handle resolves to null, and object types without a case below, are
            // passed over without adding anything.
            foreach (ObjectId objectId in selection.ConnectedObjectIds)
            {
                var filerObject = FilerObject.GetFilerObjectByHandle(objectId.Handle);

                if (filerObject != null)
                {
                    switch (filerObject.ObjectType)
                    {
                        case FilerObject.eObjectType.kPlate:
                            var plate = filerObject as Autodesk.AdvanceSteel.Modelling.Plate;
                            AddPlate(openModel, plate, true);
                            break;

                        case FilerObject.eObjectType.kFoldedPlate:
                            var foldedPlate = filerObject as Autodesk.AdvanceSteel.Modelling.FoldedPlate;
                            AddFoldedPlate(openModel, foldedPlate);
                            break;
                        case FilerObject.eObjectType.kScrewBoltPattern:
                            var screwBoltPattern = filerObject as ScrewBoltPattern;
                            // This continue moves on to the next object id of the foreach, not
                            // just out of the switch.
                            if (screwBoltPattern is null)
                            {
                                continue;
                            }

                            AddScrewBoltPattern(openModel, screwBoltPattern);
                            break;
                        case FilerObject.eObjectType.kFinitRectScrewBoltPattern:
                            var fRcscrewBoltPattern = filerObject as FinitRectScrewBoltPattern;
                            if (fRcscrewBoltPattern is null)
                            {
                                continue;
                            }

                            AddScrewBoltPattern(openModel, fRcscrewBoltPattern);
                            break;
                        case FilerObject.eObjectType.kInfinitRectScrewBoltPattern:
                            var inRcscrewBoltPattern = filerObject as InfinitRectScrewBoltPattern;
                            if (inRcscrewBoltPattern is null)
                            {
                                continue;
                            }

                            AddScrewBoltPattern(openModel, inRcscrewBoltPattern);
                            break;
                        case FilerObject.eObjectType.kInfinitMidScrewBoltPattern:
                            var inMdcscrewBoltPattern = filerObject as InfinitMidScrewBoltPattern;
                            if (inMdcscrewBoltPattern is null)
                            {
                                continue;
                            }

                            AddScrewBoltPattern(openModel, inMdcscrewBoltPattern);
                            break;
                        case FilerObject.eObjectType.kCircleScrewBoltPattern:
                            var circScrewBoltPattern = filerObject as CircleScrewBoltPattern;
                            if (circScrewBoltPattern is null)
                            {
                                continue;
                            }

                            AddScrewBoltPattern(openModel, circScrewBoltPattern);
                            break;
                        case FilerObject.eObjectType.kCircleScrewBoltPatternRound:
                            // The rounded circle pattern is cast to the base ScrewBoltPattern type
                            // rather than to CircleScrewBoltPattern.
                            var circRndScrewBoltPattern = filerObject as ScrewBoltPattern;
                            if (circRndScrewBoltPattern is null)
                            {
                                continue;
                            }

                            AddScrewBoltPattern(openModel, circRndScrewBoltPattern);
                            break;
                        case FilerObject.eObjectType.kAnchorPattern:
                            var anchorPattern = filerObject as AnchorPattern;
                            if (anchorPattern is null)
                            {
                                continue;
                            }

                            AddAnchorPattern(openModel, anchorPattern);
                            break;
                        case FilerObject.eObjectType.kWeldPoint:
                            var weldPoint = filerObject as WeldPoint;
                            if (weldPoint is null)
                            {
                                continue;
                            }

                            AddWeldPoint(openModel, weldPoint);
                            break;
                        case FilerObject.eObjectType.kBeam:
                            var connBeam = filerObject as Autodesk.AdvanceSteel.Modelling.Beam;
                            if (!(connBeam is null))
                            {
                                bool notExist = true;

                                // Checks the Beams of the last connection in the model, matching
                                // OriginalModelId against the string form of this beam's handle,
                                // so a connected beam already held there is not added twice; the
                                // model needs at least one connection for this index to be in
                                // range.
                                foreach (BeamData beamData in openModel.Connections[openModel.Connections.Count - 1].Beams)
                                {
                                    string id = beamData.OriginalModelId;
                                    if (id == connBeam.Handle.Value.ToString())
                                    {
                                        notExist = false;
                                        break;
                                    }
                                }

                                if (notExist)
                                {
                                    AddBeam(openModel, connBeam);
                                }
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Check if the values are the same with some tolerance
        /// </summary>
        /// <param name="leftValue">The left value to compare</param>
        /// <param name="rightValue">The right value to compare.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <returns>whether the values are the same.</returns>
        public static bool IsEqual(double leftValue, double rightValue, double tolerance = 0.0000000001)
        {
            // Two infinities of either sign, or two NaN values, count as equal here, because the
            // subtraction below would give NaN or infinity and fail the tolerance test.
            if ((double.IsInfinity(leftValue) && double.IsInfinity(rightValue)) || (double.IsNaN(leftValue) && double.IsNaN(rightValue)))
            {
                return true;
            }

            // Example: 1.0 and 1.00000000005 differ by 5e-11, within the default 1e-10, so they
            // are equal; a NaN against a number is unequal because any comparison with NaN is
            // false.
            return Math.Abs(leftValue - rightValue) <= tolerance;
        }

        /// <summary>
        /// Add connection point to the open model
        /// </summary>
        /// <param name="point1">Then structure point</param>
        /// <param name="openStructModel">An open structure model</param>
        /// <returns>New SyneLin point from open structure model</returns>
        public Point3D AddNodeToOpenModel(Point point1, OpenModel openStructModel)
        {
            int pointNode;
            Point3D newPt;

            // The node id is looked up from the unscaled coordinates, each formatted with
            // Constants.guiDisplay in invariant culture and concatenated without a separator; this
            // lookup runs even when an existing point is returned below.
            string strCoord1 = point1.X.ToString(Constants.guiDisplay, System.Globalization.CultureInfo.InvariantCulture);
            string strCoord2 = point1.Y.ToString(Constants.guiDisplay, System.Globalization.CultureInfo.InvariantCulture);
            string strCoord3 = point1.Z.ToString(Constants.guiDisplay, System.Globalization.CultureInfo.InvariantCulture);
            pointNode = ConversionPointIdTable.GetOpenConnectionId(strCoord1 + strCoord2 + strCoord3);

            // Stored points hold scaled coordinates, so the input values are scaled the same way
            // before the exact comparison.
            newPt = openStructModel.Point3D.Find(point3D => (point3D.X == point1.X * MillimeterScale) && (point3D.Y == point1.Y * MillimeterScale) && (point3D.Z == point1.Z * MillimeterScale));
            if (newPt != null)
            {
                return newPt;
            }

            // A new point stores the scaled coordinates, which is what the search above compares
            // against on later calls.
            newPt = new Point3D();
            newPt.X = point1.X * MillimeterScale;
            newPt.Y = point1.Y * MillimeterScale;
            newPt.Z = point1.Z * MillimeterScale;

            Point3D nodeRes = newPt;
            nodeRes.Id = pointNode;
            // The name is the id's string form, in the same way connection points are named in
            // AddBeams.
            nodeRes.Name = nodeRes.Id.ToString();
            openStructModel.Point3D.Add(nodeRes);
            return nodeRes;
        }

        /// <summary>
        /// Recreates the cut list on the most recent connection and then calls CreateCutBeamByPoint
        /// once per entry of connectionDescriptor.pair, passing its key and value.
        /// </summary>
        public void AddCutBeamByBeams(OpenModel openModel)
        {
            // With no connections there is nothing to attach cuts to, so the method returns before
            // indexing Connections[Count - 1].
            if (openModel.Connections.Count == 0)
            {
                return;
            }

            // Assigning a new list drops any cuts the list held before, so each call starts from
            // an empty list.
            openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams = new List<CutBeamByBeamData>();
            foreach (var keyValue in connectionDescriptor.pair)
            {
                CreateCutBeamByPoint(keyValue.Key, keyValue.Value, openModel);
            }
        }
    }
}
