using System.Collections.Generic;
using System.Linq;
using CI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// The two-way slab's counterpart of <see cref="StandardSectionExtremesFromTableVM"/>: the
	/// membrane forces, moments and shear forces of a slab's extremes as tables, one a combination type (ULS, accidental, fatigue,
	/// cyclic fatigue, characteristic, quasi-permanent and frequent SLS, fire), and the extremes'
	/// names. The check operations fill it from the section's extremes and, once it is edited and
	/// <see cref="CreateExtremes"/> agrees, write its rows back as the extremes. A combination whose
	/// table is not shown (the code or the project does not check it) gives no rows.
	/// </summary>
	public class TwoWaySlabSectionExtremesFromTableVM : NotifyPropertyChangedImpl
	{
		private const double ZeroForce = 0.1;

		/// <summary>
		/// The code tells the combinations beside ULS and quasi-permanent SLS: the GFRP code checks no
		/// accidental and no characteristic combination.
		/// </summary>
		public TwoWaySlabSectionExtremesFromTableVM(CountryCode code, bool showSlsFrequent, bool showFatigue, bool showFireResistance, string sectionName)
		{
			Code = code;
			ShowAccidental = code != CountryCode.GFRP;
			ShowSlsCharacteristic = code != CountryCode.GFRP;
			ShowSlsFrequent = showSlsFrequent;
			ShowSlsQuasiPermanent = true;
			ShowFatigue = showFatigue;
			ShowFireResistance = showFireResistance;
			SectionName = sectionName;
		}

		public CountryCode Code { get; }

		public string SectionName { get; }

		public bool ShowAccidental { get; }

		public bool ShowSlsCharacteristic { get; }

		public bool ShowSlsFrequent { get; }

		public bool ShowSlsQuasiPermanent { get; }

		public bool ShowFatigue { get; }

		public bool ShowFireResistance { get; }

		public ExtremeCombinationSlabLoadVM UlsLoads { get; } = new ExtremeCombinationSlabLoadVM();

		public ExtremeCombinationSlabLoadVM AccidentalLoads { get; } = new ExtremeCombinationSlabLoadVM();

		public ExtremeCombinationSlabLoadVM FatigueLoads { get; } = new ExtremeCombinationSlabLoadVM();

		public ExtremeCombinationSlabLoadVM FatigueCyclicLoads { get; } = new ExtremeCombinationSlabLoadVM();

		public ExtremeCombinationSlabLoadVM SlsCharLoads { get; } = new ExtremeCombinationSlabLoadVM();

		public ExtremeCombinationSlabLoadVM SlsQPLoads { get; } = new ExtremeCombinationSlabLoadVM();

		public ExtremeCombinationSlabLoadVM SlsFreqLoads { get; } = new ExtremeCombinationSlabLoadVM();

		public ExtremeCombinationSlabLoadVM FireResistanceLoads { get; } = new ExtremeCombinationSlabLoadVM();

		public ExtremeCombinationExtremeNamesVM ExtremeNames { get; } = new ExtremeCombinationExtremeNamesVM();

		// The rows that CreateExtremes took from the tables: null for a table not shown.
		public IList<InternalForce2DExtremeVM> UlsLoadsList { get; private set; }

		public IList<InternalForce2DExtremeVM> AccidentalLoadsList { get; private set; }

		public IList<InternalForce2DExtremeVM> FatigueLoadsList { get; private set; }

		public IList<InternalForce2DExtremeVM> FatigueCyclicLoadsList { get; private set; }

		public IList<InternalForce2DExtremeVM> SlsCharLoadsList { get; private set; }

		public IList<InternalForce2DExtremeVM> SlsQPLoadsList { get; private set; }

		public IList<InternalForce2DExtremeVM> SlsFreqLoadsList { get; private set; }

		public IList<InternalForce2DExtremeVM> FireResistanceLoadsList { get; private set; }

		public IList<ExtremeCombinationExtremeNameVM> ExtremeNamesList { get; private set; }

		private IEnumerable<ExtremeCombinationSlabLoadVM> Tables => new[] { UlsLoads, AccidentalLoads, FatigueLoads, FatigueCyclicLoads, SlsCharLoads, SlsQPLoads, SlsFreqLoads, FireResistanceLoads };

		/// <summary>Empties every table and the names, before they are filled from the extremes.</summary>
		public void ClearCombiList()
		{
			foreach (ExtremeCombinationSlabLoadVM table in Tables)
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
			foreach (ExtremeCombinationSlabLoadVM table in Tables)
			{
				if (table.Loads.Count == 0)
				{
					table.Loads.Add(new InternalForce2DExtremeVM());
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

		private static IList<InternalForce2DExtremeVM> Take(ExtremeCombinationSlabLoadVM table, bool shown)
		{
			if (!shown)
			{
				return null;
			}

			List<InternalForce2DExtremeVM> rows = table.Loads.ToList();
			while (rows.Count > 1 && IsZero(rows[rows.Count - 1]))
			{
				rows.RemoveAt(rows.Count - 1);
			}

			return rows;
		}

		private static bool IsZero(InternalForce2DExtremeVM f)
		{
			return Extension.IsZero(f.Mx, ZeroForce) && Extension.IsZero(f.My, ZeroForce) && Extension.IsZero(f.Mxy, ZeroForce)
				&& Extension.IsZero(f.Qx, ZeroForce) && Extension.IsZero(f.Qy, ZeroForce)
				&& Extension.IsZero(f.Nx, ZeroForce) && Extension.IsZero(f.Ny, ZeroForce) && Extension.IsZero(f.Nxy, ZeroForce);
		}
	}
}
