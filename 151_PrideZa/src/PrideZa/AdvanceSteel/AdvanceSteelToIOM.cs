/*
 * Converts a joint picked in Advance Steel into an OpenModel. Beams become members with elements,
 * segments and nodes in metres, and plates, folded plates, bolt and anchor grids, welds,
 * shortenings and notches become entries of the newest ConnectionData. CreateIDEAOpenModel sets
 * the country code and empties the node, material and section caches. AddConnectionToOpenModel
 * then runs AddBeams, AddConnedtedItems and AddCutBeamByBeams in that order, and AddBeams creates
 * the ConnectionData that the bolt, anchor and weld steps write into without creating one. The
 * connectionDescriptor collects the Advance Steel beams, plates, welds and notches from these
 * steps so the cut step can match them.
 */
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Profiles;
using ASD = Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using PrideZa.CADCommon;
using PrideZa.LinkTools;
using PrideZa.Plugin;
using PrideZa.Tools;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using PrideZa.AdvanceSteelPlugin;
using ConnectionDescriptor = PrideZa.RevitPlugin.ConnectionDescriptor;

namespace PrideZa.AdvanceSteel
{
    public class AdvanceSteelToIOM
    {
        /// <summary>
        /// Turns a node's coordinate key into its id in AddNodeToOpenModel. It is not created in
        /// this class, so the caller must assign it before any node is added.
        /// </summary>
        public PrideZa.LinkTools.ConversionIdTable ConversionPointIdTable;

        /// <summary>
        /// Gives the connection point id in AddBeams from the sorted, dash-joined handles of the
        /// selected beams, so the same beam set yields the same key in any pick order. Must be
        /// assigned by the caller.
        /// </summary>
        public PrideZa.LinkTools.ConversionIdTable ConversionSelectionIdTable;

        /// <summary>
        /// Maps a beam's ASId text to the one id that AddBeam and AddAddedBeam give its member,
        /// element, line segment, polyline and BeamData. Must be assigned by the caller.
        /// </summary>
        public PrideZa.LinkTools.ConversionIdTable ConversionMemberIdTable;

        /// <summary>
        /// Running anchor grid id, taken and incremented once per AddAnchor call.
        /// CreateIDEAOpenModel does not reset it, so ids keep rising across models made by one
        /// instance; the same holds for the other counters below.
        /// </summary>
        internal int anchorId = 1;

        internal int beamId = 1;

        /// <summary>
        /// Running bolt grid id, incremented once per AddBolt call whatever the pattern kind.
        /// </summary>
        internal int boltId = 1;

        /// <summary>
        /// Provisional section id handed out before TableCrossSection.MapId replaces it; because
        /// TableCrossSection starts non-null, the mapped id wins unless the caller sets the table
        /// to null.
        /// </summary>
        private int CssId = 1;

        /// <summary>
        /// Provisional material id, replaced by TableMaterials.MapId whenever that table is
        /// non-null.
        /// </summary>
        private int MaterialId = 1;

        public Dictionary<string, Point3D> myPoint3D = new Dictionary<string, Point3D>();

        public Dictionary<string, LoadCase> myLoadCases = new Dictionary<string, LoadCase>();

        /// <summary>
        /// Material name mapped to nonconformity GUIDs, filled by AddCssNonconformity. It has no
        /// default, so while it is null nonconformities are simply not recorded.
        /// </summary>
        public IDictionary<string, IList<Guid>> NonConformity { get; set; }

        /// <summary>
        /// Maps a section name to the id written on the section; MapId is called with the name each
        /// time a section is built.
        /// </summary>
        public ConversionDictionaryString TableCrossSection { get; set; } = new ConversionDictionaryString();

        /// <summary>
        /// Maps a material name to the id written on steel and concrete materials, so two materials
        /// of one name get the same id and the second gives way to the one already in the model.
        /// </summary>
        public ConversionDictionaryString TableMaterials { get; set; } = new ConversionDictionaryString();

        /// <summary>
        /// Implements Dictionary of materials 
        /// string - material name in Advansed Steal
        /// Material - element MaterialSteel of IOM model
        /// </summary>
        private readonly IDictionary<string, SyneLin.OpenModel.Material.Material> dictMaterial = new Dictionary<string, SyneLin.OpenModel.Material.Material>();

        /// <summary>
        /// Implements Dictionary of cross sections
        /// string - cross section name in Advansed Steal
        /// CrossSectionParameter - element CrossSectionParameter of IOM model
        /// </summary>
        private readonly IDictionary<string, CSStParameter> dictCrossSectionParameter = new Dictionary<string, CSStParameter>();

        /// <summary>
        /// Implements Dictionary of not recognized cross sections
        /// string - cross section name in Advansed Steal
        /// CrossSectionParameter - element CrossSectionParameter of IOM model
        /// </summary>
        private readonly IDictionary<long, string> dictNotRecognizedCSS = new Dictionary<long, string>();

        /// <summary>
        /// Running plate id: each plate, each fold of a folded plate and each negative plate made
        /// for a notch takes one, and it is taken even when AddPlate then returns null for a
        /// contour of fewer than three points.
        /// </summary>
        internal int plateId = 1;

        /// <summary>
        /// Threshold on the arc's cross product in AddPlate: values below it count as a clockwise
        /// or straight turn when the arc flags are chosen.
        /// </summary>
        internal double tolerance = 0.000000001;

        /// <summary>
        /// Running weld id, incremented once per AddWeld call.
        /// </summary>
        internal int weldId = 1;

        internal const ProfileType.eCommonData kHeight = ProfileType.eCommonData.kHeight;

        private const double unIn = 3.28083989501312;

        private const double limits = 0.001;

        internal const double CssUnitScale = 0.001;

        /// <summary>
        /// Invariant number format with up to eight decimals and no trailing zeros: 1000 prints as
        /// "1000", 0.25 as "0.25" and 1.123456789 as "1.12345679". Used for node keys and plate
        /// region strings.
        /// </summary>
        internal const string numberFormat = "0.########";

        /// <summary>
        /// Set by CreateIDEAOpenModel and read when materials are made, where it picks the
        /// standard-specific steel and concrete classes; materials made before that call see the
        /// field's default value.
        /// </summary>
        private CountryCode countryCode;
        /// <summary>
        /// Collects the Advance Steel beams, plates, welds and notch lists met by AddBeam, AddPlate
        /// and AddWeld. Only the constructor creates it and nothing here clears it, so it keeps
        /// growing over every connection this instance converts, and AddCutBeamByBeams sees all of
        /// it.
        /// </summary>
        private ConnectionDescriptor connectionDescriptor;    

        /// <summary>
        /// Constructor
        /// </summary>
        public AdvanceSteelToIOM()
        {
            // The only place the descriptor is created, so one converter instance shares it across
            // all later calls.
            connectionDescriptor = new ConnectionDescriptor();
        }

        /// <summary>
        /// Create IDEA Model for Advansed steel
        /// </summary>
        /// <param name="countryCode">Code of the current standards</param>
        /// <returns>Open Model</returns>
        public OpenModel CreateIDEAOpenModel(CountryCode countryCode)
        {
            // Stored before any material is made, because AddConcreteMaterialToIOM and
            // FillMatSteel choose their classes from it.
            this.countryCode = countryCode;
            OpenModel openStructModel = new OpenModel();
            // The origin settings carry the same country code plus a fixed cross-section
            // conversion table.
            openStructModel.OriginSettings = new OriginSettings()
            {
                CrossSectionConversionTable = CrossSectionConversionTable.ETABS_AISC_v14,
                CountryCode = countryCode
            };
            // Clearing these caches means nodes, cross-sections and materials are not reused from
            // an earlier model. The id counters are not cleared here.
            this.myPoint3D.Clear();
            this.dictMaterial.Clear();
            this.dictNotRecognizedCSS.Clear();
            this.dictCrossSectionParameter.Clear();
            return openStructModel;
        }

        /// <summary>
        /// Create connection within IDEA Model for selectionDescriptor
        /// </summary>
        /// <param name="openStructModel">Open Model</param>
        /// <param name="selection">Descriptor of connection from Advansed Steal</param>
        public void AddConnectionToOpenModel(OpenModel openStructModel, SelectionDescriptor selection)
        {
            // Order matters: AddBeams creates the ConnectionData and records beams and their
            // notches; AddConnedtedItems then adds plates and welds to that connection and the
            // descriptor; AddCutBeamByBeams comes last, since it matches notches against those
            // beams, plates and welds.
            this.AddBeams(openStructModel, selection);
            this.AddConnedtedItems(openStructModel, selection);
            this.AddCutBeamByBeams(openStructModel);
        }

        /// <summary>
        /// Add beams to open model
        /// </summary>
        /// <param name="openModel">openStructModel</param>
        /// <param name="selection">SelectionDescriptor</param>
        public void AddBeams(OpenModel openModel, SelectionDescriptor selection)
        {
            ConnectionPoint mConnectionPoint = new ConnectionPoint();
            // The connection point sits on a node made from the selection's point in mm, which
            // AddNodeToOpenModel converts to metres and merges with any node within 1 mm.
            Point3D nodePoint3d = this.AddNodeToOpenModel(new Autodesk.AdvanceSteel.Geometry.Point3d(selection.ConnectionPoint.x, selection.ConnectionPoint.y, selection.ConnectionPoint.z), openModel);
            mConnectionPoint.Node = new ReferenceElement(nodePoint3d);
            List<string> hNdl = new List<string>();
            foreach (Beam sttBeams in selection.SelectedBeams)
            {
                hNdl.Add(sttBeams.Handle);
            }
            // Sorting makes the key independent of pick order: handles "2F1" and "1A0" give
            // "1A0-2F1" either way, so picking the same beams again reuses the connection point
            // id.
            hNdl.Sort();
            mConnectionPoint.Id = ConversionSelectionIdTable.GetPointId(String.Join("-", hNdl));
            // With id 7 the name is "Conn-7".
            mConnectionPoint.Name = string.Format("Conn-{0}", mConnectionPoint.Id);
            // Each call appends a new ConnectionData that refers to the point only by id. Every
            // later step in this class writes into the last entry of Connections, so this one
            // receives the joint's beams, plates, bolts, anchors and welds.
            openModel.Connections.Add(new ConnectionData(){ConenctionPointId = mConnectionPoint.Id});
            // Each selected beam becomes a member and a ConnectedMember of this point; AddBeam
            // reads connection.Node to judge continuity, so the node is set first, as above.
            foreach (Beam beam in selection.SelectedBeams)
            {
                this.AddBeam(openModel, beam, mConnectionPoint);
            }

            openModel.AddObject(mConnectionPoint);
        }

        /// <summary>
        /// Add conected items within IDEA Model for Advansed Steal
        /// </summary>
        /// <param name="openModel">openStructModel</param>
        /// <param name="selection">SelectionDescriptor</param>
        public void AddConnedtedItems(OpenModel openModel, SelectionDescriptor selection)
        {
            foreach (ObjectId item2 in selection.ConectedObjects)
            {

                // Each connected object is resolved by handle; one that no longer resolves is
                // skipped.
                FilerObject conItem = FilerObject.GetFilerObjectByHandle(item2.Handle);

                if (conItem == null)
                    continue;
                conItem.Type();
                FilerObject.eObjectType type = conItem.Type();

                // Dispatch on the Advance Steel object type; a type not listed here, such as
                // kCompoundStraightBeam, is ignored. Inside the switch, continue acts on the
                // foreach and moves on to the next object when a cast fails.
                switch (type)
                {
                    // A plate goes into the connection's Plates and into the descriptor, where
                    // AddCutBeamByBeam looks for it later.
                    case FilerObject.eObjectType.kPlate:
                       Plate plate = conItem as Plate;                       
                       this.AddPlate(openModel, plate);
                       break;
                    // A folded plate is stored whole as FoldedPlateData; its folds do not join the
                    // connection's Plates.
                    case FilerObject.eObjectType.kFoldedPlate:
                        FoldedPlate foldedPlate = conItem as FoldedPlate;
                        AddFoldedPlates(openModel, foldedPlate);
                        break;
                    // Every bolt pattern kind goes through the same AddBolt, each cast result
                    // being used there as a ScrewBoltPattern.
                    case FilerObject.eObjectType.kStdBolt:
                        ScrewBoltPattern bolt = conItem as ScrewBoltPattern;
                        if (bolt == null)
                            continue;
                        AddBolt(openModel, bolt);
                        break;
                    case FilerObject.eObjectType.kFinitRectStdBolts:
                        var finitRectBolt = conItem as FinitRectScrewBoltPattern;
                        if (finitRectBolt == null)
                            continue;
                        AddBolt(openModel, finitRectBolt);
                        break;
                    case FilerObject.eObjectType.kInfinitRectStdBolts:
                        var infinitRectBolt = conItem as InfinitRectScrewBoltPattern;
                        if (infinitRectBolt == null)
                            continue;
                        AddBolt(openModel, infinitRectBolt);
                        break;
                    case FilerObject.eObjectType.kInfinitMidStdBolts:
                        var infinitMidBolt = conItem as InfinitMidScrewBoltPattern;
                        if (infinitMidBolt == null)
                            continue;
                        AddBolt(openModel, infinitMidBolt);
                        break;
                    case FilerObject.eObjectType.kCircleStdBolts:
                        var circleBolt = conItem as CircleScrewBoltPattern;
                        if (circleBolt == null)
                            continue;
                        AddBolt(openModel, circleBolt);
                        break;
                    case FilerObject.eObjectType.kIndivStdBolts:
                        var normalBolt = conItem as ScrewBoltPattern;
                        if (normalBolt == null)
                            continue;
                        AddBolt(openModel, normalBolt);
                        break;
                    case FilerObject.eObjectType.kAnchor:
                        var anchor = conItem as AnchorPattern;
                        if (anchor == null)
                            continue;
                        AddAnchor(openModel, anchor);
                        break;
                    case FilerObject.eObjectType.kWeldPoint:
                        var weld = conItem as WeldPoint;
                        if (weld == null)
                            continue;
                        AddWeld(openModel, weld);
                        break;
                    // A beam among the connected objects is added as an added beam only when the
                    // last connection has no BeamData with its ASId yet, so a selected beam
                    // already converted by AddBeams is not converted twice.
                    case FilerObject.eObjectType.kStraightBeam:
                        var beam = conItem as Beam;
                        if (beam != null)
                        {
                            bool isAddCheck = true;
                            foreach (BeamData itemBeam in openModel.Connections[openModel.Connections.Count - 1].Beams)
                            {
                                if (itemBeam.OriginalModelId == beam.ASId.ToString())
                                {
                                    isAddCheck = false;
                                    break;
                                }
                            }
                            if (isAddCheck)
                            {
                               this.AddAddedBeam(openModel, beam);
                            }
                        }
                        break;
                }

            }
        }

        /// <summary>
        /// Two infinities of the same sign count as equal, which the subtraction below could not
        /// show because infinity minus infinity is NaN; a NaN argument always gives false. Example:
        /// IsEqual(1.0, 1.0005, 0.001) is true, IsEqual(1.0, 1.002, 0.001) is false.
        /// </summary>
        public static bool IsEqual(double leftValue, double rightValue, double tolerance = 1e-10)
        {
            if ((double.IsPositiveInfinity(leftValue) && double.IsPositiveInfinity(rightValue)) || (double.IsNegativeInfinity(leftValue) && double.IsNegativeInfinity(rightValue)))
            {
                return true;
            }
            return Math.Abs(leftValue - rightValue) <= tolerance;
        }

        #region Open model CAD class
        /// <summary>
        /// Create new node Point3D and add it into open model
        /// </summary>
        /// <param name="point1">the XYZ point location where new node will be created</param>
        /// <param name="openStructModel">Representing dictionary for storing structure resources by ids</param>
        /// <returns>new Point3D</returns>
        public Point3D AddNodeToOpenModel(Autodesk.AdvanceSteel.Geometry.Point3d point1, OpenModel openStructModel)
        {
            // The id is taken from the coordinates in mm printed invariantly and joined by ";".
            // With x=1000, y=0, z=250 the key is "1000;0;250" (run together, (1000; 0; 10000) and
            // (10000; 1000; 0) had one key). The conversion table turns that key into a stable id.
            var id = ConversionPointIdTable.GetPointId(point1.x.ToString(numberFormat, CultureInfo.InvariantCulture) + ";" + point1.y.ToString(numberFormat, CultureInfo.InvariantCulture) + ";" + point1.z.ToString(numberFormat, CultureInfo.InvariantCulture));
            // Existing nodes are matched per axis within 0.001 m after converting mm to m, and the
            // first match is returned with its own id: a point at x = 1000.4 mm reuses a node at
            // 1.0 m. The key's id has already been requested from the table even when this match
            // wins.
            Point3D p = openStructModel.Point3D.Find(c => IsEqual(c.X, point1.x * 0.001, 0.001) && IsEqual(c.Y, point1.y * 0.001, 0.001) && IsEqual(c.Z, point1.z * 0.001, 0.001));
            if (p != null)
            {
                return p;
            }

            // A new node stores its coordinates in metres, so (1000, 0, 250) mm becomes (1.0, 0,
            // 0.25).
            Point3D point3D = new Point3D()
            {
                X = point1.x * 0.001,
                Y = point1.y * 0.001,
                Z = point1.z * 0.001,
            };
            point3D.Id = id;
            // The node is named by its id text, so id 12 gives the name "12".
            point3D.Name = point3D.Id.ToString();

            openStructModel.Point3D.Add(point3D);
            return point3D;
        }

        /// <summary>
        /// Add cut beam by beams of Connection element
        /// </summary>
        /// <param name="openModel"></param>
        public void AddCutBeamByBeams(OpenModel openModel)
        {
            // Without any connection there is nothing to attach cuts to.
            if (openModel.Connections.Count == 0)
                return;
            // The last connection's cut list is replaced by a fresh one, so cuts from an earlier
            // call on the same connection are dropped and rebuilt from every notch list in the
            // descriptor.
            openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams = new List<CutBeamByBeamData>();
            // The descriptor holds notches of beams from all joints this instance has converted;
            // AddCutBeamByBeam returns early for any beam that has no BeamData in the last
            // connection.
            foreach (KeyValuePair<long, List<BeamMultiContourNotch>> itemBeamMultiContourNotches in connectionDescriptor.BeamMultiContourNotches)
            {
                AddCutBeamByBeam(itemBeamMultiContourNotches.Value, itemBeamMultiContourNotches.Key, openModel);
            }
        }

        /// <summary>
        /// Add cut beam by beam of Connection element
        /// </summary>
        /// <param name="beamMultiContourNotchs"></param>
        /// <param name="beamASId"></param>
        /// <param name="openModel"></param>
        public void AddCutBeamByBeam(List<BeamMultiContourNotch> beamMultiContourNotchs, long beamASId, OpenModel openModel)
        {
            // cBeam is reused as the loop variable for driver beams; mBeam is the notched beam and
            // stays null if the descriptor lacks its ASId.
            Beam cBeam = null;
            Beam mBeam = null;

            foreach (Beam itemBeam in connectionDescriptor.Beams)
            {
                if (itemBeam.ASId == beamASId)
                {
                    mBeam = itemBeam;
                    break;
                }
            }
            BeamData mBeamData = null;
            // The notched beam's BeamData in the last connection is the modified object of every
            // cut written below; without it no cut is written.
            foreach (BeamData itemBeamData in openModel.Connections[openModel.Connections.Count - 1].Beams)
            {
                if (itemBeamData.OriginalModelId == beamASId.ToString())
                {
                    mBeamData = itemBeamData;
                    break;
                }
            }
            if (mBeamData == null)
                return;
            // Each notch becomes one kind of cut, tried in order: by a plate whose contour matches
            // or contains the notch polygon, by the beams that drive the notch's construction
            // object, or by a negative plate built from the notch itself.
            foreach (BeamMultiContourNotch beamMultiContourNotch in beamMultiContourNotchs)
            {
                Polyline3d cutPlyline = beamMultiContourNotch.GetPolygon();
                string currentPlateOriginalModelId = "";

                // An exact contour match stops the search at once. Otherwise a plate counts when
                // its normal equals the notch normal and it contains the notch polygon, and the
                // loop goes on, so when several plates fit, the last of them wins.
                foreach (Plate itemPlate in connectionDescriptor.Plates)
                {
                    Polyline3d itemPlatePlaine = new Polyline3d();
                    itemPlate.GetBaseContourPolygon(0, ref itemPlatePlaine);

                    // Tol() is constructed with no arguments, so the comparison uses its default
                    // tolerance.
                    if (cutPlyline.IsEqualTo(itemPlatePlaine, new Tol()))
                    {
                        // The plate key is ASId followed by Handle, as AddPlate writes it into
                        // OriginalModelId: ASId 1234 and handle "5AF" give "12345AF".
                        currentPlateOriginalModelId = itemPlate.ASId + itemPlate.Handle;
                        break;
                    }
                    bool isInside = itemPlatePlaine.IsInside(cutPlyline);

                    if ((itemPlate.PlateNormal.IsEqualTo(beamMultiContourNotch.Normal)) && isInside)
                    {
                        currentPlateOriginalModelId = itemPlate.ASId + itemPlate.Handle;

                    }
                }

                bool isAdded = false;
                // A cut is written for each PlateData with that key in the last connection.
                // Descriptor plates absent from its Plates, such as folds (added with
                // addPlateToOpenModel false) or plates of an earlier joint, leave isAdded false
                // and fall through to the negative plate below.
                if (currentPlateOriginalModelId != "")
                {
                    foreach (PlateData itemPlateData in openModel.Connections[openModel.Connections.Count - 1].Plates)
                    {
                        if (itemPlateData.OriginalModelId == currentPlateOriginalModelId.ToString())
                        {
                            isAdded = true;

                            // A plate cut is written as welded with a zero-thickness fillet, a
                            // surface cut on the closer face.
                            openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                            {
                                CuttingObject = new ReferenceElement(itemPlateData),
                                ModifiedObject = new ReferenceElement(mBeamData),
                                IsWeld = true,
                                Method = CutMethod.Surface,
                                Orientation = CutOrientation.Parallel,
                                PlaneOnCuttingObject = DistanceComparison.Closer,
                                WeldThickness = 0,
                                WeldType = WeldType.Fillet
                            });
                        }
                    }
                }
                else
                {
                    // isAdded is set before any driver is checked, so a notch with a driving
                    // object never gets a negative plate, even when none of its drivers is a beam
                    // in this connection.
                    if (beamMultiContourNotch.HasDrivingPassiveConstructionObject)
                    {
                        isAdded = true;
                        UserAutoConstructionObject udAuto = beamMultiContourNotch.DrivingPassiveConstructionObject;
                        // A driver object that is not a UserAutoConstructionObject skips only
                        // this notch.
                        if (udAuto == null)
                            continue;
                        // Every driver handle is compared with every descriptor beam, skipping the
                        // notched beam itself by ASId.
                        foreach (ObjectId driver in udAuto.Drivers)
                        {
                            foreach (var beam in connectionDescriptor.Beams)
                            {
                                cBeam = beam;
                                if (String.Compare(cBeam.Handle, driver.Handle) == 0 && cBeam.ASId != mBeam.ASId)
                                {
                                    // When a weld point is driven by both beams the cut is written
                                    // with IsWeld false, otherwise with IsWeld true; the driver
                                    // beam must also have BeamData in the last connection to get a
                                    // cut.
                                    bool isWeld = IsWelded(cBeam, mBeam);
                                    foreach (BeamData itemBeamData in openModel.Connections[openModel.Connections.Count - 1].Beams)
                                    {
                                        // ExistCutBeamByBeam keeps the same cutting/modified pair
                                        // with the same weld flag (the one the cut is made with,
                                        // !isWeld) from being added twice when several notches
                                        // share drivers.
                                        if ((itemBeamData.OriginalModelId == cBeam.ASId.ToString()) && !ExistCutBeamByBeam(itemBeamData, mBeamData, !isWeld, openModel))
                                        {
                                            openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                                            {
                                                CuttingObject = new ReferenceElement(itemBeamData),
                                                ModifiedObject = new ReferenceElement(mBeamData),
                                                IsWeld = !isWeld,
                                                Method = CutMethod.Surface,
                                                Orientation = CutOrientation.Parallel,
                                                PlaneOnCuttingObject = DistanceComparison.Closer
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Negative-plate path: the notch polygon becomes a plate marked IsNegativeObject
                // whose thickness spans the notch's clip range.
                if (!isAdded)
                {
                    double lowerClip = beamMultiContourNotch.GetLowerClip();
                    // Clips come in mm and Clip is their span in m: lower 10 and upper 60 give
                    // 0.05.
                    double Clip = (beamMultiContourNotch.GetUpperClip() - lowerClip) * 0.001;

                    Plate plate = Plate.Create(beamMultiContourNotch.GetPolygon());
                    // AddPlate adds the negative plate to the connection's Plates and to the
                    // descriptor, and it takes a plate id.
                    PlateData plateData = AddPlate(openModel, plate, true);
                    plateData.IsNegativeObject = true;
                    Vector3d nVector = new Vector3d(plateData.AxisZ.X, plateData.AxisZ.Y, plateData.AxisZ.Z);
                    Vector3d nVectorNormalize = nVector.Normalize();
                    // The origin first moves along the unit AxisZ by the lower clip in m.
                    nVectorNormalize *= (lowerClip * 0.001);
                    Point3d Origin = new Point3d(plateData.Origin.X, plateData.Origin.Y, plateData.Origin.Z);
                    Origin = Origin + nVectorNormalize;
                    Vector3d nVectorNormalize2 = nVector.Normalize();
                    // It then moves by half the difference between the clip span and the plate's
                    // own thickness, and the thickness becomes the span. With lower 10, upper 60
                    // and thickness 0.01 m the origin moves 0.01 + (0.05 − 0.01) / 2 = 0.03 m and
                    // the thickness becomes 0.05 m.
                    nVectorNormalize2 *= ((Math.Abs(Clip) - plateData.Thickness) / 2);
                    Origin = Origin + nVectorNormalize2;
                    plateData.Origin = new Point3D() { X = Origin.x, Y = Origin.y, Z = Origin.z };
                    plateData.Thickness = Math.Abs(Clip);
                    // A negative-plate cut is written without a weld.
                    openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                    {
                        CuttingObject = new ReferenceElement(plateData),
                        ModifiedObject = new ReferenceElement(mBeamData),
                        IsWeld = false,
                        Method = CutMethod.Surface,
                        Orientation = CutOrientation.Parallel,
                        PlaneOnCuttingObject = DistanceComparison.Closer
                    });
                }
            }            
        }
        /// <summary>
        /// Check if the cut between the beams already exists
        /// </summary>
        /// <param name="cutBeam">Cut beam data</param>
        /// <param name="modBeam">Modified beam data</param>
        /// <param name="IsWelded">Weld flag of the cut</param>
        /// <param name="openModel">openStructModel</param>
        /// <returns></returns>
        private bool ExistCutBeamByBeam(BeamData cutBeam, BeamData modBeam, bool IsWelded, OpenModel openModel)
        {
            // Each existing cut in the last connection is resolved back to BeamData by its cutting
            // and modified object ids. A match needs both beams' OriginalModelId and the same
            // IsWeld flag; cuts whose ids find no beam of this connection do not match.
            foreach (CutBeamByBeamData cutBeamByBeam in openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams)
            {
                var cutOpenModelBeam = openModel.Connections[openModel.Connections.Count - 1].Beams.Find(
                    beam => beam.Id == cutBeamByBeam.CuttingObject.Id);
                var modOpenModelBeam = openModel.Connections[openModel.Connections.Count - 1].Beams.Find(
                    beam => beam.Id == cutBeamByBeam.ModifiedObject.Id);

                if (cutOpenModelBeam != null && cutOpenModelBeam.OriginalModelId == cutBeam.OriginalModelId
                    && modOpenModelBeam != null && modOpenModelBeam.OriginalModelId == modBeam.OriginalModelId
                    && cutBeamByBeam.IsWeld == IsWelded)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when some weld point in the descriptor has a driving construction object whose
        /// drivers include both beams' handles. Weld points without a driving object, or whose
        /// driver object is not a UserAutoConstructionObject, are passed over, and a null modBeam
        /// always gives false.
        /// </summary>
        private bool IsWelded(Beam cutBeam, Beam modBeam)
        {
            foreach (WeldPoint itemWeld in connectionDescriptor.Welds)
            {
                if (itemWeld.HasDrivingPassiveConstructionObject)
                {
                    UserAutoConstructionObject udAuto = itemWeld.DrivingPassiveConstructionObject;
                    if (udAuto == null)
                        continue;
                    IEnumerable<ObjectId> drivers = udAuto.Drivers;
                    bool isCutFound = false;
                    bool isModFound = false;
                    foreach (ObjectId driver in drivers)
                    {
                        if (String.Compare(driver.Handle, cutBeam.Handle) == 0)
                        {
                            isCutFound = true;
                        }
                        if (modBeam != null && String.Compare(driver.Handle, modBeam.Handle) == 0)
                        {
                            isModFound = true;
                        }
                    }
                    // Both handles must be among the drivers of the same weld's object; matches
                    // found on separate welds do not count.
                    if (isCutFound & isModFound)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        
        /// <summary>
        /// Add plate within IDEA Model
        /// </summary>
        /// <param name="openModel">openStructModel</param>
        /// <param name="plate">itemPlates</param>
        /// <returns></returns>
        public PlateData AddPlate(OpenModel openModel, Plate plate, bool addPlateToOpenModel = true)
        {
            // The material is resolved first, so a new material reaches the model even if the
            // plate is then dropped for too few contour points.
            Material materialData = GetMaterial2(openModel, plate.Material);
            // Thickness goes from mm to m, and OriginalModelId is ASId followed by Handle, the key
            // that welds, bolts, anchors and plate cuts look for.
            PlateData Plate = new PlateData()
            {
                Thickness = plate.Thickness * 0.001,
                Id = plateId++,
                Material = materialData.Name,
                OriginalModelId = plate.ASId + plate.Handle,
            };

            Matrix3d coordSystem = plate.CS;
                        
            // The contour is taken in the plate's own coordinate system; only the x and y of its
            // vertices are used below, so the outline is written in the plate's local XY plane.
            Polyline3d region = plate.GetOuterContour(coordSystem, true, true);
            Autodesk.AdvanceSteel.Geometry.Point3d[] pltContour = null;
            // A full circle becomes a 32-gon in the plate plane: angles step by 11.25°, so with
            // radius 50 mm around (0, 0) vertex 0 lies at (50, 0) and vertex 8 at (0, 50).
            if (region.IsCircle)
            {
                // For a circle, the first vertex info carries the centre and the radius.
                VertexInfo regionVi = region.VertexInformation[0];
                Autodesk.AdvanceSteel.Geometry.Point3d regionCenter = regionVi.Center;
                double r = regionVi.Radius;

                pltContour = new Autodesk.AdvanceSteel.Geometry.Point3d[32];

                for (int i = 0; i < 32; i++)
                {
                    double angle = (2 * Math.PI / 32) * i;
                    double x = r * Math.Cos(angle);
                    double y = r * Math.Sin(angle);
                    Autodesk.AdvanceSteel.Geometry.Point3d ePtn = new Autodesk.AdvanceSteel.Geometry.Point3d(x + regionCenter.x, y + regionCenter.y, 0);
                    pltContour[i] = ePtn;
                }
            }
            else
            {
                pltContour = region.Vertices;
            }

            // A contour of fewer than three points yields null and adds nothing, though the plate
            // id has been used; callers that use the result must allow for null.
            if (pltContour.Length < 3)
                return null;

            Autodesk.AdvanceSteel.Geometry.Point3d origin;
            Autodesk.AdvanceSteel.Geometry.Vector3d X, Y, Z;
            coordSystem.GetCoordSystem(out origin, out X, out Y, out Z);

            System.Windows.Media.Media3D.Point3D plateOrigin = new System.Windows.Media.Media3D.Point3D(origin.x, origin.y, origin.z);
            System.Windows.Media.Media3D.Vector3D plateX = new System.Windows.Media.Media3D.Vector3D(X.x, X.y, X.z);
            System.Windows.Media.Media3D.Vector3D plateY = new System.Windows.Media.Media3D.Vector3D(Y.x, Y.y, Y.z);
            System.Windows.Media.Media3D.Vector3D plateZ = new System.Windows.Media.Media3D.Vector3D(Z.x, Z.y, Z.z);

            double portioning = plate.Portioning;
            // The origin moves along ±Z by (Portioning − 0.5) × thickness in mm, the sign taken
            // from TopIsZPositive. For a 10 mm plate with TopIsZPositive, Portioning 0 moves it −5
            // mm, 0.5 leaves it and 1 moves it +5 mm.
            plateOrigin = plateOrigin + (plate.TopIsZPositive ? 1 : -1) * (portioning - 0.5) * plate.Thickness * plateZ;

            System.Windows.Media.Media3D.Vector3D plateOrigin_ = new System.Windows.Media.Media3D.Vector3D(plateOrigin.X, plateOrigin.Y, plateOrigin.Z);
            // Only the origin is scaled to metres; the axes stay as unit vectors.
            plateOrigin_ = plateOrigin_ * 0.001;

            Plate.Origin = new Point3D() { X = plateOrigin_.X, Y = plateOrigin_.Y, Z = plateOrigin_.Z };
            Plate.AxisX = new Vector3D() { X = plateX.X, Y = plateX.Y, Z = plateX.Z };
            Plate.AxisY = new Vector3D() { X = plateY.X, Y = plateY.Y, Z = plateY.Z };
            Plate.AxisZ = new Vector3D() { X = plateZ.X, Y = plateZ.Y, Z = plateZ.Z };

            // Region is a path string in metres: "M x y" for the first point, then " L x y" for
            // straight edges and " A r r 0 s l x y" for arcs, where s is sweepOrientation and l is
            // largeArc, in that written order.
            StringBuilder polygon = new StringBuilder();
            Autodesk.AdvanceSteel.Geometry.Point3d f = pltContour[0];
            System.Windows.Point p = new System.Windows.Point(f.x * 0.001, f.y * 0.001);
            polygon.AppendFormat("M {0} {1}",
                (p.X).ToString(numberFormat, CultureInfo.InvariantCulture),
                (p.Y).ToString(numberFormat, CultureInfo.InvariantCulture));
            // The loop runs one step past the last vertex and returns to vertex 0, so the path
            // ends where it started.
            for (int i = 1; i <= pltContour.Length; i++)
            {
                if (i == pltContour.Length)
                {
                    f = pltContour[0];
                }
                else
                {
                    f = pltContour[i];
                }
                System.Windows.Point n = new System.Windows.Point(f.x * 0.001, f.y * 0.001);

                // Points closer than 2 mm to the last written point are skipped (LengthSquared
                // below 0.000004 m²); p is not advanced, so the next edge starts from the last
                // point kept.
                if ((p - n).LengthSquared < 0.000004)
                    continue;

                // The vertex info at j = i − 1 belongs to the edge's start vertex;
                // ElementAtOrDefault guards against fewer infos than vertices, and a full circle
                // is never written as arcs since it is already a polygon.
                int j = i - 1;
                if (region.VertexInformation.ElementAtOrDefault(j) != null
                    && region.VertexInformation[j].Type == VertexInfo.VertexInfoType.kArc
                    && !region.IsCircle)
                {                    
                    Autodesk.AdvanceSteel.Geometry.Point3d pre = pltContour[i - 1];
                    Autodesk.AdvanceSteel.Geometry.Vector3d m = region.VertexInformation[j].GetBulgeVector(pre, f);
                    System.Windows.Point centerPointer = new System.Windows.Point(region.VertexInformation[j].Center.x * 0.001, region.VertexInformation[j].Center.y * 0.001);
                    double radi = region.VertexInformation[j].Radius * 0.001;

                    // z of the cross product (p − c) × (n − c): positive when the chord from p to
                    // n turns counterclockwise about the centre c.
                    double multiplyDriven1 = (p.X - centerPointer.X) * (n.Y - centerPointer.Y)
                        - (p.Y - centerPointer.Y) * (n.X - centerPointer.X);

                    double largeArc = 0;
                    double sweepOrientation = 0;

                    // The chord midpoint, from which the vector to the centre is measured.
                    System.Windows.Vector driven2 = n - p;
                    double driven2HalfMag = (driven2.Length) / 2;
                    driven2.Normalize();
                    System.Windows.Vector driven2HalfMagVector = System.Windows.Vector.Multiply(driven2HalfMag, driven2);
                    System.Windows.Point middlePointOfdriven2 = System.Windows.Point.Add(p, driven2HalfMagVector);

                    System.Windows.Vector driven2middlePointdrivCenter = centerPointer - middlePointOfdriven2;
                    // The flags follow the dot product of the bulge vector with the
                    // midpoint-to-centre vector and the sign of the cross product. Example: centre
                    // (0, 0), p (1, 0), n (0, 1) give cross 1; a bulge (0.7, 0.7) points away from
                    // the centre, so the dot is negative, sweepOrientation 0 and largeArc 0,
                    // giving " A r r 0 0 0 0 1".
                    if (new System.Windows.Vector(m.x, m.y) * driven2middlePointdrivCenter > 0)
                    {
                        sweepOrientation = 1;
                        if (multiplyDriven1 < tolerance)
                        {
                            largeArc = 0;
                        }
                        else
                        {
                            largeArc = 1;
                        }
                    }
                    else
                    {
                        sweepOrientation = 0;
                        if (multiplyDriven1 < tolerance)
                        {
                            largeArc = 1;
                        }
                        else
                        {
                            largeArc = 0;
                        }
                    }

                    polygon.AppendFormat(" A {0} {0} 0 {4} {1} {2} {3}",
                        radi.ToString(numberFormat, CultureInfo.InvariantCulture),
                        largeArc.ToString(numberFormat, CultureInfo.InvariantCulture),
                        n.X.ToString(numberFormat, CultureInfo.InvariantCulture),
                        n.Y.ToString(numberFormat, CultureInfo.InvariantCulture),
                        sweepOrientation.ToString());
                }
                else
                {
                    polygon.AppendFormat(" L {0} {1}",
                        (n.X).ToString(numberFormat, CultureInfo.InvariantCulture),
                        (n.Y).ToString(numberFormat, CultureInfo.InvariantCulture));
                }
                // Only a written point becomes the start of the next edge.
                p = n;
            }

            Plate.Region = polygon.ToString();

            // A plate converted before any connection exists creates one, so the last connection
            // below always exists.
            if (openModel.Connections.Count == 0)
                openModel.Connections.Add(new ConnectionData());
            // Folds of a folded plate pass false and live only inside their FoldedPlateData.
            if (addPlateToOpenModel)
                openModel.Connections[openModel.Connections.Count - 1].Plates.Add(Plate);
            // The Advance Steel plate is recorded either way, so AddCutBeamByBeam also compares
            // notch polygons with folds and negative plates.
            connectionDescriptor.Plates.Add(plate);

            return Plate;
        }

        public void AddWeld(OpenModel openModel,WeldPoint weld)
        {
            // Start and End below both take the weld point's origin in metres, so the weld is
            // stored as a single point with its thickness.
            WeldData weldData = new WeldData()
            {
                Id = weldId++,
                ConnectedPartIds = new List<string>()
            };

            Autodesk.AdvanceSteel.Geometry.Point3d origin;
            Autodesk.AdvanceSteel.Geometry.Vector3d X, Y, Z;
            weld.CS.GetCoordSystem(out origin, out X, out Y, out Z);
            weldData.Start = new Point3D() { X = origin.x * 0.001, Y = origin.y * 0.001, Z = origin.z * 0.001 };
            weldData.End = new Point3D() { X = origin.x * 0.001, Y = origin.y * 0.001, Z = origin.z * 0.001 };

            weldData.Thickness = 0.001 * weld.Thickness;
            IEnumerable<ObjectId> connections;
            // Only the on-site connected objects are read, and only plates and beams among them
            // are listed.
            weld.GetConnectedObjects(out connections, AtomicElement.eAssemblyLocation.kOnSite);
            foreach (ObjectId item in connections)
            {
                // Each connected object is opened from the database before its kind is tested.
                FilerObject connectionItem = DatabaseManager.Open(item);

                if (connectionItem.IsKindOf(Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kPlate)
                    || connectionItem.IsKindOf(Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBeam))
                {
                    // Parts are named as elsewhere in this class: ASId text for beams, ASId
                    // followed by Handle for plates, so they match the BeamData and PlateData
                    // OriginalModelId.
                    string originalModelId=connectionItem.ASId.ToString();
                    Plate plate = connectionItem as Plate;
                    if (plate != null)
                    {
                        originalModelId = plate.ASId + plate.Handle;
                    }
                    weldData.ConnectedPartIds.Add(originalModelId);
                }
            }
            // The middle seam's type decides the kind: a fillet weld and the listed positional and
            // two-material types become DoubleFillet, the groove types from kSimpleModel to
            // kDoubleUWeld become Bevel, and anything else becomes Fillet.
            WeldPattern.eWeldType weldType = weld.GetWeldType(WeldPattern.eSeamPosition.kMiddleSeam);
            switch (weldType)
            {
                case WeldPattern.eWeldType.kFilletWeld:
                    weldData.WeldType = WeldType.DoubleFillet;
                    break;
                case WeldPattern.eWeldType.kSimpleModel :
                case WeldPattern.eWeldType.kVWeld :
                case WeldPattern.eWeldType.kHVWeld :
                case WeldPattern.eWeldType.kUWeld :
                case WeldPattern.eWeldType.kDoubleVWeld :
                case WeldPattern.eWeldType.kDoubleUWeld:
                    weldData.WeldType = WeldType.Bevel;
                    break;
                case WeldPattern.eWeldType.kPWeldFlat :
                case WeldPattern.eWeldType.kPWeldOver :
                case WeldPattern.eWeldType.kPWeldUnder :
                case WeldPattern.eWeldType.kPWeldVertical :
                case WeldPattern.eWeldType.kPWeldHorizontal :
                case WeldPattern.eWeldType.kPWeldTilted :
                case WeldPattern.eWeldType.kPWeldFree :
                case WeldPattern.eWeldType.kVWeld2MaterialsOutside :
                case WeldPattern.eWeldType.kHVWeld2MaterialsOutside :
                    weldData.WeldType = WeldType.DoubleFillet;
                    break;
                default:
                    weldData.WeldType = WeldType.Fillet;
                    break;
            }
            // Writes into the last connection, so a connection must already exist; the weld point
            // also goes to the descriptor for IsWelded.
            openModel.Connections[openModel.Connections.Count - 1].Welds.Add(weldData);
            connectionDescriptor.Welds.Add(weld);
        }

        public void AddFoldedPlates(OpenModel openModel, FoldedPlate foldedPlate)
        {
            FoldedPlateData foldedPlateData = new FoldedPlateData()
            {
                Bends = new List<BendData>(),
                Plates = new List<PlateData>()
            };

            // Folds and relations are read once; the first loop converts folds, the second trims
            // each fold around every bend that touches it and fills the bend's side boundaries.
            PlateFold[] allPlates = foldedPlate.GetAllFolds();
            PlateFoldRelation[] allRalations = foldedPlate.GetAllFoldRelations();

            // plateEl maps each fold's ASId + Handle to its PlateData id; foldGuidDictionary keeps
            // one BendData per relation ASId, so a bend met again from its second fold is filled
            // in rather than added twice.
            Dictionary<string, int> plateEl = new Dictionary<string, int>();
            Dictionary<string, BendData> foldGuidDictionary = new Dictionary<string, BendData>();
            foreach (PlateFold plateF in allPlates)
            {
                // Folds are converted with addPlateToOpenModel false, so they appear only inside
                // this FoldedPlateData, though each takes a plate id and is recorded in the
                // descriptor.
                var plate = AddPlate(openModel, plateF, false);
                foldedPlateData.Plates.Add(plate);
                plateEl.Add(plateF.ASId + plateF.Handle, plate.Id);
            }
            foreach (PlateFold plateF in allPlates)
            {
                PlateData plate = foldedPlateData.Plates.Find(x => { return x.OriginalModelId == (plateF.ASId + plateF.Handle); });
                {
                    Autodesk.AdvanceSteel.Geometry.Point3d origin;
                    Autodesk.AdvanceSteel.Geometry.Vector3d X, Y, Z;

                    plateF.CS.GetCoordSystem(out origin, out X, out Y, out Z);

                    System.Windows.Media.Media3D.Point3D plateOrigin = new System.Windows.Media.Media3D.Point3D(origin.x, origin.y, origin.z);
                    System.Windows.Media.Media3D.Vector3D plateX = new System.Windows.Media.Media3D.Vector3D(X.x, X.y, X.z);
                    System.Windows.Media.Media3D.Vector3D plateY = new System.Windows.Media.Media3D.Vector3D(Y.x, Y.y, Y.z);
                    System.Windows.Media.Media3D.Vector3D plateZ = new System.Windows.Media.Media3D.Vector3D(Z.x, Z.y, Z.z);
                    double portioning = plateF.Portioning;
                    // Same mid-thickness origin shift as in AddPlate, in mm. The local system is
                    // then built in metres at that origin from the fold's axes, and points move
                    // between global and fold-local coordinates through its TransformToLCS and
                    // TransformToGCS calls.
                    plateOrigin = plateOrigin + (plateF.TopIsZPositive ? 1 : -1) * (portioning - 0.5) * plateF.Thickness * plateZ;
                    var empTempLCS = new CI.Geometry3D.Matrix44(new CI.Geometry3D.Point3D(plateOrigin.X * 0.001, plateOrigin.Y * 0.001, plateOrigin.Z * 0.001), CI.Geometry3D.GeomOperation.ToIndoVector3D(plateX), CI.Geometry3D.GeomOperation.ToIndoVector3D(plateY), CI.Geometry3D.GeomOperation.ToIndoVector3D(plateZ));

                    var region = plateF.GetOuterContour(plateF.CS, true, true);
                    Autodesk.AdvanceSteel.Geometry.Point3d[] pltContour = null;
                    pltContour = region.Vertices;

                    // Every relation is visited for every fold; its BendData is created the first
                    // time and reused after, whether or not it touches this fold.
                    foreach (PlateFoldRelation foldRestValley in allRalations)
                    {
                        BendData bendData;
                        if (foldGuidDictionary.ContainsKey(foldRestValley.ASId.ToString()))
                        {
                            bendData = foldGuidDictionary[foldRestValley.ASId.ToString()];
                        }
                        else
                        {
                            // Plate1 is the relation's driven fold and Plate2 its driver; the
                            // radius goes from mm to m.
                            bendData =
                                new BendData()
                                {
                                    Plate1Id = plateEl[foldRestValley.DrivenPlate.ASId + foldRestValley.DrivenPlate.Handle],
                                    Plate2Id = plateEl[foldRestValley.DriverPlate.ASId + foldRestValley.DriverPlate.Handle] ,
                                    Radius = foldRestValley.Radius * 0.001
                                };

                            foldedPlateData.Bends.Add(bendData);
                            foldGuidDictionary.Add(foldRestValley.ASId.ToString(), bendData);
                        }

                        // Only relations that touch this fold trim it and fill its side of the
                        // bend.
                        if (foldRestValley.DrivenPlate.Handle == plateF.Handle || foldRestValley.DriverPlate.Handle == plateF.Handle)
                        {
                            double tanLenth = 0;
                            double thikness = 0;
                            

                            // The trim length is R / tan((π − |angle|) / 2) minus thickness / tan
                            // of the same angle, in mm. For a 90° bend (angle π/2) with R = 10 and
                            // thickness 5 both tangents are 1, so the length is 10 − 5 = 5 mm.
                            if (foldRestValley.Angle >= 0)
                            {
                                tanLenth = foldRestValley.Radius / Math.Tan((Math.PI - foldRestValley.Angle) / 2);
                                thikness = plateF.Thickness / Math.Tan((Math.PI - foldRestValley.Angle) / 2);
                            }
                            else
                            {
                                tanLenth = foldRestValley.Radius / Math.Tan((Math.PI + foldRestValley.Angle) / 2);
                                thikness = plateF.Thickness / Math.Tan((Math.PI + foldRestValley.Angle) / 2);
                            }
                            tanLenth -= thikness;
                            // The relation's extents centre, max and min points, in m, are taken
                            // into the fold's local system, where the strip that removes the bend
                            // zone is laid out.
                            System.Windows.Media.Media3D.Point3D centerPointLCS = empTempLCS.TransformToLCS(new System.Windows.Media.Media3D.Point3D(foldRestValley.GeomExtents.Center.x * 0.001, foldRestValley.GeomExtents.Center.y * 0.001, foldRestValley.GeomExtents.Center.z * 0.001));
                            System.Windows.Media.Media3D.Point3D maxPointLCS = empTempLCS.TransformToLCS(new System.Windows.Media.Media3D.Point3D(foldRestValley.GeomExtents.MaxPoint.x * 0.001, foldRestValley.GeomExtents.MaxPoint.y * 0.001, foldRestValley.GeomExtents.MaxPoint.z * 0.001));
                            System.Windows.Media.Media3D.Point3D minPointLCS = empTempLCS.TransformToLCS(new System.Windows.Media.Media3D.Point3D(foldRestValley.GeomExtents.MinPoint.x * 0.001, foldRestValley.GeomExtents.MinPoint.y * 0.001, foldRestValley.GeomExtents.MinPoint.z * 0.001));

                            
                            var edgeInx = 0;
                            var minPoint = new System.Windows.Point(minPointLCS.X, minPointLCS.Y);                          

                            System.Windows.Point closestpointFP = default(System.Windows.Point), closestpointFP2 = default(System.Windows.Point);
                            // The fold's region is parsed, cut and written back in place, so a
                            // fold with two bends is trimmed twice, the second cut starting from
                            // the first result.
                            SyneLin.GeometricItems.Region rgFirstSubject = SyneLin.GeometricItems.PolylineHelper.RegionFromString(plate.Region);
                            rgFirstSubject = CutFoldedPlatebyArc(rgFirstSubject, pltContour, tanLenth, centerPointLCS, maxPointLCS, minPointLCS, ref edgeInx, ref closestpointFP, ref closestpointFP2);
                            plate.Region = SyneLin.GeometricItems.PolylineHelper.RegionToString(rgFirstSubject);


                            // Squared distances of the two end points of the edge nearest the bend
                            // to the local min point decide their order.
                            double distantFromMin = (closestpointFP - minPoint).LengthSquared;
                            double distanFromMax = (closestpointFP2 - minPoint).LengthSquared;

                            System.Windows.Media.Media3D.Point3D closestPointGCS;
                            System.Windows.Media.Media3D.Point3D closestPointGCS2;

                            System.Windows.Media.Media3D.Vector3D vctForPl = maxPointLCS - minPointLCS;
                            // When the first point is nearer the min point it leads, unless one of
                            // the sign tests of the extents vector against the fold normal holds,
                            // which swaps the pair; when it is not nearer, the second point leads.
                            if (distantFromMin < distanFromMax)
                            {
                                closestPointGCS = empTempLCS.TransformToGCS(CI.Geometry3D.GeomOperation.To3D_XY(closestpointFP));
                                closestPointGCS2 = empTempLCS.TransformToGCS(CI.Geometry3D.GeomOperation.To3D_XY(closestpointFP2));
                                if ((vctForPl.X >= 0 && plateF.Normal.x >= 0)
                                    || (vctForPl.X < 0 && plateF.Normal.x < 0 && vctForPl.Y >= 0 && plateF.Normal.y >= 0)
                                    || (vctForPl.Y < 0 && plateF.Normal.y < 0 && vctForPl.Z >= 0 && plateF.Normal.z >= 0)
                                    || (vctForPl.Z < 0 && plateF.Normal.z < 0))
                                {
                                    closestPointGCS = empTempLCS.TransformToGCS(CI.Geometry3D.GeomOperation.To3D_XY(closestpointFP2));
                                    closestPointGCS2 = empTempLCS.TransformToGCS(CI.Geometry3D.GeomOperation.To3D_XY(closestpointFP));
                                }
                            }
                            else
                            {
                                closestPointGCS = empTempLCS.TransformToGCS(CI.Geometry3D.GeomOperation.To3D_XY(closestpointFP2));
                                closestPointGCS2 = empTempLCS.TransformToGCS(CI.Geometry3D.GeomOperation.To3D_XY(closestpointFP));
                            }

                            // The driven fold fills side boundary 1 and end face normal 1; the
                            // driver fold fills side boundary 2 only.
                            if (foldRestValley.DrivenPlate.Handle == plateF.Handle)
                            {
                                bendData.EndFaceNormal1 = new Vector3D() { X = plateF.Normal.x, Y = plateF.Normal.y, Z = plateF.Normal.z };
                                bendData.Point1OfSideBoundary1 = new Point3D() { X = closestPointGCS.X, Y = closestPointGCS.Y, Z = closestPointGCS.Z };
                                bendData.Point2OfSideBoundary1 = new Point3D() { X = closestPointGCS2.X, Y = closestPointGCS2.Y, Z = closestPointGCS2.Z };
                            }
                            else
                            {
                                bendData.Point1OfSideBoundary2 = new Point3D() { X = closestPointGCS.X, Y = closestPointGCS.Y, Z = closestPointGCS.Z };
                                bendData.Point2OfSideBoundary2 = new Point3D() { X = closestPointGCS2.X, Y = closestPointGCS2.Y, Z = closestPointGCS2.Z };
                            }
                        }

                    }
                }
            }


            // The folded plate goes into the last connection, created if there is none.
            if (openModel.Connections.Count == 0)
                openModel.Connections.Add(new ConnectionData());
            openModel.Connections[openModel.Connections.Count - 1].FoldedPlates.Add(foldedPlateData);
        }
        #endregion

        /// <summary>
        /// Returns the contour vertices of the fold nearest Max and nearest Min, in that order.
        /// Vertices are taken through the fold's CS without mm-to-m scaling, strict comparison
        /// keeps the first of equally near vertices, and an empty contour returns default points.
        /// </summary>
        private Tuple<Autodesk.AdvanceSteel.Geometry.Point3d, Autodesk.AdvanceSteel.Geometry.Point3d> GetClosestPoints(Autodesk.AdvanceSteel.Geometry.Point3d Max, Autodesk.AdvanceSteel.Geometry.Point3d Min, PlateFold plate)
        {
            Autodesk.AdvanceSteel.Geometry.Point3d origin;
            Autodesk.AdvanceSteel.Geometry.Vector3d X, Y, Z;
            plate.CS.GetCoordSystem(out origin, out X, out Y, out Z);

            var empTempLCS = new CI.Geometry3D.Matrix44(
                new CI.Geometry3D.Point3D(origin.x, origin.y, origin.z),
                new CI.Geometry3D.Vector3D(X.x, X.y, X.z),
                new CI.Geometry3D.Vector3D(Y.x, Y.y, Y.z),
                new CI.Geometry3D.Vector3D(Z.x, Z.y, Z.z));

            Polyline3d pltCtr = plate.GetOuterContour(plate.CS, true, true);

            double minDistToMax = double.MaxValue;
            Autodesk.AdvanceSteel.Geometry.Point3d minPointToMax = new Autodesk.AdvanceSteel.Geometry.Point3d();

            double minDistToMin = double.MaxValue;
            Autodesk.AdvanceSteel.Geometry.Point3d minPointToMin = new Autodesk.AdvanceSteel.Geometry.Point3d();

            foreach (Autodesk.AdvanceSteel.Geometry.Point3d p in pltCtr.Vertices)
            {
                var tempPoint = empTempLCS.TransformToGCS(new CI.Geometry3D.Point3D(p.x, p.y, p.z));
                Autodesk.AdvanceSteel.Geometry.Point3d nPoint = new Autodesk.AdvanceSteel.Geometry.Point3d(tempPoint.X, tempPoint.Y, tempPoint.Z);

                double distMax = (nPoint - Max).GetLength();

                if (minDistToMax > distMax)
                {
                    minDistToMax = distMax;
                    minPointToMax = nPoint;
                }

                double distMin = (nPoint - Min).GetLength();
                if (minDistToMin > distMin)
                {
                    minDistToMin = distMin;
                    minPointToMin = nPoint;
                }
            }

            return new Tuple<Autodesk.AdvanceSteel.Geometry.Point3d, Autodesk.AdvanceSteel.Geometry.Point3d>(minPointToMax, minPointToMin);
        }

        private SyneLin.GeometricItems.Region CutFoldedPlatebyArc(SyneLin.GeometricItems.Region subject, Autodesk.AdvanceSteel.Geometry.Point3d[] pltContour, double len, System.Windows.Media.Media3D.Point3D centerPointFP, System.Windows.Media.Media3D.Point3D maxPointFP, System.Windows.Media.Media3D.Point3D minPointFP, ref int EdgeInx, ref System.Windows.Point PrevPoint, ref System.Windows.Point NextPoint)
        {
            // len arrives in mm and is scaled to m to match the fold-local points.
            len *= 0.001;

            System.Windows.Point pNE;
            System.Windows.Point pSE;
            System.Windows.Point pNW;
            System.Windows.Point pSW;

            // The strip follows the bend line from the min to the max extents point, extended by 2
            // × len at each end and widened by ±len across it. Example: min (0, 0), max (0, 1),
            // len 0.005 give corners (−0.005, 1.01), (0.005, 1.01), (0.005, −0.01) and (−0.005,
            // −0.01).
            System.Windows.Media.Media3D.Vector3D normalVectorFP = maxPointFP - minPointFP;
            normalVectorFP.Normalize();
            maxPointFP += normalVectorFP * 2 * len;
            minPointFP -= normalVectorFP * 2 * len;
            var x = normalVectorFP.X;
            var y = normalVectorFP.Y;
            // Rotating X and Y by 90° gives the across-bend direction used to widen the strip.
            normalVectorFP.X = -y;
            normalVectorFP.Y = x;

            var p0 = maxPointFP + normalVectorFP * len;
            var p1 = maxPointFP - normalVectorFP * len;
            var p2 = minPointFP - normalVectorFP * len;
            var p3 = minPointFP + normalVectorFP * len;

            pNE = new System.Windows.Point(p0.X, p0.Y);
            pSE = new System.Windows.Point(p1.X, p1.Y);
            pNW = new System.Windows.Point(p2.X, p2.Y);
            pSW = new System.Windows.Point(p3.X, p3.Y);

            // The four corners form an outline closed back to the first corner; it is the clip
            // polygon.
            CI.Geometry2D.PolyLine2D foldLine1 = new CI.Geometry2D.PolyLine2D(4) { StartX = pNE.X, StartY = pNE.Y };
            CI.Geometry2D.LineSegment2D lineSegment2 = new CI.Geometry2D.LineSegment2D() { EndX = pSE.X, EndY = pSE.Y };
            foldLine1.Segments.Add(lineSegment2);
            CI.Geometry2D.LineSegment2D lineSegment3 = new CI.Geometry2D.LineSegment2D() { EndX = pNW.X, EndY = pNW.Y };
            foldLine1.Segments.Add(lineSegment3);
            CI.Geometry2D.LineSegment2D lineSegment4 = new CI.Geometry2D.LineSegment2D() { EndX = pSW.X, EndY = pSW.Y };
            foldLine1.Segments.Add(lineSegment4);
            CI.Geometry2D.LineSegment2D lineSegment = new CI.Geometry2D.LineSegment2D() { EndX = pNE.X, EndY = pNE.Y };
            foldLine1.Segments.Add(lineSegment);

            CI.Geometry2D.ClipperController clipCont1 = new CI.Geometry2D.ClipperController(5, 100000000, false);
            CI.Geometry2D.IRegion2D subjectRegion = SyneLin.GeometricItems.Geometry2DConvertor.Convert(subject);
            clipCont1.Add(subjectRegion, ClipperLib.PolyType.ptSubject);
            clipCont1.Add(foldLine1, ClipperLib.PolyType.ptClip);
            // Difference removes the strip from the fold region and may leave several pieces.
            var b2 = clipCont1.Difference();

            // The piece with the most outline segments is kept, the earliest on a tie; First needs
            // the difference to leave at least one piece.
            var first2 = System.Linq.Enumerable.First(b2);
            foreach (var item in b2)
            {
                if (item.Outline.Segments.Count > first2.Outline.Segments.Count)
                {
                    first2 = item;
                }
            }

            System.Windows.Point centerPoint = new System.Windows.Point(centerPointFP.X, centerPointFP.Y);
            SyneLin.Connections.Commands.GeometryTools.SortSegments(first2.Outline, subjectRegion.Outline);

            // The edge whose two end points have the smallest summed distance to the bend centre
            // is taken. Edge 0 runs from the outline start to the end of segment 0, edge i from
            // the end of segment i − 1 to the end of segment i, reported as EdgeInx = i + 1, so
            // EdgeInx is 1-based.
            PrevPoint = first2.Outline.StartPoint;
            NextPoint = first2.Outline.Segments[0].EndPoint;
            EdgeInx = 1;

            System.Windows.Vector toPrev = centerPoint - first2.Outline.StartPoint;
            System.Windows.Vector toNext = centerPoint - first2.Outline.Segments[0].EndPoint;
            double minDistance = toPrev.Length + toNext.Length;
            for (int i = 1; i < first2.Outline.Segments.Count; i++)
            {
                toPrev = centerPoint - first2.Outline.Segments[i - 1].EndPoint;
                toNext = centerPoint - first2.Outline.Segments[i].EndPoint;
                double distance = toPrev.Length + toNext.Length;
                if (minDistance > distance)
                {
                    PrevPoint = first2.Outline.Segments[i - 1].EndPoint;
                    NextPoint = first2.Outline.Segments[i].EndPoint;
                    EdgeInx = i + 1;
                    minDistance = distance;
                }
            }

            // The kept piece returns as the new region; the chosen edge's end points go back
            // through PrevPoint and NextPoint.
            return SyneLin.GeometricItems.Geometry2DConvertor.Convert(first2, null);
        }

        #region Add structure resoruces like bolts and anchors

        /// <summary>
        /// Add anchor within IDEA Model for Advansed Steal
        /// </summary>
        /// <param name="openModel">openStructModel</param>
        /// <param name="anchor">anchor</param>
        public void AddAnchor(OpenModel openModel, AnchorPattern anchor)
        {
            // Sizes go from mm to m, with fallbacks when head values are not positive: head and
            // diagonal head diameters fall back to MaxTopDiameter, head height to the screw
            // diameter, nut thickness to MaxTopDiameter. The bore hole is screw diameter plus hole
            // tolerance.
            AnchorGrid anchorGrid = new AnchorGrid()
            {
                Id = anchorId++,
                ConnectedPartIds = new List<string>(),
                Diameter = anchor.ScrewDiameter * 0.001,
                HeadDiameter = 0.001 * (anchor.BoltHeadDiameter > 0 ? anchor.BoltHeadDiameter : anchor.MaxTopDiameter),
                DiagonalHeadDiameter = 0.001 * (anchor.BoltHeadDiameter > 0 ? anchor.BoltHeadDiameter : anchor.MaxTopDiameter),
                HeadHeight = 0.001 * (anchor.BoltHeadHeight > 0 ? anchor.BoltHeadHeight : anchor.ScrewDiameter),
                BoreHole = 0.001 * (anchor.ScrewDiameter + anchor.HoleTolerance),
                TensileStressArea = ASD.AstorJointsCalculation.Instance.getBoltTensileStressArea(anchor.ScrewBoltType.ToString(), anchor.ScrewDiameter, true),
                NutThickness = 0.001 * (anchor.NutHeight > 0 ? anchor.NutHeight : anchor.MaxTopDiameter),
                AnchorLen = anchor.ScrewLength * 0.001,
                Material = anchor.Material,
                Standard = anchor.Standard,
            };

            // A head no wider than the shaft is widened by 25%: a 0.020 m head becomes 0.025 m.
            // A narrower (or missing) head becomes 1.25 × the shaft, as 138's anchors do.
            if (DoubleExtension.IsGreater(anchorGrid.Diameter, anchorGrid.HeadDiameter, 0.0000000001))
            {
                anchorGrid.HeadDiameter = anchorGrid.Diameter * 1.25;
            }
            if (DoubleExtension.IsEqual(anchorGrid.HeadDiameter, anchorGrid.Diameter, 0.0000000001))
            {
                anchorGrid.HeadDiameter = anchorGrid.HeadDiameter * 1.25;
            }
            // Head and diagonal start equal and the head can only grow above, so this test passes
            // and the diagonal ends 1.25 × the final head: a 0.030 m head gives a 0.0375 m
            // diagonal.
            if (DoubleExtension.IsGreaterOrEqual(anchorGrid.HeadDiameter, anchorGrid.DiagonalHeadDiameter, 0.0000000001))
            {
                anchorGrid.DiagonalHeadDiameter = anchorGrid.HeadDiameter * 1.25;
            }

            Autodesk.AdvanceSteel.Geometry.Point3d origin;
            Autodesk.AdvanceSteel.Geometry.Vector3d X, Y, Z;
            anchor.CS.GetCoordSystem(out origin, out X, out Y, out Z);
            // Y and Z are reversed while X stays, so the anchor axes remain right-handed; bolt
            // grids keep their axes as they are.
            Y = Y.Negate(); Z = Z.Negate();

            anchorGrid.Origin = new Point3D() { X = origin.x * 0.001, Y = origin.y * 0.001, Z = origin.z * 0.001 };
            anchorGrid.AxisX = new Vector3D() { X = X.x, Y = X.y, Z = X.z };
            anchorGrid.AxisY = new Vector3D() { X = Y.x, Y = Y.y, Z = Y.z };
            anchorGrid.AxisZ = new Vector3D() { X = Z.x, Y = Z.y, Z = Z.z };
            Autodesk.AdvanceSteel.Geometry.Point3d[] pointLocations;
            // Positions are the pattern midpoints in metres; the list is made on the first point,
            // so it stays null when there are none.
            anchor.GetMidpoints(out pointLocations);

            foreach (Autodesk.AdvanceSteel.Geometry.Point3d item in pointLocations)
            {
                if (anchorGrid.Positions == null)
                {
                    anchorGrid.Positions = new List<Point3D>();
                }

                anchorGrid.Positions.Add(new Point3D() { X = item.x * 0.001, Y = item.y * 0.001, Z = item.z * 0.001 });
            }
            IEnumerable<ObjectId> connectedItem;

            // Connected parts at the anchor's own assembly location are named as elsewhere: ASId
            // text, or ASId followed by Handle for plates.
            anchor.GetConnectedObjects(out connectedItem, anchor.AssemblyLocation);

            foreach (ObjectId objectId2 in connectedItem)
            {
                FilerObject objectAvailable = FilerObject.GetFilerObjectByHandle(objectId2.Handle);
                string originalModelId = objectAvailable.ASId.ToString();
                Plate plate = objectAvailable as Plate;
                if (plate != null)
                {
                    originalModelId = plate.ASId + plate.Handle;
                }
                anchorGrid.ConnectedPartIds.Add(originalModelId);
            }
            // Among the drivers of the anchor's construction object, the last isolated footing
            // found becomes the concrete block; without one the grid has no ConcreteBlock.
            FootingIsolated mFoundation = null;
            if (anchor.HasDrivingPassiveConstructionObject)
            {
                UserAutoConstructionObject udAuto = anchor.DrivingPassiveConstructionObject;
                if (udAuto != null)
                {
                    foreach (ObjectId driver in udAuto.Drivers)
                    {
                        FilerObject dObject = DatabaseManager.Open(driver);
                        if (dObject.Type() == FilerObject.eObjectType.kFootingIsolated)
                        {
                            mFoundation = dObject as FootingIsolated;
                        }
                    }
                }
            }

            // The block takes the footing's thickness, length and width in m and a concrete
            // material from GetConceteMaterial.
            if (mFoundation != null) {
                Material c = GetConceteMaterial(openModel, mFoundation.Material);
                anchorGrid.ConcreteBlock = new ConcreteBlock()
                {
                    Material = c.Name,
                    Height = mFoundation.Thickness * 0.001,
                    Lenght = mFoundation.Length * 0.001,
                    Width = mFoundation.Width * 0.001,
                };
            }
            // Writes into the last connection, which must already exist.
            openModel.Connections[openModel.Connections.Count - 1].AnchorGrids.Add(anchorGrid);
        }
        /// <summary>
        /// Add beam within IDEA Model for Advansed Steal
        /// </summary>
        /// <param name="openModel">openStructModel</param>
        /// <param name="beam">beam</param>
        /// <param name="connection">connection point associeted to the Point 3d</param>
        /// <returns></returns>
        public void AddBeam(OpenModel openModel, Beam beam, ConnectionPoint connection, bool isAdded = false)
        {
            // The section is resolved first and cached by profile run name, so beams of one
            // profile share one section.
            CSStParameter cSSt = this.ASToIOM_CSS2(ref openModel, beam);

            var profileType = ProfilesManager.GetProfileType(new ProfileName(beam.ProfName));

            Member1D member75 = new Member1D();
            // The member id comes from the ASId text through the table; the element, segment,
            // polyline and BeamData below all share it.
            member75.Id = ConversionMemberIdTable.GetPointId(beam.ASId.ToString());
            // With id 7 the element is named "EB7".
            string B = "B" + member75.Id;
            PolyLine3D polyLine3D = new PolyLine3D();
            polyLine3D.Id = member75.Id;
            LineSegment3D lineSegment = new LineSegment3D();
            lineSegment.Id = member75.Id;

            // One id stands for one member (as 138's AddBeam keeps it): a copy of this beam that an
            // earlier joint of the same pick made gives way to the joint's own member.
            openModel.Member1D.RemoveAll(m => m.Id == member75.Id);
            openModel.Element1D.RemoveAll(e => e.Id == member75.Id);
            openModel.LineSegment3D.RemoveAll(l => l.Id == member75.Id);
            openModel.PolyLine3D.RemoveAll(l => l.Id == member75.Id);
            openModel.PolyLine3D.Add(polyLine3D);
            openModel.LineSegment3D.Add(lineSegment);
            Point3d point76 = beam.GetPointAtStart();
            Point3d point77 = beam.GetPointAtEnd();

            // The segment starts at the beam's end point and ends at its start point; both nodes
            // merge with any node within 1 mm.
            Point3D point78 = this.AddNodeToOpenModel(point77, openModel);
            Point3D point79 = this.AddNodeToOpenModel(point76, openModel);
            lineSegment.StartPoint = new ReferenceElement(point78);
            lineSegment.EndPoint = new ReferenceElement(point79);
            polyLine3D.Segments.Add(new ReferenceElement(lineSegment));
            Element1D element1DBeam = new Element1D();
            element1DBeam.Id = member75.Id;
            element1DBeam.Name = "E" + B;
            element1DBeam.Segment = new ReferenceElement(lineSegment);
            // Find start point of line to calculate if the open model item is beam or colum
            Point3D s_p = new Point3D();
            // The connection node is looked up by id among all nodes; if it is missing, s_p stays
            // at the origin.
            foreach (Point3D n_p in openModel.Point3D)
            {
                if (n_p.Id == connection.Node.Id)
                {
                    s_p = n_p;
                }
            }
            // The node goes back from m to mm so it can be compared with the beam's own points.
            Autodesk.AdvanceSteel.Geometry.Point3d v_p = new Autodesk.AdvanceSteel.Geometry.Point3d(s_p.X / 0.001, s_p.Y / 0.001, s_p.Z / 0.001);

            double distanceFormStart = (beam.GetPointAtStart() - v_p).GetLength();
            double distanceFormEnd = (beam.GetPointAtEnd() - v_p).GetLength();
            v_p.Dispose();

            // Width and height are read in mm, matching the distances above.
            double maxDimensionOfSection = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth);
            double minDimensionOfSection = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight);

            // The beam counts as continuous through the joint only when both ends lie farther than
            // three times the profile width and three times its height from the node. With a 200 ×
            // 300 mm profile each end must be over 900 mm away; a beam ending at the node is not
            // continuous.
            bool isMember = false;
            if (distanceFormStart > 3 * maxDimensionOfSection && distanceFormStart > 3 * minDimensionOfSection
                && distanceFormEnd > 3 * maxDimensionOfSection && distanceFormEnd > 3 * minDimensionOfSection)
            {
                isMember = true;
            }

            // Offsets go from mm to m and become equal eccentricities at both ends, Y negated for
            // a mirrored section: offsets (50, −20) on a mirrored beam give Y −0.05 and Z −0.02. A
            // zero offset vector leaves the eccentricities at their default.
            Autodesk.AdvanceSteel.Geometry.Vector2d rVect = 0.001 * beam.Offsets;
            double a = rVect.GetLength();
            double offsert = beam.IsCrossSectionMirrored ? -1 : 1;
            if (!DoubleExtension.IsZero(a))
            {
                element1DBeam.EccentricityBeginY = rVect.x * offsert;
                element1DBeam.EccentricityEndY = rVect.x * offsert;
                element1DBeam.EccentricityBeginZ = rVect.y;
                element1DBeam.EccentricityEndZ = rVect.y;
            }
            element1DBeam.CrossSectionBegin = new ReferenceElement(cSSt.CrossSectionParameter);
            element1DBeam.CrossSectionEnd = new ReferenceElement(cSSt.CrossSectionParameter);

            Autodesk.AdvanceSteel.Geometry.Point3d origin;
            Autodesk.AdvanceSteel.Geometry.Vector3d axisX, axisY, axisZ;
            beam.CS.GetCoordSystem(out origin, out axisX, out axisY, out axisZ);
            // The beam angle is passed unchanged as the rotation about the member axis, and the
            // segment's local system takes the beam CS axes.
            element1DBeam.RotationRx = beam.Angle;

            lineSegment.LocalCoordinateSystem = new SyneLin.OpenModel.Geometry3D.CoordSystemByVector()
            {
                VecX = new Vector3D() { X = axisX.x, Y = axisX.y, Z = axisX.z },
                VecY = new Vector3D() { X = axisY.x, Y = axisY.y, Z = axisY.z },
                VecZ = new Vector3D() { X = axisZ.x, Y = axisZ.y, Z = axisZ.z }
            };

            // The profile's reference-axis offset is subtracted from the eccentricities
            // (multiplier −1): a reference offset (0, 100) mm adds −0.1 m to Z on top of the
            // offsets above.
            double multipyer = -1;
            profileType.GetRefOffset(beam.RefAxis, out Autodesk.AdvanceSteel.Geometry.Vector3d tempVec);
            double length = tempVec.GetLength();
            
            if (!DoubleExtension.IsZero(length))
            {
                double offserY = 0.001 * tempVec.x * (multipyer);
                double offserZ = 0.001 * tempVec.y * (multipyer);

                element1DBeam.EccentricityBeginY = element1DBeam.EccentricityBeginY + offserY;
                element1DBeam.EccentricityEndY = element1DBeam.EccentricityEndY + offserY;
                element1DBeam.EccentricityBeginZ = element1DBeam.EccentricityBeginZ + offserZ;
                element1DBeam.EccentricityEndZ = element1DBeam.EccentricityEndZ + offserZ;
            }
            element1DBeam.CrossSectionBegin = new ReferenceElement(cSSt.CrossSectionParameter);
            element1DBeam.CrossSectionEnd = new ReferenceElement(cSSt.CrossSectionParameter);
            openModel.Element1D.Add(element1DBeam);
            member75.Elements1D.Add(new ReferenceElement(element1DBeam));
            openModel.Member1D.Add(member75);

            // The member joins the connection point under the same id; IsContinuous carries the
            // distance test above.
            if (null != connection)
            {
                ConnectedMember connectedMember = new ConnectedMember();
                connectedMember.Id = member75.Id;
                connectedMember.MemberId = new ReferenceElement(member75);
                connectedMember.IsContinuous = isMember;
                connection.ConnectedMembers.Add(connectedMember);
            }

            // The BeamData shares the member's id and points back to the Advance Steel beam by
            // ASId text; IsAdded comes from the caller, false by default.
            BeamData beamData = new BeamData();
            beamData.Id = member75.Id;
            beamData.OriginalModelId = beam.ASId.ToString();
            beamData.IsAdded = isAdded;
            beamData.MirrorY = false;
            beamData.RefLineInCenterOfGravity = true;
            beamData.AutoAddCutByWorkplane = true;
            if (openModel.Connections.Count == 0)
                openModel.Connections.Add(new ConnectionData());
            if (openModel.Connections.Count > 0)
                openModel.Connections[openModel.Connections.Count - 1].Beams.Add(beamData);

            // Features are sorted: multi-contour notches are kept for AddCutBeamByBeams, and
            // shortenings become cut planes only at the beam end nearer the connection node.
            var features_ = ((IEnumerable<ObjectId>)beam.GetFeatures(true));
            List<BeamMultiContourNotch> listBCMN = new List<BeamMultiContourNotch>();
            // From here point77 is the start and point76 the end, the reverse of their use above.
            point77 = beam.GetPointAtStart();
            point76 = beam.GetPointAtEnd();
            foreach (ObjectId item in features_)
            {
                FilerObject tempObject = FilerObject.GetFilerObjectByHandle(item.Handle);
                if (tempObject != null && tempObject.IsKindOf(Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBeamMultiContourNotch))
                {
                    BeamMultiContourNotch beamMultiContourNotch = tempObject as BeamMultiContourNotch;
                    listBCMN.Add(beamMultiContourNotch);
                }
                if (tempObject != null && tempObject.IsKindOf(Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBeamShortening))
                {
                    Point3d beamConnection = new Point3d(0, 0, 0);
                    foreach (SyneLin.OpenModel.Geometry3D.Point3D item2 in openModel.Point3D)
                    {
                        if (item2.Id == connection.Node.Id)
                        {
                            beamConnection = new Point3d(item2.X / 0.001, item2.Y / 0.001, item2.Z / 0.001);
                            break;
                        }
                    }
                    double distEnd = beamConnection.DistanceTo(point76);
                    double distStart = beamConnection.DistanceTo(point77);
                    Beam.eEnd end;
                    // When the end is farther than the start the node is nearer the start: 100 mm
                    // from the start and 3000 mm from the end gives kStart, so only a shortening
                    // at the start is written. Equal distances give kEnd.
                    if (DoubleExtension.IsGreater(distEnd, distStart, 1e-10))
                    {
                        end = Beam.eEnd.kStart;
                    }
                    else
                    {
                        end = Beam.eEnd.kEnd;
                    }
                    BeamShortening beammMultiContourNotch2 = tempObject as BeamShortening;
                    // Only a shortening on the end chosen above becomes a cut.
                    if (end == beammMultiContourNotch2.End)
                    {
                        this.AddCut(beamData, beammMultiContourNotch2);
                    }

                }
            }

            // Notches are stored under the beam's ASId only when there are any.
            if (listBCMN.Count > 0)
            {
                this.connectionDescriptor.BeamMultiContourNotches.Add(beam.ASId, listBCMN);
                
            }

            // Recorded so AddCutBeamByBeam can find this beam as a notched or driving beam.
            this.connectionDescriptor.Beams.Add(beam);
        }

        /// <summary>
        /// Add beam within IDEA Model for Advansed Steal
        /// </summary>
        /// <param name="openModel">openStructModel</param>
        /// <param name="beam">beam</param>
        /// <returns></returns>
        public void AddAddedBeam(OpenModel openModel, Beam beam)
        {
            // Builds the same member geometry as AddBeam but joins no connection point, always
            // marks the BeamData as added and links it to its member through AddedMember.
            CSStParameter cSSt = this.ASToIOM_CSS2(ref openModel, beam);

            var profileType = ProfilesManager.GetProfileType(new ProfileName(beam.ProfName));

            Member1D member75 = new Member1D();
            member75.Id = ConversionMemberIdTable.GetPointId(beam.ASId.ToString());
            string B = "B" + member75.Id;
            PolyLine3D polyLine3D = new PolyLine3D();
            polyLine3D.Id = member75.Id;
            LineSegment3D lineSegment = new LineSegment3D();
            lineSegment.Id = member75.Id;

            // A beam that an earlier joint of the same pick joins is already a member of the model.
            Member1D existing = openModel.Member1D.Find(m => m.Id == member75.Id);
            // Polyline and segment are added now and taken out again below when an existing member
            // stands; the nodes made next stay in the model either way.
            openModel.PolyLine3D.Add(polyLine3D);
            openModel.LineSegment3D.Add(lineSegment);

            Point3d point76 = beam.GetPointAtStart();
            Point3d point77 = beam.GetPointAtEnd();

            // As in AddBeam, the segment runs from the beam's end point to its start point.
            Point3D point78 = this.AddNodeToOpenModel(point77, openModel);
            Point3D point79 = this.AddNodeToOpenModel(point76, openModel);
            lineSegment.StartPoint = new ReferenceElement(point78);
            lineSegment.EndPoint = new ReferenceElement(point79);
            polyLine3D.Segments.Add(new ReferenceElement(lineSegment));
            Element1D element1DBeam = new Element1D();
            element1DBeam.Id = member75.Id;
            element1DBeam.Name = "E" + B;
            element1DBeam.Segment = new ReferenceElement(lineSegment);

            Autodesk.AdvanceSteel.Geometry.Vector2d rVect = 0.001 * beam.Offsets;
            double a = rVect.GetLength();
            double offsert = beam.IsCrossSectionMirrored ? -1 : 1;
            if (!DoubleExtension.IsZero(a))
            {
                element1DBeam.EccentricityBeginY = rVect.x * offsert;
                element1DBeam.EccentricityEndY = rVect.x * offsert;
                element1DBeam.EccentricityBeginZ = rVect.y;
                element1DBeam.EccentricityEndZ = rVect.y;
            }
            element1DBeam.CrossSectionBegin = new ReferenceElement(cSSt.CrossSectionParameter);
            element1DBeam.CrossSectionEnd = new ReferenceElement(cSSt.CrossSectionParameter);

            Autodesk.AdvanceSteel.Geometry.Point3d origin;
            Autodesk.AdvanceSteel.Geometry.Vector3d axisX, axisY, axisZ;
            beam.CS.GetCoordSystem(out origin, out axisX, out axisY, out axisZ);
            element1DBeam.RotationRx = beam.Angle;

            lineSegment.LocalCoordinateSystem = new CoordSystemByVector()
            {
                VecX = new Vector3D() { X = axisX.x, Y = axisX.y, Z = axisX.z },
                VecY = new Vector3D() { X = axisY.x, Y = axisY.y, Z = axisY.z },
                VecZ = new Vector3D() { X = axisZ.x, Y = axisZ.y, Z = axisZ.z }
            };
            profileType.GetRefOffset(beam.RefAxis, out Autodesk.AdvanceSteel.Geometry.Vector3d tempVec);
            double length = tempVec.GetLength();
            double multipyer = -1;
            if (!DoubleExtension.IsZero(length))
            {
                double offserY = 0.001 * tempVec.x * (multipyer);
                double offserZ = 0.001 * tempVec.y * (multipyer);

                element1DBeam.EccentricityBeginY = element1DBeam.EccentricityBeginY + offserY;
                element1DBeam.EccentricityEndY = element1DBeam.EccentricityEndY + offserY;
                element1DBeam.EccentricityBeginZ = element1DBeam.EccentricityBeginZ + offserZ;
                element1DBeam.EccentricityEndZ = element1DBeam.EccentricityEndZ + offserZ;
            }
            element1DBeam.CrossSectionBegin = new ReferenceElement(cSSt.CrossSectionParameter);
            element1DBeam.CrossSectionEnd = new ReferenceElement(cSSt.CrossSectionParameter);

            openModel.Element1D.Add(element1DBeam);
            member75.Elements1D.Add(new ReferenceElement(element1DBeam));
            openModel.Member1D.Add(member75);
            // That member stands (one id, one member) and the added beam refers to it.
            if (existing != null)
            {
                openModel.PolyLine3D.Remove(polyLine3D);
                openModel.LineSegment3D.Remove(lineSegment);
                openModel.Element1D.Remove(element1DBeam);
                openModel.Member1D.Remove(member75);
                member75 = existing;
            }

            // The BeamData takes the id of whichever member stands, new or existing.
            BeamData beamData = new BeamData();
            beamData.Id = member75.Id;
            beamData.OriginalModelId =beam.ASId.ToString();
            beamData.IsAdded = true;
            beamData.AddedMember=new ReferenceElement(member75);

            beamData.RefLineInCenterOfGravity = true;
            beamData.MirrorY = false;
            beamData.AutoAddCutByWorkplane = true;
            if (openModel.Connections.Count == 0)
                openModel.Connections.Add(new ConnectionData());
            openModel.Connections[openModel.Connections.Count - 1].Beams.Add(beamData);
            
            // Unlike AddBeam, every shortening becomes a cut whatever its end; notches are not
            // collected and the beam is not recorded in the descriptor, so it is never notched or
            // matched as a driver in AddCutBeamByBeam.
            foreach (ObjectId item in beam.GetFeatures(true))
            {
                var user = FilerObject.GetFilerObjectByHandle(item.Handle);
                if (user != null && user.IsKindOf(Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBeamShortening))
                {
                    BeamShortening beamCutback = user as BeamShortening;
                    this.AddCut(beamData, beamCutback);
                }
            }
        }

        /// <summary>
        /// A shortening becomes a cut plane through its CS origin in m, its normal taken from the
        /// cross product of the CS X and Y axes; the Cuts list is made on the first cut.
        /// </summary>
        private void AddCut(BeamData beamData, BeamShortening shortening)
        {
            CutData cutData = new CutData();

            Autodesk.AdvanceSteel.Geometry.Point3d origin;
            Autodesk.AdvanceSteel.Geometry.Vector3d axisX, axisY, axisZ;
            shortening.CS.GetCoordSystem(out origin, out axisX, out axisY, out axisZ);
            Autodesk.AdvanceSteel.Geometry.Vector3d axisW;

            axisW = axisX.CrossProduct(axisY);

            if(shortening.End == Beam.eEnd.kStart)
            {
                axisW.Negate();
            }

            System.Windows.Media.Media3D.Vector3D point1 = new System.Windows.Media.Media3D.Vector3D(origin.x, origin.y, origin.z);
            point1 *= 0.001;
            cutData.PlanePoint = new Point3D() { X = point1.X, Y = point1.Y, Z = point1.Z };
            cutData.NormalVector = new Vector3D() { X = axisW.x, Y = axisW.y, Z = axisW.z };
            if (beamData.Cuts == null)
                beamData.Cuts = new List<CutData>();
            beamData.Cuts.Add(cutData);
            axisX.Dispose();
            axisY.Dispose();
        }


        /// <summary>
        /// Add bolt within IDEA Model for Advansed Steal
        /// </summary>
        /// <param name="openModel">openStructModel</param>
        /// <param name="bolt">bolt</param>
        public void AddBolt(OpenModel openModel, ScrewBoltPattern bolt)
        {
            {
                // All sizes come straight from the pattern, mm to m, without the fallbacks
                // AddAnchor uses; the axes keep the pattern's orientation.
                BoltGrid newBoltGrid = new BoltGrid()
                {
                    Id = boltId++,
                    ConnectedPartIds = new List<string>(),
                    Diameter = bolt.ScrewDiameter * 0.001,
                    HeadDiameter = bolt.BoltHeadDiameter * 0.001,
                    DiagonalHeadDiameter = bolt.BoltHeadDiameter * 0.001,
                    HeadHeight = bolt.BoltHeadHeight * 0.001,
                    BoreHole = (bolt.ScrewDiameter + bolt.HoleTolerance) * 0.001,
                    TensileStressArea = ASD.AstorJointsCalculation.Instance.getBoltTensileStressArea(bolt.ScrewBoltType.ToString(), bolt.ScrewDiameter, true),
                    NutThickness = bolt.NutHeight * 0.001,
                    AnchorLen = bolt.ScrewLength * 0.001,
                    Material = bolt.Material,
                    Standard = bolt.Standard,
                };
                Autodesk.AdvanceSteel.Geometry.Point3d origin;
                Autodesk.AdvanceSteel.Geometry.Vector3d X, Y, Z;
                bolt.CS.GetCoordSystem(out origin, out X, out Y, out Z);

                newBoltGrid.Origin = new Point3D() { X = origin.x * 0.001, Y = origin.y * 0.001, Z = origin.z * 0.001 };
                newBoltGrid.AxisX = new Vector3D() { X = X.x, Y = X.y, Z = X.z };
                newBoltGrid.AxisY = new Vector3D() { X = Y.x, Y = Y.y, Z = Y.z };
                newBoltGrid.AxisZ = new Vector3D() { X = Z.x, Y = Z.y, Z = Z.z };
                Autodesk.AdvanceSteel.Geometry.Point3d[] pointLocations;
                // Positions are the pattern midpoints in m, the list being made on the first
                // point.
                bolt.GetMidpoints(out pointLocations);

                foreach (Autodesk.AdvanceSteel.Geometry.Point3d item in pointLocations)
                {
                    if (newBoltGrid.Positions == null)
                    {
                        newBoltGrid.Positions = new List<Point3D>();
                    }

                    newBoltGrid.Positions.Add(new Point3D() { X = item.x * 0.001, Y = item.y * 0.001, Z = item.z * 0.001 });
                }

                IEnumerable<ObjectId> collection1;
                // Connected parts are read at the pattern's own assembly location and named as in
                // AddAnchor.
                bolt.GetConnectedObjects(out collection1, bolt.AssemblyLocation);

                foreach (ObjectId objectId2 in collection1)
                {
                    FilerObject objectAvailable = FilerObject.GetFilerObjectByHandle(objectId2.Handle);
                    string originalModelId = objectAvailable.ASId.ToString();
                    Plate plate = objectAvailable as Plate;
                    if (plate != null)
                    {
                        originalModelId = plate.ASId + plate.Handle;
                    }
                    newBoltGrid.ConnectedPartIds.Add(originalModelId);
                }

                // Writes into the last connection, which must already exist.
                openModel.Connections[openModel.Connections.Count - 1].BoltGrids.Add(newBoltGrid);
            }
        }

        #endregion Add structure resoruces like bolts and anchors

        #region Translations from Advanec Steals Model to IOM
        /// <summary>
        /// Get cross section representiong CAD item and add it into open model
        /// </summary>
        /// <param name="openStructModel">Representing dictionary for storing structure resources by ids</param>
        /// <param name="beam">the CAD beam</param>
        /// <returns>new IOM CrossSectionParameter</returns>
        public CSStParameter ASToIOM_CSS2(ref OpenModel openStructModel, Beam beam)
        {
            // The cache key is the profile run name: a hit returns the stored pair, with the beam
            // that first created it, until CreateIDEAOpenModel clears the cache.
            string cssName = ProfilesManager.GetProfileType(new ProfileName(beam.ProfName)).RunName;

            if (dictCrossSectionParameter.ContainsKey(cssName))
            {
                dictCrossSectionParameter.TryGetValue(cssName, out CSStParameter cssParameter);
                return cssParameter;
            }

            CSStParameter sp1 = new CSStParameter() { Beam = beam };
            // GetCrossSection can return null, for a compound beam without a straight first
            // element or an outline-based section whose centreline is not found.
            sp1.CrossSectionParameter = this.GetCrossSection(openStructModel, beam);
            // A section that an earlier joint of the same pick put in the model under this id
            // stands once: the joint's members refer to it (as 138's RevitToIOM_CSS2 keeps it).
            var known = openStructModel.CrossSection.Find(c => c != null && c.Id == sp1.CrossSectionParameter?.Id);
            if (known != null)
                sp1.CrossSectionParameter = known;
            else
                openStructModel.CrossSection.Add(sp1.CrossSectionParameter);

            // The pair is cached under the run name whether the section came from the model or was
            // added.
            dictCrossSectionParameter.Add(cssName, sp1);

            return sp1;
        }

        public SyneLin.OpenModel.CrossSection.CrossSection GetCrossSection( OpenModel openStructModel, Beam beam)
        {
            ProfileType profileType = ProfilesManager.GetProfileType(new ProfileName(beam.ProfName));
            string cssName = profileType.RunName;

            // Every branch uses the beam's material, resolved or created here before the section
            // is built.
            Material materialOM = GetMaterial2(openStructModel, beam.Material);

            if (beam.Type() == FilerObject.eObjectType.kCompoundStraightBeam)
            {
                CompoundBeam mCompoundBeam = (beam as CompoundBeam);

                // toWcs is the inverse of the compound beam's start system, applied after each
                // element's own system to bring outlines into the compound's frame.
                Autodesk.AdvanceSteel.Geometry.Matrix3d toWcs = mCompoundBeam.SysCSStart.GetInverse();

                mCompoundBeam.getCompoundElements(out Autodesk.AdvanceSteel.ConstructionTypes.MainAlias[] value);
                // A compound beam without elements has no section.
                if (value.Length < 1)
                { return null; }
                
                List<long> rcordIds = new List<long>(value.Length);

                // Only the first compound element is used: a StraightBeam gives the section and
                // returns at once, any other element returns null.
                foreach (Autodesk.AdvanceSteel.ConstructionTypes.MainAlias item in value)
                {
                    StraightBeam straightBeamElement = item as StraightBeam;
                    if (straightBeamElement != null)
                    {
                        rcordIds.Add(straightBeamElement.ASId);

                        ProfileType profTypeElCmpl = ProfilesManager.GetProfileType(new ProfileName(straightBeamElement.ProfName));
                        string cssNameElCmpl = profTypeElCmpl.RunName;
                        double maxDimension = profTypeElCmpl.GetGeometricalData(ProfileType.eCommonData.kWidth);
                        double minDimention = profTypeElCmpl.GetGeometricalData(ProfileType.eCommonData.kHeight);
                        profTypeElCmpl.GetGeomExtents(out Autodesk.AdvanceSteel.Geometry.Point3d p1, out Autodesk.AdvanceSteel.Geometry.Point3d p2);
                        profTypeElCmpl.GetRefOffset(straightBeamElement.RefAxis,out Autodesk.AdvanceSteel.Geometry.Vector3d oOffset);

                        Autodesk.AdvanceSteel.Geometry.Matrix3d toWcsElCmpl = straightBeamElement.SysCSStart;
                        toWcsElCmpl.GetInverse();

                        Autodesk.AdvanceSteel.Geometry.Polyline3d polyLineWCS = new Autodesk.AdvanceSteel.Geometry.Polyline3d();
                        // The profile's bounding box, shifted by its reference offset, becomes a
                        // rectangle in the Y–Z plane at x = 0. Extents (−100, −150) to (100, 150)
                        // with offset (0, 150) give y from −100 to 100 and z from −300 to 0.
                        polyLineWCS.Append(new Autodesk.AdvanceSteel.Geometry.Point3d(0, p1.x - oOffset.x, p1.y - oOffset.y));
                        polyLineWCS.Append(new Autodesk.AdvanceSteel.Geometry.Point3d(0, p1.x - oOffset.x, p2.y - oOffset.y));
                        polyLineWCS.Append(new Autodesk.AdvanceSteel.Geometry.Point3d(0, p2.x - oOffset.x, p2.y - oOffset.y));
                        polyLineWCS.Append(new Autodesk.AdvanceSteel.Geometry.Point3d(0, p2.x - oOffset.x, p1.y - oOffset.y));

                        polyLineWCS.IsClosed = true;

                        // The rectangle goes through the element's start system and then the
                        // inverse of the compound's.
                        polyLineWCS.TransformBy(toWcsElCmpl);
                        polyLineWCS.TransformBy(toWcs);
                        SyneLin.OpenModel.Geometry2D.Region2D cFP = new SyneLin.OpenModel.Geometry2D.Region2D();
                        SyneLin.OpenModel.Geometry2D.PolyLine2D cutline = new SyneLin.OpenModel.Geometry2D.PolyLine2D(){ };
                        cFP.Outline = cutline;
                        polyLineWCS.GetVertexAt(0, out Autodesk.AdvanceSteel.Geometry.Point3d v0);
                        // 2D points take Y and −Z in m: the vertex (0, 100, −300) becomes (0.1,
                        // 0.3).
                        cutline.StartPoint = new SyneLin.OpenModel.Geometry2D.Point2D() { X = v0.y * 0.001, Y = -v0.z * 0.001 };
                        
                        for (int k = 1; k < 4; k++)
                        {
                            polyLineWCS.GetVertexAt(k, out Autodesk.AdvanceSteel.Geometry.Point3d v1);
                            cutline.Segments.Add(new SyneLin.OpenModel.Geometry2D.LineSegment2D() { EndPoint = new SyneLin.OpenModel.Geometry2D.Point2D() { X = v1.y * 0.001, Y = -v1.z * 0.001 } });
                        }

                        // A closing segment back to the start point is added when the last end
                        // point differs from it.
                        if (cutline.Segments.Count > 0 && cutline.StartPoint != cutline.Segments[cutline.Segments.Count - 1].EndPoint)
                        {
                            cutline.Segments.Add(new SyneLin.OpenModel.Geometry2D.LineSegment2D() { EndPoint = (cutline.StartPoint) });
                        }
                        // The component carries the beam's material, phase 0 and the rectangle as
                        // its geometry.
                        CssComponent cssComponent = new CssComponent()
                        {
                            Material = new ReferenceElement(materialOM),
                            Phase = 0,
                            Geometry = cFP,
                        };
                        SyneLin.OpenModel.CrossSection.CrossSectionComponent cssComponentContainer = new CrossSectionComponent();
                        cssComponentContainer.Components.Add(cssComponent);
                        // Provisional id from CssId, replaced by the id mapped from the run name
                        // when TableCrossSection is set.
                        cssComponentContainer.Id = CssId++;
                        if (TableCrossSection != null)
                        {
                            cssComponentContainer.Id = TableCrossSection.MapId(cssName);
                        }

                        cssComponentContainer.Name = cssName;
                        return cssComponentContainer;
                    }
                    else { return null; }
                    
                }
                return null;
            }
            else
            {
                // The section class letter picks a parametric shape, with all sizes from mm to m.
                // Parametric names have each "#@§@#" replaced by a space, while compound and
                // outline-based sections keep the raw run name.
                profileType.GetSectionClass(out string rclass, out string subClass);

                CrossSectionParameter cssP = new CrossSectionParameter();
                cssP.Id = CssId++;
                cssP.Material = new ReferenceElement(materialOM);
                {
                    // I: FillCssIarc receives width, height, kThick1, kThick2, kRad1, 0 and kRad2,
                    // in that order.
                    if (rclass.Equals("I"))
                    {
                        double tf = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) * 0.001;
                        double h = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight) * 0.001;
                        double t1 = profileType.GetGeometricalData(ProfileType.eCommonData.kThick2) * 0.001;
                        double t2 = profileType.GetGeometricalData(ProfileType.eCommonData.kThick1) * 0.001;
                        double r1 = profileType.GetGeometricalData(ProfileType.eCommonData.kRad1) * 0.001;
                        double r2 = profileType.GetGeometricalData(ProfileType.eCommonData.kRad2) * 0.001;
                       CrossSectionFactory.FillCssIarc(cssP, tf, h, t2, t1, r1, 0, r2);
                        cssP.Name = cssName.Replace("#@§@#", " ");
                    }
                    else if (rclass.Equals("T"))
                    {
                        // T: the three radii (kRad3, kRad1, kRad2) default to a tenth of kThick1
                        // when zero and are capped at that tenth: with kThick1 12 mm a zero radius
                        // becomes 0.0012 m and a 5 mm radius is cut to 0.0012 m.
                        double tf = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) * 0.001;
                        double h = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight) * 0.001;
                        double t1 = profileType.GetGeometricalData(ProfileType.eCommonData.kThick1) * 0.001;
                        double t2 = profileType.GetGeometricalData(ProfileType.eCommonData.kThick2) * 0.001;
                        double tf_2 = 0.001 * profileType.GetGeometricalData(ProfileType.eCommonData.kRad3);
                        double t2_2 = 0.001 * profileType.GetGeometricalData(ProfileType.eCommonData.kRad1);
                        double t3 = 0.001 * profileType.GetGeometricalData(ProfileType.eCommonData.kRad2);

                        tf_2 = DoubleExtension.IsZero(tf_2) ? (t1 / 10) : tf_2;
                        t2_2 = DoubleExtension.IsZero(t2_2) ? (t1 / 10) : t2_2;
                        t3 = DoubleExtension.IsZero(t3) ? (t1 / 10) : t3;

                        double maxR = t1 * 0.1;

                        if (DoubleExtension.IsGreater(t2_2, maxR))
                        {
                            t2_2 = maxR;
                        }

                        if (DoubleExtension.IsGreater(tf_2, maxR))
                        {
                            tf_2 = maxR;
                        }

                        if (DoubleExtension.IsGreater(t3, maxR))
                        {
                            t3 = maxR;
                        }

                        // FillCssTarc receives width, height, kThick1, kThick2, then the kRad1,
                        // kRad3 and kRad2 results.
                        CrossSectionFactory.FillCssTarc(cssP, tf, h, t1, t2, t2_2, tf_2, t3, 0.00001, 0.00001);
                        cssP.Name = cssName.Replace("#@§@#", " ");
                    }
                    else if (rclass.Equals("O"))
                    {
                        // O: the value named diameter is half the width, so a 168.3 mm tube passes
                        // 0.08415 m, with kThick1 as wall thickness.
                        double diameter = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) / 2 * 0.001;
                        double thickness = profileType.GetGeometricalData(ProfileType.eCommonData.kThick1) * 0.001;
                        CrossSectionFactory.FillSteelTube(cssP, diameter, thickness);
                        cssP.Name = cssName.Replace("#@§@#", " ");
                    }
                    else if (rclass.Equals("U"))
                    {
                        // U: FillCssSteelChannel receives width, height, kThick1, kThick2, kRad1,
                        // 0 and kRad2, in that order.
                        double t1 = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) * 0.001;
                        double t2 = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight) * 0.001;
                        double tf = profileType.GetGeometricalData(ProfileType.eCommonData.kThick2) * 0.001;
                        double h = profileType.GetGeometricalData(ProfileType.eCommonData.kThick1) * 0.001;
                        double r1 = profileType.GetGeometricalData(ProfileType.eCommonData.kRad1) * 0.001;
                        double r2 = profileType.GetGeometricalData(ProfileType.eCommonData.kRad2) * 0.001;
                        CrossSectionFactory.FillCssSteelChannel(cssP, t1, t2, h, tf, r1, 0, r2);
                        cssP.Name = cssName.Replace("#@§@#", " ");
                    }
                    else if (rclass.Equals("W"))
                    {
                        // W: FillCssSteelAngle receives width, height, kThick2, and kRad2 for both
                        // radius arguments.
                        double bf = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) * 0.001;
                        double a = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight) * 0.001;
                        double t = profileType.GetGeometricalData(ProfileType.eCommonData.kThick2) * 0.001;
                        profileType.GetGeometricalData(ProfileType.eCommonData.kThick1);
                        profileType.GetGeometricalData(ProfileType.eCommonData.kRad1);
                        double k = profileType.GetGeometricalData(ProfileType.eCommonData.kRad2) * 0.001;
                        CrossSectionFactory.FillCssSteelAngle(cssP, bf, a, t, k, k, 0, false);
                        cssP.Name = cssName.Replace("#@§@#", " ");
                    }
                    else if (rclass.Equals("H"))
                    {
                        // H: FillCssSteelRectangularHollow receives height, width, kThick2, kRad2,
                        // kRad1 and 0, height first.
                        double bf = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) * 0.001;
                        double a = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight) * 0.001;
                        double t = profileType.GetGeometricalData(ProfileType.eCommonData.kThick2) * 0.001;
                        profileType.GetGeometricalData(ProfileType.eCommonData.kThick1);
                        double tf = profileType.GetGeometricalData(ProfileType.eCommonData.kRad1) * 0.001;
                        double k2 = profileType.GetGeometricalData(ProfileType.eCommonData.kRad2) * 0.001;
                        CrossSectionFactory.FillCssSteelRectangularHollow(cssP, a, bf, t, k2, tf, 0);
                        cssP.Name = cssName.Replace("#@§@#", " ");
                    }
                    else if (rclass.Equals("D"))
                    {
                        // D: a solid circle whose radius is half the width.
                        double diameter = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) * 0.001;
                        CrossSectionFactory.FillCircle(cssP, diameter / 2);
                        cssP.Name = cssName.Replace("#@§@#", " ");
                    }
                    else if (rclass.Equals("F"))
                    {
                        // F: a rectangle of height by width, turned by π/2.
                        double bf = profileType.GetGeometricalData(ProfileType.eCommonData.kWidth) * 0.001;
                        double a = profileType.GetGeometricalData(ProfileType.eCommonData.kHeight) * 0.001;
                        CrossSectionFactory.FillRectangle(cssP, a, bf);
                        cssP.Name = cssName.Replace("#@§@#", " ");
                        cssP.CrossSectionRotation = Math.PI / 2;
                    }
                    else
                    {
                        // Any other class is analysed for its centreline. The wall thickness is
                        // the larger of kThick2 and kThick1 in m.
                        string pName = profileType.RunName;

                        profileType.GetGeometricalData(ProfileType.eCommonData.kWidth);
                        profileType.GetGeometricalData(ProfileType.eCommonData.kHeight);

                        double tf = profileType.GetGeometricalData(ProfileType.eCommonData.kThick2) * 0.001;
                        tf = Math.Max(tf, profileType.GetGeometricalData(ProfileType.eCommonData.kThick1) * 0.001);

                        // Two outer polygons are read with different flags; the first is tried
                        // first, and the second is the fallback and the source of edge lengths.
                        profileType.GetOuterAugPolygon(true, 0.0001, false, out Polyline3d outerAugP);
                        profileType.GetOuterAugPolygon(false, 0.0001, true, out Polyline3d outerAugP2);
                        bool isFirst = true;
                        double distance1 = 9e+99;
                        double distance2 = 9e+99;
                        double distance3 = 9e+99;
                        // Vertices become a closed 2D polyline in m from their x and y.
                        CI.Geometry2D.PolyLine2D pltContourFP1 = new CI.Geometry2D.PolyLine2D(outerAugP.Vertices.Length);
                        System.Windows.Point testrgFirstSubjectStartPointo = new System.Windows.Point(0, 0);
                        foreach (Autodesk.AdvanceSteel.Geometry.Point3d item in outerAugP.Vertices)
                        {
                            if (isFirst)
                            {
                                pltContourFP1.StartPoint = new System.Windows.Point(0.001 * item.x, 0.001 * item.y);
                                testrgFirstSubjectStartPointo = pltContourFP1.StartPoint;
                                isFirst = false;
                            }
                            else
                            {
                                System.Windows.Point testrgFirstSubjectEndPointo = new System.Windows.Point(0.001 * item.x, 0.001 * item.y);
                                pltContourFP1.Segments.Add(new CI.Geometry2D.LineSegment2D(testrgFirstSubjectEndPointo));
                                testrgFirstSubjectStartPointo = testrgFirstSubjectEndPointo;
                            }
                        }
                        pltContourFP1.Close();

                        CI.Geometry2D.PolyLine2D pltContourFP2 = new CI.Geometry2D.PolyLine2D(outerAugP2.Vertices.Length);
                        testrgFirstSubjectStartPointo = new System.Windows.Point(0, 0);
                        isFirst = true;
                        foreach (Autodesk.AdvanceSteel.Geometry.Point3d item in outerAugP2.Vertices)
                        {
                            if (isFirst)
                            {
                                pltContourFP2.StartPoint = new System.Windows.Point(0.001 * item.x, 0.001 * item.y);
                                testrgFirstSubjectStartPointo = pltContourFP2.StartPoint;
                                isFirst = false;
                            }
                            else
                            {
                                System.Windows.Point testrgFirstSubjectEndPointo = new System.Windows.Point(0.001 * item.x, 0.001 * item.y);
                                pltContourFP2.Segments.Add(new CI.Geometry2D.LineSegment2D(testrgFirstSubjectEndPointo));
                                // The three shortest edge lengths of the second polygon are kept
                                // in ascending order; the closing edge added by Close is not
                                // measured. Edges 0.005, 0.2, 0.005 and 0.15 m leave 0.005, 0.005
                                // and 0.15.
                                double dist = GALVENO.Extension.Distance(testrgFirstSubjectEndPointo, testrgFirstSubjectStartPointo);

                                if (dist < distance1)
                                {
                                    distance3 = distance2;
                                    distance2 = distance1;

                                    distance1 = dist;
                                }
                                else if (dist < distance2)
                                {
                                    distance3 = distance2;
                                    distance2 = dist;
                                }
                                else if (dist < distance3)
                                {
                                    distance3 = dist;
                                }
                                testrgFirstSubjectStartPointo = testrgFirstSubjectEndPointo;
                            }
                        }
                        pltContourFP2.Close();

                        // When the profile gives no thickness, the shortest edge stands in for it.
                        if (DoubleExtension.IsZero(tf))
                        {
                            tf = distance1;
                        }

                        {
                            CssComponent cssC = new CssComponent()
                            {
                                Material = new ReferenceElement(materialOM),
                                Phase = 0,
                            };
                            SyneLin.OpenModel.Geometry2D.Region2D region = new SyneLin.OpenModel.Geometry2D.Region2D() { };
                            SyneLin.OpenModel.Geometry2D.PolyLine2D cutline = new SyneLin.OpenModel.Geometry2D.PolyLine2D() { };
                            // cutline is the region's outline, so filling it below fills the
                            // region.
                            region.Outline = cutline;
                            IList<CI.Geometry2D.IPolyLine2D> centerLines = null;

                            // A centreline found with tolerance 0.3 × thickness becomes the
                            // component outline, closed back to its start; the first polygon is
                            // tried before the second, and if neither yields a centreline the
                            // result is null.
                            if (CI.Geometry2D.RegionRecognition.TryGetCenterlineOfOpenCFSection(pltContourFP1, tf, ref centerLines, tf * 0.3))
                            {
                                cutline.StartPoint = new SyneLin.OpenModel.Geometry2D.Point2D() { X = centerLines[0].StartPoint.X, Y = centerLines[0].StartPoint.Y };
                                foreach (var k in centerLines[0].Segments)
                                {
                                    cutline.Segments.Add(new SyneLin.OpenModel.Geometry2D.LineSegment2D() { EndPoint = new SyneLin.OpenModel.Geometry2D.Point2D() { X = k.EndPoint.X, Y = k.EndPoint.Y } });
                                }
                                if (cutline.Segments.Count > 0 && cutline.StartPoint != cutline.Segments[cutline.Segments.Count - 1].EndPoint)
                                {
                                    cutline.Segments.Add(new SyneLin.OpenModel.Geometry2D.LineSegment2D() { EndPoint = (cutline.StartPoint) });
                                }
                                cssC.Geometry = region;
                                
                                SyneLin.OpenModel.CrossSection.CrossSectionComponent cssC2 = new SyneLin.OpenModel.CrossSection.CrossSectionComponent();
                                cssC2.Components.Add(cssC);
                                // The id starts as cssP's provisional id and is replaced by the
                                // one mapped from the raw run name.
                                cssC2.Id = cssP.Id;
                                cssC2.Name = cssName;

                                if (TableCrossSection != null)
                                {
                                    cssC2.Id = TableCrossSection.MapId(cssC2.Name);
                                }
                                return cssC2;
                             }
                             
                            if (CI.Geometry2D.RegionRecognition.TryGetCenterlineOfOpenCFSection(pltContourFP2, tf, ref centerLines, tf * 0.3))
                            {
                                cutline.StartPoint = new SyneLin.OpenModel.Geometry2D.Point2D() { X = centerLines[0].StartPoint.X, Y = centerLines[0].StartPoint.Y };
                                foreach (var k in centerLines[0].Segments)
                                {
                                    cutline.Segments.Add(new SyneLin.OpenModel.Geometry2D.LineSegment2D() { EndPoint = new SyneLin.OpenModel.Geometry2D.Point2D() { X = k.EndPoint.X, Y = k.EndPoint.Y } });
                                }
                                if (cutline.Segments.Count > 0 && cutline.StartPoint != cutline.Segments[cutline.Segments.Count - 1].EndPoint)
                                {
                                    cutline.Segments.Add(new SyneLin.OpenModel.Geometry2D.LineSegment2D() { EndPoint = (cutline.StartPoint) });
                                }
                                cssC.Geometry = region;

                                SyneLin.OpenModel.CrossSection.CrossSectionComponent cssContainer = new SyneLin.OpenModel.CrossSection.CrossSectionComponent();
                                cssContainer.Components.Add(cssC);
                                cssContainer.Id = cssP.Id;
                                cssContainer.Name = cssName;

                                if (TableCrossSection != null)
                                {
                                    cssContainer.Id = TableCrossSection.MapId(cssContainer.Name);
                                }
                                return cssContainer;
                            }

                            return null;
                        }
                    }
                }
                // Parametric sections get the id mapped from their cleaned name.
                if (TableCrossSection != null)
                {
                    cssP.Id = TableCrossSection.MapId(cssP.Name);
                }
                return cssP;
            }
        }
        #endregion

        #region Translations from Advanec Steals Material to IOM

        /// <summary>
        /// Find Material object in current file and return it's name
        /// </summary>
        /// <param name="matName">existing material that can by from mepaging</param>
        /// <returns></returns>
        public ASDataObjects.AstorBase.Material GetASMaterial(string matName) 
        {
            // Queries the host database for materials whose Key equals the name and returns the
            // first, or null when none matches.
            var materialCol = ASRepository.RepositoryFactory.GetRepository<ASDataObjects.AstorBase.Material>(ASRepository.eDatabase.kHostDb, -1)
                .Select(new ASRepository.Criteria.SelByPropValue<ASDataObjects.AstorBase.Material, string>("Key", matName));
            return materialCol.FirstOrDefault();
        }
        /// <summary>
        /// Get MatSteel representiong CAD item and add it into open model
        /// </summary>
        /// <param name="openStructModel">Representing dictionary for storing structure resources by ids</param>
        /// <param name="beamMaterial">the CAD material</param>
        /// <returns>new IOM MatSteel</returns>
        protected Material GetMaterial2(OpenModel openStructModel, string beamMaterial)
        {
            // A name not found in the database is cached under that name and made as steel with
            // default values; no nonconformity is recorded for it.
            ASDataObjects.AstorBase.Material matR = this.GetASMaterial(beamMaterial);

            Material mO;
            if (matR == null)
            {
                if (!dictMaterial.TryGetValue(beamMaterial, out mO))
                {
                    mO = this.AddSteelMaterialToIOM(openStructModel, beamMaterial);
                    dictMaterial.Add(beamMaterial, mO);
                }
                return mO;
            }


            // A found material is cached by its RunName. An existing model material of that name
            // is reused, steel before concrete; only when neither exists is steel built from the
            // database values and a nonconformity recorded against the name passed in.
            if (!dictMaterial.TryGetValue(matR.RunName, out mO))
            {
                mO = openStructModel.MatSteel.Find(c => c.Name == matR.RunName);

                if (mO == null)
                {
                    mO = openStructModel.MatConcrete.Find(c => c.Name == matR.RunName);
                }

                if (mO == null)
                {
                    mO = this.AddSteelMaterialToIOM(openStructModel, matR);
                    AddCssNonconformity(new Guid("3185EE19-CF1B-4A5A-BE63-19F420C18B16"), beamMaterial);
                }


                dictMaterial.Add(matR.RunName, mO);
            }

            return mO;
        }

        /// <summary>
        /// Get MatConcrete representiong CAD item and add it into open model
        /// </summary>
        /// <param name="openStructModel">Representing dictionary for storing structure resources by ids</param>
        /// <param name="concreteMaterial">the CAD material</param>
        /// <returns>new IOM MatConcrete</returns>
        protected Material GetConceteMaterial(OpenModel openStructModel, string concreteMaterial)
        {
            // The name must be in the database, since its RunName is read without a check.
            // dictMaterial is shared with GetMaterial2, so a name cached there returns that
            // material here.
            ASDataObjects.AstorBase.Material matAS = this.GetASMaterial(concreteMaterial);

            Material mO;
            if (!dictMaterial.TryGetValue(matAS.RunName, out mO))
            {
                // An existing concrete of that name is reused before a new one is made.
                mO = openStructModel.MatConcrete.Find(c => c.Name == matAS.RunName);

                if (mO == null)
                {

                    mO = this.AddConcreteMaterialToIOM(openStructModel, matAS);
                }

                dictMaterial.Add(matAS.RunName, mO);
            }

            return mO;
        }

        /// <summary>
        /// Create MatConcrete in open model
        /// </summary>
        /// <param name="openStructModel">Representing dictionary for storing structure resources by ids</param>
        /// <param name="materialAS">the CAD material</param>
        /// <returns>new IOM MatConcrete</returns>
        private MatConcrete AddConcreteMaterialToIOM(OpenModel openStructModel, ASDataObjects.AstorBase.Material materialAS)
        {
            MatConcrete matOM = new MatConcreteEc2();

            // A missing modulus defaults to 210 000 (N/mm²) before scaling by 1 000 000 to Pa, as
            // for steel. Weight per mm³ × 1e9 gives kg/m³, and a missing or non-positive weight becomes 7850.
            double youngsMod = (materialAS.E ?? 210000) * 1_000_000;
            double unitMass = materialAS.weight != null && materialAS.weight > 0 ? materialAS.weight.Value * 1_000_000_000 : 7850;

            // Codes not listed keep the MatConcreteEc2 made above; CHN also gets MatConcreteEc2.
            switch (countryCode)
            {
                case CountryCode.ECEN:
                    matOM = new MatConcreteEc2();
                    break;
                case CountryCode.American:
                    matOM = new MatConcreteACI();
                    break;
                case CountryCode.Canada:
                    matOM = new MatConcreteCAN();
                    break;
                case CountryCode.Australia:
                    matOM = new MatConcreteAUS();
                    break;
                case CountryCode.RUS:
                    matOM = new MatConcreteRUS();
                    break;
                case CountryCode.CHN:
                    matOM = new MatConcreteEc2();
                    break;
                case CountryCode.India:
                    matOM = new MatConcreteIND();
                    break;
                case CountryCode.HKG:
                    matOM = new MatConcreteHKG();
                    break;
            }

            if (matOM != null)
            {
                // The provisional id is replaced by the one mapped from the name whenever
                // TableMaterials is set.
                matOM.Id = MaterialId++;

                matOM.Name = materialAS.RunName;
                if (TableMaterials != null)
                {
                    matOM.Id = TableMaterials.MapId(matOM.Name);
                }
                matOM.Poisson = 0.3;
                matOM.UnitMass = unitMass;

                matOM.E = youngsMod;

                // A zero modulus falls back to 210 000 000 000.
                if (DoubleExtension.IsZero(matOM.E))
                {
                    matOM.E = 210000000000;
                }

                // G = E / 2.6 equals E / (2 × (1 + 0.3)): E 30 000 000 000 gives about 11 538 000
                // 000.
                matOM.G = matOM.E / 2.6;

                // A concrete already in the model under the same id is returned and the new object
                // dropped; MaterialId has still advanced.
                MatConcrete existing = openStructModel.MatConcrete.Find(m => m.Id == matOM.Id);

                if (existing == null)
                {
                    openStructModel.MatConcrete.Add(matOM);
                }
                else
                {
                    matOM = existing;
                }
            }
            return matOM;
        }

        /// <summary>
        /// Create MatSteel in open model
        /// </summary>
        /// <param name="openStructModel">Representing dictionary for storing structure resources by ids</param>
        /// <param name="materialName">the name of material</param>
        /// <returns>new IOM MatSteel</returns>
        private MatSteel AddSteelMaterialToIOM(OpenModel openStructModel, string materialName)
        {
            MatSteel matOM = new MatSteelEc2();
            // Defaults for a material missing from the host database: E = 210 000 000 000, fu = 430
            // 000 000, fy = 275 000 000 (Pa), unit mass 7850, ν = 0.3.
            return FillMatSteel(openStructModel, materialName, matOM, 210000000000, 430000000, 275000000, 7850, 0.3);
        }

        /// <summary>
        /// Create MatSteel in open model
        /// </summary>
        /// <param name="openStructModel">Representing dictionary for storing structure resources by ids</param>
        /// <param name="materialRevit">the CAD material</param>
        /// <returns>new IOM MatSteel</returns>
        private MatSteel AddSteelMaterialToIOM(OpenModel openStructModel, ASDataObjects.AstorBase.Material materialRevit)
        {
            MatSteel matOM = new MatSteelEc2();

            // Missing E, Fu and Fy default to 210 000, 430 and 275 (N/mm²) before scaling by
            // 1 000 000 to Pa. The weight conversion is the same as for concrete.
            double youngsMod = (materialRevit.E ?? 210000) * 1_000_000;
            double fu = (materialRevit.Fu ?? 430) * 1_000_000;
            double fy = (materialRevit.Fy ?? 275) * 1_000_000;
            double unitMass = materialRevit.weight != null && materialRevit.weight > 0 ? materialRevit.weight.Value * 1_000_000_000 : 7850;

            // Both overloads pass ν = 0.3 to FillMatSteel; a weight of 0.00000785 per mm³ becomes
            // 7850.
            return FillMatSteel(openStructModel, materialRevit.RunName, matOM, youngsMod, fu, fy, unitMass, 0.3);
        }

        /// <summary>
        /// fill Material with specific parameters
        /// </summary>
        /// <param name="openStructModel">Representing dictionary for storing structure resources by ids</param>
        /// <param name="materialName">the name of material</param>
        /// <param name="matOM">the IOM material</param>
        /// <param name="youngsMod">Young's modulus</param>
        /// <param name="fu">ultimate strength</param>
        /// <param name="fy">yield strength</param>
        /// <param name="unitMass">Unit mass of steel</param>
        /// <param name="poisson"></param>
        /// <returns></returns>
        private MatSteel FillMatSteel(OpenModel openStructModel, string materialName, MatSteel matOM, double youngsMod, double fu, double fy, double unitMass, double poisson)
        {
            // Listed codes replace the passed object with the standard's class carrying fu and fy
            // (Ec2 also fu40 and fy40); any other code keeps the caller's MatSteelEc2, whose fu
            // and fy are not set here.
            switch (countryCode)
            {
                case CountryCode.ECEN:
                    matOM = new MatSteelEc2() { fu = fu, fy = fy, fu40 = fu, fy40 = fy };
                    break;
                case CountryCode.American:
                    matOM = new MatSteelAISC() { fu = fu, fy = fy };
                    break;
                case CountryCode.Canada:
                    matOM = new MatSteelCISC() { fu = fu, fy = fy };
                    break;
                case CountryCode.Australia:
                    matOM = new MatSteelAUS() { fu = fu, fy = fy };
                    break;
                case CountryCode.RUS:
                    matOM = new MatSteelRUS() { fu = fu, fy = fy };
                    break;
                case CountryCode.CHN:
                    matOM = new MatSteelCHN() { fu = fu, fy = fy };
                    break;
                case CountryCode.HKG:
                    matOM = new MatSteelHKG() { fu = fu, fy = fy };
                    break;
                case CountryCode.India:
                    matOM = new MatSteelIND() { fu = fu, fy = fy };
                    break;
            }
            matOM.LoadFromLibrary = true;
            if (matOM != null)
            {
                matOM.Id = MaterialId++;
                matOM.Name = materialName;
                if (TableMaterials != null)
                {
                    matOM.Id = TableMaterials.MapId(matOM.Name);
                }

                matOM.Poisson = poisson;
                matOM.UnitMass = unitMass;

                matOM.E = youngsMod;

                if (DoubleExtension.IsZero(matOM.E))
                {
                    matOM.E = 210000000000;
                }

                // G = E / (2 × (1 + ν)): 210 000 000 000 with ν 0.3 gives about 80 769 000 000.
                matOM.G = matOM.E / (2 * (1 + poisson));

                // A steel already in the model under the same id is returned instead of the new
                // one, so two names mapping to one id give one material.
                MatSteel existing = openStructModel.MatSteel.Find(m => m.Id == matOM.Id);

                if (existing == null)
                {
                    openStructModel.MatSteel.Add(matOM);
                }
                else
                {
                    matOM = existing;
                }
            }
            return matOM;
        }

        private void AddCssNonconformity(Guid giudNonConf, string item)
        {
            // Does nothing while NonConformity is null; an existing key gets the GUID appended to
            // its list and a new key gets a one-entry list, so repeated calls append the same GUID
            // again.
            if (NonConformity != null)
            {
                if (NonConformity.TryGetValue(item, out IList<Guid> itemNonconformity))
                {
                    if (itemNonconformity == null)
                    {
                        itemNonconformity = new List<Guid>();
                    }
                    itemNonconformity.Add(giudNonConf);
                }
                else
                {
                    NonConformity.Add(item, new List<Guid>() { giudNonConf });
                }
            }
        }

        #endregion

        /// <summary>
        /// Pairs a section with the beam that first produced it, as cached by ASToIOM_CSS2; the
        /// constructor's empty CrossSectionParameter is replaced there by the built section.
        /// </summary>
        public class CSStParameter
        {
            public CSStParameter()
            {
                CrossSectionParameter = new SyneLin.OpenModel.CrossSection.CrossSectionParameter();
            }

            public SyneLin.OpenModel.CrossSection.CrossSection CrossSectionParameter { get; set; }

            public Beam Beam { get; set; }
        }
    }
}
