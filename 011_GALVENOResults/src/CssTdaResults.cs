using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Results
{
	/// <summary>
	/// The results of a time-dependent analysis of the cross-sections, as the analysis hands them
	/// over: the tendons' stresses by tendon and stage, and the members' loading histories by
	/// member and stage, each at its position along the member.
	/// </summary>
	public class CssTdaResults : ICssTdaResults
	{
		private readonly IList<ITendonStress> tendonStresses;

		private readonly IDictionary<Tuple<int, int>, IList<Tuple<double, ILoadingHistory>>> memberHistories;

		private readonly IDictionary<Tuple<int, int>, IList<Tuple<double, ILoadingHistory>>> prestressHistories;

		/// <param name="tendonStresses">The tendons' stresses, one per tendon and stage.</param>
		/// <param name="memberHistories">By (member id, stage id): the sections' histories with their positions.</param>
		/// <param name="prestressHistories">By (member id, stage id): the histories from the prestress alone.</param>
		public CssTdaResults(
			IList<ITendonStress> tendonStresses,
			IDictionary<Tuple<int, int>, IList<Tuple<double, ILoadingHistory>>> memberHistories,
			IDictionary<Tuple<int, int>, IList<Tuple<double, ILoadingHistory>>> prestressHistories)
		{
			this.tendonStresses = tendonStresses ?? new List<ITendonStress>();
			this.memberHistories = memberHistories ?? new Dictionary<Tuple<int, int>, IList<Tuple<double, ILoadingHistory>>>();
			this.prestressHistories = prestressHistories ?? new Dictionary<Tuple<int, int>, IList<Tuple<double, ILoadingHistory>>>();
		}

		public void GetTendonsStress(IList<ITendonStage> tendonStages, ref IList<ITendonStress> tendonStress)
		{
			if (tendonStages == null)
			{
				return;
			}

			var found = this.tendonStresses
				.Where(s => tendonStages.Any(ts => ts.TendonId == s.TendonStage.TendonId && ts.StageId == s.TendonStage.StageId))
				.ToList();
			if (found.Any())
			{
				tendonStress = found;
			}
		}

		/// <summary>
		/// The history at the position; with nearest, the history of the section nearest to it when
		/// none is at the position itself.
		/// </summary>
		public bool TryGetMemberHistory(int memberId, double position, bool nearest, int stageId, ref ILoadingHistory history)
		{
			if (!this.memberHistories.TryGetValue(Tuple.Create(memberId, stageId), out var histories) || histories == null || histories.Count == 0)
			{
				return false;
			}

			var best = histories.OrderBy(h => Math.Abs(h.Item1 - position)).First();
			if (!nearest && Math.Abs(best.Item1 - position) > 1e-6)
			{
				return false;
			}

			history = best.Item2;
			return true;
		}

		public void GetPrestressPropertyBeforeWithoutExternal(int memberId, int stageId, out IList<ILoadingHistory> histories, out IList<double> positions)
		{
			histories = null;
			positions = null;
			if (this.prestressHistories.TryGetValue(Tuple.Create(memberId, stageId), out var found) && found != null)
			{
				var ordered = found.OrderBy(h => h.Item1).ToList();
				histories = ordered.Select(h => h.Item2).ToList();
				positions = ordered.Select(h => h.Item1).ToList();
			}
		}

		/// <summary>
		/// A tendon in a construction stage.
		/// </summary>
		public class TendonStage : ITendonStage
		{
			public TendonStage(int tendonId, int stageId)
			{
				this.TendonId = tendonId;
				this.StageId = stageId;
			}

			public int TendonId { get; }

			public int StageId { get; }
		}
	}
}
