/*
 * Turns creep and shrinkage result sequences into column definitions and row objects for HTML
 * protocol tables. Each of the six HtmlTable subclasses keeps the sequence passed to its
 * constructor. Every call to Table() builds a new, fixed list of TableColumnDefinition objects,
 * copies the results into a List<object> and hands both to SimpleTable. The three creep and three
 * shrinkage variants differ only in which columns they list and in what order. Both User variants
 * show just the assessment-method column and the final coefficient, and an empty result sequence
 * makes every variant return null instead of a table.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Converters;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.EC2
{
	#region Creep
	/// <summary>
	/// Creep table with the most columns here: ten, covering the assessment method, h0, Ac, u, the
	/// times t, t0 and ts, RH, the γlt flag and φ(t,t0).
	/// </summary>
	public class HtmlCreepTableEC2Automatic : HtmlTable
	{
		/// <summary>
		/// Only a reference is stored and nothing is enumerated until Table() runs, so a lazy query
		/// is evaluated again on each call and reflects its source at that moment.
		/// </summary>
		private IEnumerable<IResCreep> actResult;

		public HtmlCreepTableEC2Automatic(IEnumerable<IResCreep> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		/// <summary>
		/// Column definitions and converter instances are created afresh on every call, so no two
		/// returned tables share them. Callers must handle a null result, which comes back whenever
		/// actResult yields no elements.
		/// </summary>
		public override SimpleTable Table()
		{
			//-- create columns
			//-- -- user
			var columnAutomatic = new TableColumnDefinition("Automatic", Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientWayOfAssessment, new CreepCoefficientInputConvertor());
			//-- -- output
			var columnH0 = new TableColumnDefinition("H0", "h".WriteSubscriptValue("0"), new CI.Common.UnitConverters.PLConverter(), Resources.DictionaryConcreteResultsString_CreepAndShrinkageH0, true);
			// Ac uses PLLConverter while h0 and u use PLConverter, so each column is formatted by
			// its own unit converter.
			var columnAc = new TableColumnDefinition("Ac", "A".WriteSubscriptValue("c"), new CI.Common.UnitConverters.PLLConverter(), Resources.DictionaryConcreteResultsString_CreepAndShrinkageAc, true);
			var columnU = new TableColumnDefinition("U", "u", new CI.Common.UnitConverters.PLConverter(), Resources.DictionaryConcreteResultsString_CreepAndShrinkageU, true);
			var columnT = new TableColumnDefinition("T", "t", new CI.Common.UnitConverters.TimeConverter(), Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientTExplanation, true);
			var columnT0 = new TableColumnDefinition("T0", "t".WriteSubscriptValue("0"), new CI.Common.UnitConverters.TimeConverter(), 
				Resources.DictionaryConcreteResultsString_CreepCoefficientT0Explanation, true);
			var columnTs = new TableColumnDefinition("Ts", "t".WriteSubscriptValue("s"), new CI.Common.UnitConverters.TimeConverter(),
				Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientTsExplanation, true);
			var columnRh = new TableColumnDefinition("Rh", "RH", new CI.Common.UnitConverters.RelativeHumidityConverter(), Resources.DictionaryConcreteResultsSiaString_CreepCoefficientPhiRHExplanation, true);
			// Unlike the other columns, this one passes null in the fourth argument, its
			// explanation in the fifth and no trailing true, which selects a different
			// TableColumnDefinition overload.
			var columnGammalt = new TableColumnDefinition("UseGammalt", Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientUse + " γ".WriteSubscriptValue("lt").ToString(), new BoolNameConverter(), 
				null, Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientUseGammaLtExplanation);
			// The header is built by appending ")" to the WriteSubscriptValue result for "φ(t,t"
			// with subscript "0", giving φ(t,t₀).
			var columnCreepCoef = new TableColumnDefinition("CreepCoefficient",  "φ(t,t"
				.WriteSubscriptValue("0") + ")", new CI.Common.UnitConverters.CoeffConverter(), Resources.DictionaryConcreteResultsString_CreepCoefficientValueExplanation, true);

			//-- define columns
			var cols = new List<TableColumnDefinition>()
			{
				columnAutomatic, columnH0, columnAc, columnU, columnT, columnT0, columnTs, columnRh, columnGammalt, columnCreepCoef
				
			};

			// SimpleTable receives the rows as untyped objects, so the typed IResCreep results are
			// copied into a List<object>. ToList enumerates actResult once here and throws
			// ArgumentNullException if actResult is null.
			List<object> objs = new List<object>();
			objs.AddRange(actResult.ToList());

			// An empty sequence gives null rather than a table with headers and no rows.
			if (objs.Count == 0)
			{
				return null;
			}

			var table = new SimpleTable(objs, cols);

			return table;
		}
	}

	/// <summary>
	/// Nine-column creep variant that drops the h0, Ac and u columns of the automatic table and
	/// adds φ0 and βc between RH and the γlt flag.
	/// </summary>
	public class HtmlCreepTableEC2StageUser : HtmlTable
	{
		private IEnumerable<IResCreep> actResult;

		public HtmlCreepTableEC2StageUser(IEnumerable<IResCreep> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		/// <summary>
		/// Follows the same steps as the automatic variant. Only the column list differs, and the
		/// same IResCreep objects serve as rows.
		/// </summary>
		public override SimpleTable Table()
		{
			//-- create columns
			//-- -- user
			var columnAutomatic = new TableColumnDefinition("Automatic", Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientWayOfAssessment,
				new CreepCoefficientInputConvertor());
			//-- -- output
			var columnT = new TableColumnDefinition("T", "t", new CI.Common.UnitConverters.TimeConverter(),
				Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientTExplanation, true);
			var columnT0 = new TableColumnDefinition("T0", "t".WriteSubscriptValue("0"), new CI.Common.UnitConverters.TimeConverter(),
				Resources.DictionaryConcreteResultsString_CreepCoefficientT0Explanation, true);
			var columnTs = new TableColumnDefinition("Ts", "t".WriteSubscriptValue("s"), new CI.Common.UnitConverters.TimeConverter(),
				Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientTsExplanation, true);
			var columnRh = new TableColumnDefinition("Rh", "RH", new CI.Common.UnitConverters.RelativeHumidityConverter(), 
				Resources.DictionaryConcreteResultsSiaString_CreepCoefficientPhiRHExplanation, true);
			var columnPhi0 = new TableColumnDefinition("Phi0", "φ".WriteSubscriptValue("0")+")", new CI.Common.UnitConverters.CoeffConverter(),
				Resources.DictionaryConcreteResultsString_CreepCoefficientPhi0Explanation, true);
			var columnBetac = new TableColumnDefinition("Betac", "β".WriteSubscriptValue("c"), new CI.Common.UnitConverters.CoeffConverter(),
				Resources.DictionaryConcreteResultsString_CreepCoefficientBetacExplanation, true);
			var columnGammalt = new TableColumnDefinition("UseGammalt", Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientUse +
				" γ".WriteSubscriptValue("lt").ToString(), new BoolNameConverter(), null,
				Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientUseGammaLtExplanation);
			var columnCreepCoef = new TableColumnDefinition("CreepCoefficient", "φ(t,t"
				.WriteSubscriptValue("0") + ")", new CI.Common.UnitConverters.CoeffConverter(),
				Resources.DictionaryConcreteResultsString_CreepCoefficientValueExplanation, true);

			//-- define columns
			var cols = new List<TableColumnDefinition>()
			{
				columnAutomatic, columnT, columnT0, columnTs, columnRh, columnPhi0, columnBetac, columnGammalt, columnCreepCoef
			};

			// The copy and the empty check work as in the automatic table: one enumeration per
			// call, and null when there are no results.
			List<object> objs = new List<object>();
			objs.AddRange(actResult.ToList());

			if (objs.Count == 0)
			{
				return null;
			}

			var table = new SimpleTable(objs, cols);

			return table;
		}
	}

	/// <summary>
	/// Smallest creep variant, with two columns: the assessment method and the final φ(t,t0).
	/// </summary>
	public class HtmlCreepTableEC2User : HtmlTable
	{
		private IEnumerable<IResCreep> actResult;

		public HtmlCreepTableEC2User(IEnumerable<IResCreep> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			//-- create columns
			//-- -- user
			var columnAutomatic = new TableColumnDefinition("Automatic", Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientWayOfAssessment,
				new CreepCoefficientInputConvertor());
			//-- -- output
			var columnCreepCoef = new TableColumnDefinition("CreepCoefficient", "φ(t,t"
				.WriteSubscriptValue("0") + ")", new CI.Common.UnitConverters.CoeffConverter(),
				Resources.DictionaryConcreteResultsString_CreepCoefficientValueExplanation, true);

			//-- define columns
			var cols = new List<TableColumnDefinition>()
			{
				columnAutomatic, columnCreepCoef
			};

			// Even with only two columns, an empty sequence still returns null instead of a table.
			List<object> objs = new List<object>();
			objs.AddRange(actResult.ToList());

			if (objs.Count == 0)
			{
				return null;
			}

			var table = new SimpleTable(objs, cols);

			return table;
		}
	}
	#endregion
	#region Shrinkage
	/// <summary>
	/// Six-column shrinkage table with no geometry columns. It shows t, ts, relative humidity
	/// headed R with subscript H, the γlt flag and εcs, which is formatted by StrainConverter.
	/// </summary>
	public class HtmlShrinkageTableEC2Automatic : HtmlTable
	{
		private IEnumerable<IResShrinkage> actResult;

		public HtmlShrinkageTableEC2Automatic(IEnumerable<IResShrinkage> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		/// <summary>
		/// Builds its columns and rows the same way as the creep tables, using IResShrinkage
		/// objects as rows.
		/// </summary>
		public override SimpleTable Table()
		{
			//-- create columns
			//-- -- user
			var columnAutomatic = new TableColumnDefinition("Automatic", Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientWayOfAssessment, new CreepCoefficientInputConvertor());
			//-- -- output
			var columnT = new TableColumnDefinition("T", "t", new CI.Common.UnitConverters.TimeConverter(), Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientTExplanation, true);
			var columnTs = new TableColumnDefinition("Ts", "t".WriteSubscriptValue("s"), new CI.Common.UnitConverters.TimeConverter(), 
				Resources.DictionaryConcreteResultsString_CreepCoefficientT0Explanation, true);
			var columnRh = new TableColumnDefinition("Rh", "R".WriteSubscriptValue("H"), new CI.Common.UnitConverters.RelativeHumidityConverter(), 
				Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientRhExplanation, true);
			var columnGammalt = new TableColumnDefinition("UseGammalt", Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientUse +
				" γ".WriteSubscriptValue("lt").ToString(), new BoolNameConverter(), null, Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientUseGammaLtExplanation);
			var columnShrCoef = new TableColumnDefinition("ShrinkageCoefficient", "ε".WriteSubscriptValue("cs"), 
				new CI.Common.UnitConverters.StrainConverter(), Resources.DictionaryConcreteResultsString_ShrinkageCoefficientValueExplanation, true);

			//-- define columns
			var cols = new List<TableColumnDefinition>
			{
				columnAutomatic, columnT, columnTs, columnRh, columnGammalt, columnShrCoef
			};

			// The results are copied into untyped rows once per call, and null is returned below
			// if the copy is empty.
			List<object> objs = new List<object>();
			objs.AddRange(actResult.ToList());

			if (objs.Count == 0)
			{
				return null;
			}

			var table = new SimpleTable(objs, cols);
			
			return table;
		}
	}

	/// <summary>
	/// Nine columns of intermediate shrinkage terms ending in εcs. There is no assessment-method
	/// column, and no column takes an explanation from Resources.
	/// </summary>
	public class HtmlShrinkageTableEC2Detailed : HtmlTable
	{
		private IEnumerable<IResShrinkage> actResult;

		public HtmlShrinkageTableEC2Detailed(IEnumerable<IResShrinkage> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		/// <summary>
		/// The column order is fixed by the list below: βds(t−ts), kh, εcd,0, εcd(t), h0, βas,
		/// εca,inf, εca(t), then εcs.
		/// </summary>
		public override SimpleTable Table()
		{
			//-- create columns
			//-- -- output

			var columnBetadstts = new TableColumnDefinition("Betadstts", "β".WriteSubscriptValue("ds").ToString()+"(t-t"
				.WriteSubscriptValue("s").ToString() + ")", new CI.Common.UnitConverters.CoeffConverter());
			var columnKh = new TableColumnDefinition("Kh", "k".WriteSubscriptValue("h"), new CI.Common.UnitConverters.CoeffConverter());
			var columnEpscd0 = new TableColumnDefinition("Epscd0", "ε".WriteSubscriptValue("cd,0"), new CI.Common.UnitConverters.StrainConverter());
			var columnEpscd = new TableColumnDefinition("Epscd", "ε".WriteSubscriptValue("cd(t)"), new CI.Common.UnitConverters.StrainConverter());
			// Among this table's columns, only H0 passes the explanation argument (as null) and
			// the trailing true; the rest use the three-argument constructor.
			var columnH0 = new TableColumnDefinition("H0", "h".WriteSubscriptValue("0"), new CI.Common.UnitConverters.PLConverter(), null, true);
			var columnBetaas = new TableColumnDefinition("Betaas", "β".WriteSubscriptValue("as"), new CI.Common.UnitConverters.CoeffConverter());
			var columnEpscainf = new TableColumnDefinition("Epscainf", "ε".WriteSubscriptValue("ca,inf"), new CI.Common.UnitConverters.StrainConverter());
			var columnEpsca = new TableColumnDefinition("Epsca", "ε".WriteSubscriptValue("ca")+"(t)", new CI.Common.UnitConverters.StrainConverter());
			var columnShrCoef = new TableColumnDefinition("ShrinkageCoefficient", "ε".WriteSubscriptValue("cs"), new CI.Common.UnitConverters.StrainConverter());

			//-- define columns
			var cols = new List<TableColumnDefinition>
			{
				columnBetadstts, columnKh, columnEpscd0, columnEpscd, columnH0, columnBetaas, columnEpscainf, columnEpsca, columnShrCoef
			};

			List<object> objs = new List<object>();
			objs.AddRange(actResult.ToList());

			// An empty sequence returns null here too, so a caller that shows both the detailed
			// and the summary tables gets null from each.
			if (objs.Count == 0)
			{
				return null;
			}

			var table = new SimpleTable(objs, cols);

			return table;
		}
	}

	/// <summary>
	/// Two-column shrinkage variant showing just the assessment method and εcs.
	/// </summary>
	public class HtmlShrinkageTableEC2User : HtmlTable
	{
		private IEnumerable<IResShrinkage> actResult;

		public HtmlShrinkageTableEC2User(IEnumerable<IResShrinkage> actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			//-- create columns
			//-- -- user
			var columnAutomatic = new TableColumnDefinition("Automatic", Resources.DictionaryConcreteResultsString_CreepAndShrinkageCoefficientWayOfAssessment, new CreepCoefficientInputConvertor());
			//-- -- output
			var columnShrCoef = new TableColumnDefinition("ShrinkageCoefficient", "ε".WriteSubscriptValue("cs"), 
				new CI.Common.UnitConverters.StrainConverter(), Resources.DictionaryConcreteResultsString_ShrinkageCoefficientValueExplanation, true);

			//-- define columns
			var cols = new List<TableColumnDefinition>
			{
				columnAutomatic, columnShrCoef
			};

			// The sequence is enumerated once per call, and null is returned when it holds no
			// results.
			List<object> objs = new List<object>();
			objs.AddRange(actResult.ToList());

			if (objs.Count == 0)
			{
				return null;
			}

			var table = new SimpleTable(objs, cols);

			return table;
		}
	}
	#endregion
}
