using System.Collections.Generic;
using System.Linq;
using CI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// The loads of a section's extremes as tables, one a combination type (ULS, accidental, fatigue,
	/// cyclic fatigue, characteristic, quasi-permanent and frequent SLS, fire), and the extremes'
	/// names. The check operations fill it from the section's extremes and, once it is edited and
	/// <see cref="CreateExtremes"/> agrees, write its rows back as the extremes. A combination whose
	/// table is not shown (the code or the project does not check it) gives no rows.
	/// </summary>
	public class StandardSectionExtremesFromTableVM : NotifyPropertyChangedImpl
	{
		private const double ZeroForce = 0.1;

		public StandardSectionExtremesFromTableVM(bool showAccidental, bool showSlsCharacteristic, bool showSlsFrequent, bool showSlsQuasiPermanent, bool showFatigue, bool showFireResistance, string sectionName)
		{
			ShowAccidental = showAccidental;
			ShowSlsCharacteristic = showSlsCharacteristic;
			ShowSlsFrequent = showSlsFrequent;
			ShowSlsQuasiPermanent = showSlsQuasiPermanent;
			ShowFatigue = showFatigue;
			ShowFireResistance = showFireResistance;
			SectionName = sectionName;
		}

		public string SectionName { get; }

		public bool ShowAccidental { get; }

		public bool ShowSlsCharacteristic { get; }

		public bool ShowSlsFrequent { get; }

		public bool ShowSlsQuasiPermanent { get; }

		public bool ShowFatigue { get; }

		public bool ShowFireResistance { get; }

		public ExtremeCombinationLoadVM UlsLoads { get; } = new ExtremeCombinationLoadVM();

		public ExtremeCombinationLoadVM AccidentalLoads { get; } = new ExtremeCombinationLoadVM();

		public ExtremeCombinationLoadVM FatigueLoads { get; } = new ExtremeCombinationLoadVM();

		public ExtremeCombinationLoadVM FatigueCyclicLoads { get; } = new ExtremeCombinationLoadVM();

		public ExtremeCombinationLoadVM SlsCharLoads { get; } = new ExtremeCombinationLoadVM();

		public ExtremeCombinationLoadVM SlsQPLoads { get; } = new ExtremeCombinationLoadVM();

		public ExtremeCombinationLoadVM SlsFreqLoads { get; } = new ExtremeCombinationLoadVM();

		public ExtremeCombinationLoadVM FireResistanceLoads { get; } = new ExtremeCombinationLoadVM();

		public ExtremeCombinationExtremeNamesVM ExtremeNames { get; } = new ExtremeCombinationExtremeNamesVM();

		// The rows that CreateExtremes took from the tables: null for a table not shown.
		public IList<InternalForceExtremeVM> UlsLoadsList { get; private set; }

		public IList<InternalForceExtremeVM> AccidentalLoadsList { get; private set; }

		public IList<InternalForceExtremeVM> FatigueLoadsList { get; private set; }

		public IList<InternalForceExtremeVM> FatigueCyclicLoadsList { get; private set; }

		public IList<InternalForceExtremeVM> SlsCharLoadsList { get; private set; }

		public IList<InternalForceExtremeVM> SlsQPLoadsList { get; private set; }

		public IList<InternalForceExtremeVM> SlsFreqLoadsList { get; private set; }

		public IList<InternalForceExtremeVM> FireResistanceLoadsList { get; private set; }

		public IList<ExtremeCombinationExtremeNameVM> ExtremeNamesList { get; private set; }

		private IEnumerable<ExtremeCombinationLoadVM> Tables => new[] { UlsLoads, AccidentalLoads, FatigueLoads, FatigueCyclicLoads, SlsCharLoads, SlsQPLoads, SlsFreqLoads, FireResistanceLoads };

		/// <summary>Empties every table and the names, before they are filled from the extremes.</summary>
		public void ClearCombiList()
		{
			foreach (ExtremeCombinationLoadVM table in Tables)
			{
				table.Loads.Clear();
			}

			ExtremeNames.Names.Clear();
		}

		/// <summary>
		/// After filling: a table left empty gets one zero row to type into, and the view is told
		/// that the tables changed.
		/// </summary>
		public void SetNotification()
		{
			foreach (ExtremeCombinationLoadVM table in Tables)
			{
				if (table.Loads.Count == 0)
				{
					table.Loads.Add(new InternalForceExtremeVM());
				}
			}

			OnPropertyChanged(string.Empty);
		}

		/// <summary>
		/// Takes the rows of the shown tables, less the zero rows at their ends (a table's first row
		/// stays). Refuses (false) where no shown table holds a force, as the section would be left
		/// without loads.
		/// </summary>
		public bool CreateExtremes()
		{
			UlsLoadsList = Take(UlsLoads, true);
			AccidentalLoadsList = Take(AccidentalLoads, ShowAccidental);
			FatigueLoadsList = Take(FatigueLoads, ShowFatigue);
			FatigueCyclicLoadsList = Take(FatigueCyclicLoads, ShowFatigue);
			SlsCharLoadsList = Take(SlsCharLoads, ShowSlsCharacteristic);
			SlsQPLoadsList = Take(SlsQPLoads, ShowSlsQuasiPermanent);
			SlsFreqLoadsList = Take(SlsFreqLoads, ShowSlsFrequent);
			FireResistanceLoadsList = Take(FireResistanceLoads, ShowFireResistance);
			ExtremeNamesList = ExtremeNames.Names.ToList();

			var taken = new[] { UlsLoadsList, AccidentalLoadsList, FatigueLoadsList, FatigueCyclicLoadsList, SlsCharLoadsList, SlsQPLoadsList, SlsFreqLoadsList, FireResistanceLoadsList };
			return taken.Any(rows => rows != null && rows.Any(row => !IsZero(row)));
		}

		private static IList<InternalForceExtremeVM> Take(ExtremeCombinationLoadVM table, bool shown)
		{
			if (!shown)
			{
				return null;
			}

			List<InternalForceExtremeVM> rows = table.Loads.ToList();
			while (rows.Count > 1 && IsZero(rows[rows.Count - 1]))
			{
				rows.RemoveAt(rows.Count - 1);
			}

			return rows;
		}

		private static bool IsZero(InternalForceExtremeVM f)
		{
			return Extension.IsZero(f.N, ZeroForce) && Extension.IsZero(f.Qy, ZeroForce) && Extension.IsZero(f.Qz, ZeroForce)
				&& Extension.IsZero(f.Mx, ZeroForce) && Extension.IsZero(f.My, ZeroForce) && Extension.IsZero(f.Mz, ZeroForce);
		}
	}
}
