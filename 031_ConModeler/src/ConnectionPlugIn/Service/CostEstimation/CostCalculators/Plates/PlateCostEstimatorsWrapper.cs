/*
 * Fills the steel cost list from the plates that count for cost, logging and skipping plates that
 * are null or have no material, and runs a PlateCostEstimator on each remaining plate. The plates
 * are those in the model's plate table, minus plates of solid beams and plates with any of seven
 * listed part types, plus every plate of beams whose type is neither (BeamType)1 nor SolidBeam.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Plates
{
	public class PlateCostEstimatorsWrapper : ICostEstimator
	{
		private IConnectionModel connectionModel;
		public PlateCostEstimatorsWrapper(IConnectionModel connectionModel)
		{
			this.connectionModel = connectionModel;
		}

		public void EstimateCost(CostEstimationResults costEstimationResults, IUnitCostService unitCostService, IElementWeightService elementWeightService, ICostEstimationLogger costEstimationLogger)
		{
			// The list is replaced on each run, which discards earlier results.
			costEstimationResults.SteelCosts = new List<CostEstimationItemSteel>();

			IList<IPlate> plates = GetCostEstimationRelevantPlates();

			foreach (var plate in plates)
			{
				// Nulls can only come from beam plate tables, since the first source already drops
				// them, and all of them are logged under id 0.
				if (plate == null)
				{
					costEstimationLogger.AppendError(0, "", CostEstimationPart.Plate, CostEstimationErrorType.Object);
					continue;
				}

				// A plate without material is logged and gets no cost line at all.
				if (plate.Material == null)
				{
					costEstimationLogger.AppendError(plate.UniqueId, plate.Name, CostEstimationPart.Plate, CostEstimationErrorType.Material);
					continue;
				}

				IItemCostEstimator plateCostEstimator;

				// Estimate Plate Cost
				plateCostEstimator = new PlateCostEstimator(plate, unitCostService, elementWeightService, costEstimationLogger);
				costEstimationResults.SteelCosts.Add((CostEstimationItemSteel)plateCostEstimator.GetResults());
			}
		}

		public void UpdateTotalCost(CostEstimationResults costEstimationResults)
		{
			costEstimationResults.TotalEstimatedCost += costEstimationResults.SteelCosts.Sum(b => b.Cost);
		}

		private IList<IPlate> GetCostEstimationRelevantPlates()
		{
			List<IPlate> plates = new List<IPlate>();

			foreach (var plate in this.connectionModel.AllPlates.Values)
			{
				// A plate passes only if it is not null, is not owned by a solid beam, and has
				// none of the seven part-type values listed.
				if (plate != null && !IsPlateOfSolidBeam(plate) &&
					!(plate.PartType == (ConnectionPartType)1 ||
					plate.PartType == (ConnectionPartType)2 ||
					plate.PartType == (ConnectionPartType)1024 ||
					plate.PartType == (ConnectionPartType)3 ||
					plate.PartType == (ConnectionPartType)4 ||
					plate.PartType == (ConnectionPartType)2048 ||
					plate.PartType == (ConnectionPartType)7))
				{
					plates.Add(plate);
				}
			}

			// The second source is appended without checking its part types or removing repeats.
			plates.AddRange(GetOtherNonStructuralPlates());

			return plates;
		}

		private bool IsPlateOfSolidBeam(IPlate plate)
		{
			if (plate.Assembly != null)
			{
				// A null assembly, or an assembly that is not a connected beam, counts as not
				// solid.
				IConnectedBeam plateOwner = plate.Assembly as IConnectedBeam;
				if (plateOwner != null)
					return plateOwner.BeamType == BeamType.SolidBeam;
			}

			return false;
		}

		private IList<IPlate> GetOtherNonStructuralPlates()
		{
			List<IPlate> plates = new List<IPlate>();
			var otherBeamTypes = this.connectionModel.Beams.Values.Where(b => b.BeamType != (BeamType)1 && b.BeamType != BeamType.SolidBeam);

			foreach (var beam in otherBeamTypes)
			{
				plates.AddRange(beam.Plates.Values.ToList());
			}

			return plates;
		}
	}
}
