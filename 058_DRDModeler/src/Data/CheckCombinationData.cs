/*
 * Holds the predefined check combinations, each with a display name, used for a design code. The
 * constructor picks a code-specific default list, the ULS and SLS views filter that list by flag
 * masks, and Copy duplicates the list into another instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.WsLibCssService;
using System.Runtime.Serialization;
using DRDModeler.Properties;

namespace DRDModeler.Data
{
	[DataContract()]
	public class OneDefinedTypeCheckCombination
	{
		public OneDefinedTypeCheckCombination(PredefinedCheckCombination combination, string combinationName)
		{
			Combination = combination;
			CombinationName = combinationName;
		}

		[DataMember()]
		public PredefinedCheckCombination Combination { get; set; }

		[DataMember()]
		public string CombinationName { get; set; }
			
		/// <summary>
		/// Overwrites both fields of the target, so neither argument may be null.
		/// </summary>
		public static void Copy(OneDefinedTypeCheckCombination from, OneDefinedTypeCheckCombination to)
		{
			to.Combination = from.Combination;
			to.CombinationName = from.CombinationName;
		}
	}

	[DataContract()]
	public class CheckCombinationData
	{
		public CheckCombinationData(CodeType code = CodeType.EN)
		{
			// EC2 and EN share the EN defaults; NotDefined, AS and any other code throw
			// NotImplementedException, so this constructor accepts only EN, EC2 and ACI.
			switch (code)
			{
				case CodeType.EC2: // the Eurocode as the DRD items name it (CombinationLibCmd's fallback)
				case CodeType.EN:
					Combinations = DefaultSettingsEN;
					break;
				case CodeType.ACI:
					Combinations = DefaultSettingsACI;
					break;
				case CodeType.NotDefined:
				case CodeType.AS:
				default:
					throw new System.NotImplementedException();
			}
		}

		/// <summary>
		/// Each get builds a new list with new items, so callers can change the result without
		/// altering later defaults; the ACI list below works the same way.
		/// </summary>
		private static List<OneDefinedTypeCheckCombination> DefaultSettingsEN
		{
			get
			{
				return new List<OneDefinedTypeCheckCombination>()
				{
					new OneDefinedTypeCheckCombination(PredefinedCheckCombination.C01, ""),
					new OneDefinedTypeCheckCombination(PredefinedCheckCombination.C10, Resources.Characteristics),
					new OneDefinedTypeCheckCombination(PredefinedCheckCombination.C09, Resources.QuasiPermanent),
				};
			}
		}

		private static List<OneDefinedTypeCheckCombination> DefaultSettingsACI
		{
			get
			{
				// ACI adds a fourth entry whose combination is the bitwise union of C09 and C10,
				// named by joining the two resource strings with " + ".
				return new List<OneDefinedTypeCheckCombination>()
				{
					new OneDefinedTypeCheckCombination(PredefinedCheckCombination.C01, ""),
					new OneDefinedTypeCheckCombination(PredefinedCheckCombination.C09, Resources.CrackWidth),
					new OneDefinedTypeCheckCombination(PredefinedCheckCombination.C10, Resources.Deflection),
					new OneDefinedTypeCheckCombination(PredefinedCheckCombination.C09 | PredefinedCheckCombination.C10, Resources.CrackWidth + " + " + Resources.Deflection)
				};
			}
		}

		[DataMember()]
		public List<OneDefinedTypeCheckCombination> Combinations { get; set; }

		/// <summary>
		/// HasFlag(x.Combination) keeps an entry only when every bit of its combination is also set
		/// in the mask, so the combined C09 | C10 entry passes a mask only if both bits are in it;
		/// Combinations must be non-null when these are enumerated.
		/// </summary>
		public IEnumerable<OneDefinedTypeCheckCombination> ULSCombinations => Combinations.Where(x => (PredefinedCheckCombination.ULS).HasFlag(x.Combination));
		public IEnumerable<OneDefinedTypeCheckCombination> SLSCombinations => Combinations.Where(x => (PredefinedCheckCombination.SLS).HasFlag(x.Combination));

		public static void Copy(CheckCombinationData from, CheckCombinationData to)
		{
			// A null source list falls back to the EN defaults whatever code built the source;
			// otherwise the new list holds the same item instances as the source, so editing an
			// item affects both.
			to.Combinations = (from.Combinations == null ? new List<OneDefinedTypeCheckCombination>(DefaultSettingsEN) : new List<OneDefinedTypeCheckCombination>(from.Combinations));
		}
	}
}
