/*
 * Holds per-step results of 1D elements, plus helpers that read stress and strain bounds from a
 * nonlinear result. A result element carries a step index, exposed as Index, ResultCase and
 * LoadCase, and a list of positions that callers fill. The static helpers look up a
 * reinforcement's or tendon's diagrams in the result and return bounds per int key. The remaining
 * helpers scale a value by a bound and pick a stiffening model.
 */
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Result of a bush element; Element and ElementId both read through the wrapped bush interface
	/// on each access.
	/// </summary>
	public class ResultBushElement1D : ResultElement1DBase
	{
		private readonly AnalysisModel.IConcreteReinforcementBushElement _bushElement1D;

		public ResultBushElement1D(AnalysisModel.IConcreteReinforcementBushElement bushElement1D, int index) : base(index)
		{
			_bushElement1D = bushElement1D;
		}

		public AnalysisModel.IConcreteReinforcementBushElement BushElement1D => _bushElement1D;

		public override AnalysisModel.IAnalysisElemBase Element => BushElement1D;

		public override int ElementId => BushElement1D.Id;
	}

	public abstract class ResultElement1DBase
	{
		private readonly int _index;
		/// <summary>
		/// Created empty in the constructor and never replaced; the same list is handed out by
		/// ResultPosition and Positions, so callers add to it directly.
		/// </summary>
		private readonly IList<ResultElement1DPosition> _resultElement1DPositions;

		public abstract AnalysisModel.IAnalysisElemBase Element { get; }
		public abstract int ElementId { get; }

		protected ResultElement1DBase(int index)
		{
			_index = index;
			_resultElement1DPositions = new List<ResultElement1DPosition>();
		}

		public int Index => _index;

		public IList<ResultElement1DPosition> ResultPosition => _resultElement1DPositions;

		// The names the element readers and the DRD result give the same data: the positions
		// along the element and the step (load case) the result belongs to.
		public IList<ResultElement1DPosition> Positions => ResultPosition;

		public int ResultCase => Index;

		public int LoadCase => Index;

		/// <summary>
		/// Sorts again on each enumeration and leaves the stored order unchanged; OrderBy is
		/// stable, so equal positions keep insertion order.
		/// </summary>
		public IEnumerable<ResultElement1DPosition> ResultPositionSorted => ResultPosition.OrderBy(x => x.Position);
	}

	public static class ResultElement1DTools
	{
		public static void GetStressStrainLimit(IReinforcement2D reinforcement, IDRDResultNonLinear result, out IDictionary<int, MinMaxStrainStress> stressStrainValues)
		{
			// Assigned before anything else, so when GetDiagrams returns null the caller still
			// gets an empty dictionary.
			stressStrainValues = new Dictionary<int, MinMaxStrainStress>();
			var diagrams = result.GetDiagrams(reinforcement);
			if (diagrams != null)
			{
				foreach (var variable in diagrams)
				{
					// Reduces each diagram to its extreme stresses and strains; the tendon
					// overload passes a single -1 instead of two.
					variable.Value.GetBoundingBox(-1, -1).GetBoundingValues(out double max, out double min, out double maxStrain, out double minStrain);

					stressStrainValues.Add(variable.Key, new MinMaxStrainStress { MaxStrain = maxStrain, MaxStress = max, MinStrain = minStrain, MinStress = min });
				}
			}
		}
		public static void GetStressStrainLimit(ITendon2D tendon, IDRDResultNonLinear result, out IDictionary<int, MinMaxStrainStress> stressStrainValues)
		{
			stressStrainValues = new Dictionary<int, MinMaxStrainStress>();
			var diagrams = result.GetDiagrams(tendon);
			if (diagrams != null)
			{
				foreach (var variable in diagrams)
				{
					variable.Value.GetBoundingBox(-1).GetBoundingValues(out double max, out double min, out double maxStrain, out double minStrain);

					stressStrainValues.Add(variable.Key, new MinMaxStrainStress { MaxStrain = maxStrain, MaxStress = max, MinStrain = minStrain, MinStress = min });
				}
			}
		}
		public static void GetYieldStressStrain(IReinforcement2D reinforcement, IDRDResultNonLinear result, out IDictionary<int, MinMaxStrainStress> yieldValues)
		{
			yieldValues = new Dictionary<int, MinMaxStrainStress>();
			var diagrams = result.GetDiagrams(reinforcement);

			if (diagrams != null)
			{
				// Only the first ULS steel diagram whose material matches the bar's steel is used;
				// without one the method returns early with an empty dictionary.
				var multidiagram = result.LastAnalInteraction.Multidiagram.OfType<MaterialDiagramReinfSteelULS>().FirstOrDefault(x => x.Material == reinforcement.ReinforcementSteel);
				if (multidiagram == null)
				{
					return;
				}

				foreach (var kvp in diagrams)
				{
					ReinforcementDiagram diagr = null;

					// A user-defined diagram is the same for every key, so all entries get
					// identical yield values; otherwise each key's diagram is rescaled to the
					// design tension and compression strengths.
					if (multidiagram.IsUserDefined)
					{
						diagr = multidiagram.Diagram;
					}
					else
					{
						diagr = kvp.Value.SetStressesDesignValueInUnits(multidiagram.Diagram.FydTension, multidiagram.Diagram.FydCompression);
					}
					
					diagr.GetYieldValues(multidiagram, out double maxStress, out double minStress, out double maxStrain, out double minStrain);
					yieldValues.Add(kvp.Key, new MinMaxStrainStress { MaxStrain = maxStrain, MaxStress = maxStress, MinStrain = minStrain, MinStress = minStress });
				}
			}
		}
		public static void GetYieldStressStrain(ITendon2D tendon, IDRDResultNonLinear result, out IDictionary<int, MinMaxStrainStress> yieldValues)
		{
			yieldValues = new Dictionary<int, MinMaxStrainStress>();
			var diagrams = result.GetDiagrams(tendon);

			if (diagrams != null)
			{
				var multidiagram = result.LastAnalInteraction.Multidiagram.OfType<MaterialDiagramPrestressSteelULS>().FirstOrDefault(x => x.Material == tendon.TendonSteel);

				if (multidiagram != null)
				{
					foreach (var kvp in diagrams)
					{
						PrestressingDiagram diag = null;

						if (multidiagram.IsUserDefined)
						{
							diag = multidiagram.Diagram;
						}
						else
						{
							diag = kvp.Value.SetStressesDesignValueInUnits(multidiagram.Diagram.Fyd);
						}
						diag.GetYieldValues(multidiagram, out double maxStress, out double maxStrain);
						// Only the tension side is computed for tendons, so minimum stress and
						// strain are stored as zero.
						yieldValues.Add(kvp.Key, new MinMaxStrainStress { MaxStrain = maxStrain, MaxStress = maxStress, MinStrain = 0, MinStress = 0 });
					}
				}
			}
		}

		/// <summary>
		/// Divides by the bound on the value's side: negatives by min, zero and positives by max; a
		/// bound within 1e-9 of zero returns 0 instead. Example: max 400 and min -200 give 0.25 for
		/// both -50 and 100.
		/// </summary>
		public static double GetValueRatio(double value, double max, double min)
		{
			if (value < 0)
			{
				if (min.IsZero(1e-9))
				{
					return 0;
				}
				else
				{
					return value / min;
				}
			}
			else
			{
				if (max.IsZero(1e-9))
				{
					return 0;
				}
				else
				{
					return value / max;
				}
			}
		}

		public static StiffeningModel GetStiffeningModel(IReinforcement2D reinforcement, double ratioGeom)
		{
			return GetStiffeningModel(reinforcement.TensionStiffening, ratioGeom);
		}

		public static StiffeningModel GetStiffeningModel(bool pom, double ratioGeom)
		{
			if (pom)
			{
				// With tension stiffening on, a geometric ratio of 0.006 (within 1e-7) gives
				// Default and any other ratio gives Fixed; with it off the result is No.
				return ratioGeom.IsEqual(0.006, 1e-7) ? StiffeningModel.Default : StiffeningModel.Fixed;
			}

			return StiffeningModel.No;
		}
	}
}
