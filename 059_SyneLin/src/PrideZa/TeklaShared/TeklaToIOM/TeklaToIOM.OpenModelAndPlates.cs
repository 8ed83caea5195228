/*
 * Converts selected Tekla objects into an open model. It creates the model, registers nodes in
 * metres, builds connection points, and fills connections with beams, plates, folded plates,
 * notches, bolts and welds. Tekla lengths arrive in millimetres and are multiplied by 0.001
 * throughout. AddConnectionToOpenModel builds one connection for a selection, while
 * AddMemberToOpenModel adds beams first and then one connection point per node. Shared converter
 * state includes CssId, CountryCode and the point and selection id tables. Plates, folded plates
 * and notch cuts are written into the last entry of openModel.Connections, so that entry must
 * exist before they are added.
 */
using Teklas = global::Tekla.Structures.Model;

using CI.Geometry3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using PrideZa.Tekla;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Tools.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using Beam = global::Tekla.Structures.Model.Beam;
using LibraryProfileItem = global::Tekla.Structures.Catalogs.LibraryProfileItem;
using G3d = global::Tekla.Structures.Geometry3d;
using ProfileItem = global::Tekla.Structures.Catalogs.ProfileItem;
using ParametricProfileItem = global::Tekla.Structures.Catalogs.ParametricProfileItem;
using ProfileItemParameter = global::Tekla.Structures.Catalogs.ProfileItemParameter;
using CrossSection = SyneLin.OpenModel.CrossSection.CrossSection;
using CrossSectionParameter = SyneLin.OpenModel.CrossSection.CrossSectionParameter;
using CrossSectionFactory = SyneLin.OpenModel.CrossSection.CrossSectionFactory;
using StringBuilder = System.Text.StringBuilder;
using CultureInfo = System.Globalization.CultureInfo;
using Point2D = SyneLin.OpenModel.Geometry2D.Point2D;
using Point3D = SyneLin.OpenModel.Geometry3D.Point3D;
using Vector3D = SyneLin.OpenModel.Geometry3D.Vector3D;

namespace PrideZa.TeklaShared.TeklaToIOM
{
    public partial class TeklaToIOM
    {
        /// <summary>
        /// Builds a TARC cross-section from four catalog parameters read by position (0 to 3),
        /// converting each from mm to m. dWidth and dHeight are passed by ref, so a dimension that
        /// no parameter sets keeps the caller's value. The wall thickness comes from the third
        /// parameter and the flange thickness from the fourth.
        /// </summary>
        private CrossSection ConvertParamTarcProfile(LibraryProfileItem profileItem, Hashtable cssProperties, Material mat, ParametricProfileItem paramProfileItem, ProfileItem.ProfileItemSubTypeEnum paramProfItemSubType, ref double dWidth, ref double dHeight)
        {
            // CssId is read and then incremented, so each cross-section built by this converter
            // gets the next id.
            CrossSectionParameter crossSectionParameter = new CrossSectionParameter
            {
                Id = CssId++,
                Material = new ReferenceElement(mat),
                Name = profileItem.ProfileName,
            };
            //Extraction from tekla properties
            //Tekla returns values in mm
            ProfileItemParameter twebT = (paramProfileItem.aProfileItemParameters[0] as ProfileItemParameter);
            // The second parameter is tested against WidthKey below to decide whether it sets the
            // width or the height.
            ProfileItemParameter wtop1 = (paramProfileItem.aProfileItemParameters[1] as ProfileItemParameter);
            // The third parameter supplies the web thickness used as dTwebT.
            ProfileItemParameter twmid = (paramProfileItem.aProfileItemParameters[2] as ProfileItemParameter);
            // The fourth parameter supplies the bottom flange thickness, which is also subtracted
            // twice from a height read from the second parameter.
            ProfileItemParameter tfbot = (paramProfileItem.aProfileItemParameters[3] as ProfileItemParameter);

            //Moving to m scale
            double dTwebT = Convert.ToDouble(twmid.Value) * 0.001;
            // Example: a value of 10 mm becomes 0.01 m.
            double dTfbot = Convert.ToDouble(tfbot.Value) * 0.001;

            // The first parameter sets the height only when its property name equals HeightKey;
            // any other name makes it the width.
            if (twebT.Property == HeightKey)
                dHeight = Convert.ToDouble(twebT.Value) * 0.001;
            else
                dWidth = Convert.ToDouble(twebT.Value) * 0.001;

            // When the second parameter is not WidthKey it is read as a total height, which
            // replaces any height set by the first parameter.
            if (wtop1.Property == WidthKey)
                dWidth = Convert.ToDouble(wtop1.Value) * 0.001;
            else
            {
                // Example: a parameter of 300 mm with a 10 mm flange gives 0.3 - 2 × 0.01 = 0.28
                // m, the height between the flanges.
                dHeight = Convert.ToDouble(wtop1.Value) * 0.001;
                dHeight = dHeight - dTfbot * 2d;
            }
            // The five trailing 0.00001 m values are passed as near-zero radii or offsets, so the
            // section keeps sharp corners.
            CrossSectionFactory.FillCssTarc(crossSectionParameter, dWidth, dHeight, dTwebT, dTfbot, 0.00001, 0.00001, 0.00001, 0.00001, 0.00001);
            // The CrossSectionParameter is returned as the CrossSection result.
            return crossSectionParameter;
        }

        /// <summary>
        /// For information about the C beam profile
        /// </summary>
        /// <param name="height">Height of beam</param>
        /// <param name="widthT">Width of beam top</param>
        /// <param name="widthB">Width of beam bottom</param>
        /// <param name="thickness">Thickness of beam</param>
        /// <param name="lipT">Lip of beam top part</param>
        /// <param name="lipB">Lip of beam bottom part</param>
        public static Region2D CreateCenterline_CC(double height, double widthT, double widthB, double thickness, double lipT, double lipB)
        {
            // The centreline runs half a thickness inside each outer face. It starts at the tip of
            // the top lip, goes to the top outer corner, across the top to the web, down the web,
            // across the bottom, and up to the tip of the bottom lip. Example: height 0.2, widthT
            // 0.08, thickness 0.004 and lipT 0.02 give a start of (0.078, 0.18) and a second point
            // of (0.078, 0.198).
            PolyLine2D polylineCenter = new PolyLine2D
            {
                StartPoint = new Point2D { X = widthT - thickness * 0.5, Y = height - lipT },
                Segments =
                {
                    new global::SyneLin.OpenModel.Geometry2D.LineSegment2D { EndPoint = new Point2D { X = widthT - thickness*0.5, Y = height - thickness*0.5 } },
                    new global::SyneLin.OpenModel.Geometry2D.LineSegment2D { EndPoint = new Point2D { X = thickness * 0.5, Y = height - thickness*0.5 } },
                    new global::SyneLin.OpenModel.Geometry2D.LineSegment2D { EndPoint = new Point2D { X = thickness * 0.5, Y = thickness*0.5 } },
                    new global::SyneLin.OpenModel.Geometry2D.LineSegment2D { EndPoint = new Point2D { X = widthB - thickness * 0.5, Y = thickness*0.5 } },
                    new global::SyneLin.OpenModel.Geometry2D.LineSegment2D { EndPoint = new Point2D { X = widthB - thickness * 0.5, Y = lipB } }
                }
            };
            // The open polyline becomes the region outline, with no openings.
            return new Region2D
            {
                Outline = polylineCenter
            };
        }

        /// <summary>
        /// Create an PrideZa open model
        /// </summary>
        /// <param name="countryCode"></param>
        /// <returns></returns>
        public OpenModel CreateIDEAOpenModel(CountryCode countryCode)
        {
            // The country code is kept on the converter as well as in the model settings, so later
            // conversions can read it.
            CountryCode = countryCode;
            // The conversion table is set to NoUsed, so cross-sections are taken as built here
            // rather than mapped through a table.
            var openModel = new OpenModel
            {
                OriginSettings = new OriginSettings
                {
                    CrossSectionConversionTable = CrossSectionConversionTable.NoUsed,
                    CountryCode = countryCode
                }
            };
            return openModel;
        }

        /// <summary>
        /// Add bone connection to the IDEA open model
        /// </summary>
        /// <param name="teklaSelection"></param>
        /// <returns></returns>
        public void AddConnectionToOpenModel(OpenModel openModel, SelectedItemsInTS teklaSelection, ConnectionDescriptor connectionDescriptor)
        {
            // The connection point is filled first and only added to the model after AddBeams has
            // received it.
            ConnectionPoint conPoint = new ConnectionPoint();

            // An existing node within 1 mm on every axis is reused, so connections at the same
            // location share one node.
            var node = AddNodeToOpenModel(teklaSelection.ConnectionPoint, openModel);
            conPoint.Node = new ReferenceElement(node);
            // Beam identifiers are collected and sorted, so the same set of beams gives the same
            // key in any selection order. Example: beams 7 and 12 sort as strings to "12-7".
            List<string> strList = new List<string>();
            foreach (Teklas.Beam beam in teklaSelection.SelectedBeams)
            {
                strList.Add(beam.Identifier.ToString());
            }

            strList.Sort();
            // The selection table turns the joined key into a stable point id, so the connection
            // id also names the connection.
            conPoint.Id = ConversionSelectionIdTable.GetPointId(String.Join("-", strList));
            conPoint.Name = string.Format("Conn-{0}", conPoint.Id);

            // A ConnectionData entry is appended before any parts are added, because the later
            // steps write into the last entry of Connections.
            openModel.Connections.Add(new ConnectionData
            {
                ConenctionPointId = conPoint.Id,
            });

            // Beams are added before the plates and notches, which look up beams in the last
            // connection by their original model id.
            AddBeams(openModel, conPoint, connectionDescriptor);
            openModel.AddObject(conPoint);

            // Additional beams, plates, notches and folded plates follow the main beams, in that
            // order.
            AddAddedBeamsInConnection(openModel, connectionDescriptor);
            AddPlates(openModel, connectionDescriptor);
            AddBeamNotch(openModel, conPoint, connectionDescriptor);
            AddFoldedPlates(openModel, connectionDescriptor);

            // Bolts and welds are added last, once all beams and plates of the connection are in
            // the model.
            AddBolts(openModel, connectionDescriptor);
            AddWelds(openModel, connectionDescriptor);
        }

        /// <summary>
        /// Add member to the IDEA open model
        /// </summary>
        /// <param name="teklaSelection"></param>
        /// <returns></returns>
        public void AddMemberToOpenModel(OpenModel openModel, SelectedItemsInTS teklaSelection)
        {
            // The factory builds a descriptor around the selection's connection point, which is
            // used only for adding the beams.
            var connectionDescriptorFactory = new ConnectionDescriptorFactory();
            var conDescriptor = connectionDescriptorFactory.Create(teklaSelection.ConnectionPoint, teklaSelection.SelectedBeams, teklaSelection.ConnectionParts);
            // A null connection point is passed, so the beams are added without being tied to a
            // connection.
            AddBeams(openModel, null, conDescriptor);

            // Each node in the model after the beams are added gets its own connection point.
            foreach (var node in openModel.Point3D)
            {
                // Node coordinates are converted back from m to mm, because the descriptor factory
                // works in Tekla units.
                var teklaNode = new G3d.Point(node.X * 1000, node.Y * 1000, node.Z * 1000);
                // A new descriptor is built for each node, so each connection collects only the
                // parts around that node.
                conDescriptor = connectionDescriptorFactory.Create(teklaNode, teklaSelection.SelectedBeams, teklaSelection.ConnectionParts);
                ConnectionPoint conPoint = new ConnectionPoint();
                conPoint.Node = new ReferenceElement(node);

                // The connection point reuses the node id, so connection and node ids match one to
                // one here.
                conPoint.Id = node.Id;
                conPoint.Name = string.Format("Conn-{0}", conPoint.Id);

                openModel.AddObject(conPoint);

                // Beams are attached to this connection point, then its additional beams and
                // plates are added.
                AddBeamsToConnection(openModel, conPoint, conDescriptor);

                AddAddedBeamsInConnection(openModel, conDescriptor);
                AddPlates(openModel, conDescriptor);
            }
        }

        /// <summary>
        /// Add node to the IDEA open model
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="openStructModel"></param>
        /// <returns></returns>
        public Point3D AddNodeToOpenModel(G3d.Point point1, OpenModel openStructModel)
        {
            // The key is the three mm coordinates formatted with numberFormat in invariant culture
            // and concatenated. The id is fetched before the lookup below, so the table is queried
            // even when an existing node is returned.
            int pointId = ConversionPointIdTable.GetPointId(point1.X.ToString(numberFormat, CultureInfo.InvariantCulture) + point1.Y.ToString(numberFormat, CultureInfo.InvariantCulture) + point1.Z.ToString(numberFormat, CultureInfo.InvariantCulture));
            // A node matches when each coordinate differs by at most 0.001 m. Example: an input of
            // (1000.5, 2000, 0) mm matches an existing node at (1.0, 2.0, 0.0) m.
            var node = openStructModel.Point3D.Find(c => IsEqual(c.X, point1.X * 0.001, 0.001) && IsEqual(c.Y, point1.Y * 0.001, 0.001) && IsEqual(c.Z, point1.Z * 0.001, 0.001));
            if (node != null)
                return node;

            // A new node stores metres and uses the table id as both its Id and its Name.
            Point3D point = new Point3D
            {
                X = point1.X * 0.001,
                Y = point1.Y * 0.001,
                Z = point1.Z * 0.001,
                Id = pointId,
                Name = pointId.ToString()
            };

            openStructModel.Point3D.Add(point);
            return point;
        }

        /// <summary>
        /// Uses the same 1 mm match as AddNodeToOpenModel, but returns null instead of adding a
        /// node when there is no match.
        /// </summary>
        private Point3D FindNodeInOpenModel(G3d.Point point1, OpenModel openStructModel, int id = 0)
        {
            var node = openStructModel.Point3D.Find(c => IsEqual(c.X, point1.X * 0.001, 0.001) && IsEqual(c.Y, point1.Y * 0.001, 0.001) && IsEqual(c.Z, point1.Z * 0.001, 0.001));
            if (node != null)
                return node;

            return null;
        }

        public static bool IsEqual(double leftValue, double rightValue, double tolerance = 1e-10)
        {
            // Infinities of the same sign count as equal, because their difference is NaN and the
            // tolerance test would fail.
            if ((double.IsPositiveInfinity(leftValue) && double.IsPositiveInfinity(rightValue))
                || (double.IsNegativeInfinity(leftValue) && double.IsNegativeInfinity(rightValue)))
            {
                return true;
            }
            // Any NaN input makes this comparison false. The default tolerance is 1e-10 unless the
            // caller gives one.
            return Math.Abs(leftValue - rightValue) <= tolerance;
        }

        /// <summary>
        /// Add folded plates of the connection.
        /// </summary>
        /// <param name="openModel"></param>
        /// <param name="conDescriptor"></param>
        public void AddFoldedPlates(OpenModel openModel, ConnectionDescriptor conDescriptor)
        {
            // The plate counter runs across every bent plate in this call, so plate ids stay
            // unique among the folded plates added here.
            int pltId = 1;
            foreach (Teklas.BentPlate bentPlate in conDescriptor.BentPlates)
            {
                FoldedPlateData foldedPlateData = new FoldedPlateData()
                {
                    Bends = new List<BendData>(),
                    Plates = new List<PlateData>()
                };

                // Geometry nodes are read in order, so plates and bends alternate as they appear
                // along the bent plate.
                var geometryEnumerator = bentPlate.Geometry.GetGeometryEnumerator();

                while (geometryEnumerator.MoveNext())
                {
                    if (geometryEnumerator.Current != null)
                    {
                        // A flat polygon becomes a plate with the current id, and the counter then
                        // advances.
                        if (geometryEnumerator.Current.GeometryNode is Teklas.PolygonNode)
                        {
                            var polygon = geometryEnumerator.Current.GeometryNode as Teklas.PolygonNode;
                            PlateData plateData = GetPlateDataFromPolygon(polygon, bentPlate, openModel, pltId);
                            pltId++;
                            foldedPlateData.Plates.Add(plateData);
                        }
                        else if (geometryEnumerator.Current.GeometryNode is Teklas.CylindricalSurfaceNode)
                        {
                            // A bend links the plate before it (pltId - 1) to the next one
                            // (pltId). Example: plate, bend, plate gives plates 1 and 2 and a bend
                            // from 1 to 2. This relies on the next polygon taking the id pltId.
                            var cylinder = geometryEnumerator.Current.GeometryNode as Teklas.CylindricalSurfaceNode;
                            BendData bendData = new BendData
                            {
                                Plate1Id = pltId - 1,
                                Plate2Id = pltId,
                                Radius = cylinder.Surface.Radius * 0.001,
                                Point1OfSideBoundary1 = new SyneLin.OpenModel.Geometry3D.Point3D()
                                {
                                    X = cylinder.Surface.SideBoundary1.Point1.X * 0.001,
                                    Y = cylinder.Surface.SideBoundary1.Point1.Y * 0.001,
                                    Z = cylinder.Surface.SideBoundary1.Point1.Z * 0.001
                                },
                                Point2OfSideBoundary1 = new SyneLin.OpenModel.Geometry3D.Point3D()
                                {
                                    X = cylinder.Surface.SideBoundary1.Point2.X * 0.001,
                                    Y = cylinder.Surface.SideBoundary1.Point2.Y * 0.001,
                                    Z = cylinder.Surface.SideBoundary1.Point2.Z * 0.001
                                },
                                Point1OfSideBoundary2 = new SyneLin.OpenModel.Geometry3D.Point3D()
                                {
                                    X = cylinder.Surface.SideBoundary2.Point1.X * 0.001,
                                    Y = cylinder.Surface.SideBoundary2.Point1.Y * 0.001,
                                    Z = cylinder.Surface.SideBoundary2.Point1.Z * 0.001
                                },
                                Point2OfSideBoundary2 = new SyneLin.OpenModel.Geometry3D.Point3D()
                                {
                                    X = cylinder.Surface.SideBoundary2.Point2.X * 0.001,
                                    Y = cylinder.Surface.SideBoundary2.Point2.Y * 0.001,
                                    Z = cylinder.Surface.SideBoundary2.Point2.Z * 0.001
                                },
                                EndFaceNormal1 = new SyneLin.OpenModel.Geometry3D.Vector3D()
                                {
                                    X = cylinder.Surface.EndFaceNormal1.X,
                                    Y = cylinder.Surface.EndFaceNormal1.Y,
                                    Z = cylinder.Surface.EndFaceNormal1.Z
                                }
                            };
                            foldedPlateData.Bends.Add(bendData);
                        }
                    }
                }
                // An empty ConnectionData is created when none exists, so the folded plate always
                // has a connection to go into.
                if (openModel.Connections.Count == 0)
                    openModel.Connections.Add(new ConnectionData());
                // The FoldedPlates list of the last connection is created on first use.
                openModel.Connections[openModel.Connections.Count - 1].FoldedPlates ??= new List<FoldedPlateData>();
                openModel.Connections[openModel.Connections.Count - 1].FoldedPlates.Add(foldedPlateData);
            }
        }

        /// <summary>
        /// Describes one flat face of a bent plate. It sets a local system with its origin at the
        /// first contour point, Y along the first edge and Z normal to the first two edges. The
        /// outline is written in local X and Y as a path string. At least three contour points are
        /// needed for indices 0 to 2.
        /// </summary>
        private PlateData GetPlateDataFromPolygon(Teklas.PolygonNode node, Teklas.BentPlate bentPlate, OpenModel openModel, int pltId)
        {
            var mat = GetMaterial2(openModel, bentPlate.Material);

            Hashtable paramValues = new Hashtable();
            // The thickness is read from the report property stored under WidthKey, in mm, and
            // converted to m.
            bentPlate.GetDoubleReportProperties(PltThickness_ParamNames, ref paramValues);
            var pltData = new PlateData
            {
                Thickness = (double)paramValues[WidthKey] * 0.001,
                Id = pltId,
                Material = mat.Name,
                OriginalModelId = pltId.ToString(),
                Region = ""
            };

            // Contour points are converted to WPF points but are still in mm at this stage.
            var polygonPoints = new List<System.Windows.Media.Media3D.Point3D>();
            foreach (Teklas.ContourPoint p in node.Contour.ContourPoints)
            {
                polygonPoints.Add(p.ToMediaPoint());
            }
            // The origin is the first contour point, converted to m.
            System.Windows.Media.Media3D.Point3D startPoint = (System.Windows.Media.Media3D.Point3D)(new System.Windows.Media.Media3D.Vector3D(polygonPoints[0].X, polygonPoints[0].Y, polygonPoints[0].Z) * 0.001);

            // Y follows the first edge. Scaling before Normalize does not change the direction.
            System.Windows.Media.Media3D.Vector3D YAxis = polygonPoints[1] - polygonPoints[0];
            YAxis *= 0.001;
            YAxis.Normalize();
            CI.Geometry3D.Vector3D ciYAxis = YAxis.ToIndoVector3D();

            System.Windows.Media.Media3D.Vector3D edgeFromPoints = polygonPoints[1] - polygonPoints[0];
            System.Windows.Media.Media3D.Vector3D edgeFromPoints1 = polygonPoints[2] - polygonPoints[1];
            System.Windows.Media.Media3D.Vector3D calculatedNormal = new System.Windows.Media.Media3D.Vector3D();
            // The normal is the cross product of the first two edges. When those edges are
            // collinear it is zero, and the second edge is used instead.
            calculatedNormal = System.Windows.Media.Media3D.Vector3D.CrossProduct(edgeFromPoints, edgeFromPoints1);
            if (calculatedNormal.Length == 0)
                calculatedNormal = edgeFromPoints1;

            System.Windows.Media.Media3D.Vector3D ZAxis = calculatedNormal;
            ZAxis *= 0.001;
            ZAxis.Normalize();
            CI.Geometry3D.Vector3D ciZAxis = ZAxis.ToIndoVector3D();
            // The X axis comes from the CI vector * operator applied to Z and Y, completing the
            // axis set stored on the plate.
            CI.Geometry3D.Vector3D ciXAxis = ciZAxis * ciYAxis;

            CI.Geometry3D.Matrix44 newCs = new Matrix44(startPoint, ciXAxis, ciYAxis, ciZAxis);
            pltData.Origin = new Point3D() { X = startPoint.X, Y = startPoint.Y, Z = startPoint.Z };
            pltData.AxisX = new Vector3D() { X = ciXAxis.DirectionX, Y = ciXAxis.DirectionY, Z = ciXAxis.DirectionZ };
            pltData.AxisY = new Vector3D() { X = ciYAxis.DirectionX, Y = ciYAxis.DirectionY, Z = ciYAxis.DirectionZ };
            pltData.AxisZ = new Vector3D() { X = ciZAxis.DirectionX, Y = ciZAxis.DirectionY, Z = ciZAxis.DirectionZ };

            System.Windows.Media.Media3D.Point3D point1 = new System.Windows.Media.Media3D.Point3D
            {
                X = polygonPoints[0].X * 0.001,
                Y = polygonPoints[0].Y * 0.001,
                Z = polygonPoints[0].Z * 0.001

            };
            // The first point is the origin, so it starts the path in local coordinates.
            var tr = newCs.TransformToLCS(point1);

            StringBuilder sb = new StringBuilder();
            System.Windows.Point pnt1 = new System.Windows.Point(tr.X, tr.Y);

            // The outline is a path of "M x y" followed by " L x y" per point. Up to ten decimals
            // are written in invariant culture so that '.' is always the decimal separator.
            // Example: "M 0 0 L 0.2 0 L 0.2 0.1".
            sb.AppendFormat("M {0} {1}", pnt1.X.ToString("0.##########", CultureInfo.InvariantCulture), pnt1.Y.ToString("0.##########", CultureInfo.InvariantCulture));

            for (int i = 1; i < polygonPoints.Count; i++)
            {
                System.Windows.Media.Media3D.Point3D pntt = new System.Windows.Media.Media3D.Point3D
                {
                    X = polygonPoints[i].X * 0.001,
                    Y = polygonPoints[i].Y * 0.001,
                    Z = polygonPoints[i].Z * 0.001

                };
                // Only local X and Y are kept, as the points lie in the plate plane defined by Z.
                var trr = newCs.TransformToLCS(pntt);
                var pnt = new System.Windows.Point(trr.X, trr.Y);
                sb.AppendFormat(" L {0} {1}", pnt.X.ToString("0.##########", CultureInfo.InvariantCulture), pnt.Y.ToString("0.##########", CultureInfo.InvariantCulture));
            }
            pltData.Region = sb.ToString();
            
            return pltData;
        }

        /// <summary>
        /// Add plate that are not Tekla profiles.
        /// </summary>
        /// <param name="openModel"></param>
        /// <param name="conDescriptor"></param>
        public void AddPlates(OpenModel openModel, ConnectionDescriptor conDescriptor)
        {
            // pltId is passed by ref to every part, so plate ids keep increasing across all parts
            // in this call.
            int pltId = 1;
            var additionalParts = conDescriptor.Parts;
            // Beams, poly beams and contour plates are handled, and any other part type is
            // skipped.
            foreach (var aditionalPart in additionalParts)
            {
                Teklas.Beam beam = aditionalPart as Teklas.Beam;
                if (beam != null)
                {
                    // Exceptions are caught per part, so a failure affects only that part and the
                    // loop continues with the next.
                    try
                    {
                        AddBeamPart(openModel, beam, conDescriptor, ref pltId);
                    }
                    catch (Exception)
                    {
                    }
                    continue;
                }
                Teklas.PolyBeam polyBeam = aditionalPart as Teklas.PolyBeam;
                if (polyBeam != null)
                {
                    try
                    {
                        AddBeamPart(openModel, polyBeam, conDescriptor, ref pltId);
                    }
                    catch (Exception)
                    {
                    }
                    continue;
                }
                Teklas.ContourPlate contourPlate = aditionalPart as Teklas.ContourPlate;
                if (contourPlate != null)
                {
                    try
                    {
                        CreatePlateFromSolid(openModel, contourPlate, conDescriptor, ref pltId);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void AddBeamPart(OpenModel openModel, Beam beam, ConnectionDescriptor descriptor, ref int pltId)
        {
            LibraryProfileItem profileItem = new LibraryProfileItem();
            string str = beam.Profile.ProfileString;
            // The profile string is looked up in the catalog to find its type.
            profileItem.Select(str);
            // We need to skip the profiles present in the database, because we take that as UB+HEA+...
            if (profileItem.ProfileItemType == ProfileItem.ProfileItemTypeEnum.PROFILETYPE_PARAMETRIC)
            {
                // Only parametric profiles are turned into plates. CreatePlateFromSolid advances
                // pltId.
                PlateData plateData = CreatePlateFromSolid(openModel, beam, descriptor, ref pltId);
                // The last notch whose cutting part is this beam is used, if there is more than
                // one.
                NotchInBeamDescriptor foundNotch = descriptor.BeamNotches.FindLast((NotchInBeamDescriptor x) => x.CuttingPart.Identifier == beam.Identifier);

                if (foundNotch != null)
                {
                    // The notched beam is searched in the last connection by matching its Tekla
                    // identifier against OriginalModelId.
                    BeamData cutBeam = openModel.Connections[openModel.Connections.Count - 1].Beams.FindLast((BeamData b) => b.OriginalModelId == foundNotch.ModifiedObject.Identifier.ToString());

                    if (cutBeam != null)
                    {
                        // The plate becomes a negative object and is recorded as a surface cut on
                        // that beam without a weld.
                        plateData.IsNegativeObject = true;
                        openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams ??= new List<CutBeamByBeamData>();
                        openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                        {
                            CuttingObject = new ReferenceElement(plateData),
                            ModifiedObject = new ReferenceElement(cutBeam),
                            IsWeld = false,
                            Method = CutMethod.Surface,
                            Orientation = CutOrientation.Parallel,
                            PlaneOnCuttingObject = DistanceComparison.Closer
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same steps as the Beam overload, applied to a poly beam's profile and
        /// identifier.
        /// </summary>
        private void AddBeamPart(OpenModel openModel, Teklas.PolyBeam beam, ConnectionDescriptor descriptor, ref int pltId)
        {
            LibraryProfileItem profileItem = new LibraryProfileItem();
            string str = beam.Profile.ProfileString;
            profileItem.Select(str);
            // We need to skip the profiles present in the database, because we take that as UB+HEA+...
            if (profileItem.ProfileItemType == ProfileItem.ProfileItemTypeEnum.PROFILETYPE_PARAMETRIC)
            {
                // The plate is created from the poly beam's solid, and the counter advances.
                PlateData plateData = CreatePlateFromSolid(openModel, beam, descriptor, ref pltId);
                NotchInBeamDescriptor foundNotch = descriptor.BeamNotches.FindLast((NotchInBeamDescriptor x) => x.CuttingPart.Identifier == beam.Identifier);

                if (foundNotch != null)
                {
                    // A notch is recorded only when the notched beam is already present in the
                    // last connection.
                    BeamData cutBeam = openModel.Connections[openModel.Connections.Count - 1].Beams.FindLast((BeamData b) => b.OriginalModelId == foundNotch.ModifiedObject.Identifier.ToString());

                    if (cutBeam != null)
                    {
                        // The plate is marked negative and the CutBeamByBeams list is created on
                        // first use before the cut is appended.
                        plateData.IsNegativeObject = true;
                        openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams ??= new List<CutBeamByBeamData>();
                        openModel.Connections[openModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                        {
                            CuttingObject = new ReferenceElement(plateData),
                            ModifiedObject = new ReferenceElement(cutBeam),
                            IsWeld = false,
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
