/*
 * Picks report helpers for the AISC subcode held in CheckDispatcherExternal.AiscSubcode.
 * GetFormulasGenerator maps a requested generator interface to its LRFD or ASD implementation, and
 * GetCodeRefString looks up code reference text in the AISC10 or AISC16 resources. Both methods
 * read that shared static value on every call, so it must be set before the report asks for
 * generators or references.
 */
using ConModeler.Report.HtmlReport.AISC.Formulas.Anchors;
using ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear;
using ConModeler.Report.HtmlReport.AISC.Formulas.Bolt;
using ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock;
using ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt;
using ConModeler.Report.HtmlReport.AISC.Formulas.Weld;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources.CodeReferences;
using SyneLin.WsLibCssService;

namespace ConModeler.Report.HtmlReport.AISC.Formulas
{
	/// <summary>
	/// Factory for creating Code List specific, formulas reporting.
	/// </summary>
	public static class AiscSubcodeFormulasFactory
	{
		/// <summary>
		/// Gets Formulas generator specific to used Code List.
		/// </summary>
		/// <typeparam name="T">Type of a generator</typeparam>
		/// <returns>Instance of <see cref="T"/>.</returns>
		public static T GetFormulasGenerator<T>()
		{
			// AISC_10 and AISC_16 share the LRFD classes, and their _ASD variants share the ASD
			// classes further down.
			switch (CheckDispatcherExternal.AiscSubcode)
			{
				case AmericanSubcode.AISC_10:
				case AmericanSubcode.AISC_16:
					// The test is exact type equality, so T must be the interface itself. A
					// derived or base type matches none of these checks and falls through to
					// default.
					if (typeof(T) == typeof(IStandOffAnchorFormulasGeneratorAISC))
					{
						// Casting through object lets a concrete class be returned as the type
						// parameter T, which the compiler would not accept as a direct cast.
						return (T)(object)new StandOffAnchorFormulasLRFD();
					}
							
					if (typeof(T) == typeof(IBoltFormulasGeneratorAISC))
					{
						return (T)(object)new BoltFormulasLRFD();
					}

					if (typeof(T) == typeof(ISlipResistantBoltFormulasGeneratorAISC))
					{
						return (T)(object)new SlipResistantBoltFormulasLRFD();
					}

					if (typeof(T) == typeof(IWeldFormulasGeneratorAISC))
					{
						return (T)(object)new WeldFormulasLRFD();
					}
					
					if (typeof(T) == typeof(ICrtBlockFormulasGeneratorAISC))
					{
						return (T)(object)new CrtBlockFormulasLRFD();
					}
					
					if (typeof(T) == typeof(IBasePlateShearFormulasGeneratorAISC))
					{
						return (T)(object)new BasePlateShearFormulasLRFD();
					}

					if (typeof(T) == typeof(IShearLugFormulasGeneratorAISC))
					{
						return (T)(object)new ShearLugFormulasGeneratorLRFD();
					}
					break;
				case AmericanSubcode.AISC_10_ASD:
				case AmericanSubcode.AISC_16_ASD:
					if (typeof(T) == typeof(IStandOffAnchorFormulasGeneratorAISC))
					{
						return (T)(object)new StandOffAnchorFormulasASD();
					}

					if (typeof(T) == typeof(IBoltFormulasGeneratorAISC))
					{
						return (T)(object)new BoltFormulasASD();
					}

					if (typeof(T) == typeof(ISlipResistantBoltFormulasGeneratorAISC))
					{
						return (T)(object)new SlipResistantBoltFormulasASD();
					}

					if (typeof(T) == typeof(IWeldFormulasGeneratorAISC))
					{
						return (T)(object)new WeldFormulasASD();
					}
					
					if (typeof(T) == typeof(ICrtBlockFormulasGeneratorAISC))
					{
						return (T)(object)new CrtBlockFormulasASD();
					}
					
					if (typeof(T) == typeof(IBasePlateShearFormulasGeneratorAISC))
					{
						return (T)(object)new BasePlateShearFormulasASD();
					}
					break;
			}

			// Reached when either the subcode or the requested type has no case; for the interface
			// types used here, the result is null.
			return default(T);
		}

		/// <summary>
		/// Gets code reference string for given code reference key.
		/// </summary>
		/// <param name="codeRef">Code reference key.</param>
		/// <returns>Code reference string.</returns>
		public static string GetCodeRefString(string codeRef)
		{
			System.Resources.ResourceManager subcodeManager = null;

			// Both design methods of one edition read the same resource set, so the code reference
			// text depends only on the edition.
			switch (CheckDispatcherExternal.AiscSubcode)
			{
				case AmericanSubcode.AISC_10:
				case AmericanSubcode.AISC_10_ASD:
					subcodeManager = AISC10.ResourceManager;
					break;
				case AmericanSubcode.AISC_16:
				case AmericanSubcode.AISC_16_ASD:
					subcodeManager = AISC16.ResourceManager;
					break;
			}

			// A subcode outside the four handled values leaves the manager unset, so the method
			// returns an empty reference instead of doing a lookup.
			if(subcodeManager == null)
			{
				return string.Empty;
			}

			return subcodeManager.GetString(codeRef);
		}
	}
}
