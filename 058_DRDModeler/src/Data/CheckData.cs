/*
 * Describes serviceability checks and their default sets per design code. Each OneCheck ties a
 * predefined combination, a check type with display name, a material and a clause reference;
 * CheckData builds the default list and then resolves every check's combination name from a
 * CheckCombinationData built for the same code. Queries filter the list by check type, material
 * and SLS membership, consulting the concrete setup for which stress-limitation clauses are
 * enabled, and SetupCoefficient reads the matching coefficient from the same setup.
 * OneCheckComparer treats checks with the same combination and reference as equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.WsLibCssService;
using System.Runtime.Serialization;
using GALVENO.Services.Setup.Concrete;
using DRDModeler.DRDPlugIn;
using DRDModeler.Properties;

namespace DRDModeler.Data
{
	[DataContract()]
	public class OneDefinedTypeCheck
	{
		public OneDefinedTypeCheck()
		{
			Check = CheckSLSType.NotDefined;
			CheckName = string.Empty;
		}

		/// <summary>
		/// Copies both values; a null argument throws, which is why OneCheck.Copy tests for null
		/// first.
		/// </summary>
		public OneDefinedTypeCheck(OneDefinedTypeCheck oneDefinedTypeCheck)
		{
			this.Check = oneDefinedTypeCheck.Check;
			this.CheckName = oneDefinedTypeCheck.CheckName;
		}

		public OneDefinedTypeCheck(CheckSLSType check, string checkName)
		{
			Check = check;
			CheckName = checkName;
		}

		[DataMember()]
		public CheckSLSType Check { get; set; }

		[DataMember()]
		public string CheckName { get; set; }

		public static void Copy(OneDefinedTypeCheck from, OneDefinedTypeCheck to)
		{
			to.Check = from.Check;
			to.CheckName = from.CheckName;
		}
	}

	[DataContract()]
	public class OneCheck
	{
		/// <summary>
		/// Not a data member, so it is not serialized; a deserialized OneCheck has no combination
		/// name until SetCombinationName runs.
		/// </summary>
		private string combiName = String.Empty;

		public OneCheck()
		{
		}

		public OneCheck(PredefinedCheckCombination predefinedCheckCombination, OneDefinedTypeCheck oneDefinedTypeCheck, CheckMaterialType checkMaterialType, string checkReference)
		{
			PredefinedCheckCombination = predefinedCheckCombination;
			OneDefinedTypeCheck = oneDefinedTypeCheck;
			CheckMaterialType = checkMaterialType;
			CheckReference = checkReference;
		}

		[DataMember()]
		public PredefinedCheckCombination PredefinedCheckCombination { get; private set; }

		[DataMember()]
		public OneDefinedTypeCheck OneDefinedTypeCheck { get; private set; }

		[DataMember()]
		public CheckMaterialType CheckMaterialType { get; private set; }

		[DataMember()]
		public string CheckReference { get; private set; }

		/// <summary>
		/// Joins reference and combination name with a dash, so "7.2(2)" with a name N gives
		/// "7.2(2)-N"; ACI checks have empty references, so their names start with the dash.
		/// </summary>
		public string CheckName => CheckReference + "-" + combiName;

		public string CombiName => combiName;

		public void SetCombinationName(CheckCombinationData checkCombinationData)
		{
			// Matching uses exact equality, so a check on C09 never picks up the ACI C09 | C10
			// entry; when nothing matches, the previous name is kept.
			OneDefinedTypeCheckCombination definedTypeCheckCombination = checkCombinationData.Combinations.Find(x => PredefinedCheckCombination == x.Combination);
			if (definedTypeCheckCombination != null)
			{
				combiName = definedTypeCheckCombination.CombinationName;
			}
		}

		public static void Copy(OneCheck from, OneCheck to)
		{
			to.PredefinedCheckCombination = from.PredefinedCheckCombination;
			// A new OneDefinedTypeCheck is made instead of sharing the source's, with a NotDefined
			// default when the source has none.
			to.OneDefinedTypeCheck = (from.OneDefinedTypeCheck == null ? new OneDefinedTypeCheck() : new OneDefinedTypeCheck(from.OneDefinedTypeCheck));
			to.CheckMaterialType = from.CheckMaterialType;
			to.CheckReference = from.CheckReference;
			to.combiName = from.combiName;
		}
	}

	[DataContract()]
	public class CheckData
	{
		public CheckData(CodeType code = CodeType.EN)
		{
			// Built first so its code check runs before this one; only EN and ACI pass both
			// switches, and EC2, accepted by CheckCombinationData, throws below.
			var checkCombinationData = new CheckCombinationData(code);

			switch (code)
			{
				case CodeType.EN:
					Checks = DefaultSettingsEN;
					break;
				case CodeType.ACI:
					Checks = DefaultSettingsACI;
					break;
				case CodeType.NotDefined:
				case CodeType.AS:
				default:
					throw new System.NotImplementedException();
			}

			// Names come from the same code's combinations, so an EN check on C10 gets the name of
			// the EN C10 entry.
			Checks.ForEach(x => x.SetCombinationName(checkCombinationData));
		}

		private static List<OneCheck> DefaultSettingsEN
		{
			get
			{
				// The three stress-limitation checks share this one instance, so changing its name
				// through one check changes all three.
				var stressLimitation = new OneDefinedTypeCheck(CheckSLSType.CheckStress, Resources.StressLimitation);
				var crackWidth = new OneDefinedTypeCheck(CheckSLSType.CrackWidth, Resources.CrackWidth);
				var deflection = new OneDefinedTypeCheck(CheckSLSType.Deflection, Resources.Deflection);

				return new List<OneCheck>()
				{
					new OneCheck(PredefinedCheckCombination.C10, stressLimitation, CheckMaterialType.Concrete, "7.2(2)"),
					new OneCheck(PredefinedCheckCombination.C09, stressLimitation, CheckMaterialType.Concrete, "7.2(3)"),
					new OneCheck(PredefinedCheckCombination.C10, stressLimitation, CheckMaterialType.Reinforcement, "7.2(5)"),
					new OneCheck(PredefinedCheckCombination.C09, crackWidth, CheckMaterialType.NotDefined, "7.3.4"),
					new OneCheck(PredefinedCheckCombination.C10, deflection, CheckMaterialType.NotDefined, "7.4.3")
				};
			}
		}

		private static List<OneCheck> DefaultSettingsACI
		{
			get
			{
				var crackWidth = new OneDefinedTypeCheck(CheckSLSType.CrackWidth, Resources.CrackWidth);
				var deflection = new OneDefinedTypeCheck(CheckSLSType.Deflection, Resources.Deflection);

				return new List<OneCheck>()
				{
					new OneCheck(PredefinedCheckCombination.C09, crackWidth, CheckMaterialType.NotDefined, String.Empty),
					new OneCheck(PredefinedCheckCombination.C10, deflection, CheckMaterialType.NotDefined, String.Empty)
				};
			}
		}

		[DataMember()]
		public List<OneCheck> Checks { get; set; }

		public static void Copy(CheckData from, CheckData to)
		{
			bool useDefaults = from.Checks == null;
			// With a null source the EN defaults are used and named below; otherwise the new list
			// holds the source's OneCheck instances, which keep their current names.
			to.Checks = (from.Checks == null ? new List<OneCheck>(DefaultSettingsEN) : new List<OneCheck>(from.Checks));
			if (useDefaults)
			{
				var checkCombinationData = new CheckCombinationData(CodeType.EN);
				to.Checks.ForEach(x => x.SetCombinationName(checkCombinationData));
			}
		}

		/// <summary>
		/// Returns the combination of every check of the given type, in list order and with
		/// repeats; for the EN stress checks that is C10, C09, C10.
		/// </summary>
		public IEnumerable<PredefinedCheckCombination> GetCombinationAccCheckType(CheckSLSType checkType) =>
			Checks.Where(c => c.OneDefinedTypeCheck.Check == checkType).Select(c => c.PredefinedCheckCombination);

		/// <summary>
		/// Stress checks also need their clause enabled in the setup; every kind needs SLS
		/// membership by flag mask, the requested material and the requested type, and the EN crack
		/// width and deflection checks carry material NotDefined, so callers must pass that to get
		/// them.
		/// </summary>
		public IEnumerable<OneCheck> ChecksAccordingtoMaterial(IDRDSetup setup, CheckSLSType checkSLSType, CheckMaterialType checkMaterialType) =>
			Checks.Where(x => checkSLSType == CheckSLSType.CheckStress ?
				IsStressLimitationAvailable(setup, x.CheckReference) && (PredefinedCheckCombination.SLS).HasFlag(x.PredefinedCheckCombination) && x.CheckMaterialType == checkMaterialType && x.OneDefinedTypeCheck.Check == checkSLSType :
				(PredefinedCheckCombination.SLS).HasFlag(x.PredefinedCheckCombination) && x.CheckMaterialType == checkMaterialType && x.OneDefinedTypeCheck.Check == checkSLSType);

		private bool IsStressLimitationAvailable(IDRDSetup setup, string checkRefferences)
		{
			// Without a concrete setup no stress-limitation check is available.
			if (setup.ConcreteSetup == null)
				return false;

			IConcSetup conSetup = setup.ConcreteSetup as GALVENO.Services.Setup.Concrete.IConcSetup;
			// Longer references are cut to their first six characters, the length of "7.2(2)", so
			// "7.2(2)a" matches that clause; references of six characters or fewer are used as
			// they are.
			var checkReference = checkRefferences.Length > 5 ? checkRefferences.Substring(0, 6) : checkRefferences;

			if ("7.2(2)" == checkReference)
				return conSetup.CalculationOfStressLimitationK1();
			if ("7.2(3)" == checkReference)
				return conSetup.CalculationOfStressLimitationK2();
			if ("7.2(5)" == checkReference)
				return conSetup.CalculationOfStressLimitationK3();
			// Any reference other than the three stress clauses counts as available.
			return true;
		}
	}

	internal static class SetupCoefficient
	{
		public static double GetValue(IDRDSetup setup, string checkRefferences)
		{
			// The factor is 1 when there is no concrete setup or the reference is not one of the
			// three stress clauses, trimmed the same way as in IsStressLimitationAvailable.
			if (setup.ConcreteSetup == null)
				return 1;

			IConcSetup conSetup = setup.ConcreteSetup as GALVENO.Services.Setup.Concrete.IConcSetup;
			var checkReference = checkRefferences.Length > 5 ? checkRefferences.Substring(0, 6) : checkRefferences;

			if ("7.2(2)" == checkReference)
				return conSetup.K1();
			if ("7.2(3)" == checkReference)
				return conSetup.K2();
			if ("7.2(5)" == checkReference)
				return conSetup.K3();
			return 1;
		}
	}

	internal class OneCheckComparer : IEqualityComparer<OneCheck>
	{
		public OneCheckComparer()
		{
		}

		public bool Equals(OneCheck x, OneCheck y) 
		{ 
			// Checks with a null reference are never equal, not even to themselves; GetHashCode
			// stays consistent because equal checks share combination and reference.
			return x.PredefinedCheckCombination == y.PredefinedCheckCombination
				&& x.CheckReference != null
				&& y.CheckReference != null
				&& x.CheckReference.Equals(y.CheckReference);
		}

		public int GetHashCode(OneCheck obj) 
		{ 
			int hashCode = obj.PredefinedCheckCombination.GetHashCode();

			if(obj.CheckReference != null)
			{
				hashCode ^= obj.CheckReference.GetHashCode();
			}
			return hashCode;
		}
	}


	public class CombiAndValuepressionComparer : IEqualityComparer<OneCheck>
	{
		public CombiAndValuepressionComparer() 
		{ 
		}
		public bool Equals(OneCheck x, OneCheck y) 
		{ 
				throw new NotImplementedException(); 
		}

		public int GetHashCode(OneCheck obj) 
		{ 
			throw new NotImplementedException(); 

		}
	}

}
