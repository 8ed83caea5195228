namespace ConModeler.Report.HtmlReport.AISC.Formulas.Anchors
{
    using System;
    using ConnectionPlugIn;
    using ConModeler.Report.HtmlReport.Resources;
    using PrideZa.ConnectionBasicTypes.Check.Formulas;
    using PrideZa.ReportTools;
    using SyneLin.Connections.Data;

    /// <summary>
    /// Provides formulas for standoff anchors in ASD
    /// </summary>
    public class StandOffAnchorFormulasASD : IStandOffAnchorFormulasGeneratorAISC
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StandOffAnchorFormulasASD"/> class.
        /// </summary>
        public StandOffAnchorFormulasASD()
        {
        }

        /// <summary>
        /// Gets the standoff anchor axial tensile capacity formula
        /// </summary>
        /// <param name="ctx">The bolt check results as BoltCheckResData.</param>
        /// <param name="S">The string util format string used for formating string if number</param>>
        /// <returns>Formula for standoff anchor axial tensile capacity</returns>
        public string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // The relation reads from resistance to force, so a unity check of 1 or less prints
            // "resistance >= force", and anything above 1 prints "<". A ratio of exactly 1 still
            // counts as passing.
            string unityCheckMark = (ctx.UnityCheckTensionRes <= 1) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            // Std vars used for new formula
            var StdFormula = new FormulasBlock();
            // The code reference is looked up by a fixed key. Renaming "StandOffTensionASD" here
            // without changing the factory's key changes what reference the header shows.
            StdFormula.NewHeader(Explanations.StandoffTensileRes, AiscSubcodeFormulasFactory.GetCodeRefString("StandOffTensionASD"));
            StdFormula.NewEquation(@"\frac{P_n}{\Omega_t} = \frac{A_s \cdot F_y}{\Omega_t} =", S.ToStr(ctx.BoltTensionResistance, ConverterType.ToForce), S.ForceUnitStr, unityCheckMark, @"F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.ToForce), S.ForceUnitStr);
            StdFormula.NewPlainHtml(Explanations.Where, false);
            StdFormula.AddNewExplanation(@"\Omega_t =", S.ToStr(ctx.Omega, ConverterType.ToDouble), null, Explanations.Omega, false);
            StdFormula.AddNewExplanation(@"A_s =", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.ToArea), S.AreaUnitStr, Explanations.As, false);
            StdFormula.AddNewExplanation(@"F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.ToStress), S.StressUnitStr, Explanations.Fy, false);
            // Called only after every AddNewExplanation, so the emitted "where" list contains all
            // the entries added above it.
            StdFormula.GetExplanations();
            // Leaves one blank line so the next check's block does not run straight into this one.
            StdFormula.NewBlankLine(1);
            return StdFormula.GetFormulasBlock();
        }

        /// <summary>
        /// Gets the standoff anchor axial compression capacity formula
        /// </summary>
        /// <param name="ctx">The bolt check results as BoltCheckResData.</param>
        /// <param name="S">The string util format string used for formating string if number</param>>
        /// <returns>Formula for standoff anchor axial compression capacity</returns>
        public string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // Same relation rule as the tension check: a compression unity check of 1 or less
            // prints ">=".
            string unityCheckMark = ctx.UnityCheckCompression <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var StdFormula = new FormulasBlock();
            StdFormula.NewHeader(Explanations.StandoffCompressiveRes, AiscSubcodeFormulasFactory.GetCodeRefString("StandOffCompressionASD"));
            // The axial force is printed with Math.Abs because compression is carried as a
            // negative BoltTensionForce, which the steel interaction check tests with "< 0".
            // Without Abs the compression demand would print with a minus sign.
            StdFormula.NewEquation(@"\frac{P_n}{\Omega_c} = \frac{F_{cr} \cdot A_s}{\Omega_c} =", S.ToStr(ctx.CompressionResistance, ConverterType.ToForce), S.ForceUnitStr, unityCheckMark, @"F_t =", S.ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.ToForce), S.ForceUnitStr);
            StdFormula.NewPlainHtml(Explanations.Where, false);
            StdFormula.AddNewExplanation(@"\Omega_c =", S.ToStr(ctx.Omega, ConverterType.ToDouble), null, Explanations.Omega, false);
            // The flag only selects which Fcr expression is printed. The number shown is always
            // ctx.Fcr, so the flag must agree with the branch that computed it, or the text and
            // value disagree.
            if (ctx.FcrStandOffFstEq)
            {
                // Exponential form, with the 0.658 base raised to Fy/Fe. For example, Fy/Fe = 1
                // gives Fcr = 0.658·Fy.
                StdFormula.AddNewExplanation(@"F_{cr} = " + S.ToStr(0.658, true) + @" ^{\frac{F_y}{F_e}} \cdot F_y =", S.ToStr(ctx.Fcr, ConverterType.ToStress), S.StressUnitStr, Explanations.Fcr, false);
            }
            else
            {
                // Linear form, where Fcr is 0.877 times the value shown with F_e. For example, Fe
                // = 36 gives about 31.6 in the same units.
                StdFormula.AddNewExplanation(@"F_{cr} = " + S.ToStr(0.877, true) + @" \cdot F_e =", S.ToStr(ctx.Fcr, ConverterType.ToStress), S.StressUnitStr, Explanations.Fcr, false);
            }

            // The slenderness uses an effective length of 2·l, matching L_c below. For example, l
            // = 3 and r = 0.2 give 2·l/r = 30.
            StdFormula.AddNewExplanation(@"F_e = \frac{\pi^2 \cdot E}{\left(\frac{2 \cdot l}{r}\right)^2} =", S.ToStr(ctx.Fe, ConverterType.ToStress), S.StressUnitStr, Explanations.Fe, false);
            StdFormula.AddNewExplanation(@"L_c = 2 \cdot l = ", S.ToStr(ctx.LcStandOff, ConverterType.ToLength), S.LengthUnitStr, Explanations.Lc, false);
            StdFormula.AddNewExplanation(@"l =", S.ToStr(ctx.le, ConverterType.ToLength), S.LengthUnitStr, Explanations.Lgap, false);
            // The radius of gyration is taken on the thread-reduced area A_s, the same area used
            // in the tension and shear checks.
            StdFormula.AddNewExplanation(@"r = \sqrt{\frac{I}{A_s}} =", S.ToStr(ctx.r, ConverterType.ToLength), S.LengthUnitStr, Explanations.rGyration, false);
            StdFormula.AddNewExplanation(@"I = \frac{\pi \cdot {d_s}^4}{64} =", S.ToStr(ctx.Is, ConverterType.ToLength4), S.Length4UnitStr, Explanations.I, false);
            StdFormula.AddNewExplanation(@"A_s = ", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.ToArea), S.AreaUnitStr, Explanations.As, false);
            StdFormula.GetExplanations();
            StdFormula.NewBlankLine(1);

            return StdFormula.GetFormulasBlock();
        }

        /// <summary>
        /// Gets the standoff anchor shear capacity formula
        /// </summary>
        /// <param name="ctx">The bolt check results as BoltCheckResData.</param>
        /// <param name="S">The string util format string used for formating string if number</param>>
        /// <returns>Formula for standoff anchor shear capacity</returns>
        public string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // Same relation rule as the other resistance checks: a shear unity check of 1 or less
            // prints ">=".
            string unityCheckMark = ctx.UnityCheckShearRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var StdFormula = new FormulasBlock();
            StdFormula.NewHeader(Explanations.StandoffShearRes, AiscSubcodeFormulasFactory.GetCodeRefString("StandOffShearASD"));
            // The 0.6 factor is part of the printed formula text only. The resistance value itself
            // comes from ctx.BoltShearResistanceAnchor.
            StdFormula.NewEquation(@"\frac{V_n}{\Omega_v} = \frac{" + S.ToStr(0.6, true) + @" \cdot A_v \cdot F_y}{\Omega_v} =", S.ToStr(ctx.BoltShearResistanceAnchor, ConverterType.ToForce), S.ForceUnitStr, unityCheckMark, @"V =", S.ToStr(ctx.BoltShearForce, ConverterType.ToForce), S.ForceUnitStr);
            StdFormula.NewPlainHtml(Explanations.Where, false);
            StdFormula.AddNewExplanation(@"\Omega_v =", S.ToStr(ctx.Omega, ConverterType.ToDouble), null, Explanations.Omega, false);
            // Builds a nested sub-list under the A_v entry showing A_v = 0.844·A_s. For example,
            // A_s = 0.6 gives A_v ≈ 0.506.
            var newF = FormulasBlock.GetNewFormula(@"A_v =" + S.ToStr(0.844, false) + @"\cdot A_s", Explanations.Where.ToLower());
            var newEx = FormulasBlock.GetNewExplanation(@"A_s =", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.ToArea), S.AreaUnitStr, Explanations.As, null, " ", true);
            // The sub-formula and the A_s line are wrapped as a list inside a list item, so the
            // last argument of AddNewExplanation below is true rather than false like the plain
            // entries.
            var Av = Explanations.Av + FormulasBlock.UlWrapper(newF + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(newEx)));
            StdFormula.AddNewExplanation(@"A_v =", S.ToStr(ctx.Av, ConverterType.ToArea), S.AreaUnitStr, Av, true);
            StdFormula.AddNewExplanation(@"F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.ToStress), S.StressUnitStr, Explanations.Fy, false);
            StdFormula.GetExplanations();
            StdFormula.NewBlankLine(1);
            return StdFormula.GetFormulasBlock();
        }

        /// <summary>
        /// Gets the standoff anchor bending capacity formula
        /// </summary>
        /// <param name="ctx">The bolt check results as BoltCheckResData.</param>
        /// <param name="S">The string util format string used for formating string if number</param>>
        /// <returns>Formula for standoff anchor bending capacity</returns>
        public string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            string unityCheckMark = ctx.UnityCheckBending <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var StdFormula = new FormulasBlock();
            StdFormula.NewHeader(Explanations.StandoffBendingRes, AiscSubcodeFormulasFactory.GetCodeRefString("StandOffBendingASD"));
            // This first line always states the cap M_n ≤ 1.6·S_x·F_y. The line that follows shows
            // whichever side governs.
            StdFormula.NewEquation(@"\frac{M_n}{\Omega_b} = \frac{Z \cdot F_y}{\Omega_b}", null, null, FormulasBlock.GetHTMLRel("<="), @"\frac{" + S.ToStr(1.6, true) + @" \cdot S_x \cdot F_y}{\Omega_b}", null, null);
            // When the limit is not reached, Z·F_y governs; otherwise the capped 1.6·S_x·F_y form
            // is printed. In both cases the value shown is ctx.MomentResistance.
            if (!ctx.BendingResistanceLimitReached)
            {
                StdFormula.NewEquation(@"\frac{M_n}{\Omega_b} = \frac{Z \cdot F_y}{\Omega_b} = ", S.ToStr(ctx.MomentResistance, ConverterType.ToMoment), S.MomentUnitStr, unityCheckMark, @"M_f =", S.ToStr(ctx.BoltMomentForce, ConverterType.ToMoment), S.MomentUnitStr);
            }
            else
            {
                StdFormula.NewEquation(@"\frac{M_n}{\Omega_b} = \frac{" + S.ToStr(1.6, true) + @" \cdot S_x \cdot F_y}{\Omega_b} = ", S.ToStr(ctx.MomentResistance, ConverterType.ToMoment), S.MomentUnitStr, unityCheckMark, @"M_f =", S.ToStr(ctx.BoltMomentForce, ConverterType.ToMoment), S.MomentUnitStr);
            }
            StdFormula.NewPlainHtml(Explanations.Where, false);
            StdFormula.AddNewExplanation(@"\Omega_b =", S.ToStr(ctx.Omega, ConverterType.ToDouble), null, Explanations.Omega, false);
            // The printed Z uses the d_s³/6 expression. For example, d_s = 1 gives Z ≈ 0.167 in
            // cubed length units.
            var newF = FormulasBlock.GetNewFormula(@"Z = \frac{d_s^3}{6}", Explanations.Where.ToLower());
            var newEx = FormulasBlock.GetNewExplanation(@"d_s =", S.ToStr(ctx.ConnectorDiameter, ConverterType.ToLength), S.LengthUnitStr, Explanations.dAnc, null, " ", true);
            var Z = Explanations.Z + FormulasBlock.UlWrapper(newF + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(newEx)));
            StdFormula.AddNewExplanation(@"Z =", S.ToStr(ctx.PlasticSectionModulus, ConverterType.ToLength3), S.Length3UnitStr, Z, true);
            StdFormula.AddNewExplanation(@"S_x =", S.ToStr(ctx.ElasticSectionModulus, ConverterType.ToLength3), S.Length3UnitStr, Explanations.Sx, false);
            StdFormula.AddNewExplanation(@"F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.ToStress), S.StressUnitStr, Explanations.Fy, false);
            StdFormula.GetExplanations();
            StdFormula.NewBlankLine(1);
            return StdFormula.GetFormulasBlock();
        }

        /// <summary>
        /// Gets the standoff concrete limit interaction formula
        /// </summary>
        /// <param name="ctx">The bolt check results as BoltCheckResData.</param>
        /// <param name="S">The string util format string used for formating string if number</param>>
        /// <returns>Formula for standoff concrete limit interaction</returns>
        public string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // For interaction checks the ratio sits on the left, so the relation is reversed: a
            // value of 1 or less prints "<=", and above 1 prints ">".
            string unityCheckMark = ctx.InteractionTensionShearConcrete <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
            var StdFormula = new FormulasBlock();
            StdFormula.NewHeader(Explanations.StandoffInteractionConcrete, AiscSubcodeFormulasFactory.GetCodeRefString("Anchor_InteractionConcreteASD"));
            // Both the shear and tension ratios are raised to 5/3. Only the combined result is
            // printed; the individual concrete resistances do not appear in the "where" list.
            StdFormula.NewEquation(@"(\frac{V}{min(\phi V_{cbg}, \phi V_{cp}})^{5/3} + (\frac{Ft}{min(\phi N_{cbg}, \phi N_p, \phi N_{sb}})^{5/3} =", S.ToStr(ctx.InteractionTensionShearConcrete, ConverterType.ToDouble), null, unityCheckMark, null, S.ToStr(1d, true), null);
            StdFormula.NewPlainHtml(Explanations.Where, false);
            StdFormula.AddNewExplanation(@"V =", S.ToStr(ctx.BoltShearForce, ConverterType.ToForce), S.ForceUnitStr, Explanations.VfStandoff, false);
            // Uses the absolute value of the tension force, so a compressive force prints as a
            // positive F_t.
            StdFormula.AddNewExplanation(@"F_t =", S.ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.ToForce), S.ForceUnitStr, Explanations.NfStandoff, false);
            StdFormula.GetExplanations();
            StdFormula.NewBlankLine(1);
            return StdFormula.GetFormulasBlock();
        }

        /// <summary>
        /// Gets the standoff steel limit interaction formula
        /// </summary>
        /// <param name="ctx">The bolt check results as BoltCheckResData.</param>
        /// <param name="S">The string util format string used for formating string if number</param>>
        /// <returns>Formula for standoff steel limit interaction</returns>
        public string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // Same reversed relation as the concrete interaction: a value of 1 or less prints
            // "<=".
            string unityCheckMark = ctx.InteractionTensionShearSteel <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

            var StdFormula = new FormulasBlock();
            StdFormula.NewHeader(Explanations.StandoffInteractionSteel, AiscSubcodeFormulasFactory.GetCodeRefString("Anchor_InteractionSteelASD"));
            StdFormula.NewEquation(@"\frac{N}{P_n} + \frac{M}{M_n} =", S.ToStr(ctx.InteractionTensionShearSteel, ConverterType.ToDouble), null, unityCheckMark, null, Convert.ToString(1), null);
            StdFormula.NewPlainHtml(Explanations.Where, false);
            StdFormula.AddNewExplanation(@"N =", S.ToStr(ctx.BoltTensionForce, ConverterType.ToForce), S.ForceUnitStr, Explanations.NfStandoff, false);
            // The sign of the axial force picks the denominator. A negative force uses the
            // compression resistance; zero or positive uses the tension resistance. N above is
            // printed with its sign.
            if (ctx.BoltTensionForce < 0)
            {
                StdFormula.AddNewExplanation(@"P_n =", S.ToStr(ctx.CompressionResistance, ConverterType.ToForce), S.ForceUnitStr, Explanations.Cr, false);
            }
            else
            {
                StdFormula.AddNewExplanation(@"P_n =", S.ToStr(ctx.BoltTensionResistance, ConverterType.ToForce), S.ForceUnitStr, Explanations.Tr, false);
            }
            StdFormula.AddNewExplanation(@"M =", S.ToStr(ctx.BoltMomentForce, ConverterType.ToMoment), S.MomentUnitStr, Explanations.Mf, false);
            StdFormula.AddNewExplanation(@"M_n =", S.ToStr(ctx.MomentResistance, ConverterType.ToMoment), S.MomentUnitStr, Explanations.Mr, false);
            StdFormula.GetExplanations();
            StdFormula.NewBlankLine(1);
            return StdFormula.GetFormulasBlock();
        }
    }
}
