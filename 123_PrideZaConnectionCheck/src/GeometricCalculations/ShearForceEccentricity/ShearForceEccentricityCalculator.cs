using CI.Common;
using CI.Geometry2D;
using CI.Geometry2D.Geom2DDebug;
using CI.Geometry3D;
using CI.SceneDrw2D;
using CI.ServiceTypes;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.GeometricCalculations.ShearForceEccentricity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace PrideZa.ConnectionCheck.GeometricCalculations.ShearForceEccentricity
{
    /// <summary>
    /// Works per concrete block edge: splits the grid shear over the anchors, keeps anchors whose
    /// resulting force points at that edge, and turns the torsion share into an eccentricity capped
    /// by anchor spacing.
    /// </summary>
    public class ShearForceEccentricityCalculator
    {
        //thickness
        const double th = 0.005;

        //scale
        const double sc = 0.0001;

        GridGeometry anchorGridGeom { get; set; }

        IConcreteBlock concreteBlock { get; set; }

        int loadCaseId { get; set; }

        public IDictionary<ISegment3D, double> AvcAreas { get; set; }

        Matrix44 rightHandedAnchorGridLcs { get; set; }

        /// <summary>
        /// Shear force eccentricities calculations for direction normal to loaded edge. Not a deep analysis.
        /// Eccentricities are calculated only for those groups where anchor spacing is smaller than three times the concrete edge distance in normal direction.
        ///  (4.9) Part 4-2 CBFEM Reference Manual
        /// </summary>
        public ShearForceEccentricityCalculator(GridGeometry anchorGridGeom, IConcreteBlock concreteBlock, int loadCaseId)
        {
            this.anchorGridGeom = anchorGridGeom;
            this.concreteBlock = concreteBlock;
            this.loadCaseId = loadCaseId;

            AvcAreas = new Dictionary<ISegment3D, double>();

            //set anchor grid right handed lcs
            SetAnchorGridLCS(anchorGridGeom.anchorGrid.LCS);

            // Runs after the LCS is set, because the center point is built from anchor positions
            // transformed through the right-handed grid LCS.
            this.anchorGridGeom.GridCenterPoint = CalculateAnchorGroupCenterPointMainCS(anchorGridGeom.ListOfAnchorGeoms);
        }

        //Anchor grid can be left handed(!), we need to flip its z axis if it is.
        private void SetAnchorGridLCS(IMatrix44 lcs)
        {
            this.rightHandedAnchorGridLcs = new Matrix44(lcs);
            // Flipping only Z turns a left-handed frame right-handed; it also flips a frame that
            // was already right-handed, so this assumes the grid LCS is always left-handed.
            this.rightHandedAnchorGridLcs.AxisZ = -rightHandedAnchorGridLcs.AxisZ;
        }

        /// <summary>
        /// All returned variables are in respect to main (concrete block) LCS.
        /// </summary>
        public IDictionary<ISegment3D, double> CalculateEccentricities()
        {
            IDictionary<int, double> anchorDistances;
            // Reads GridCenterPoint, which the constructor has already filled; the per-anchor
            // distances are collected but not used further here.
            double totalRSquaredSum = GetSumOfSquaredDistancesFromGridCenter(this.anchorGridGeom, out anchorDistances);

            IDictionary<ISegment3D, double> avcSegmentToEccValueMap = new Dictionary<ISegment3D, double>();

            if (!anchorGridGeom.gridIntegralForces.TryGetValue(this.loadCaseId, out InternalForce ifGrid))
            {
                //no force
                return avcSegmentToEccValueMap;
            }

            // Grid Qz is placed on local X and Qy on local Y before both are moved to the main CS.
            Vector3D forcesVector = new Vector3D(ifGrid.Qz, 0, 0);
            Vector3D momentsVector = new Vector3D(0, ifGrid.Qy, 0);

            //transform these vectors from grid lcs to main lcs
            IMatrix44 basePlateLcs = anchorGridGeom.ListOfAnchorGeoms.First().AnchorGrid.BasePlate.LCS;
            forcesVector = TransformToMainCS(forcesVector, basePlateLcs);
            momentsVector = TransformToMainCS(momentsVector, basePlateLcs);

            Vector3D referenceN = new Vector3D(1, 0, 0);
            // Mx is summed in grid local coordinates, unlike the main-CS vectors above.
            double Mx = CalculateMxLCS(this.loadCaseId);

            IPoint3D gridOriginMainCS = anchorGridGeom.ListOfAnchorGeoms.First().AnchorGrid.BasePlate.LCS.Origin;
            gridOriginMainCS = TransformToMainCS(gridOriginMainCS, anchorGridGeom.ListOfAnchorGeoms.First().AnchorGrid.BasePlate.LCS);

            var concreteBlockSegments = concreteBlock.Geometry.Outline.Segments.ToList();

            foreach (var item in concreteBlockSegments)
            {
                // Passing null leaves the segment in global coordinates before it goes into the
                // block LCS.
                ISegment3D concreteBlockTSegment = TransformToMainCS(item, null);

                //create debug plot
                SceneItemsHelper plotDebug = new SceneItemsHelper(concreteBlock.LCS);

                //we want to plot all the concrete block segments
                var transformedToMainConcBlockSegments = concreteBlockSegments.Select(s1 => TransformToMainCS(s1, null)).ToList();
                plotDebug.AddSegments(transformedToMainConcBlockSegments, Colors.Gray, th);

                //for better visualisation we also draw the base plate (which also has the same height, consider it as rectangle with dims A+B, C+D)
                var transformedToMainBasePlateSegments = GeomOperation.GetAllSegments(anchorGridGeom.anchorGrid.BasePlate.Geometry).Select(s2 => TransformToMainCS(s2, null)).ToList();
                plotDebug.AddSegments(transformedToMainBasePlateSegments, Colors.LightGray, th);

                //plot grid center point
                plotDebug.AddMark(anchorGridGeom.GridCenterPoint, Colors.Black, Scene2D.MarkShape.Cross, "Grid center point");

                //plot forces and moments vectors rays (in main cs)
                plotDebug.AddSegment(new LineSegment3D(gridOriginMainCS, GeomOperation.Add(gridOriginMainCS, forcesVector * 0.00001)), Colors.LightSkyBlue, th * 2);
                plotDebug.AddSegment(new LineSegment3D(gridOriginMainCS, GeomOperation.Add(gridOriginMainCS, momentsVector * 0.00001)), Colors.IndianRed, th);

                //plot current concreteBlockTSegment
                plotDebug.AddSegment(concreteBlockTSegment, Colors.Orange, th);

                //x ray representing moment My
                Vector3D temp;

                //y ray represent moment Mx
                Vector3D temp2;

                //convert segment to vector3D
                Vector3D segmentVectorAC = new Vector3D(0, 0, 1);
                Vector3D concreteSegmentVectorMain = AnalyticGeometryCalculator.GetVectorFromSegment(concreteBlockTSegment);
                // The cross product of the edge direction with +Z gives the in-plane normal of the
                // edge.
                Vector3D concreteSegmentNormalVectorMain = concreteSegmentVectorMain * segmentVectorAC;
                int totalN = this.anchorGridGeom.ListOfAnchorGeoms.Count();
                // If no anchor is critical for this edge, relevantAnchorCountN is 0 and the
                // division below yields infinite or NaN components.
                int relevantAnchorCountN = this.anchorGridGeom.ListOfAnchorGeoms.Count(a => a.IsSegmentCritical(item));

                //distribute different forces and moments
                if (IsVectorPerpendicularToSegment(referenceN, concreteBlockTSegment))
                {
                    //nx -> forcesVector * temp
                    //ny -> momentsVector * temp2
                    temp = forcesVector / relevantAnchorCountN;
                    temp2 = momentsVector / totalN;
                }
                else
                {
                    //nx -> forcesVector * temp
                    //ny -> momentsVector * temp2
                    temp = forcesVector / totalN;
                    temp2 = momentsVector / relevantAnchorCountN;
                }

                List<AnchorGeometry> relevantAnchorGeoms = new List<AnchorGeometry>();
                foreach (var item1 in anchorGridGeom.ListOfAnchorGeoms)
                {
                    //first transform 2D point to 3D base plate, then to main cs
                    IPoint3D anchorPositionFlatIn3DMain = new Point3D(item1.Anchor.PositionInGrid.X, item1.Anchor.PositionInGrid.Y, 0);
                    anchorPositionFlatIn3DMain = TransformToMainCS(anchorPositionFlatIn3DMain, rightHandedAnchorGridLcs);

                    plotDebug.AddMark(anchorPositionFlatIn3DMain, Colors.Orange, markShape: Scene2D.MarkShape.Cross, tooltip: $"A{item1.Anchor.UniqueId}");

                    //all converted to main lcs
                    Vector3D anchorGridCenterPointVector = AnalyticGeometryCalculator.GetVectorFromPoints(anchorGridGeom.GridCenterPoint, anchorPositionFlatIn3DMain);

                    if (item1.IsSegmentCritical(item))
                    {

                        // main cs
                        Vector3D basePlateZAxisVectorMainCS = new Vector3D(0, 0, 1);

                        // outer product
                        // vector P, is in the plane of the baseplate from the center point of group to the location of the bolt
                        Vector3D P = anchorGridCenterPointVector * basePlateZAxisVectorMainCS;

                        // norm of P
                        double pNorm = AnalyticGeometryCalculator.Point2PointDistanceIn3D(anchorGridGeom.GridCenterPoint, anchorPositionFlatIn3DMain);
                        // Torsion share per anchor is Mx·r/Σr² along P, and P is r long, so the factor
                        // on P is Mx/Σr². Example: Mx=1000, r=0.1, Σr²=0.04 gives 25000 on P, a force of 2500.
                        Vector3D rotPer = Mx / Convert.ToDouble(totalRSquaredSum) * P; // this is additional shear per given bolt due to Mx

                        // resulted force in agreement with equations (4.14), (4.17) and (4.18) of
                        // https://www.rwth-aachen.de/global/show_document.asp?id=aaaaaaaaabiwwwe - PART 2 User and theoretical manual
                        Vector3D resForceOnBolt = temp + temp2 + rotPer;
                        if (!item1.ShearForceVectors.TryGetValue(loadCaseId, out var forceOnBoltSegment))
                        {
                            // Forces are stored per load case and then per edge; adding the same
                            // edge twice for a load case throws.
                            item1.ShearForceVectors.Add(this.loadCaseId, new Dictionary<ISegment3D, Vector3D> { { item, resForceOnBolt } });
                        }
                        else
                        {
                            forceOnBoltSegment.Add(item, resForceOnBolt);
                        }

                        // Same value as rotPer, kept separate for plotting.
                        Vector3D rotPerPlotScaled = Mx / Convert.ToDouble(totalRSquaredSum) * P; // this is additional shear per given bolt due to Mx


                        //plot orig ifGrid.Qi vector ray...
                        plotDebug.AddSegment(new LineSegment3D(anchorPositionFlatIn3DMain, GeomOperation.Add(anchorPositionFlatIn3DMain, temp * sc)), Colors.Green, th);

                        //plot additional shear due to Mx...
                        IPoint3D qiEndPoint = GeomOperation.Add(anchorPositionFlatIn3DMain, temp * sc);
                        plotDebug.AddSegment(new LineSegment3D(qiEndPoint, GeomOperation.Add(qiEndPoint, rotPerPlotScaled * sc)), Colors.Black, th);

                        //plot orig ifGrid.Mi vector ray...
                        IPoint3D mxEndPoint = GeomOperation.Add(qiEndPoint, rotPerPlotScaled * sc);
                        plotDebug.AddSegment(new LineSegment3D(mxEndPoint, GeomOperation.Add(mxEndPoint, temp2 * sc)), Colors.DarkGreen, th);

                        //plot the resulting vector
                        plotDebug.AddSegment(new LineSegment3D(anchorPositionFlatIn3DMain, GeomOperation.Add(anchorPositionFlatIn3DMain, resForceOnBolt * sc)), Colors.Red, th);

                        //we want to ouput the vector that decides the (+-)EccN applied on the cb with key item on (X+Y+Z) of main cs
                        LineSegment3D concretePolyLine = new LineSegment3D(new Point3D(concreteBlockTSegment.StartPoint.X, concreteBlockTSegment.StartPoint.Y, 0), new Point3D(concreteBlockTSegment.EndPoint.X, concreteBlockTSegment.EndPoint.Y, 0));


                        //output variable checking
                        double angle = AnalyticGeometryCalculator.GetAngleBetweenVectors(resForceOnBolt, concreteSegmentNormalVectorMain);
                        // A 1000-unit ray along the edge normal stands in for an infinite ray when
                        // testing whether the anchor faces this edge.
                        LineSegment3D pc2 = new LineSegment3D(anchorPositionFlatIn3DMain, GeomOperation.Add(anchorPositionFlatIn3DMain, concreteSegmentNormalVectorMain.Normalize * 1000));
                        IPoint3D pc3 = new Point3D();

                        // #1 DIRECTION OF THE ECC (AXIS Z, +-)
                        // #1.1 (+)
                        if (angle < (Math.PI / 2) && GeomOperation.IntersectSegment(pc2, concretePolyLine, ref pc3))
                        {
                            //debug output
                            relevantAnchorGeoms.Add(item1);
                            plotDebug.AddMark(anchorPositionFlatIn3DMain, Colors.Blue, Scene2D.MarkShape.Square, tooltip: $"Relevant anchor");
                            plotDebug.AddMark(pc3, Colors.Red, Scene2D.MarkShape.Diagonal, tooltip: $"Intersection");
                        }

                        // #1.2 (-)
                        concreteSegmentNormalVectorMain *= -1;

                        // angle from y-axis to any vector
                        angle = AnalyticGeometryCalculator.GetAngleBetweenVectors(resForceOnBolt, concreteSegmentNormalVectorMain);
                        pc2 = new LineSegment3D(anchorPositionFlatIn3DMain, GeomOperation.Add(anchorPositionFlatIn3DMain, concreteSegmentNormalVectorMain.Normalize * 1000));
                        pc3 = new Point3D();

                        if (angle < (Math.PI / 2) && GeomOperation.IntersectSegment(pc2, concretePolyLine, ref pc3))
                        {
                            //debug output
                            relevantAnchorGeoms.Add(item1);
                            plotDebug.AddMark(anchorPositionFlatIn3DMain, Colors.Blue, Scene2D.MarkShape.Square, tooltip: $"Relevant anchor");
                            plotDebug.AddMark(pc3, Colors.Red, Scene2D.MarkShape.Diagonal, tooltip: $"Intersection");
                        }
                    }
                }

                int nR = relevantAnchorGeoms.Count;

                if (nR > 0)
                {
                    // minimal distance between groups of anchors, (a1, a2 in equations) in row and in column
                    double s = anchorGridGeom.MinSpacings[item];

                    // "concrete edge distance in normal direction of the load"
                    double cxN = anchorGridGeom.CaNorm[item];

                    // find (0, 0, 0) center of group of anchors with physical representation ([mm])
                    IPoint3D relevantAnchorGroupCenterPoint = CalculateAnchorGroupCenterPointMainCS(relevantAnchorGeoms);

                    //plot relevantAnchorGroupCenterPoint
                    plotDebug.AddMark(relevantAnchorGroupCenterPoint, Colors.Brown, Scene2D.MarkShape.Cross, "Relevant anchors center point");

                    double eccentricityNValue = 0;

                    // 4.9 part 4-2 CBFEM Reference Manual (p2) // Ecc./else in
                    if (Math.Round(s, 2) <= Math.Round(3 * cxN, 2))
                    {
                        // 4.9 part 4-2 CBFEM Reference Manual (p2)
                        var sum5A = Mx / totalN * nR;

                        Vector3D gVec = new Vector3D();

                        double sum5B = 0;
                        foreach (var item1 in relevantAnchorGeoms)
                        {
                            if (item1.ShearForceVectors.TryGetValue(loadCaseId, out var dict) && dict.TryGetValue(item, out gVec))
                            {
                                // Sum of the anchor forces projected on the flipped unit normal of
                                // the edge.
                                sum5B += gVec | concreteSegmentNormalVectorMain.Normalize;
                            }
                        }
                        // A zero sum5B gives infinity here; the constraint below then caps it at
                        // the smallest anchor-to-center distance.
                        eccentricityNValue = Math.Abs(sum5A / sum5B);

                        //apply constraints for eccN
                        ApplyEccConstraints(relevantAnchorGeoms, relevantAnchorGroupCenterPoint, ref eccentricityNValue);

                        //plot real value vs. sign
                        IPoint3D rcp2 = GeomOperation.Add(relevantAnchorGroupCenterPoint, concreteSegmentVectorMain.Normalize * eccentricityNValue);
                        plotDebug.AddMark(new Point3D(rcp2.X, rcp2.Y, 0), Colors.Red, Scene2D.MarkShape.Star, $"EccV={eccentricityNValue}, Mx={Mx}, MxSubset={sum5A}, SumVi={sum5B}");
                    }

                    // When spacing fails the 3·cxN test, the edge is still recorded with
                    // eccentricity 0.
                    avcSegmentToEccValueMap.Add(item, eccentricityNValue);
                }

                plotDebug.Draw();

            }
            return avcSegmentToEccValueMap;
        }

        private ISegment3D TransformToMainCS(ISegment3D item, IMatrix44 currentLcs)
        {
            return new LineSegment3D(TransformToMainCS(item.StartPoint, currentLcs), TransformToMainCS(item.EndPoint, currentLcs));
        }

        private IPoint3D TransformToMainCS(IPoint3D point, IMatrix44 currentLcs = null)
        {
            // A null LCS means the point is already global.
            IPoint3D pointLcs = currentLcs?.TransformToGCS(point) ?? point;
            point = this.concreteBlock.LCS.TransformToLCS(pointLcs);

            //small correction to prevent float issue   
            point.X = FlattenValue(point.X);
            point.Y = FlattenValue(point.Y);

            //plane
            point.Z = 0;

            return point;
        }

        private Vector3D TransformToMainCS(Vector3D vec, IMatrix44 currentLcs)
        {
            Vector3D vecLcs = currentLcs?.TransformToGCS(vec) ?? vec;
            Vector3D vecMain = this.concreteBlock.LCS.TransformToLCS(vecLcs);

            //flatten small float values
            vecMain.DirectionX = FlattenValue(vecMain.DirectionX);
            vecMain.DirectionY = FlattenValue(vecMain.DirectionY);
            vecMain.DirectionZ = FlattenValue(vecMain.DirectionZ);

            return vecMain;
        }

        private double FlattenValue(double value, double tolerance = 1e-05)
        {
            if (Math.Abs(value) < tolerance)
            {
                value = 0;
            }
            return value;
        }


        /// <summary>
        /// Check if found anchor groups are in compliance with the equation 4.9. Taken minEdgeDistAnchorGroup difference from Particular center point of the relevant anchor group,
        /// if it´s smaller than calculated eccentricy, take the min value.
        /// </summary>
        private void ApplyEccConstraints(List<AnchorGeometry> relevantAnchorGeoms, IPoint3D relAnchCenterPoint, ref double eccV)
        {
            // calculate smallest distances between relevant anchor group´s center to relevant anchors
            var minEdgeDistAnchorGroup = double.PositiveInfinity;

            foreach (var item in relevantAnchorGeoms)
            {
                // first transform 2D point to 3D base plate, then to main cs
                IPoint3D relevantAnchorPositionFlatIn3DMain = new Point3D(item.Anchor.PositionInGrid.X, item.Anchor.PositionInGrid.Y, 0);
                relevantAnchorPositionFlatIn3DMain = TransformToMainCS(relevantAnchorPositionFlatIn3DMain, this.rightHandedAnchorGridLcs);

                var relAnchorEdgeDist = AnalyticGeometryCalculator
                    .Point2PointDistanceIn2D(relevantAnchorPositionFlatIn3DMain, relAnchCenterPoint);

                minEdgeDistAnchorGroup = Math.Min(minEdgeDistAnchorGroup, relAnchorEdgeDist);
            }

            // 4.9 part 4-2 CBFEM Reference Manual (p2) min(e1, e2)
            eccV = Math.Min(eccV, minEdgeDistAnchorGroup);
        }

        /// <summary>
        /// Defining whether access to bolts is from side or from top using form anchor segment and connection segment.
        /// </summary>
        private bool IsVectorPerpendicularToSegment(Vector3D vec, ISegment3D seg)
        {
            var cVecNormalized = AnalyticGeometryCalculator.GetVectorFromSegment(seg);

            // Treats the vector as perpendicular when its dot product with the segment direction
            // is below 0.001, which holds as a cosine only if both are unit length.
            return Math.Abs(vec | cVecNormalized) < 0.001;
        }


        /// <summary>
        /// In local CS.
        /// </summary>
        private double CalculateMxLCS(int loadCaseId)
        {
            var centerPointOfGroup = CalculateAnchorGroupCenterPointLCS();
            double mxSum = 0;

            foreach (var item in this.anchorGridGeom.ListOfAnchorGeoms)
            {
                IPoint3D positionOfAnchorFlatIn3D = new Point3D(item.Anchor.PositionInGrid.X, item.Anchor.PositionInGrid.Y, 0);

                Vector3D ri = AnalyticGeometryCalculator.GetVectorFromPoints(centerPointOfGroup, positionOfAnchorFlatIn3D);
                // Throws if an anchor has no internal forces for this load case.
                Vector3D intForces = new Vector3D(item.InternalForces[loadCaseId].Qz,
                    item.InternalForces[loadCaseId].Qy, 0);
                Vector3D derivedZAxis = item.AnchorGrid.LCS.AxisZ;
                // The sign of each r×F against the grid Z axis sets whether that anchor adds to or
                // subtracts from the sum of moment magnitudes.
                int temp = Math.Sign((ri * intForces).Normalize | derivedZAxis);
                mxSum += temp * (ri * intForces).Magnitude;
            }

            return mxSum;
        }

        private IPoint3D CalculateAnchorGroupCenterPointMainCS(IList<AnchorGeometry> anchorGeoms)
        {
            double xSum = 0;
            double ySum = 0;
            foreach (var item in anchorGeoms)
            {
                IPoint3D positionOfAnchorFlatIn3DMain = new Point3D(item.Anchor.PositionInGrid.X, item.Anchor.PositionInGrid.Y, 0);
                positionOfAnchorFlatIn3DMain = TransformToMainCS(positionOfAnchorFlatIn3DMain, this.rightHandedAnchorGridLcs);
                xSum += positionOfAnchorFlatIn3DMain.X;
                ySum += positionOfAnchorFlatIn3DMain.Y;
            }
            // An empty anchor list gives NaN coordinates.
            IPoint3D centerPointOfGroupMainCS = new Point3D(xSum / anchorGeoms.Count, ySum / anchorGeoms.Count, 0);
            return centerPointOfGroupMainCS;
        }

        private IPoint3D CalculateAnchorGroupCenterPointLCS()
        {
            double xSumLCS = 0;
            double ySumLCS = 0;
            foreach (var item in this.anchorGridGeom.ListOfAnchorGeoms)
            {
                IPoint3D positionOfAnchorFlatIn3D = new Point3D(item.Anchor.PositionInGrid.X, item.Anchor.PositionInGrid.Y, 0);
                xSumLCS += positionOfAnchorFlatIn3D.X;
                ySumLCS += positionOfAnchorFlatIn3D.Y;
            }
            // Average of raw grid positions with no transform; it must match the coordinates used
            // in CalculateMxLCS.
            IPoint3D centerPointOfGroupLCS = new Point3D(xSumLCS / anchorGridGeom.ListOfAnchorGeoms.Count, ySumLCS / anchorGridGeom.ListOfAnchorGeoms.Count, 0);
            return centerPointOfGroupLCS;
        }

        private double GetSumOfSquaredDistancesFromGridCenter(GridGeometry gridGeom, out IDictionary<int, double> rs)
        {
            rs = new Dictionary<int, double>();
            double totalSum = 0;
            foreach (var item in gridGeom.ListOfAnchorGeoms)
            {
                IPoint3D anchorPositionMain = TransformToMainCS(new Point3D(item.Anchor.PositionInGrid.X, item.Anchor.PositionInGrid.Y, 0), this.rightHandedAnchorGridLcs);
                double r = AnalyticGeometryCalculator.Point2PointDistanceIn3D(gridGeom.GridCenterPoint, anchorPositionMain);
                rs.Add(item.Anchor.UniqueId, r);
                totalSum += r * r;
            }
            return totalSum;
        }
    }
}
