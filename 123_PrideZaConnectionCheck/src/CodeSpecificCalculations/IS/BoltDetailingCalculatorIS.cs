/*
 * Extends the shared bolt detailing checks with a grip length limit. The constructor stores the
 * grip length and a coefficient, and SetConstraints derives the maximum grip from that coefficient
 * and the bolt nominal hole diameter. ExecuteChecks runs the base checks first and then adds a
 * grip error when the limit is exceeded.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionCheck.Detailing;
using CI.Geometry3D;
using System.Collections.Generic;
using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.IS
{
    /// <summary>
    /// Class for calculation concerning Bolts DetailingDataData.
    /// </summary>
    public class BoltDetailingCalculatorIS : BoltDetailingCalculator
    {
        private double gripLength { get; set; }
        private double maxGripLengthCoeff { get; set; }

        private double maxGripLength { get; set; }

        public BoltDetailingCalculatorIS(IConnector currentConnector,
                                                      IList<IConnector> allConnectors,
                                                      IList<IOpenConnectorGridPart> connectorGridParts,
                                                      IDictionary<int, IMatrix44> gridsLCS,
                                                      double gripLength,
                                                      double maxGripLengthCoeff ) :
            base (currentConnector, allConnectors, connectorGridParts, gridsLCS, CodeType.EC3,
                 null, 1, ConnectorType.Bolt)
        {
            this.currentConnector = currentConnector;
            this.allConnectors = allConnectors;
            this.connectorGridParts = connectorGridParts;
            this.gridsLCS = gridsLCS;
            this.gripLength = gripLength;
            this.maxGripLengthCoeff = maxGripLengthCoeff;

            // Must come after the assignments above, because maxGripLength is computed from
            // maxGripLengthCoeff.
            SetConstraints();
        }

        public override void SetConstraints()
        {
            base.SetConstraints();

            // Runs after base.SetConstraints, so it uses whatever boltNominalHoleDiameter that
            // call leaves. For example, a coefficient of 8 and a 0.022 hole give a 0.176 limit.
            maxGripLength = maxGripLengthCoeff * boltNominalHoleDiameter;
        }

        /// <summary>
        /// Hides rather than overrides the base method. The grip check therefore runs only when the
        /// call is made through a BoltDetailingCalculatorIS reference, not through a base-typed
        /// one.
        /// </summary>
        public new void ExecuteChecks()
        {
            base.ExecuteChecks();
            BoltGripLengthDetailingCheck();
        }

        private void BoltGripLengthDetailingCheck()
        {
            // The comparison is strict, so a grip equal to the limit produces no error.
            if (gripLength > maxGripLength)
            {
                boltErrorsInfo.AppendError(new DetailingErrorInfo
                {
                    TargetElementId = currentConnector.UniqueId,
                    TargetElementName = currentConnector.Name,
                    DetailingError = DetailingError.BoltMaximalGripLength,
                    ConstraintValue = maxGripLength
                }
                );
            }
        }
    }
}
