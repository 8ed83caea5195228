/*
 * Converts the beams, plane cuts, notches and bolt groups listed in a ConnectionDescriptor from
 * Tekla model objects into open-model objects. Each beam becomes a chain of Member1D, Element1D,
 * PolyLine3D and LineSegment3D with its end nodes and a cached cross-section, plus a BeamData
 * entry that holds plane cuts. Notches become beam-by-beam or plate cuts, and bolt groups become
 * BoltGrids. AddBeamNotch and AddBolts write to the last entry of openModel.Connections, which
 * AddBeams creates when the list is empty and a connection is given. Lengths and coordinates are
 * scaled by 0.001 on the way in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MediaPoint3D = System.Windows.Media.Media3D.Point3D;
using MediaVector3D = System.Windows.Media.Media3D.Vector3D;
using Point = Tekla.Structures.Geometry3d.Point;
using TeklaVector = Tekla.Structures.Geometry3d.Vector;
using System.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.CADCommonDesktop;
using PrideZa.LinkTools;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Tools.Extensions;
using RelativeCutGeometry = Tekla.Structures.Geometry3d.GeometricPlane;
using Plane3D = CI.Geometry3D.Plane3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;

namespace PrideZa.TeklaShared.TeklaToIOM
{
    // Tekla Structures' own namespace: within PrideZa the namespace PrideZa.Tekla would be found first.
    using Tekla = global::Tekla;
    using CADApplicationBIM = PrideZa.Plugin.CADApplicationBIM;
    public partial class TeklaToIOM
    {
        /// <summary>
        /// For each descriptor beam, builds the member chain, registers it with the connection
        /// point when one is given, and adds a BeamData with its cuts to the last ConnectionData.
        /// It then attaches the beam's rebars to the member. The member, element, polyline and
        /// segment all share one Id, taken from ConversionMemberIdTable for the beam's model ID, so
        /// later lookups by that Id find the whole chain.
        /// </summary>
        public void AddBeams(OpenModel openModel, SyneLin.OpenModel.Connection.ConnectionPoint connection, ConnectionDescriptor conDescriptor)
        {
            // Runs before the loop so that ImportRebarFromBeam can resolve rebar items for every
            // beam.
            InitializeRebarItemCatalog();

            // Counts rebars across all beams in this call. The first rebar shape gets Id 1, the
            // next 2, and so on, with no reset per beam.
            int rebarElementCounter = 0;

            foreach (var connBeam in conDescriptor.Beams)
            {
                Beam beam = connBeam.Beam;


                string prof = beam.Profile.ProfileString;

                string mat = beam.Material.MaterialString;

                string name = $"{prof}_{mat}";

                CrossSection pSect = TeklaToIOM_CSS(openModel, beam);

                Member1D member1D = new Member1D
                {
                    Id = ConversionMemberIdTable.GetPointId(beam.Identifier.ID.ToString())
                };
                // For example, member Id 7 gives "B7", and the element below is then named "EB7".
                string member1dName = "B" + member1D.Id.ToString();

                PolyLine3D poline1 = new PolyLine3D
                {
                    Id = member1D.Id
                };
                LineSegment3D lineSegment1 = new LineSegment3D
                {
                    Id = member1D.Id
                };

                Element1D element1d = new Element1D
                {
                    Id = member1D.Id,
                    Name = "E" + member1dName,
                    Segment = new ReferenceElement(lineSegment1)
                };

                openModel.PolyLine3D.Add(poline1);
                openModel.LineSegment3D.Add(lineSegment1);

                // Only the first and last centre-line points are used, so the segment is a
                // straight line between the beam's end points. AddBeamsToConnection reads the same
                // two points to match nodes.
                ArrayList lines = beam.GetCenterLine(false);
                Point startingPoint = lines[0] as Point;
                Point endPoint = lines[lines.Count - 1] as Point;

                // These nodes are created or reused by AddNodeToOpenModel. AddBeamsToConnection
                // later finds them again through FindNodeInOpenModel and compares them with the
                // connection's node.
                Point3D startNode = AddNodeToOpenModel(startingPoint, openModel);
                Point3D endNode = AddNodeToOpenModel(endPoint, openModel);

                lineSegment1.StartPoint = new ReferenceElement(startNode);
                lineSegment1.EndPoint = new ReferenceElement(endNode);

                // HACK - for CSS parameter needs to apply rotation and properly adjust eccentricity
                CrossSectionParameter ccmsp = pSect as CrossSectionParameter;

                // Rolled T sections get a half-turn about the local X axis. This happens before
                // the segment's coordinate system is copied below, so the copied axes already
                // include the rotation.
                if (ccmsp != null && ccmsp.CrossSectionType == CrossSectionType.RolledT)
                {
                    connBeam.LcsSegmentMatrix.Rotate(Math.PI, connBeam.LcsSegmentMatrix.AxisX);
                    
                    ParameterDouble par = ccmsp.Parameters.Find(x => x.Name == "H") as ParameterDouble;

                    // Offsets are scaled by 0.001, and the Y offset is also halved. For example,
                    // Dz = 100 and Dy = 40 give EccentricityBeginZ = -0.1 and EccentricityBeginY =
                    // -0.02.
                    element1d.EccentricityBeginZ = -beam.StartPointOffset.Dz * 0.001;
                    element1d.EccentricityEndZ = -beam.StartPointOffset.Dz * 0.001;
                    element1d.EccentricityBeginY = -(beam.StartPointOffset.Dy * 0.001) / 2.0;
                    element1d.EccentricityEndY = -(beam.StartPointOffset.Dy * 0.001) / 2.0;

                    // The half-height is subtracted when Dz is positive, or when Dz is negative
                    // and an "H" parameter was found. For example, Dz = 100 and H = 0.2 give Z =
                    // -0.1 - 0.1 = -0.2.
                    if (beam.StartPointOffset.Dz > 0 || (beam.StartPointOffset.Dz < 0 && par != null))
                    {
                        element1d.EccentricityBeginZ -= par.Value / 2;
                        element1d.EccentricityEndZ -= par.Value / 2;
                    }
                }

                // Nahrajeme Local Coordinate System pro Segment
                lineSegment1.LocalCoordinateSystem = new CoordSystemByVector
                {
                    VecX = new Vector3D
                    {
                        X = connBeam.LcsSegmentMatrix.AxisX.DirectionX,
                        Y = connBeam.LcsSegmentMatrix.AxisX.DirectionY,
                        Z = connBeam.LcsSegmentMatrix.AxisX.DirectionZ
                    },
                    VecY = new Vector3D
                    {
                        X = connBeam.LcsSegmentMatrix.AxisY.DirectionX,
                        Y = connBeam.LcsSegmentMatrix.AxisY.DirectionY,
                        Z = connBeam.LcsSegmentMatrix.AxisY.DirectionZ
                    },
                    VecZ = new Vector3D
                    {
                        X = connBeam.LcsSegmentMatrix.AxisZ.DirectionX,
                        Y = connBeam.LcsSegmentMatrix.AxisZ.DirectionY,
                        Z = connBeam.LcsSegmentMatrix.AxisZ.DirectionZ
                    }
                };

                poline1.Segments.Add(new ReferenceElement(lineSegment1));

                // Both the begin and end cross-sections reference the same section object, so the
                // element has a constant section.
                element1d.RotationRx = connBeam.RotationX;
                element1d.CrossSectionBegin = new ReferenceElement(pSect);
                element1d.CrossSectionEnd = new ReferenceElement(pSect);
                openModel.Element1D.Add(element1d);
                member1D.Elements1D.Add(new ReferenceElement(element1d));

                openModel.Member1D.Add(member1D);
                // Connection members are added only when a connection point is passed. The
                // BeamData below is still built either way.
                if (connection != null)
                {
                    // Nahrajeme clen k prutovymu spoji
                    ConnectedMember conMem = new ConnectedMember
                    {
                        Id = member1D.Id,
                        MemberId = new ReferenceElement(member1D),
                        IsContinuous = connBeam.IsContinuous
                    };

                    connection.ConnectedMembers.Add(conMem);
                }

                bool beamMirrored = false;

                CrossSectionParameter cCMSP = pSect as CrossSectionParameter;
                // Rolled angles are flagged as mirrored about Y. All other sections keep MirrorY
                // false.
                if (cCMSP != null && cCMSP.CrossSectionType == CrossSectionType.RolledAngle)
                {
                    beamMirrored = true;
                }

                BeamData beamData = new BeamData
                {
                    Id = member1D.Id,
                    OriginalModelId = beam.Identifier.ID.ToString(),
                    IsAdded = false,
                    MirrorY = beamMirrored,
                    // HACK - from prototype - we don't know why
                    RefLineInCenterOfGravity = false,
                    AutoAddCutByWorkplane = true
                };

                CrossSectionParameter cssParam = pSect as CrossSectionParameter;
                // For a rolled T, any nonzero Dz switches the reference line to the centre of
                // gravity. This is the same nonzero offset that changed the Z eccentricity above.
                if (cssParam != null && cssParam.CrossSectionType == CrossSectionType.RolledT)
                {
                    if (beam.StartPointOffset.Dz > 0 || beam.StartPointOffset.Dz < 0)
                    {
                        // prototype code
                        beamData.RefLineInCenterOfGravity = true;
                    }
                }

                // to create connection at first
                if (connection != null && openModel.Connections.Count == 0)
                {
                    openModel.Connections.Add(new ConnectionData());
                }

                // need add beam cuts before notches
                if (conDescriptor.MainConnectionPoint != null)
                {
                    AddBeamCut(beamData, connBeam, conDescriptor);
                }

                // With no connection passed and no existing entry, the BeamData is built but not
                // stored anywhere.
                if (openModel.Connections.Count > 0)
                {
                    openModel.Connections[openModel.Connections.Count - 1].Beams ??= new List<BeamData>();
                    openModel.Connections[openModel.Connections.Count - 1].Beams.Add(beamData);
                }

                // Each rebar's parent and allocation element both point at this member. Its shape
                // gets the running counter as its Id before both are added to the model.
                List<RebarGeneral> rebars = ImportRebarFromBeam(openModel, beam);
                for (int i = 0; i < rebars.Count; i++)
                {
                    rebars[i].RebarParentElement = new ReferenceElement(member1D);
                    rebars[i].RebarAllocationElement = new ReferenceElement(member1D);

                    ++rebarElementCounter;
                    var rebarShape = rebars[i].RebarShape.Element as RebarShape;
                    rebarShape.Id = rebarElementCounter;
                    openModel.RebarShape.Add(rebarShape);
                    openModel.RebarGeneral.Add(rebars[i]);
                }
            }
        }

        /// <summary>
        /// Registers beams with a connection point after AddBeams has already created their members
        /// and nodes in this open model. A beam is added as a ConnectedMember only when its start
        /// node or its end node has the connection node's Id. Nodes are looked up, never created,
        /// so a centre-line end that maps to no existing node cannot match.
        /// </summary>
        public void AddBeamsToConnection(OpenModel openModel, SyneLin.OpenModel.Connection.ConnectionPoint connection, ConnectionDescriptor conDescriptor)
        {
            foreach (var connBeam in conDescriptor.Beams)
            {
                Beam beam = connBeam.Beam;

                // Uses the same ID mapping as AddBeams, so the Id finds the member created there.
                int beamIdent = ConversionMemberIdTable.GetPointId(beam.Identifier.ID.ToString());
                Member1D member1D = openModel.Member1D.FirstOrDefault(it => it.Id == beamIdent);

                ArrayList lines = beam.GetCenterLine(false);
                Point startingPoint = lines[0] as Point;
                Point endPoint = lines[lines.Count - 1] as Point;

                Point3D startNode = FindNodeInOpenModel(startingPoint, openModel);
                Point3D endNode = FindNodeInOpenModel(endPoint, openModel);

                bool add = false;
                if (startNode != null && connection.Node.Id == startNode.Id)
                {
                    add = true;
                }
                else if (endNode != null && connection.Node.Id == endNode.Id)
                {
                    add = true;
                }

                if (add)
                {
                    // Pridame prut do spoje - jestlize tam je pridany vuci tvz. hlavni uzel
                    if (connection != null)
                    {
                        // Nahrajeme clen k prutovymu spoji
                        ConnectedMember conMember = new ConnectedMember
                        {
                            Id = member1D.Id,
                            MemberId = new ReferenceElement(member1D),
                            IsContinuous = connBeam.IsContinuous
                        };

                        connection.ConnectedMembers.Add(conMember);
                    }
                }
            }
        }

        /// <summary>
        /// Turns each fitting plane of the beam into a cut on beamData. When the beam has no
        /// fittings and a nonzero X eccentricity, a single cut perpendicular to the beam direction
        /// is added instead. The caller runs this only when MainConnectionPoint is set, which the
        /// second branch relies on.
        /// </summary>
        private void AddBeamCut(BeamData beamData, BeamDescriptor beamDescriptor, ConnectionDescriptor conDescriptor)
        {
            // Counts the fittings, so that zero means no fitting cut was added.
            int i = 0;

            foreach (RelativeCutGeometry cutGeometry in beamDescriptor.Fittings)
            {
                i++;

                MediaVector3D normalVector = new MediaVector3D(cutGeometry.Normal.X, cutGeometry.Normal.Y, cutGeometry.Normal.Z);
                // The normal is scaled to unit length. Only the origin is scaled by 0.001, because
                // the direction does not depend on units.
                normalVector.Normalize();

                MediaPoint3D pointOnPlane = new MediaPoint3D
                {
                    X = cutGeometry.Origin.X * 0.001,
                    Y = cutGeometry.Origin.Y * 0.001,
                    Z = cutGeometry.Origin.Z * 0.001
                };

                Plane3D cuttingPlane = new Plane3D
                {
                    PointOnPlane = pointOnPlane,
                    NormalVector = normalVector
                };

                AddCutByWorkPlane(cuttingPlane, beamData);
            }

            // The fallback is skipped when IsZero reports EccentricityX as zero within a tolerance
            // of 1e-9.
            if (i == 0 && !GALVENO.Extension.IsZero(beamDescriptor.EccentricityX, 1e-9))
            {
                var mainConPoint = conDescriptor.MainConnectionPoint.ToMediaPoint();

                // The eccentricity is divided by 0.001 to bring it into model units before it is
                // added to the main point, and the sum is then scaled back by 0.001. For example,
                // EccentricityX 0.05, DirVect (1,0,0) and main point (1000,0,0) give (1050,0,0),
                // which becomes (1.05,0,0).
                var pointOnPlane = (beamDescriptor.EccentricityX * beamDescriptor.DirVect / 0.001) + mainConPoint;
                var pointOnPlaneM = new MediaPoint3D
                {
                    X = pointOnPlane.X * 0.001,
                    Y = pointOnPlane.Y * 0.001,
                    Z = pointOnPlane.Z * 0.001
                };
                var normalVector = new MediaVector3D
                {
                    X = beamDescriptor.DirVect.X,
                    Y = beamDescriptor.DirVect.Y,
                    Z = beamDescriptor.DirVect.Z
                };
                normalVector.Normalize();

                Plane3D cuttingPlane = new Plane3D
                {
                    PointOnPlane = pointOnPlaneM,
                    NormalVector = normalVector
                };

                AddCutByWorkPlane(cuttingPlane, beamData);
            }
        }

        /// <summary>
        /// Copies the plane's point and normal into open-model types and appends them to the beam's
        /// cut list. The list is created on the first cut.
        /// </summary>
        private void AddCutByWorkPlane(Plane3D cuttingPlane, BeamData beamData)
        {
            CutData cutData = new CutData();

            MediaPoint3D p = cuttingPlane.PointOnPlane;
            MediaVector3D v = cuttingPlane.NormalVector;

            cutData.PlanePoint = new Point3D { X = p.X, Y = p.Y, Z = p.Z };
            cutData.NormalVector = new Vector3D { X = v.X, Y = v.Y, Z = v.Z };

            beamData.Cuts ??= new List<CutData>();
            beamData.Cuts.Add(cutData);
        }

        /// <summary>
        /// For each notch, looks for both the notched part and the cutting part among the last
        /// connection's BeamData, matched by original model ID. This means AddBeams must already
        /// have filled that Beams list.
        /// </summary>
        public void AddBeamNotch(OpenModel openModel, SyneLin.OpenModel.Connection.ConnectionPoint connection, ConnectionDescriptor conDescriptor)
        {
            foreach (var beamNotch in conDescriptor.BeamNotches)
            {
                BeamData beamToCut =
                    openModel.Connections[openModel.Connections.Count - 1].Beams.Find(beam =>
                        beam.OriginalModelId == beamNotch.ModifiedObject.Identifier.ID.ToString());

                BeamData cuttingBeam = openModel.Connections[openModel.Connections.Count - 1].Beams.Find(beam =>
                    beam.OriginalModelId == beamNotch.CuttingPart.Identifier.ID.ToString());

                // When both parts are beams in the connection, the notch becomes a plane cut of
                // one beam by the other.
                if (beamToCut != null && cuttingBeam != null)
                {
                    openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams ??= new List<CutBeamByBeamData>();
                    openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData
                    {
                        CuttingObject = new ReferenceElement(cuttingBeam),
                        ModifiedObject = new ReferenceElement(beamToCut),
                        IsWeld = false,
                        Method = CutMethod.PlaneCut,
                        Orientation = CutOrientation.OnEdge
                        ,
                        PlaneOnCuttingObject = DistanceComparison.Auto
                    });
                }
                else
                {
                    // When the cutting part is not among the beams but is a contour plate, a plate
                    // is built from it and used as the cutting object.
                    if (beamToCut != null && beamNotch.CuttingPart is ContourPlate cuttingPlate)
                    {
                        // The new plate Id is one more than the Id of the last plate in the list,
                        // or 1 when there are no plates. For example, plates with Ids 1, 2 and 5,
                        // in that order, give 6.
                        var startIndex = (openModel.Connections[openModel.Connections.Count - 1].Plates == null
                                          || openModel.Connections[openModel.Connections.Count - 1].Plates.Count == 0)
                            ? 1
                            : openModel.Connections[openModel.Connections.Count - 1]
                                  .Plates[openModel.Connections[openModel.Connections.Count - 1].Plates.Count - 1]
                                  .Id
                              + 1;
                        PlateData cuttingPlateData = CreatePlateFromSolid(openModel, cuttingPlate, conDescriptor, ref startIndex);

                        // The plate is marked as a negative object, so it acts as a cutting
                        // volume.
                        cuttingPlateData.IsNegativeObject = true;

                        openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams ??= new List<CutBeamByBeamData>();
                        openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData
                        {
                            CuttingObject = new ReferenceElement(cuttingPlateData),
                            ModifiedObject = new ReferenceElement(beamToCut),
                            IsWeld = false,
                            Method = CutMethod.PlaneCut,
                            Orientation = CutOrientation.OnEdge
                            ,
                            PlaneOnCuttingObject = DistanceComparison.Auto
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Converts every bolt group in the descriptor into a BoltGrid on the last ConnectionData.
        /// This needs at least one connection entry to exist. Grids are numbered 1, 2, … within
        /// this call.
        /// </summary>
        public void AddBolts(OpenModel openModel, ConnectionDescriptor conDescriptor)
        {
            int nextBoltGridId = 1;

            foreach (BoltGroup boltGroup in conDescriptor.Bolts.Values)
            {
                Hashtable stringParamTable = new Hashtable();
                // The grade and assembly name come from the bolt group's string report properties.
                // When the grade is blank, the assembly name is used, and the result is then
                // normalized.
                boltGroup.GetStringReportProperties(BoltParamStringNames, ref stringParamTable);
                string boltGrade = (string)stringParamTable[BoltGradeKey];
                string boltAssemblyName = (string)stringParamTable[BoltAssemblyNameKey];
                if (string.IsNullOrWhiteSpace(boltGrade))
                {
                    boltGrade = boltAssemblyName;
                }

                boltGrade = ConvertToMprBoltGrade(boltGrade);

                Hashtable doubleParamTable = new Hashtable();
                boltGroup.GetDoubleReportProperties(BoltParamDoubleNames, ref doubleParamTable);

                // The bolt length and the diameter from the report properties are scaled by 0.001,
                // and the head, hole and nut sizes are derived from the diameter. For example,
                // diameter 0.020 gives head diameter 0.034, head height 0.012, bore hole 0.021 and
                // nut thickness 0.012.
                double boltLength = 0.001 * boltGroup.Length;
                double boltDiameter = 0.001 * (double)doubleParamTable[BoltDiameterKey];
                double boltHeadDiameter = 1.7 * boltDiameter;
                double boltDiagonalHeadDiameter = boltHeadDiameter;
                double boltHeadHeight = 0.6 * boltDiameter;
                double boltBoreHole = boltDiameter + 0.001;
                double boltNutThickness = 0.6 * boltDiameter;

                BoltGrid boltGrid = new BoltGrid
                {
                    Id = nextBoltGridId++,
                    ConnectedPartIds = new List<string>(),
                    Diameter = boltDiameter,
                    HeadDiameter = boltHeadDiameter,
                    DiagonalHeadDiameter = boltDiagonalHeadDiameter,
                    HeadHeight = boltHeadHeight,
                    BoreHole = boltBoreHole,
                    NutThickness = boltNutThickness,
                    AnchorLen = boltLength,
                    Material = boltGrade,
                    BoltAssemblyName = boltAssemblyName
                };

                CoordinateSystem cs = boltGroup.GetCoordinateSystem();

                MediaPoint3D vectorXStart = cs.Origin.ToMediaPoint();
                Tekla.Structures.Geometry3d.Vector vectorX = cs.AxisX;
                Tekla.Structures.Geometry3d.Vector vectorY = cs.AxisY;
                // The Z axis is the cross product of the group's X and Y axes, which makes it
                // perpendicular to both.
                Tekla.Structures.Geometry3d.Vector vectorZ = Tekla.Structures.Geometry3d.Vector.Cross(cs.AxisX, cs.AxisY);

                boltGrid.Origin = new Point3D
                {
                    X = vectorXStart.X * 0.001,
                    Y = vectorXStart.Y * 0.001,
                    Z = vectorXStart.Z * 0.001
                };

                boltGrid.AxisX = new Vector3D
                {
                    X = vectorX.X,
                    Y = vectorX.Y,
                    Z = vectorX.Z
                };
                boltGrid.AxisY = new Vector3D
                {
                    X = vectorY.X,
                    Y = vectorY.Y,
                    Z = vectorY.Z
                };
                boltGrid.AxisZ = new Vector3D
                {
                    X = vectorZ.X,
                    Y = vectorZ.Y,
                    Z = vectorZ.Z
                };

                // Only entries that are points are converted, each scaled by 0.001. Positions
                // stays null if there are none.
                foreach (var boltPosition in boltGroup.BoltPositions)
                {
                    if (boltPosition is Point tPoint)
                    {
                        boltGrid.Positions ??= new List<Point3D>();
                        boltGrid.Positions.Add(new Point3D
                        {
                            X = tPoint.X * 0.001,
                            Y = tPoint.Y * 0.001,
                            Z = tPoint.Z * 0.001
                        });
                    }
                }

                // The part bolted to comes first, then the part being bolted, then any extra
                // entries that are parts. All are stored as ID strings.
                int firstBoltPartId = boltGroup.PartToBoltTo.Identifier.ID;
                int secondBoltPartId = boltGroup.PartToBeBolted.Identifier.ID;

                boltGrid.ConnectedPartIds.Add(firstBoltPartId.ToString());
                boltGrid.ConnectedPartIds.Add(secondBoltPartId.ToString());

                if (boltGroup.OtherPartsToBolt != null)
                {
                    foreach (var boltPart in boltGroup.OtherPartsToBolt)
                    {
                        if (boltPart is Part otherBoltPart)
                        {
                            boltGrid.ConnectedPartIds.Add(otherBoltPart.Identifier.ID.ToString());
                        }
                    }
                }

                openModel.Connections[openModel.Connections.Count - 1].BoltGrids ??= new List<BoltGrid>();
                openModel.Connections[openModel.Connections.Count - 1].BoltGrids.Add(boltGrid);
            }
        }

        /// <summary>
        /// Returns the first known grade contained in the text, so "8.8 HV" becomes "8.8". A text
        /// with no known grade is returned unchanged. "A325M" and "A490M" are tested before "A325"
        /// and "A490", because the shorter strings would also match the longer ones.
        /// </summary>
        private static string ConvertToMprBoltGrade(string boltGrade)
        {
            if (boltGrade.Contains("4.6"))
            {
                boltGrade = "4.6";
            }
            else if (boltGrade.Contains("4.8"))
            {
                boltGrade = "4.8";
            }
            else if (boltGrade.Contains("5.6"))
            {
                boltGrade = "5.6";
            }
            else if (boltGrade.Contains("5.8"))
            {
                boltGrade = "5.8";
            }
            else if (boltGrade.Contains("8.8"))
            {
                boltGrade = "8.8";
            }
            else if (boltGrade.Contains("10.9"))
            {
                boltGrade = "10.9";
            }
            else if (boltGrade.Contains("A307"))
            {
                boltGrade = "A307";
            }
            else if (boltGrade.Contains("A325M"))
            {
                boltGrade = "A325M";
            }
            else if (boltGrade.Contains("A325"))
            {
                boltGrade = "A325";
            }
            else if (boltGrade.Contains("A490M"))
            {
                boltGrade = "A490M";
            }
            else if (boltGrade.Contains("A490"))
            {
                boltGrade = "A490";
            }

            return boltGrade;
        }


        /// <summary>
        /// Static, so a single list is shared by every instance for the process lifetime. It starts
        /// empty.
        /// </summary>
        public static List<RelationWeldBentPlate> relationWeldBentPlates { get; set; } = new();

        #region Convert beams, plates
        /// <summary>
        /// Returns the cross-section for the beam's profile and material in three steps. First it
        /// checks the cache keyed by the profile and material strings joined together. Next it
        /// looks for a section in the model with the same name whose material name matches.
        /// Otherwise it builds a new one with GetCrossSection. A found or built section is cached
        /// under that key, so later beams with the same pair get the same object.
        /// </summary>
        public CrossSection TeklaToIOM_CSS(OpenModel openStructModel, Beam beam)
        {
            string strProfName = beam.Profile.ProfileString;
            string strMatName = beam.Material.MaterialString;

            if (dictCrossSectionParameter.ContainsKey(strProfName + strMatName))
            {
                dictCrossSectionParameter.TryGetValue(strProfName + strMatName, out CrossSection crossSection);
                return crossSection;
            }
            else
            {
                if (openStructModel.CrossSection.Exists(x => x.Name == strProfName && CADApplicationBIM.GetCssMaterialName(openStructModel, x) == strMatName))
                {
                    CrossSection Css = openStructModel.CrossSection.Find(x => x.Name == strProfName && CADApplicationBIM.GetCssMaterialName(openStructModel, x) == strMatName);
                    dictCrossSectionParameter.Add(strProfName + strMatName, Css);
                    return Css;
                }
                else
                {
                    CrossSection pCss = GetCrossSection(openStructModel, beam);

                    // Only cold-formed general and parametric sections are added to the model's
                    // section list. Any other section type is still cached and returned, but it is
                    // not added.
                    if (pCss is CrossSectionGeneralColdFormed CssGCss)
                    {
                        openStructModel.CrossSection.Add(CssGCss);
                    }
                    else
                    {
                        if (pCss is CrossSectionParameter CssParam)
                        {
                            openStructModel.CrossSection.Add(CssParam);
                        }
                    }


                    dictCrossSectionParameter.Add(strProfName + strMatName, pCss);
                    return pCss;
                }
            }
        }
        #endregion
    }
}
