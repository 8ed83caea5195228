/*
 * Turns a cross-section's unit stress results into stresses for one chosen load type. Calculate
 * picks one force value for the selected result type and multiplies every element value and fibre
 * coefficient by it. Components are grouped by setting name plus mesh id, and each group is stored
 * with its analysis elements and scaled values. The min and max fields, with their element ids,
 * are passed by ref to CheckColection so each group can widen the extremes. They start at infinity
 * and -1 only when the object is built, because Calculate never resets them.
 */
using AnalysisModel;
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using GALVENO.Services.Common;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.Fibres;
using CssModeler.Data;
using CssModeler.PresenterElements;
using CssModeler.PresenterElements.Stress;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CssModeler.Calculation.Calculator
{
	public class StressCalculator
	{
		/// <summary>
		/// One entry per component group: its analysis elements paired with its element values
		/// keyed by element id.
		/// </summary>
		private IList<Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>> componentResults;
		private IDictionary<int, IPoint3D> nodes;
		private IDictionary<int, double> fibreResults;
		private double min = double.PositiveInfinity;
		private double max = double.NegativeInfinity;
		private int minElemId = -1;
		private int maxElemId = -1;

		public IList<Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>> ComponentResults { get => componentResults; }

		public IDictionary<int, IPoint3D> Nodes { get => nodes; }

		public IDictionary<int, double> FibreResults { get => fibreResults; }

		public double Min => min;

		public double Max => max;

		public int MinElemID => minElemId;

		public int MaxElemID => maxElemId;

		public void Calculate(ICrossSection css, CssModellerResultType setup, double N, double Mu, double Mv, double Mx, double Vu, double Vv, double Bw, double Tw, ICrossSectionFResults results)
		{
			// ToDictionary throws if two points share an Id.
			nodes = results.GetIPoints().ToDictionary(i => i.Id, i => i);
			componentResults = new List<Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>>(css.GetCssComponents().Count);
			// An unmatched setup gives 0, which turns every scaled value below into 0.
			double force = GetForce(setup, N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
			// Components with the same setting short name and mesh id fall into one group, so a
			// group can hold several regions.
			var orderedComps1 = css.GetCssComponents().GroupBy(c => string.Concat(c.GetSetting().ID().ShortName, c.GetMeshData().GetIdFromSetting())).ToArray();
			var orderedComps1_ = Array.ConvertAll(orderedComps1, c => c.ToArray());
			for (int componentIndex = 0; componentIndex < orderedComps1_.Length; componentIndex++)
			{
				var comps = orderedComps1_[componentIndex];
				// This query is lazy, so it is evaluated again by both Join and GetElementValues
				// below.
				var regions = comps.Select(c => c.GetRegion());

				var valueAsModelList = results.GetIIAnalysisElemBases()
					.Join(regions);
				var valueAsVisualList = results.GetElementValues(regions, Convert(setup), 0d);
				// The cast in foreach throws InvalidCastException if a value is not an
				// ElementValues; each one has four entries, 0 to 3, scaled in place.
				foreach (ElementValues val in valueAsVisualList.Values)
				{
					var v0 = val.Get(0);
					v0.SetTo(v0.Value * force);
					var v1 = val.Get(1);
					v1.SetTo(v1.Value * force);
					var v2 = val.Get(2);
					v2.SetTo(v2.Value * force);
					var v3 = val.Get(3);
					v3.SetTo(v3.Value * force);
				}
				valueAsVisualList.CheckColection(valueAsVisualList.Count * 2, ref minElemId, ref min, ref maxElemId, ref max);

				componentResults.Add(new Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>(valueAsModelList, valueAsVisualList));
			}

			// A new dictionary is made on every call, so a cross-section without fibres leaves it
			// empty instead of keeping old values.
			fibreResults = new Dictionary<int, double>();
			if (css.GetFibres() != null)
				for (int index = 0; index < css.GetFibres().Count; index++)
				{
					ICssFibre cssFibre = css.GetFibres()[index];
					double stressFromForce = GetStressCoefficient(setup, cssFibre);
					// Keys are 1-based: the first fibre is key 1.
					fibreResults.Add(index + 1, stressFromForce * force);
				}
		}

		/// <summary>
		/// Maps the modeller result type to the solver's stress type; for example Tau_Fy maps to
		/// ST_Tauz_Fy. Any unlisted value falls back to ST_Sigx_N.
		/// </summary>
		private StressResultType Convert(CssModellerResultType val)
		{
			switch (val)
			{
				case CssModellerResultType.Sigx_N:
					return StressResultType.ST_Sigx_N;
				case CssModellerResultType.Sigx_B:
					return StressResultType.ST_Sigx_B;
				case CssModellerResultType.Sigx_My:
					return StressResultType.ST_Sigx_My;
				case CssModellerResultType.Sigx_Mz:
					return StressResultType.ST_Sigx_Mz;
				case CssModellerResultType.Tau_Fy:
					return StressResultType.ST_Tauz_Fy;
				case CssModellerResultType.Tau_Fz:
					return StressResultType.ST_Tauy_Fz;
				case CssModellerResultType.Tau_t:
					return StressResultType.ST_Taus_Mx;
				case CssModellerResultType.Tau_ts:
					return StressResultType.ST_Taus_T;
			}
			return StressResultType.ST_Sigx_N;
		}

		/// <summary>
		/// Picks the force matching the result type, for example Sigx_My uses Mu and Tau_t uses Mx.
		/// The cases must match Convert and GetStressCoefficient so that unit stresses are scaled
		/// by the right load.
		/// </summary>
		private double GetForce(CssModellerResultType setup, double N, double Mu, double Mv, double Mx, double Vu, double Vv, double Bw, double Tw)
		{
			switch (setup)
			{
				case CssModellerResultType.Sigx_N:
					return N;
				case CssModellerResultType.Sigx_B:
					return Bw;
				case CssModellerResultType.Sigx_My:
					return Mu;
				case CssModellerResultType.Sigx_Mz:
					return Mv;
				case CssModellerResultType.Tau_Fy:
					return Vu;
				case CssModellerResultType.Tau_Fz:
					return Vv;
				case CssModellerResultType.Tau_t:
					return Mx;
				case CssModellerResultType.Tau_ts:
					return Tw;
			}
			return 0;
		}

		/// <summary>
		/// Returns the fibre's unit stress for the same result type GetForce uses; 0 when
		/// unmatched.
		/// </summary>
		private double GetStressCoefficient(CssModellerResultType setup, ICssFibre fibre)
		{
			switch (setup)
			{
				case CssModellerResultType.Sigx_N:
					return fibre.GetStressN();
				case CssModellerResultType.Sigx_B:
					return fibre.GetStressB();
				case CssModellerResultType.Sigx_My:
					return fibre.GetStressMy();
				case CssModellerResultType.Sigx_Mz:
					return fibre.GetStressMz();
				case CssModellerResultType.Tau_Fy:
					return fibre.GetStressVy();
				case CssModellerResultType.Tau_Fz:
					return fibre.GetStressVz();
				case CssModellerResultType.Tau_t:
					return fibre.GetStressMt();
				case CssModellerResultType.Tau_ts:
					return fibre.GetStressTq();
			}
			return 0;
		}
	}
}
