using PrideZa.ConnectionBasicTypes;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.ConnectionCalculator;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheck.Detailing
{
    /// <summary>
    /// Provides functionality for the verification of the detailing (geometric) constraints of bolts/anchors.
    /// </summary>
    /// <remarks>This class can be used to verify the detailing constraints of bolts/anchors in various codes.</remarks>
    public class BoltDetailingCalculator : IDetailing
    {
        /// <summary>
        /// Gets or sets the current connector.
        /// </summary>
        /// <value>The connector.</value>
        protected SyneLin.Connections.Model.IConnector currentConnector { get; set; }

        /// <summary>
        /// Gets or sets the collection of all connectors.
        /// </summary>
        /// <value>The connectors.</value>
        protected IList<SyneLin.Connections.Model.IConnector> allConnectors { get; set; }

        /// <summary>
        /// Gets or sets the connector open connector grid parts.
        /// </summary>
        /// <value>
        /// The connector grid parts.
        /// </value>
        protected IList<SyneLin.Connections.Model.IOpenConnectorGridPart> connectorGridParts { get; set; }

        /// <summary>
        /// Gets or sets the connector LCSs.
        /// </summary>
        /// <value>The connector LCSs.</value>
        protected IDictionary<int, IMatrix44> gridsLCS { get; set; }

        /// <summary>
        /// Gets or sets the detailing errors information.
        /// </summary>
        /// <value>The bolt errors information.</value>
        protected DetailingErrorsInfo boltErrorsInfo { get; set; }

        /// <summary>
        /// Gets or sets the bolt distance coefficient.
        /// </summary>
        /// <value>The minimum bolt distance coefficient.</value>
        protected double boltDistCoeff { get; set; }

        /// <summary>
        /// Gets or sets the limit bolt to plate distance.
        /// </summary>
        /// <value>The limit bolt plate distance.</value>
        protected double limitBolt2PlateDistance { get; set; }

        /// <summary>
        /// Gets or sets the bolt nominal hole diameter.
        /// </summary>
        /// <value>The bolt nominal hole diameter.</value>
        protected double boltNominalHoleDiameter { get; set; }

        /// <summary>
        /// Gets or sets the code type.
        /// </summary>
        /// <value>The code.</value>
        protected CodeType codeType { get; set; }

        /// <summary>
        /// Gets or sets the type of the connector.
        /// </summary>
        /// <value>The type of the connector.</value>
        protected ConnectorType connectorType { get; set; }

        /// <summary>
        /// Connection setup.
        /// </summary>
        protected IConnectionSetup connectionSetup { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoltDetailingCalculator" /> class.
        /// </summary>
        /// <param name="currentConnector">The current connector.</param>
        /// <param name="allConnectors">All connectors.</param>
        /// <param name="connectorGridParts">The connector grid parts.</param>
        /// <param name="gridsLCS">The connector LCSs.</param>
        /// <param name="codeType">The design code.</param>
        /// <param name="connectionSetup">Connection setup.</param>
        /// <param name="boltDistCoeff">The bolt distance coefficient.</param>
        /// <param name="connectorType">Type of the connector.</param>
        public BoltDetailingCalculator(
            SyneLin.Connections.Model.IConnector currentConnector,
            IList<SyneLin.Connections.Model.IConnector> allConnectors,
            IList<SyneLin.Connections.Model.IOpenConnectorGridPart> connectorGridParts,
            IDictionary<int, IMatrix44> gridsLCS,
            SyneLin.WsLibCssService.CodeType codeType,
            IConnectionSetup connectionSetup,
            double boltDistCoeff = 1.0,
            ConnectorType connectorType = ConnectorType.Bolt)
        {
            // Every connector passed to the distance checks must have an entry in gridsLCS keyed
            // by its UniqueId, otherwise the dictionary lookups throw KeyNotFoundException.
            this.gridsLCS = gridsLCS;
            this.currentConnector = currentConnector;
            this.allConnectors = allConnectors;
            this.connectorGridParts = connectorGridParts;
            this.codeType = codeType;
            this.boltDistCoeff = boltDistCoeff;
            this.connectionSetup = connectionSetup;
            this.connectorType = connectorType;

            // Constraints are resolved once here, so a subclass overriding SetConstraints runs
            // before its own constructor body has set any of its fields.
            this.SetConstraints();
        }

        /// <summary>
        /// Sets the code specific constraints according to the design code.
        /// </summary>
        public virtual void SetConstraints()
        {
            BoltDetailingData detailingCalcData = new BoltDetailingData { Connector = this.currentConnector, ConnectionSetup = this.connectionSetup };
            // The factory result is used as IBoltDetailingConstraints, so the object created for
            // this code type must implement that interface.
            IBoltDetailingConstraints codeSpecificConstraints = CodeSpecificFactory.CreateCodeSpecificObject<IDetailingConstraints>(this.codeType);

            this.limitBolt2PlateDistance = codeSpecificConstraints.GetMinBolt2PlateEdgeDistance(detailingCalcData);
            this.boltNominalHoleDiameter = codeSpecificConstraints.GetBoltNominalHoleDimension(detailingCalcData);
        }

        /// <summary>
        /// Executes code-specific checks for bolt detailing.
        /// </summary>
        public void ExecuteChecks()
        {
            // A fresh error collection per run means calling ExecuteChecks twice does not
            // accumulate duplicate errors.
            this.boltErrorsInfo = new DetailingErrorsInfo(this.currentConnector, this.connectorType == ConnectorType.Anchor);

            this.Bolt2BoltsDetailing(this.currentConnector, this.allConnectors);

            // Distinct removes repeated grid part references so the same plate is not checked and
            // reported twice; equal plates reached through different grid parts are still checked
            // once each.
            IEnumerable<SyneLin.Connections.Model.IOpenConnectorGridPart> checkedConnectorGridParts = this.connectorGridParts.Distinct();

            foreach (SyneLin.Connections.Model.IOpenConnectorGridPart connectorGridPart in checkedConnectorGridParts)
            {
                this.Bolt2PlateDetailing(this.currentConnector, connectorGridPart.Plate);
            }
        }

        /// <summary>
        /// Evaluates whether the bolt has passed detailing checks.
        /// </summary>
        /// <returns>True if the checks have passed, false otherwise</returns>
        public bool HasDetailingCheckPassed()
        {
            // Calling this before ExecuteChecks throws, because boltErrorsInfo is only created
            // there.
            return this.boltErrorsInfo.DetailingErrors.Count == 0;
        }

        /// <summary>
        /// Finds bolt errors info.
        /// </summary>
        /// <returns>Error info</returns>
        public DetailingErrorsInfo GetDetailingErrorsInfo()
        {
            return this.boltErrorsInfo;
        }

        /// <summary>
        /// Gets the point3D of the connector in GCS.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns>A Point3D representing the connector location in GCS.</returns>
        protected IPoint3D GetConnectorPoint3D_GCS(SyneLin.Connections.Model.IConnector connector)
        {
            // The grid LCS is looked up by the connector's own UniqueId, so each connector carries
            // its own coordinate system.
            IMatrix44 connectorLCS = this.gridsLCS[connector.UniqueId];
            IPoint3D connectorPointLCS = connector.PositionInGrid.ConvertPointToIPoint3D();
            IPoint3D connectorPointGCS = connectorLCS.TransformToGCS(connectorPointLCS);

            return connectorPointGCS;
        }

        /// <summary>
        /// Gets the Point3D of the connector position in grid.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns>A Point3D representing the position in grid of the connector.</returns>
        protected IPoint3D GetConnectorPoint3D(SyneLin.Connections.Model.IConnector connector)
        {
            IPoint3D connectorPosition = connector.PositionInGrid.ConvertPointToIPoint3D();

            return connectorPosition;
        }

        /// <summary>
        /// Gets the connector point in LCS.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <param name="connectorLCS">The connector LCS.</param>
        /// <returns>A Point3D representing the connector position in specified LCS.</returns>
        protected IPoint3D GetConnectorPoint_LCS(SyneLin.Connections.Model.IConnector connector, SyneLin.Connections.Model.IConnector connectorLCS)
        {
            // Both points are brought into the reference connector's LCS so that in-plane 2D
            // distances between connectors of different grids are comparable.
            IMatrix44 currentConnectorLCS = this.gridsLCS[connectorLCS.UniqueId];
            IMatrix44 connectorLCSobj = this.gridsLCS[connector.UniqueId];

            IPoint3D connectorPointLCS = connector.PositionInGrid.ConvertPointToIPoint3D();
            IPoint3D connectorPointGCS = connectorLCSobj.TransformToGCS(connectorPointLCS);
            IPoint3D connectorPointLCStemp = currentConnectorLCS.TransformToLCS(connectorPointGCS);

            return connectorPointLCStemp;
        }

        /// <summary>
        /// Gets the bolt2bolt limit distance under certain bolt/anchor.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns>System.Double.</returns>
        private double GetBolt2BoltLimitDistance(SyneLin.Connections.Model.IConnector connector)
        {
            // Connector types other than Bolt and Anchor keep a limit of 0, so they never produce
            // a bolt-to-bolt error.
            double limitDistance = 0;

            // Matching is on the runtime class name, so a subclass of Bolt or Anchor falls through
            // to the zero limit.
            switch (connector.GetType().Name)
            {
                case nameof(Bolt):
                    {
                        // Bolts use the code hole diameter, for example a coefficient of 3.0 with
                        // an 18 mm hole gives a 54 mm limit.
                        limitDistance = this.boltDistCoeff * this.boltNominalHoleDiameter;
                        break;
                    }

                case nameof(Anchor):
                    {
                        // Anchors use the shank diameter instead of a hole size.
                        limitDistance = this.boltDistCoeff * connector.Properties.Diameter;
                        break;
                    }
            }

            return limitDistance;
        }

        /// <summary>
        /// Detailing and checks bolts in a group, if they are sufficiently distant.
        /// </summary>
        /// <param name="connector">The connector instance under verification.</param>
        /// <param name="allConnectors">All connector instances used in the calculation.</param>
        private void Bolt2BoltsDetailing(
            SyneLin.Connections.Model.IConnector connector,
            IList<SyneLin.Connections.Model.IConnector> allConnectors)
        {
            double limitDistance = this.GetBolt2BoltLimitDistance(connector);
            IPoint3D connectorPointLCS = this.GetConnectorPoint_LCS(connector, connector);

            foreach (SyneLin.Connections.Model.IConnector c in allConnectors)
            {
                IPoint3D connectorPoint = this.GetConnectorPoint_LCS(c, connector);
                // Rounding to 3 decimals removes floating noise from the LCS round trip before the
                // zero test below.
                double point2PointDistance = Math.Round(connectorPointLCS.Point2PointDistanceIn2D(connectorPoint), 3);

                // skip error evaluation with itself
                if (Math.Abs(point2PointDistance) < 1e-6)
                {
                    // A zero distance is treated as the connector itself, so a second connector at
                    // exactly the same position is skipped as well and not reported.
                    continue;
                }

                if (point2PointDistance < limitDistance)
                {
                    this.boltErrorsInfo.AppendError(
                        new DetailingErrorInfo
                        {
                            TargetElementId = c.UniqueId,
                            TargetElementName = c.Name,
                            DetailingError = DetailingError.Bolt2Bolt,
                            ConstraintValue = limitDistance,
                        });
                }
            }
        }

        /// <summary>
        /// Detailing and checks the bolt/anchor distance from the plate edge.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <param name="plate">The plate.</param>
        public virtual void Bolt2PlateDetailing(SyneLin.Connections.Model.IConnector connector, SyneLin.Connections.Model.IOpenPlate plate)
        {
            double distance;
            IPoint3D connectorPointLCS = this.GetConnectorPoint_LCS(connector, connector);

            // A plate bounded only by arcs is treated as a circle: the first arc's start and end
            // are taken as diameter endpoints, and the edge distance is radius minus the
            // connector's radial offset from the grid origin.
            if (plate.Geometry.Outline.Segments.All(s => s.SegmentType == SegmentType.Arc))
            {
                CI.Geometry3D.ISegment3D existingSegment = plate.Geometry.Outline.Segments.FirstOrDefault();
                var circleCenter = new Point3D { X = existingSegment.StartPoint.X, Y = existingSegment.StartPoint.Y };
                var connectorPoint = new Point3D { X = existingSegment.EndPoint.X, Y = existingSegment.EndPoint.Y };

                // For example, a 200 mm diameter with the connector at (30, 40) gives 100 - 50 =
                // 50 mm; this uses currentConnector, not the connector argument.
                distance = (circleCenter.Point2PointDistanceIn2D(connectorPoint) / 2)
                    - Math.Sqrt(Math.Pow(this.currentConnector.PositionInGrid.X, 2) + Math.Pow(this.currentConnector.PositionInGrid.Y, 2));
            }
            else
            {
                IMatrix44 plateLCS = this.gridsLCS[connector.UniqueId];
                // MaxValue is the starting minimum, so a plate with no usable segments never fails
                // the edge check.
                distance = double.MaxValue;
                double point2LineDistance = 0;

                foreach (CI.Geometry3D.ISegment3D s in plate.Geometry.Outline.Segments)
                {
                    double temp = double.MaxValue;

                    switch (s.SegmentType)
                    {
                        case SegmentType.Circle:
                            {
                                // Full circle segments, such as holes, are ignored for edge
                                // distance.
                                break;
                            }

                        case SegmentType.Line:
                            // Only segments onto which the point projects contribute; a point
                            // beyond a segment's ends is skipped for that segment.
                            if (connectorPointLCS.Point2LineProjectionDistanceIn3D(plateLCS.TransformToLCS(s.StartPoint), plateLCS.TransformToLCS(s.EndPoint), ref point2LineDistance))
                            {
                                temp = point2LineDistance;
                            }

                            break;

                        case SegmentType.Arc:
                            {
                                // we need here to convert the arc to piece-wise line
                                List<ISegment3D> listOfSegments = new List<ISegment3D>();
                                listOfSegments.Add(s);

                                PolyLine3D polyLine = new PolyLine3D(listOfSegments);
                                // The arc is split into straight pieces and the closest projecting
                                // piece is used, so the result approximates the true arc distance.
                                PolyLine3D lineSegments = polyLine.GetDiscretizedPolyline(false);
                                foreach (ISegment3D discreteSegment in lineSegments.Segments)
                                {
                                    // search the segment with min distance
                                    if (connectorPointLCS.Point2LineProjectionDistanceIn3D(plateLCS.TransformToLCS(discreteSegment.StartPoint), plateLCS.TransformToLCS(discreteSegment.EndPoint), ref point2LineDistance) &&
                                        temp > point2LineDistance)
                                    {
                                        temp = point2LineDistance;
                                    }
                                }

                                break;
                            }
                    }

                    distance = Math.Min(distance, temp);
                }
            }

            // The check is strict, so a distance exactly equal to the limit passes.
            if (distance < this.limitBolt2PlateDistance)
            {
                this.boltErrorsInfo.AppendError(
                    new DetailingErrorInfo
                    {
                        TargetElementId = plate.UniqueId,
                        TargetElementName = plate.Name,
                        DetailingError = DetailingError.Bolt2Plate,
                        ConstraintValue = this.limitBolt2PlateDistance,
                    });
            }
        }

        /// <summary>
        /// Specifies the type of the connector.
        /// </summary>
        public enum ConnectorType
        {
            /// <summary>
            /// Bolt connector type.
            /// </summary>
            Bolt = 0,

            /// <summary>
            ///  Anchor connector type.
            /// </summary>
            Anchor = 1
        }
    }
}
