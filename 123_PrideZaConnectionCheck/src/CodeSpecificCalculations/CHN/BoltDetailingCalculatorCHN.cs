/*
 * Checks each bolt's edge distance to every plate it connects under the CHN code, once parallel to
 * the shear force and once perpendicular to it. Measured distances arrive precomputed per bolt id,
 * one dictionary per direction, with each list ordered like the distinct connected plates. Limits
 * come from DetailingConstraintsCHN, obtained through the code factory in SetConstraints, which
 * the constructor runs last so the fields it reads are already assigned. Each failed check appends
 * an EdgeDistance error to the shared boltErrorsInfo.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.WsLibCssService;
using ConModeler.ConnectionPlugIn;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

// ReSharper disable once CheckNamespace
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.CHN
{
	public class BoltDetailingCalculatorCHN : ConnectionCheck.Detailing.BoltDetailingCalculator
	{
		private DetailingConstraintsCHN boltDetailingConstraintsCHN { get; set; }
		/// <summary>
		/// Keyed by connector UniqueId, and each list holds one distance per connected plate in
		/// plate order, with the perpendicular dictionary built the same way.
		/// </summary>
		private IDictionary<int, IList<double>> boltEdgeDistances { get; set; }
		private IDictionary<int, IList<double>> boltEdgePerpDistances { get; set; }
		private BoltShearType boltShearType { get; set; }


		public BoltDetailingCalculatorCHN(IConnector currentConnector, IList<IConnector> allConnectors, IList<IOpenConnectorGridPart> connectorGridParts, IDictionary<int, IMatrix44> gridsLCS, IDictionary<int, IList<double>> boltEdgeDistances, IDictionary<int, IList<double>> boltEdgePerpDistances, BoltShearType boltShearType, IConnectionSetup connectionSetup) : base(currentConnector, allConnectors, connectorGridParts, gridsLCS, CodeType.CHN, connectionSetup, 1.0, ConnectionCheck.Detailing.BoltDetailingCalculator.ConnectorType.Bolt)
		{
			this.currentConnector = currentConnector;
			this.allConnectors = allConnectors;
			this.connectorGridParts = connectorGridParts;
			this.gridsLCS = gridsLCS;
			this.boltEdgeDistances = boltEdgeDistances;
			this.boltEdgePerpDistances = boltEdgePerpDistances;
			this.boltShearType = boltShearType;
			this.connectionSetup = connectionSetup;

			SetConstraints();
		}

		public override void SetConstraints()
		{
			ConnectionCheck.Detailing.BoltDetailingData boltDetailingData = new ConnectionCheck.Detailing.BoltDetailingData
			{
				Connector = currentConnector,
			};

			// The factory is asked for the inherited codeType, and only a DetailingConstraintsCHN
			// result is stored, so the line below relies on that cast having succeeded.
			IDetailingConstraints detailingObject = CodeSpecificFactory.CreateCodeSpecificObject<IDetailingConstraints>(codeType);
			if (detailingObject is DetailingConstraintsCHN constraintsObject)
			{
				boltDetailingConstraintsCHN = constraintsObject;
			}

			// Sets the spacing coefficient to 3.0 and the hole diameter to the connector's
			// BoreHole, both stored in inherited fields.
			boltDistCoeff = boltDetailingConstraintsCHN.GetBolt2BoltDistCoeff();
			boltNominalHoleDiameter = detailingObject.GetBoltNominalHoleDimension(boltDetailingData);
		}

		private IDictionary<int, IList<double>> GetEdgeDistances(DetailingShearForceDirection detailingShearForceDistance)
		{
			IDictionary<int, IList<double>> edgeDistances = new Dictionary<int, IList<double>>();
			// Any direction other than the two handled keeps the empty dictionary, so the later
			// lookup misses and the distance stays 0.
			switch (detailingShearForceDistance)
			{
				case DetailingShearForceDirection.Parallel:
					edgeDistances = boltEdgeDistances;
					break;
				case DetailingShearForceDirection.Perpendicular:
					edgeDistances = boltEdgePerpDistances;
					break;
			}
			return edgeDistances;
		}

		public override void Bolt2PlateDetailing(IConnector connector, IOpenPlate plate)
		{
			// Both directions append to the same error list, so one plate can receive two
			// EdgeDistance errors.
			Bolt2PlateDetailingExt(connector, plate, DetailingShearForceDirection.Parallel, this.boltErrorsInfo);
			Bolt2PlateDetailingExt(connector, plate, DetailingShearForceDirection.Perpendicular, this.boltErrorsInfo);
		}

		private void Bolt2PlateDetailingExt(IConnector connector, IOpenPlate plate, DetailingShearForceDirection detailingShearForceDistance, DetailingErrorsInfo detailingErrorsInfo)
		{
			// A bolt or plate with no recorded distance keeps 0, which fails against any positive
			// limit.
			double e = 0;
			if (GetEdgeDistances(detailingShearForceDistance).TryGetValue(connector.UniqueId, out var edgeDistances))
			{
				//find plate index
				List<IOpenPlate> boltConnectedParts = connectorGridParts.Distinct().Select(p => p.Plate).ToList();
				// Distinct runs on the grid parts before they are mapped to plates, and the
				// plate's position selects the matching distance. If the list is shorter than that
				// position, e stays 0.
				var index = boltConnectedParts.IndexOf(plate);

				//pick related bolt-edge distance
				if (index < edgeDistances.Count)
					e = edgeDistances[index];
			}

			ConnectionCheck.Detailing.BoltDetailingData boltDetailingData = new ConnectionCheck.Detailing.BoltDetailingData
			{
				Connector = connector,
				ConnectedPlate = plate,
				DetailingShearForceDistance = detailingShearForceDistance,
				BoltShearType = this.boltShearType,
				ConnectionSetup = this.connectionSetup

			};
			// The limit is stored in an inherited field, so after Bolt2PlateDetailing it holds the
			// perpendicular value. With BoltToEdgeDistParToLoad 2.0 and a BoreHole of 0.022 the
			// parallel limit is 0.044, and a measured 0.040 appends an error carrying 0.044.
			limitBolt2PlateDistance = boltDetailingConstraintsCHN.GetMinBolt2PlateEdgeDistance(boltDetailingData);
			// edge is OK
			if (e >= limitBolt2PlateDistance)
				return;
			//edge is NOK
			detailingErrorsInfo.AppendError(new DetailingErrorInfo
			{
				TargetElementId = plate.UniqueId,
				TargetElementName = plate.Name,
				DetailingError = DetailingError.EdgeDistance,
				ConstraintValue = limitBolt2PlateDistance
			});
		}
	}
}
