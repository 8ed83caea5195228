/*
 * Turns the stored results of bolt, anchor, weld, concrete-block and base-plate checks into
 * formula blocks for an HTML report. A caller passes an EqEN key, a result object and an
 * explanation flag to Equation, which looks the key up in a static dictionary and runs the builder
 * found there. Each builder tests the result type, writes a header and one or more TeX-style
 * equations with their values converted to display units, and, when the flag is set, a "where"
 * list of the variables used. The text is assembled by FormulasBlock, or by TexGenerator where
 * extra content must follow the block. Two private helpers, UnitConvert and Sign, format every
 * number and unit label with the culture of the UI dispatcher thread.
 */
using ConModeler.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Data;
using CI.Common.UnitConverters;
using PrideZa.ReportTools;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using System.Windows;

namespace ConModeler.Report.HtmlReport
{
	/// <summary>
	/// Holds no instance state: every member is static, and the only shared state is the dispatch
	/// table below, which the shown code only reads.
	/// </summary>
	public class CheckEquationsFactory
	{

		/// <summary>
		/// Keys that select one report formula each through Equation; a key only renders something
		/// if mathJaxExpressions has an entry for it.
		/// </summary>
		public enum EqEN
		{
			Tab34_FvRd_bolt,
			Tab34_FbRd,
			Tab34_FtRd_bolt,
			Tab34_BpRd,
			Intrc_Uts2,
			Intrc_Utts,
			Art39_FsRd,
			Intrc_Utt,
			Intrc_Uts,
			ETAG_5224_NRkc,
			ETAG_5224_NRdc,
			ETAG_5232_Vrds,
			ETAG_5232_Vrks,
			ETAG_5233_Vrdcp,
			ETAG_5234_Vrdc,
			ETAG_5234_Vrkc,
			ETAG_524_InteractUtts,
			Art4532_41,
			Intrc_Ut_Weld,
			ConcreteBlock,
			Intrc_Ut_CrtBlock,
			BasePlate,
			Intrc_Ut_BasePlate,
			Nrdp
		}

		/// <summary>
		/// Maps each key to its builder; every builder takes the result data plus the explanation
		/// flag and returns markup. Of the 24 enum members, ETAG_5224_NRkc, ETAG_5232_Vrks and
		/// ETAG_5234_Vrkc have no entry, so their Obsolete builders are never reached through
		/// Equation. Tab34_FtRd_bolt is bound to the dispatcher Eq_Tab34_FtRd_bolts, which picks
		/// the anchor or bolt form, not to Eq_Tab34_FtRd_bolt directly.
		/// </summary>
		private static Dictionary<EqEN, Func<BaseCheckResData, bool, String>> mathJaxExpressions = new Dictionary<EqEN, Func<BaseCheckResData, bool, String>>
		{
			{EqEN.Tab34_FvRd_bolt, Eq_Tab34_FvRd_bolt },
			{EqEN.Tab34_FbRd, Eq_Tab34_FbRd },
			{EqEN.Tab34_FtRd_bolt, Eq_Tab34_FtRd_bolts },
			{EqEN.Tab34_BpRd, Eq_Tab34_BpRd },
			{EqEN.Intrc_Uts2, Eq_Intrc_Uts2},
			{EqEN.Intrc_Utts, Eq_Intrc_Utts },
			{EqEN.Art39_FsRd, Eq_Art391_FsRd },
			{EqEN.Intrc_Utt, Eq_Intrc_Utt },
			{EqEN.Intrc_Uts, Eq_Intrc_Uts},
			{EqEN.ETAG_5224_NRdc, Eq_ETAG_5224_NRdc },
			{EqEN.Nrdp, Eq_Nrdp },
			{EqEN.ETAG_5232_Vrds, Eq_ETAG_5232_Vrds},
			{EqEN.ETAG_5233_Vrdcp, Eq_ETAG_5233_Vrdcp},
			{EqEN.ETAG_5234_Vrdc, Eq_ETAG_5234_Vrdc},
			{EqEN.ETAG_524_InteractUtts, Eq_ETAG_524_InteractUtts},
			{EqEN.Art4532_41, Eq_Art4532_41 },
			{EqEN.Intrc_Ut_Weld, Eq_Intrc_Ut_Weld },
			{EqEN.ConcreteBlock, Eq_ConcreteBlock },
			{EqEN.Intrc_Ut_CrtBlock, Eq_Intrc_Ut_CrtBlock },
			{EqEN.BasePlate, Eq_BasePlate},
			{EqEN.Intrc_Ut_BasePlate, Eq_Intrc_Ut_BasePlate },
		};

		/// <summary>
		/// Public entry point: returns the markup of the builder registered for the key, or null
		/// when the key has no entry. Exceptions thrown by a builder, such as the type-check
		/// exceptions for the wrong result class, pass straight through to the caller.
		/// </summary>
		public static String Equation(EqEN equation, BaseCheckResData data, bool explanation)
		{
			// A missing key gives null rather than an exception, so callers must handle a null
			// string for the three unregistered keys.
			if (mathJaxExpressions.ContainsKey(equation))
				return mathJaxExpressions[equation](data, explanation);
			return null;
		}

		/// <summary>
		/// Renders the bolt shear resistance line with the acting shear beside it and, optionally,
		/// the five variables of the formula.
		/// </summary>
		static String Eq_Tab34_FvRd_bolt(BaseCheckResData data, bool explanation)
		{
			// A null argument also fails this test, because "is" is false for null, so null throws
			// here instead of producing an empty block.
			if (!(data is BoltCheckResData))
               		 throw new Exception("Argument have to be of type BoltCheckResData");


			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				var fConv = new ForceConverter();
				// Picks the relation shown between resistance and force; for example a resistance
				// of 50 against a force of 40 gives ">=", while 30 against 40 gives "<". Equal
				// values count as passing.
				var cResultsignFV = (bolt.BoltShearResistance >= bolt.BoltShearForce) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

				formulas.NewHeader(CheckResultDetails.ShearCheck, "EN 1993-1-8 " + Properties.Resources.Table + " 3.4");
				// This NewEquation overload takes the left formula, its value and unit, the
				// relation, a label for the compared quantity, and that quantity's value and unit,
				// in that order.
				formulas.NewEquation("F_{v,Rd} = \\frac{ \\beta_p \\space \\space \\alpha_v f_{ub} A}{ \\gamma_{M2}} =",
								UnitConvert(bolt.BoltShearResistance, fConv), Sign(fConv), cResultsignFV, "V = ", UnitConvert(bolt.BoltShearForce, fConv), Sign(fConv));
				// Without the flag only the header and the main equation are emitted.
				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					var stressConv = new StressConverter();
					var pllConv = new PLLConverter();

					// The description of A defaults to the Ag text and switches to the A text when
					// CrossThread is set; the value printed is always A_fvrd.
					string sA = CheckResultDetails.Ag;
					if (bolt.CrossThread)
					{
						sA = CheckResultDetails.A;
					}

					// Each "where" list in this class starts with this span and a blank line, then
					// the AddNewExplanation rows, then GetExplanations.
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					formulas.AddNewExplanation("\\beta_p = ", UnitConvert(bolt.Betap, coeffConv), Sign(coeffConv), CheckResultDetails.Reducingfactor);
					formulas.AddNewExplanation("\\alpha_v = ", UnitConvert(bolt.Alfa_v, coeffConv), Sign(coeffConv), CheckResultDetails.Reducingfactor);
					formulas.AddNewExplanation("f_{ub} = ", UnitConvert(bolt.Fub, stressConv), Sign(stressConv), CheckResultDetails.f_ub);
					formulas.AddNewExplanation("A = ", UnitConvert(bolt.A_fvrd, pllConv), Sign(pllConv), sA);
					formulas.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(bolt.GammaM2, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
					// Called after the last AddNewExplanation row and before GetFormulasBlock;
					// each builder here keeps that order.
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Renders the bearing resistance check. The formula, header and variable list depend on
		/// slotted holes, anchors, plate thickness and whether the full bearing check applies, and
		/// spacing warnings may be appended.
		/// </summary>
		static String Eq_Tab34_FbRd(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");


			FormulasBlock formulas = new FormulasBlock();
			var fConv = new ForceConverter();
			if (data is BoltCheckResData)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				// Thickness below 0.003 switches to the plate-bearing form; for example Th_fbrd of
				// 0.002 selects it and 0.01 does not. The same flag also steers the header, the k
				// factor shown and the spacing warnings.
				bool isPlateBearing = bolt.Th_fbrd < 0.003;
				var cResultSignFB = (bolt.BoltBearingResistance >= bolt.BoltBearingForce) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

				// Only the cited table changes here; the header title is the same BearCheck text
				// in both cases.
				if (isPlateBearing)
				{
					formulas.NewHeader(CheckResultDetails.BearCheck, "EN 1993-1-5 " + Properties.Resources.Table + " 8.4");
				}
				else
				{
					formulas.NewHeader(CheckResultDetails.BearCheck, "EN 1993-1-8 " + Properties.Resources.Table + " 3.4");
				}
				// The branches are tested in order, so a slotted hole wins over Anchor and plate
				// bearing: a slotted anchor gets the slotted formula with a comparison. The anchor
				// form shows only the resistance, with no relation or force.
				if (bolt.SlottedHole)
				{
					// "xxx" is a placeholder that is replaced by the formatted 0.6 coefficient, so
					// the number follows the same coefficient formatting as the values.
					var form = @"F_{b,Rd} = \frac{ xxx \space k_1 \space \alpha_b \space f_u \space dt}{ \gamma_{M2}} =";
					var sCoeff = CoeffFormat(0.6);
					//6.3.2.(11)B. The factor 0.6 refers to geometric differencies
					var formRepl = form.Replace("xxx", sCoeff);
					formulas.NewEquation(formRepl, UnitConvert(bolt.BoltBearingResistance, fConv), Sign(fConv), cResultSignFB, "V = ", UnitConvert(bolt.BoltBearingForce, fConv), Sign(fConv));
				}
				else if (bolt.Anchor)
					formulas.NewEquation(@"F_{b,Rd} = \frac{ k_1 \space \alpha_b \space f_u \space d \space t}{ \gamma_{M2}} = ", UnitConvert(bolt.BoltBearingResistance, fConv), Sign(fConv));
				else if (isPlateBearing)
					formulas.NewEquation(@"F_{b,Rd} = \frac{2.5 \space \alpha_b \space k_t \space f_u \space d \space t}{ \gamma_{M2}} = ", UnitConvert(bolt.BoltBearingResistance, fConv), Sign(fConv), cResultSignFB, "V = ", UnitConvert(bolt.BoltBearingForce, fConv), Sign(fConv));
				else
					formulas.NewEquation(@"F_{b,Rd} = \frac{ k_1 \space \alpha_b \space f_u \space dt}{ \gamma_{M2}} = ", UnitConvert(bolt.BoltBearingResistance, fConv), Sign(fConv), cResultSignFB, "V = ", UnitConvert(bolt.BoltBearingForce, fConv), Sign(fConv));

				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					var stressConv = new StressConverter();
					var plConv = new PLConverter();

					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					// Collects spacing warnings while the variables are written; they are rendered
					// only after the variable list is closed.
					IList<string> warnings = new List<string>();
					// With ApplyBearingCheck the full expressions for k and alpha_b are shown
					// together with the edge and pitch distances they depend on; otherwise a
					// shortened list without distances is used.
					if (bolt.ApplyBearingCheck)
					{


						// Plate bearing shows k_t in place of k_1; both are read from precomputed
						// properties, not derived here.
						if (isPlateBearing)
						{
							formulas.AddNewExplanation("k_t = \\text{min}( \\frac{0.8 t + 1.5}{2.5}, 1.0) =", UnitConvert(bolt.Kt, coeffConv), Sign(coeffConv), CheckResultDetails.k_t);
						}
						else
							formulas.AddNewExplanation("k_1 = \\text{min}(2.8 \\dfrac{e_2}{d_0} - 1.7, 1.4 \\dfrac{p_2}{d_0} - 1.7, 2.5) =", UnitConvert(bolt.K1, coeffConv), Sign(coeffConv), CheckResultDetails.k_1);
						// Shown in both branches of the thickness test, with the four-term minimum
						// including e_1 and p_1.
						formulas.AddNewExplanation("\\alpha_b = \\text{min}(\\dfrac{e_1}{3 d_0}, \\dfrac{p_1}{3 d_0} - \\dfrac{1}{4}, \\dfrac{f_{ub}}{f_u}, 1) = ", UnitConvert(bolt.Alpha_b, coeffConv), Sign(coeffConv), CheckResultDetails.bearingFactorAlphaB);
						formulas.AddNewExplanation("e_2 = ", UnitConvert(bolt.BearingEdgeDist_e2_EN, plConv), Sign(plConv), CheckResultDetails.e2bearingEN);
						formulas.AddNewExplanation("p_2 = ", UnitConvert(bolt.BearingInterDist_p2_EN, plConv), Sign(plConv), CheckResultDetails.p2bearingEN);

						// Distances use the PL converter, while the areas elsewhere use PLL; the
						// same d_0 value also feeds the warning limits below.
						formulas.AddNewExplanation("d_0 = ", UnitConvert(bolt.BoreHoleDiameter, plConv), Sign(plConv), CheckResultDetails.d0);
						formulas.AddNewExplanation("e_1 = ", UnitConvert(bolt.BearingEdgeDist_e1_EN, plConv), Sign(plConv), CheckResultDetails.e1bearingEN);
						formulas.AddNewExplanation("p_1 = ", UnitConvert(bolt.BearingInterDist_p1_EN, plConv), Sign(plConv), CheckResultDetails.p1bearingEN);



						formulas.AddNewExplanation("f_{ub} = ", UnitConvert(bolt.Fub, stressConv), Sign(stressConv), CheckResultDetails.f_ub);
						formulas.AddNewExplanation("f_u = ", UnitConvert(bolt.Fu_bearing, stressConv), Sign(stressConv), CheckResultDetails.f_u);
						formulas.AddNewExplanation("d = ", UnitConvert(bolt.D_fbrd, plConv), Sign(plConv), CheckResultDetails.bolt_diam);
						formulas.AddNewExplanation("t = ", UnitConvert(bolt.Th_fbrd, plConv), Sign(plConv), CheckResultDetails.PlateTh);
						formulas.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(bolt.GammaM2, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);

						// check actual distances for bolted connection
						if (isPlateBearing)
						{
							// Each warning fires when a distance falls below a multiple of d_0;
							// for example with d_0 = 18 and p_1 = 50, 50 is below 3 × 18 = 54, so
							// a p_1 warning is added showing both values with units. These checks
							// run only for plate bearing with ApplyBearingCheck.
							if (bolt.BearingEdgeDist_e1_EN < bolt.BoreHoleDiameter)
								warnings.Add(Resources.Explanations.TheDimension + " " + FormulasBlock.KaTeX("e_1=") + " " + UnitConvert(bolt.BearingEdgeDist_e1_EN, plConv) + " " + Sign(plConv) + " " + Resources.Explanations.NotGreaterOrEqualTo + " " + FormulasBlock.KaTeX("3 \\cdot d_0 =") + " " + UnitConvert(3.0 * bolt.BoreHoleDiameter, plConv) + " " + Sign(plConv));
							if (bolt.BearingInterDist_p1_EN < 3.0 * bolt.BoreHoleDiameter)
								warnings.Add(Resources.Explanations.TheDimension + " " + FormulasBlock.KaTeX("p_1=") + " " + UnitConvert(bolt.BearingInterDist_p1_EN, plConv) + " " + Sign(plConv) + " " + Resources.Explanations.NotGreaterOrEqualTo + " " + FormulasBlock.KaTeX("3 \\cdot d_0 =") + " " + UnitConvert(3.0 * bolt.BoreHoleDiameter, plConv) + " " + Sign(plConv));
							if (bolt.BearingEdgeDist_e2_EN < 1.5 * bolt.BoreHoleDiameter)
								warnings.Add(Resources.Explanations.TheDimension + " " + FormulasBlock.KaTeX("e_2=") + " " + UnitConvert(bolt.BearingEdgeDist_e2_EN, plConv) + " " + Sign(plConv) + " " + Resources.Explanations.NotGreaterOrEqualTo + " " + FormulasBlock.KaTeX("1.5 \\cdot d_0 =") + " " + UnitConvert(1.5 * bolt.BoreHoleDiameter, plConv) + " " + Sign(plConv));
							if (bolt.BearingInterDist_p2_EN < 3.0 * bolt.BoreHoleDiameter)
								warnings.Add(Resources.Explanations.TheDimension + " " + FormulasBlock.KaTeX("p_2=") + " " + UnitConvert(bolt.BearingInterDist_p2_EN, plConv) + " " + Sign(plConv) + " " + Resources.Explanations.NotGreaterOrEqualTo + " " + FormulasBlock.KaTeX("3 \\cdot d_0 =") + " " + UnitConvert(3.0 * bolt.BoreHoleDiameter, plConv) + " " + Sign(plConv));
						}
					}
					else
					{
						// Shortened list used when the full bearing check is off: k_1 is printed
						// without its expression and alpha_b only as the minimum of the strength
						// ratio and 1.
						if (isPlateBearing)
						{
							formulas.AddNewExplanation("k_t = \\text{min}( \\frac{0.8 t + 1.5}{2.5}, 1.0) =", UnitConvert(bolt.Kt, coeffConv), Sign(coeffConv), CheckResultDetails.k_t);
						}
						else
							formulas.AddNewExplanation("k_1 =", UnitConvert(bolt.K1, coeffConv), Sign(coeffConv), CheckResultDetails.k_1);
						// Matches the shortened formula: without the distance terms alpha_b is
						// shown as min(f_ub/f_u, 1).
						formulas.AddNewExplanation("\\alpha_b = \\text{min}(\\dfrac{f_{ub}}{f_u}, 1) = ", UnitConvert(bolt.Alpha_b, coeffConv), Sign(coeffConv), CheckResultDetails.bearingFactorAlphaB);
						formulas.AddNewExplanation("f_{ub} = ", UnitConvert(bolt.Fub, stressConv), Sign(stressConv), CheckResultDetails.f_ub);
						formulas.AddNewExplanation("f_u = ", UnitConvert(bolt.Fu_bearing, stressConv), Sign(stressConv), CheckResultDetails.f_u);
						formulas.AddNewExplanation("d = ", UnitConvert(bolt.D_fbrd, plConv), Sign(plConv), CheckResultDetails.bolt_diam);
						formulas.AddNewExplanation("t = ", UnitConvert(bolt.Th_fbrd, plConv), Sign(plConv), CheckResultDetails.PlateTh);
						formulas.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(bolt.GammaM2, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);

					}
					// The list is closed before any warnings, so the warnings appear after all
					// variable rows.
					formulas.GetExplanations();


					// No warnings means no intro text and no extra blank lines. Warnings can only
					// have been added on the plate-bearing path with ApplyBearingCheck.
					if (warnings.Count != 0)
					{
						formulas.NewBlankLine(1);
						formulas.NewPlainHtml(Report.HtmlReport.Resources.Explanations.EcenBearingDistancesInfo, false, EquationPart.InText, "span");
						foreach (var warning in warnings)
						{
							// Each warning is emitted as an "li" element after the single intro
							// span.
							formulas.NewPlainHtml(warning, false, EquationPart.InText, "li");
						}

						formulas.NewBlankLine(1);
					}
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Renders the bolt tension resistance with the acting tension and, optionally, k_2, f_ub,
		/// A_s and gamma_M2. It is reached through Eq_Tab34_FtRd_bolts for non-anchor bolts.
		/// </summary>
		static String Eq_Tab34_FtRd_bolt(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");

			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				var fConv = new ForceConverter();
				// Same relation rule as for shear: resistance greater than or equal to force
				// prints ">=", for example 80 against 80.
				var cResultsignFT = (bolt.BoltTensionResistance >= bolt.BoltTensionForce) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

				formulas.NewHeader(CheckResultDetails.TensionCheck, "EN 1993-1-8 " + Properties.Resources.Table + " 3.4");
				formulas.NewEquation("F_{t,Rd} = \\frac{ k_2 \\space f_{ub}\\space A_s}{ \\gamma_{M2}} = ",
					UnitConvert(bolt.BoltTensionResistance, fConv), Sign(fConv), cResultsignFT, "F_t = ", UnitConvert(bolt.BoltTensionForce, fConv), Sign(fConv));
				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					var stressConv = new StressConverter();
					var pllConv = new PLLConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					formulas.AddNewExplanation("k_2 = ", UnitConvert(bolt.K2, coeffConv), Sign(coeffConv), CheckResultDetails.Factor);
					formulas.AddNewExplanation("f_{ub} = ", UnitConvert(bolt.Fub, stressConv), Sign(stressConv), CheckResultDetails.f_ub);
					// The A_s row reads A_ftrd, while the shear builder's A row reads A_fvrd; both
					// are converted as areas.
					formulas.AddNewExplanation("A_s = ", UnitConvert(bolt.A_ftrd, pllConv), Sign(pllConv), CheckResultDetails.A);
					formulas.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(bolt.GammaM2, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}


		/// <summary>
		/// Dispatcher registered under Tab34_FtRd_bolt; it chooses the anchor form when Anchor is
		/// set and the plain bolt form otherwise.
		/// </summary>
		static String Eq_Tab34_FtRd_bolts(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");

			var bolt = data as BoltCheckResData;
			if (bolt != null)
			{
				// The anchor form adds the reduction factor c and omits the comparison with the
				// acting force.
				if (bolt.Anchor)
				{
					return Eq_Tab34_FtRd_anchor(data, explanation);
				}
				return Eq_Tab34_FtRd_bolt(data, explanation);
			}
			return Eq_Tab34_FtRd_bolt(data, explanation);
		}

		/// <summary>
		/// Anchor tension resistance: only the resistance value is printed, with c taken from
		/// DecreaseFtrd in the explanation list.
		/// </summary>
		static String Eq_Tab34_FtRd_anchor(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");

			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				var fConv = new ForceConverter();

				formulas.NewHeader(CheckResultDetails.TensionCheck, "EN 1993-1-8 " + Properties.Resources.Table + " 3.4");
				formulas.NewEquation("F_{t,Rd} = \\frac{ c \\space k_2 \\space f_{ub} \\space A_s}{ \\gamma_{M2}} = ",
								UnitConvert(bolt.BoltTensionResistance, fConv), Sign(fConv));
				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					var stressConv = new StressConverter();
					var pllConv = new PLLConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					// c and k_2 both use the generic Factor description, so they are told apart
					// only by their symbols.
					formulas.AddNewExplanation("c = ", UnitConvert(bolt.DecreaseFtrd, coeffConv), Sign(coeffConv), CheckResultDetails.Factor);
					formulas.AddNewExplanation("k_2 = ", UnitConvert(bolt.K2, coeffConv), Sign(coeffConv), CheckResultDetails.Factor);
					formulas.AddNewExplanation("f_{ub} = ", UnitConvert(bolt.Fub, stressConv), Sign(stressConv), CheckResultDetails.f_ub);
					formulas.AddNewExplanation("A_s = ", UnitConvert(bolt.A_ftrd, pllConv), Sign(pllConv), CheckResultDetails.A);
					formulas.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(bolt.GammaM2, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Formats a fixed coefficient for use inside a formula string, then strips trailing zeros
		/// and spaces; if the converter yields "0.600" the result is "0.6".
		/// </summary>
		static string CoeffFormat(double coeff)
		{
			var conv = new CoeffConverter();
			// TrimEnd removes any run of trailing '0' and ' ' characters in any mix, so a trailing
			// unit text would also be affected if the converter appended one.
			return UnitConvert(coeff, conv).TrimEnd(new char[] { '0', ' ' });
		}

		/// <summary>
		/// Inserts a formatted coefficient for every occurrence of the placeholder; string.Replace
		/// changes all matches, not only the first.
		/// </summary>
		static string ReplaceCoeffs(string form, string tobeReplaced, double coeff)
		{
			var repl = CoeffFormat(coeff);
			return form.Replace(tobeReplaced, repl);
		}

		/// <summary>
		/// Renders the punching shear resistance; for anchors only the resistance is shown, for
		/// bolts the acting tension is compared with it.
		/// </summary>
		static String Eq_Tab34_BpRd(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");

			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				var fConv = new ForceConverter();
				// Uses the ratio instead of comparing values directly; for example 30 / 40 = 0.75
				// gives ">=". With zero resistance the division gives infinity, or NaN when the
				// force is also zero, and both give "<" because the comparison is false.
				var cResultSignBP = ((bolt.BoltTensionForce / bolt.BoltPunchingResistance) <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

				formulas.NewHeader(CheckResultDetails.PunchCheck, "EN 1993-1-8 " + Properties.Resources.Table + " 3.4");
				// Both branches insert 0.6 into the same formula; they differ only in whether the
				// comparison part is appended.
				if (bolt.Anchor)
					formulas.NewEquation(ReplaceCoeffs(@"B_{p,Rd} = \frac{xxx \space \pi \space d_m \space t_p \space f_u \space}{ \gamma_{M2}} = ", "xxx", 0.6), UnitConvert(bolt.BoltPunchingResistance, fConv), Sign(fConv));
				else
					formulas.NewEquation(ReplaceCoeffs(@"B_{p,Rd} = \frac{xxx \space \pi \space d_m \space t_p \space f_u \space}{ \gamma_{M2}} = ", "xxx", 0.6), UnitConvert(bolt.BoltPunchingResistance, fConv), Sign(fConv), cResultSignBP, "F_t = ", UnitConvert(bolt.BoltTensionForce, fConv), Sign(fConv));

				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					var stressConv = new StressConverter();
					var plConv = new PLConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					formulas.AddNewExplanation("d_m = ", UnitConvert(bolt.Dm_Bprd, plConv), Sign(plConv), CheckResultDetails.d_m);
					formulas.AddNewExplanation("t_p = ", UnitConvert(bolt.Tp_Bprd, plConv), Sign(plConv), CheckResultDetails.Thickness);
					formulas.AddNewExplanation("f_u = ", UnitConvert(bolt.Fu_Bprd, stressConv), Sign(stressConv), CheckResultDetails.f_u);
					formulas.AddNewExplanation("\\gamma_{M2} = ", UnitConvert(bolt.GammaM2, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Combined tension-shear utilisation for bolts: one equation with the value read from
		/// InteractionTensionShear. The explanation flag is not read here.
		/// </summary>
		static String Eq_Intrc_Utts(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");


			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				var cConv = new CheckValueConverter();

				formulas.NewHeader(CheckResultDetails.UtilTensionShear, "EN 1993-1-8 " + Properties.Resources.Table + " 3.4");
				// The 1.4 divisor is inserted as formatted text; the printed utilisation comes
				// from the data, not from this formula.
				formulas.NewEquation(ReplaceCoeffs(@"U_{tts} = \frac{F_{v,Ed}}{F_{v,Rd}} + \frac{F_{t,Ed}}{xxx \space F_{t,Rd}\space} = ", "xxx", 1.4), UnitConvert(bolt.InteractionTensionShear, cConv), Sign(cConv));
				formulas.NewBlankLine(1);
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Renders the slip resistance of preloaded bolts; the formula shown depends on whether the
		/// bolt carries tension.
		/// </summary>
		static String Eq_Art391_FsRd(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");


			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				ForceConverter fConv = new ForceConverter();
				BoltCheckResData bolt = data as BoltCheckResData;
				// The relation follows the unity check, not the two forces; for example
				// UnityCheckShear of 0.8 prints ">=", and 1.2 prints "<".
				var cResultSignV = (bolt.UnityCheckShear <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

				formulas.NewHeader(CheckResultDetails.ShearCheck, "EN 1993-1-8 3.9.1");
				// Tension below 0.0001 is treated as none: the plain formula is compared with
				// BoltShearForce. Otherwise the 0.8 reduction term is shown and the compared force
				// is CriticalShearPreloaded.
				if (bolt.BoltTensionForce < 0.0001)
					formulas.NewEquation(@"F_{s,Rd} = \frac{k_s \space n \space \mu}{ \gamma_{M3}} F_{p,C} = ", UnitConvert(bolt.BoltShearResistance, fConv), Sign(fConv), cResultSignV, "V = ", UnitConvert(bolt.BoltShearForce, fConv), Sign(fConv));
				else
					formulas.NewEquation(ReplaceCoeffs(@"F_{s,Rd} = \frac{k_s \space n \space \mu (F_{p,C} - xxx F_{t,ED})}{ \gamma_{M3}} = ", "xxx", 0.8), UnitConvert(bolt.BoltShearResistance, fConv), Sign(fConv), cResultSignV, "V = ", UnitConvert(bolt.CriticalShearPreloaded, fConv), Sign(fConv));
				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					// k_s is chosen here rather than read from the data: 0.63 for slotted holes,
					// 1.0 otherwise.
					double ks_coeff = 1.0;
					if (bolt.SlottedHole)
						ks_coeff = 0.63;
					formulas.AddNewExplanation("k_s = ", UnitConvert(ks_coeff, coeffConv), Sign(coeffConv), CheckResultDetails.k_s);
					// The number of friction surfaces is printed as a fixed "1" with no unit.
					formulas.AddNewExplanation("n = ", "1", string.Empty, CheckResultDetails.NumSurf);
					formulas.AddNewExplanation("\\mu = ", UnitConvert(bolt.Ny, coeffConv), Sign(coeffConv), CheckResultDetails.SlipFact);
					formulas.AddNewExplanation("F_{p,C} = ", UnitConvert(bolt.Fpc, fConv), Sign(fConv), CheckResultDetails.PreloadForce);
					formulas.AddNewExplanation("\\gamma_{M3} = ", UnitConvert(bolt.GammaM3, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
					// F_t,Ed is listed from CriticalTensionPreloaded even when the tension-free
					// formula was chosen above.
					formulas.AddNewExplanation("F_{t,Ed} = ", UnitConvert(bolt.CriticalTensionPreloaded, fConv), Sign(fConv), Properties.Resources.BoltTensionForce);
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Chooses the tension utilisation form by Anchor. There is no type test here: a non-bolt
		/// result reaches the bolt form, whose own test throws.
		/// </summary>
		static String Eq_Intrc_Utt(BaseCheckResData data, bool explanation)
		{
			var bolt = data as BoltCheckResData;
			if (bolt != null)
			{
				if (bolt.Anchor)
				{
					return Eq_Intrc_Utt_anchor(data, explanation);
				}
				return Eq_Intrc_Utt_bolt(data, explanation);
			}
			return Eq_Intrc_Utt_bolt(data, explanation);
		}

		/// <summary>
		/// Anchor tension utilisation; the minimum in the denominator includes the concrete cone
		/// resistance N_Rd,c as a third term.
		/// </summary>
		static String Eq_Intrc_Utt_anchor(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");

			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				var cConv = new CheckValueConverter();

				formulas.NewHeader(CheckResultDetails.UtilTension, null);
				formulas.NewEquation(@"U_{tt} = \frac{F_{t,Ed}}{\min(F_{t,Rd};\space B_{p,Rd}, N_{Rd,c})} = ", UnitConvert(bolt.UnityCheckTension, cConv), Sign(cConv));
				formulas.NewBlankLine(1);
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Bolt tension utilisation; the minimum has only the bolt tension and punching
		/// resistances.
		/// </summary>
		static String Eq_Intrc_Utt_bolt(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");

			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				var cConv = new CheckValueConverter();

				formulas.NewHeader(CheckResultDetails.UtilTension, null);
				formulas.NewEquation(@"U_{tt} = \frac{F_{t,Ed}}{\min(F_{t,Rd};\space B_{p,Rd})} = ", UnitConvert(bolt.UnityCheckTension, cConv), Sign(cConv));
				formulas.NewBlankLine(1);
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Shear utilisation against slip resistance, printed from UnityCheckShear without a
		/// variable list.
		/// </summary>
		static String Eq_Intrc_Uts(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");



			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				var cConv = new CheckValueConverter();

				formulas.NewHeader(CheckResultDetails.UtilShear, null);
				formulas.NewEquation(@"U_{ts} = \frac{V_{Ed}}{F_{s,Rd}} = ", UnitConvert(bolt.UnityCheckShear, cConv), Sign(cConv));
				formulas.NewBlankLine(1);
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Shear utilisation against the governing shear resistance; the anchor form lists the
		/// three concrete and steel anchor resistances in the minimum as well.
		/// </summary>
		static String Eq_Intrc_Uts2(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");


			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				var cConv = new CheckValueConverter();
				// Both branches print the same UnityCheckShear value; only the formula text
				// differs.
				if (bolt.Anchor)
				{
					formulas.NewHeader(CheckResultDetails.UtilShear, null);
					formulas.NewEquation(@"U_{ts} = \frac{V_{Ed}}{\min(F_{v,Rd}; F_{b,Rd}; V_{Rd,s}; V_{Rd,cp}; V_{Rd,c})} = ", UnitConvert(bolt.UnityCheckShear, cConv), Sign(cConv));
					formulas.NewBlankLine(1);
				}
				else
				{
					formulas.NewHeader(CheckResultDetails.UtilShear, null);
					formulas.NewEquation(@"U_{ts} = \frac{V_{Ed}}{\min(F_{v,Rd}; F_{b,Rd})} = ", UnitConvert(bolt.UnityCheckShear, cConv), Sign(cConv));
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Pull-out resistance of anchors. There is no type test, so other result types give an
		/// empty block instead of an exception, and the variable list is written whatever the
		/// explanation flag says.
		/// </summary>
		static string Eq_Nrdp(BaseCheckResData data, bool explanation)
		{
			FormulasBlock formulas = new FormulasBlock();
			// The pattern match both tests the type and binds bolt, so null data also skips the
			// block.
			if (data is BoltCheckResData bolt)
			{
				var stressConv = new StressConverter();
				var pllConv = new PLLConverter();
				var coeffConv = new CoeffConverter();
				var fcConv = new ForceConverter();
				// k_2 is picked here from the concrete state: 7.5 for cracked and 10.5 for
				// uncracked concrete, with a matching description text.
				var k2 = (bolt.CrackedConcrete) ? 7.5 : 10.5;
				var k2name = (bolt.CrackedConcrete) ? CheckResultDetails.CrackedConcrete : CheckResultDetails.UnCrackedConcrete;
				formulas.NewHeader(CheckResultDetails.PullOutHeader, "FIB 58 - Cl. 19.1.1.3.");
				formulas.NewBlankLine(1);
				formulas.NewEquation(@"N_{Rd,p} = \frac { k_{2} \space A_{h} \space f_{ck}} {\gamma_{Mc}} = ",
					UnitConvert(bolt.PullOutResistance, fcConv), Sign(fcConv));
				formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
				formulas.NewBlankLine(1);
				// The unit column is left empty because k_2 is a pure number.
				formulas.AddNewExplanation(@"k_2 = ", UnitConvert(k2, coeffConv), string.Empty, k2name);
				formulas.AddNewExplanation(@" A_{h} = ", UnitConvert(bolt.BearingAreaPullOut, pllConv), Sign(pllConv), CheckResultDetails.BearingArea);
				formulas.AddNewExplanation(@"f_{ck} = ", UnitConvert(bolt.Fc, stressConv), Sign(stressConv), CheckResultDetails.fck);
				// The printed gamma_Mc is the product of the two partial factors; for example
				// GammaC 1.5 and GammaInstN 1.2 give 1.8.
				formulas.AddNewExplanation(@"\gamma_{Mc} = ", UnitConvert(bolt.GammaC * bolt.GammaInstN, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
				formulas.GetExplanations();
				formulas.NewBlankLine(1);
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Concrete cone breakout in tension: the characteristic value and the design value appear
		/// as two equations, followed optionally by the factors used.
		/// </summary>
		static String Eq_ETAG_5224_NRdc(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");

			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				var bolt = data as BoltCheckResData;
				var fcConv = new ForceConverter();
				formulas.NewHeader(CheckResultDetails.TensionBreakout, "ETAG 001 Annex C 5.2.2.4");
				// When the anchor plate stiffness check failed, a warning is put between the
				// header and the equations.
				if (!(bolt.StiffnessAnchorOK))
				{
					formulas.NewBlankLine(1);
					formulas.NewPlainHtml(CheckResultDetails.StiffWarning, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
				}
				// The characteristic line prints Nrkc0, while the N^0_Rk,c row of the explanation
				// prints N0rkc; these are two separate properties.
				formulas.NewEquation(@"N_{Rk,c} = N_{Rk,c}^0 \cdot \frac{A_{c,N}}{ A_{c,N}^0} \cdot
												\psi_{s,N} \cdot \psi_{re,N} \cdot \psi_{ec,N} = ",
					UnitConvert(bolt.Nrkc0, fcConv), Sign(fcConv));
				formulas.NewEquation(@"N_{Rd,c} = \frac {N_{Rk,c}} {\gamma_c \cdot \gamma_{inst}} = ",
					UnitConvert(bolt.ConeBreakoutResistance, fcConv), Sign(fcConv));
				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					var stressConv = new StressConverter();
					var plConv = new PLConverter();
					var pllConv = new PLLConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					formulas.AddNewExplanation(@"\gamma_c = ", UnitConvert(bolt.GammaC, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
					formulas.AddNewExplanation(@"\gamma_{inst} = ", UnitConvert(bolt.GammaInstN, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
					formulas.AddNewExplanation(@"A_{c,N} = ", UnitConvert(bolt.Acn, pllConv), Sign(pllConv), CheckResultDetails.AcN);
					formulas.AddNewExplanation(@"A_{c,N}^0 = ", UnitConvert(bolt.Ac0, pllConv), Sign(pllConv), CheckResultDetails.AcN0);
					formulas.AddNewExplanation(@"N_{Rk,c}^0 = ", UnitConvert(bolt.N0rkc, fcConv), Sign(fcConv), CheckResultDetails.NRkc0);
					formulas.AddNewExplanation(@"\psi_{s,N} = ", UnitConvert(bolt.Psis, coeffConv), Sign(coeffConv), CheckResultDetails.PsiSN);
					// psi_re,N and psi_ec,N are printed as fixed 1.0 values, not read from the
					// data.
					formulas.AddNewExplanation(@"\psi_{re,N} = ", UnitConvert(1.0, coeffConv), Sign(coeffConv), CheckResultDetails.PsiReN);
					formulas.AddNewExplanation(@"\psi_{ec,N} = ", UnitConvert(1.0, coeffConv), Sign(coeffConv), CheckResultDetails.PsiEcN);
					formulas.AddNewExplanation(@"h_{ef} = ", UnitConvert(bolt.Heff, plConv), Sign(plConv), CheckResultDetails.DG_hef);
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Has no entry in mathJaxExpressions, so Equation returns null for ETAG_5224_NRkc and this
		/// builder runs only if called directly.
		/// </summary>
		[Obsolete]
		static String Eq_ETAG_5224_NRkc(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");

			// The output is taken from this generator, not from formulas: the block is passed to
			// it only inside the explanation branch.
			TexGenerator generator = new TexGenerator();
			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				var fcConv = new ForceConverter();
				formulas.NewEquation(@"N_{Rk,c} = N_{Rk,c}^0 \cdot \frac{A_{c,N}}{ A_{c,N}^0} \cdot
												\psi_{s,N} \cdot \psi_{re,N} \cdot \psi_{ec,N} = ",
					UnitConvert(bolt.Nrkc0, fcConv), Sign(fcConv));
				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					var plConv = new PLLConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					formulas.AddNewExplanation(@"A_{c,N} = ", UnitConvert(bolt.Acn, plConv), Sign(plConv), CheckResultDetails.AcN);
					formulas.AddNewExplanation(@"A_{c,N}^0 = ", UnitConvert(bolt.Ac0, plConv), Sign(plConv), CheckResultDetails.AcN0);
					formulas.AddNewExplanation(@"N_{Rk,c}^0 = ", UnitConvert(bolt.N0rkc, fcConv), Sign(fcConv), CheckResultDetails.NRkc0);
					formulas.AddNewExplanation(@"\psi_{s,N} = ", UnitConvert(bolt.Psis, coeffConv), Sign(coeffConv), CheckResultDetails.PsiSN);
					formulas.AddNewExplanation(@"\psi_{re,N} = ", UnitConvert(1.0, coeffConv), Sign(coeffConv), CheckResultDetails.PsiReN);
					formulas.AddNewExplanation(@"\psi_{ec,N} = ", UnitConvert(1.0, coeffConv), Sign(coeffConv), CheckResultDetails.PsiEcN);
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
					// The formula block comes first, then the NrdcWarn text; GetHtmlContent
					// returns them in this order.
					generator.AddCalculationDescription(formulas.GetFormulasBlock());
					generator.AddCalculationDescription(CheckResultDetails.NrdcWarn);

				}
			}
			return generator.GetHtmlContent();
		}

		/// <summary>
		/// Anchor steel shear failure: the design resistance, then the characteristic resistance in
		/// its grouted or non-grouted form, and optionally their inputs.
		/// </summary>
		static String Eq_ETAG_5232_Vrds(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");

			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				var bolt = data as BoltCheckResData;
				var fcConv = new ForceConverter();
				formulas.NewHeader(CheckResultDetails.ShearCheck, "ETAG 001 Annex C 5.2.3.2");
				formulas.NewEquation(@"V_{Rd,s} = \frac{V_{Rk,s}}{\gamma_{MS}} = ",
					UnitConvert(bolt.BoltShearResistanceAnchor, fcConv), Sign(fcConv));
				// Grouting selects the lever-arm formula through alpha_M and M_Rk,s; otherwise the
				// 0.5·A_s·f_uk form is shown. The explanation rows follow the same choice.
				if (bolt.Grouting)
					formulas.NewEquation(@"V_{Rk,s} = \frac {\alpha_M \cdot M_{Rk,s}}{l} = ",
							UnitConvert(bolt.Vrks, fcConv), Sign(fcConv));
				else
					formulas.NewEquation(@"V_{Rk,s} = 0.5 \cdot A_s \cdot f_{uk} = ",
									UnitConvert(bolt.Vrks, fcConv), Sign(fcConv));
				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					var stressConv = new StressConverter();
					var bendConv = new BendMomentConverter();
					var plConv = new PLConverter();
					var pllConv = new PLLConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					// The partial factor row is printed before the branch, so it appears in both
					// variants.
					formulas.AddNewExplanation(@"\gamma_{MS} = ", UnitConvert(bolt.Vrks_gammaMs, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
					if (bolt.Grouting)
					{
						formulas.AddNewExplanation(@"\alpha_M = ", UnitConvert(bolt.Vrks_alfaM, coeffConv), Sign(coeffConv), CheckResultDetails.AlphaM);
						formulas.AddNewExplanation(@"M_{Rk,s} = ", UnitConvert(bolt.Vrks_Mrks, bendConv), Sign(bendConv), CheckResultDetails.Mrks);
						formulas.AddNewExplanation(@"l = ", UnitConvert(bolt.Vrks_l, plConv), Sign(plConv), CheckResultDetails.LeverArm);
					}
					else
					{
						formulas.AddNewExplanation(@"A_s = ", UnitConvert(bolt.Vrks_as, pllConv), Sign(pllConv), CheckResultDetails.As);
						formulas.AddNewExplanation(@"f_{uk} = ", UnitConvert(bolt.Vrks_fuk, stressConv), Sign(stressConv), CheckResultDetails.fuk);
					}
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Not registered in mathJaxExpressions, so Equation returns null for ETAG_5232_Vrks; the
		/// same equations and variables are produced by Eq_ETAG_5232_Vrds, apart from its header
		/// and gamma row.
		/// </summary>
		[Obsolete]
		static String Eq_ETAG_5232_Vrks(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");

			var bolt = data as BoltCheckResData;
			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				var fcConv = new ForceConverter();
				// Same grouting switch as in Eq_ETAG_5232_Vrds, but this decimal is written with a
				// comma.
				if (bolt.Grouting)
					formulas.NewEquation(@"V_{Rk,s} = \frac {\alpha_M \cdot M_{Rk,s}}{l} = ",
							UnitConvert(bolt.Vrks, fcConv), Sign(fcConv));
				else
					formulas.NewEquation(@"V_{Rk,s} = 0,5 \cdot A_s \cdot f_{uk} = ",
									UnitConvert(bolt.Vrks, fcConv), Sign(fcConv));
				if (explanation)
				{
					var stressConv = new StressConverter();
					var coeffConv = new CoeffConverter();
					var bendConv = new BendMomentConverter();
					var plConv = new PLConverter();
					var pllConv = new PLLConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					if (bolt.Grouting)
					{
						formulas.AddNewExplanation(@"\alpha_M = ", UnitConvert(bolt.Vrks_alfaM, coeffConv), Sign(coeffConv), CheckResultDetails.AlphaM);
						formulas.AddNewExplanation(@"M_{Rk,s} = ", UnitConvert(bolt.Vrks_Mrks, bendConv), Sign(bendConv), CheckResultDetails.Mrks);
						formulas.AddNewExplanation(@"l = ", UnitConvert(bolt.Vrks_l, plConv), Sign(plConv), CheckResultDetails.LeverArm);
					}
					else
					{
						formulas.AddNewExplanation(@"A_s = ", UnitConvert(bolt.Vrks_as, pllConv), Sign(pllConv), CheckResultDetails.As);
						formulas.AddNewExplanation(@"f_{uk} = ", UnitConvert(bolt.Vrks_fuk, stressConv), Sign(stressConv), CheckResultDetails.fuk);
					}
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Concrete pry-out in shear: the design value V_Rd,cp and the characteristic k·N_Rk,c
		/// line, then optionally N_Rk,c, k and gamma_Mc.
		/// </summary>
		static String Eq_ETAG_5233_Vrdcp(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");


			ForceConverter fcConv = new ForceConverter();
			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				var bolt = data as BoltCheckResData;
				formulas.NewHeader(CheckResultDetails.PryoutRes, "ETAG 001 Annex C 5.2.3.3");
				formulas.NewEquation(@"V_{Rd,cp} = \frac{V_{Rk,cp}}{\gamma_{MC}} = ",
					UnitConvert(bolt.ConcretePryOutfailureResistance, fcConv), Sign(fcConv));
				formulas.NewEquation(@"V_{Rk,cp} = k \cdot N_{Rk,c} = ",
					UnitConvert(bolt.vrkcp, fcConv), Sign(fcConv));
				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					// N_Rk,c here reads Nrkc_cp, not the cone breakout property used by the
					// tension builder.
					formulas.AddNewExplanation(@"N_{Rk,c} = ", UnitConvert(bolt.Nrkc_cp, fcConv), Sign(fcConv), CheckResultDetails.NRkc_cp);
					formulas.AddNewExplanation(@"k = ", UnitConvert(bolt.Vrks_k, coeffConv), Sign(coeffConv), CheckResultDetails.k_factor);
					formulas.AddNewExplanation(@"\gamma_{MC} = ", UnitConvert(bolt.Vrk_gammaMc, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}

			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Concrete edge failure in shear: design and characteristic lines, then optionally the
		/// basic value, the projected areas and the five psi factors.
		/// </summary>
		static String Eq_ETAG_5234_Vrdc(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");


			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				var bolt = data as BoltCheckResData;
				var fConv = new ForceConverter();
				formulas.NewHeader(CheckResultDetails.EdgeFailRes, "ETAG 001 Annex C 5.2.3.4");
				formulas.NewEquation(@"V_{Rd,c} = \frac{V_{Rk,c}}{\gamma_{MC}} = ", UnitConvert(bolt.ConcreteEdgeFailureResistance, fConv), Sign(fConv));
				formulas.NewEquation(@"V_{Rk,c} = V_{Rk,c}^0 \cdot \frac{A_{c,V}}{A_{c,V}^0} \cdot \psi_{s,V} \cdot
												\psi_{h,V} \cdot \psi_{\alpha,V} \cdot \psi_{ec,V} \cdot \psi_{re,V} = ", UnitConvert(bolt.vrkc, fConv), Sign(fConv));
				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					var plConv = new PLConverter();
					var pllConv = new PLLConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					formulas.AddNewExplanation(@"\gamma_{MC} = ", UnitConvert(bolt.Vrk_gammaMc, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
					formulas.AddNewExplanation(@"V_{Rk,c}^0 = ", UnitConvert(bolt.v0rkc, fConv), Sign(fConv), CheckResultDetails.VRkc0);
					formulas.AddNewExplanation(@"A_{c,V} = ", UnitConvert(bolt.acv, pllConv), Sign(pllConv), CheckResultDetails.AcV);
					formulas.AddNewExplanation(@"A_{c,V}^0 = ", UnitConvert(bolt.a0cv, pllConv), Sign(pllConv), CheckResultDetails.AcV0);
					formulas.AddNewExplanation(@"\psi_{s,V} = ", UnitConvert(bolt.psisv, coeffConv), Sign(coeffConv), CheckResultDetails.PsisV);
					formulas.AddNewExplanation(@"\psi_{h,V} = ", UnitConvert(bolt.psihv, coeffConv), Sign(coeffConv), CheckResultDetails.PsihV);
					formulas.AddNewExplanation(@"\psi_{\alpha,V} = ", UnitConvert(bolt.psiav, coeffConv), Sign(coeffConv), CheckResultDetails.PsiAlpha);
					formulas.AddNewExplanation(@"\psi_{ec,V} = ", UnitConvert(bolt.psievc, coeffConv), Sign(coeffConv), CheckResultDetails.PsiecV);
					// psi_re,V is printed as a fixed 1.0, while the other psi factors are read
					// from the data.
					formulas.AddNewExplanation(@"\psi_{re,V} = ", UnitConvert(1.0, coeffConv), Sign(coeffConv), CheckResultDetails.PsiReV);
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Not registered in mathJaxExpressions, so Equation returns null for ETAG_5234_Vrkc; it
		/// adds an h_ef row that the registered edge-failure builder does not show.
		/// </summary>
		[Obsolete]
		static String Eq_ETAG_5234_Vrkc(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");


			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				var fConv = new ForceConverter();
				formulas.NewEquation(@"V_{Rk,c} = V_{Rk,c}^0 \cdot \frac{A_{c,V}}{A_{c,V}^0} \cdot \psi_{s,V} \cdot
												\psi_{h,V} \cdot \psi_{\alpha,V} \cdot \psi_{ec,V} \cdot \psi_{re,V} = ", UnitConvert(bolt.vrkc, fConv), Sign(fConv));
				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					var plConv = new PLConverter();
					var pllConv = new PLLConverter();
					formulas.NewBlankLine(1);
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					formulas.AddNewExplanation(@"V_{Rk,c}^0 = ", UnitConvert(bolt.v0rkc, fConv), Sign(fConv), CheckResultDetails.VRkc0);
					formulas.AddNewExplanation(@"A_{c,V} = ", UnitConvert(bolt.acv, pllConv), Sign(pllConv), CheckResultDetails.AcV);
					formulas.AddNewExplanation(@"A_{c,V}^0 = ", UnitConvert(bolt.a0cv, pllConv), Sign(pllConv), CheckResultDetails.AcV0);
					formulas.AddNewExplanation(@"\psi_{s,V} = ", UnitConvert(bolt.psisv, coeffConv), Sign(coeffConv), CheckResultDetails.PsisV);
					formulas.AddNewExplanation(@"\psi_{h,V} = ", UnitConvert(bolt.psihv, coeffConv), Sign(coeffConv), CheckResultDetails.PsihV);
					formulas.AddNewExplanation(@"\psi_{\alpha,V} = ", UnitConvert(bolt.psiav, coeffConv), Sign(coeffConv), CheckResultDetails.PsiAlpha);
					formulas.AddNewExplanation(@"\psi_{ec,V} = ", UnitConvert(bolt.psievc, coeffConv), Sign(coeffConv), CheckResultDetails.PsiecV);
					formulas.AddNewExplanation(@"\psi_{re,V} = ", UnitConvert(1.0, coeffConv), Sign(coeffConv), CheckResultDetails.PsiReV);
					formulas.AddNewExplanation(@"h_{ef} = ", UnitConvert(bolt.Heff, plConv), Sign(plConv), CheckResultDetails.DG_hef);
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Anchor tension-shear interaction. The printed total is read from
		/// InteractionTensionShearAnchor, not computed here: with beta_N 0.6, beta_V 0.5 and alpha
		/// 1.5 the formula would give about 0.465 + 0.354 = 0.819.
		/// </summary>
		static String Eq_ETAG_524_InteractUtts(BaseCheckResData data, bool explanation)
		{
			if (!(data is BoltCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");


			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BoltCheckResData bolt = data as BoltCheckResData;
				var cConv = new CheckValueConverter();
				formulas.NewHeader(CheckResultDetails.UtilTensionShear, "ETAG 001 Annex C 5.2.4");
				formulas.NewEquation(@"U_{tts} = (\beta_N)^{\alpha} + (\beta_V)^{\alpha} = ", UnitConvert(bolt.InteractionTensionShearAnchor, cConv), Sign(cConv));
				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					formulas.AddNewExplanation(@"\beta_N = ", UnitConvert(bolt.Interaction_BetaN, coeffConv), Sign(coeffConv), CheckResultDetails.betaN);
					formulas.AddNewExplanation(@"\beta_V = ", UnitConvert(bolt.Interaction_BetaV, coeffConv), Sign(coeffConv), CheckResultDetails.betaV);
					formulas.AddNewExplanation(@"\alpha = ", UnitConvert(bolt.Interaction_Alfa, coeffConv), Sign(coeffConv), CheckResultDetails.Alpha_interaction);
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Fillet weld stress check: equivalent stress against its resistance and perpendicular
		/// stress against its limit, each with a relation sign.
		/// </summary>
		static String Eq_Art4532_41(BaseCheckResData data, bool explanation)
		{
			if (!(data is WeldCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");

			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				StressConverter stressConv = new StressConverter();
				CheckValueConverter cvConv = new CheckValueConverter();
				WeldCheckResData weld = data as WeldCheckResData;
				// For the CmCm weld type an empty string is returned, so no block, not even a
				// header, appears for this check.
				if (weld.WeldType2 == SyneLin.Connections.Data.WeldTypeCode.CmCm) //Groove
					return string.Empty;
				formulas.NewHeader(CheckResultDetails.WeldCheck, "EN 1993-1-8 4.5.3.2");
				// Ratio test as in punching: for example 180 / 200 = 0.9 gives ">=". A zero
				// resistance gives infinity or NaN, and both print "<".
				var cResultSignWeldRD = (weld.MaxEquivalentStress / weld.EquivalentStressResistance) <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
				formulas.NewEquation(@"\sigma_{w,Rd} = f_u / (\beta_w \gamma_{M2}) = ", UnitConvert(weld.EquivalentStressResistance, stressConv), Sign(stressConv), cResultSignWeldRD,
					 ReplaceCoeffs(@"\sigma_{w,Ed} = [\sigma_{\perp}^2 + 3 (\tau_{\perp}^2 + \tau_{\parallel}^2)]^{xxx} = ", "xxx", 0.5), UnitConvert(weld.MaxEquivalentStress, stressConv), Sign(stressConv));
				var cResultSignWeldSigma = (weld.SigmaPerpendicular / weld.SigmaPerpendicularResistance) <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
				// The 0.9 factor is inserted as text, and the compared stress is the absolute
				// value, so a compressive sigma_perp of -150 is shown as 150.
				formulas.NewEquation(ReplaceCoeffs(@"\sigma_{\perp,Rd} = xxx\space f_u\space /\space \gamma_{M2}\space = ", "xxx", 0.9), UnitConvert(weld.SigmaPerpendicularResistance, stressConv), Sign(stressConv), cResultSignWeldSigma,
				"|\\sigma_{\\perp}| =", UnitConvert(Math.Abs(weld.SigmaPerpendicular), stressConv), Sign(stressConv));
				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.AddNewExplanation(@"f_u = ", UnitConvert(weld.MaterialFu, stressConv), Sign(stressConv), CheckResultDetails.f_u);
					formulas.AddNewExplanation(@"\beta_w = ", UnitConvert(weld.BetaW, coeffConv), Sign(coeffConv), CheckResultDetails.betaW);
					formulas.AddNewExplanation(@"\gamma_{M2} = ", UnitConvert(weld.GammaM2, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Weld utilisation as the larger of the two stress ratios; for the CmCm type the ButtEN
		/// text is returned in its place.
		/// </summary>
		static String Eq_Intrc_Ut_Weld(BaseCheckResData data, bool explanation)
		{
			if (!(data is WeldCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");


			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				WeldCheckResData weld = data as WeldCheckResData;
				var cConv = new CheckValueConverter();
				// Returns the plain resource text, not a formula block, so the caller gets
				// different markup for this weld type.
				if (weld.WeldType2 == SyneLin.Connections.Data.WeldTypeCode.CmCm) //Groove
					return CheckResultDetails.ButtEN;
				formulas.NewHeader(CheckResultDetails.UtilStress, null);
				formulas.NewEquation(@"U_t = \max (\frac{\sigma_{w,Ed}}{\sigma_{w,Rd}}\space ;\space \frac{|\sigma_{\perp}|}{\sigma_{\perp,Rd}}) = ", UnitConvert(weld.UnityCheckStress, cConv), Sign(cConv));
				formulas.NewBlankLine(1);
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Concrete block bearing: the average stress under the plate and the bearing strength
		/// F_jd, both shown as stresses without a relation sign, then optionally their inputs.
		/// </summary>
		static String Eq_ConcreteBlock(BaseCheckResData data, bool explanation)
		{
			if (!(data is ConcreteBlockCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");


			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				StressConverter stressConv = new StressConverter();
				CheckValueConverter cvConv = new CheckValueConverter();
				ConcreteBlockCheckResData cb = data as ConcreteBlockCheckResData;
				formulas.NewHeader(CheckResultDetails.CrtBlockCompressionCheck, "EN 1993-1-8 6.2.5");
				// Both lines use the stress converter, so sigma and F_jd show in the same unit and
				// can be compared by eye.
				formulas.NewEquation(@"\sigma = \frac{N}{A_{eff}} = ", UnitConvert(cb.AverageStress, stressConv), Sign(stressConv));
				formulas.NewEquation(@"F_{jd} = \alpha_{cc} \beta_j k_j f_{ck} / \gamma_c = ", UnitConvert(cb.Fjd, stressConv), Sign(stressConv));

				if (explanation)
				{
					var coeffConv = new CoeffConverter();
					var fConv = new ForceConverter();
					var pllConv = new PLLConverter();
					formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
					formulas.NewBlankLine(1);
					formulas.AddNewExplanation(@"N = ", UnitConvert(cb.Nsd, fConv), Sign(fConv), CheckResultDetails.Nsd);
					formulas.AddNewExplanation(@"A_{eff} = ", UnitConvert(cb.Aeff, pllConv), Sign(pllConv), CheckResultDetails.Aeff);
					formulas.AddNewExplanation(@"\alpha_{cc} = ", UnitConvert(cb.AlphaCC, coeffConv), Sign(coeffConv), Properties.Resources.AlphaCCTT);
					formulas.AddNewExplanation(@"\beta_j = ", UnitConvert(cb.Betaj, coeffConv), Sign(coeffConv), Properties.Resources.JointFactorBeta);
					formulas.AddNewExplanation(@"k_j = ", UnitConvert(cb.Kj, coeffConv), Sign(coeffConv), CheckResultDetails.k_j);
					formulas.AddNewExplanation(@"f_{ck} = ", UnitConvert(cb.Fck, stressConv), Sign(stressConv), CheckResultDetails.fck);
					formulas.AddNewExplanation(@"\gamma_{c} = ", UnitConvert(cb.GammaC, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
					formulas.GetExplanations();
					formulas.NewBlankLine(1);
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Concrete block utilisation sigma/F_jd, printed from UnityCheckStress without a variable
		/// list.
		/// </summary>
		static String Eq_Intrc_Ut_CrtBlock(BaseCheckResData data, bool explanation)
		{
			if (!(data is ConcreteBlockCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");

			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				ConcreteBlockCheckResData cb = data as ConcreteBlockCheckResData;
				var cConv = new CheckValueConverter();
				formulas.NewHeader(CheckResultDetails.UtilStress, null);
				formulas.NewEquation(@"U_t = \frac{\sigma}{F_{jd}} = ", UnitConvert(cb.UnityCheckStress, cConv), Sign(cConv));
				formulas.NewBlankLine(1);
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Base plate shear: friction resistance when ShearForceTransfer is 0, otherwise shear lug
		/// resistance, whose output is wrapped with the data's Form text.
		/// </summary>
		static String Eq_BasePlate(BaseCheckResData data, bool explanation)
		{

			if (!(data is BasePlateShearCheckResData))
				throw new Exception("Argument have to be of type BoltCheckResData");
			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				var fConv = new ForceConverter();
				var cvConv = new CheckValueConverter();
				BasePlateShearCheckResData bp = data as BasePlateShearCheckResData;

				// 0 selects the friction form; any other value selects the shear lug form.
				if (bp.ShearForceTransfer == 0)
				{
					formulas.NewHeader(CheckResultDetails.BaseShearCheck, "EN 1993-1-8 - 6.2.2");
					// The x property is labelled as the y direction and the y property as the z
					// direction; the lug branch and its areas keep the same mapping.
					formulas.NewEquation("V_{Rd,y} = N C_f = ", UnitConvert(bp.Vrdx, fConv), Sign(fConv));
					formulas.NewEquation("V_{Rd,z} = N C_f = ", UnitConvert(bp.Vrdy, fConv), Sign(fConv));
					if (explanation)
					{
						var coeffConv = new CoeffConverter();
						formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
						formulas.NewBlankLine(1);
						formulas.AddNewExplanation(@"N = ", UnitConvert(bp.Nsd, fConv), Sign(fConv), CheckResultDetails.Nsd);
						formulas.AddNewExplanation(@"C_f = ", UnitConvert(bp.FrictionCoefficient, coeffConv), Sign(coeffConv), CheckResultDetails.FrictCoeff);
						formulas.GetExplanations();
						formulas.NewBlankLine(1);
					}
				}
				else
				{
					// The 0.5 exponent is inserted into both lug formulas as formatted text.
					formulas.NewHeader(CheckResultDetails.ShearLugCheck, "EN 1993-1-1 - 6.2.6");
					formulas.NewEquation(ReplaceCoeffs(@"V_{Rd,y} = A_{vy} \frac {f_y}{3^{xxx} \gamma_{M0}} = ", "xxx", 0.5), UnitConvert(bp.Vrdx, fConv), Sign(fConv));
					formulas.NewEquation(ReplaceCoeffs(@"V_{Rd,z} = A_{vz} \frac {f_y}{3^{xxx} \gamma_{M0}} = ", "xxx", 0.5), UnitConvert(bp.Vrdy, fConv), Sign(fConv));
					if (explanation)
					{
						var coeffConv = new CoeffConverter();
						var stressConv = new StressConverter();
						var pllConv = new PLLConverter();
						formulas.NewPlainHtml(CheckResultDetails.Where, false, EquationPart.InText, "span");
						formulas.NewBlankLine(1);
						formulas.AddNewExplanation(@"A_{vy} = ", UnitConvert(bp.Avx, pllConv), Sign(pllConv), CheckResultDetails.Avy);
						formulas.AddNewExplanation(@"A_{vz} = ", UnitConvert(bp.Avy, pllConv), Sign(pllConv), CheckResultDetails.Avz);
						formulas.AddNewExplanation(@"f_y = ", UnitConvert(bp.Fy, stressConv), Sign(stressConv), CheckResultDetails.fy);
						formulas.AddNewExplanation(@"\gamma_{M0} = ", UnitConvert(bp.GammM0, coeffConv), Sign(coeffConv), CheckResultDetails.SafetyFactor);
						formulas.GetExplanations();
						formulas.NewBlankLine(1);
					}
					// Only the lug branch goes through TexGenerator, putting the formula block
					// first and data.Form after it; the friction branch returns the bare block.
					TexGenerator generator = new TexGenerator();
					generator.AddCalculationDescription(formulas.GetFormulasBlock());
					generator.AddCalculationDescription(data.Form);
					return generator.GetHtmlContent();
				}
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Base plate shear utilisation; the formula text follows the same ShearForceTransfer
		/// switch as Eq_BasePlate, and the value comes from UnityCheck.
		/// </summary>
		static String Eq_Intrc_Ut_BasePlate(BaseCheckResData data, bool explanation)
		{
			if (!(data is BasePlateShearCheckResData))
				throw new Exception("Argument have to be of type BasePlateShearCheckResData");

			FormulasBlock formulas = new FormulasBlock();
			if (data != null)
			{
				BasePlateShearCheckResData bp = data as BasePlateShearCheckResData;
				var cConv = new CheckValueConverter();
				formulas.NewHeader(CheckResultDetails.UtilShear, null);
				// The friction form divides the resultant shear by each directional resistance;
				// the lug form lists separate directional ratios and a ratio against V_cRd.
				if (bp.ShearForceTransfer == 0)
					formulas.NewEquation(@"U_t = \max (\frac{\sqrt[2]{Vy^2+Vz^2}} {V_{Rd,y}}, \frac{\sqrt[2]{Vy^2+Vz^2}}{V_{Rd,z}}) = ", UnitConvert(bp.UnityCheck, cConv), Sign(cConv));
				else
					formulas.NewEquation(@"U_t = \max (\frac{V_y}{V_{Rd,y}}, \frac{V_z}{V_{Rd,z}}, \frac{V}{V_{cRd}}) = ", UnitConvert(bp.UnityCheck, cConv), Sign(cConv));
				formulas.NewBlankLine(1);
			}
			return formulas.GetFormulasBlock();
		}

		/// <summary>
		/// Formats a value through a WPF value converter with the culture of the application's
		/// dispatcher thread. It needs a running WPF Application, because Application.Current is
		/// null otherwise and the chain throws.
		/// </summary>
		private static string UnitConvert(double value, IValueConverter unitConverter)
		{
			// The converter's result is turned into text with ToString, so the converter must not
			// return null.
			return unitConverter.Convert(value, typeof(string), null, Application.Current.Dispatcher.Thread.CurrentCulture).ToString();
		}

		/// <summary>
		/// Gets the unit label of a converter by converting 1.0 with the "htmlSign" parameter; the
		/// value itself only triggers the label output.
		/// </summary>
		private static string Sign(IValueConverter unitConverter)
		{
			var sign = unitConverter.Convert(1.0, typeof(string), "htmlSign", Application.Current.Dispatcher.Thread.CurrentCulture).ToString();
			// A converter reports a dimensionless quantity as "-"; it is replaced by an empty
			// string so no dash appears after the number.
			if (sign == "-")
				sign = "";
			return sign;
		}

	}
}
