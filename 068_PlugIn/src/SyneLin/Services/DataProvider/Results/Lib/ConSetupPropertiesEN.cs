/*
 * Builds the ordered list of SetupItem rows that presents concrete design settings clause by
 * clause, under chapter headers 2, 5, 6, 7, 8, 9 and a general chapter. GetItems casts the setup
 * to IConcSetupECEN and, when that works, reads each national-annex value through GetNA_* calls.
 * Their ref parameters carry a fallback value in and the resulting value and flags out, so a null
 * cast leaves the hard-coded defaults in place. The forReport flag chooses between two shapes of
 * output. When it is false, every variant row for every annex is listed with fixed numbers. When
 * it is true, only the rows that match csEn.AnnexCode and the returned flags are kept, often
 * packed as lists of DataSetupItem. The locals bUserCoeff and anInt are shared by all sections and
 * overwritten by each call, so every NadNameCode call sees whatever the nearest earlier step left
 * in them.
 */
using GALVENO.Services.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete;
using GALVENO.Services.Setup.Concrete.Ec2;
using SyneLin.Services.DataProvider.Properties;
using SyneLin.WsLib;
using System.Collections.Generic;
using Translation = PrideZa.Translation.Resources;

namespace SyneLin.Services.DataProvider.Results.Lib
{
    internal partial class ConSetupPropertiesEN : ConSetupProperties
    {
        /// <summary>
        /// Returns a new list on each call. The order of the Add calls is the display order, so
        /// moving a block changes where its rows appear as well as which rows exist. setup may be
        /// null: many values then fall back to literals through (setup == null) ternaries, and
        /// branches guarded by csEn != null add nothing. The lines that test setup == null and then
        /// read csEn rely on any non-null setup being an IConcSetupECEN, because they are not
        /// guarded by csEn itself.
        /// </summary>
        internal override IList<SetupItem> GetItems(ICalculationSetup setup, bool forReport)
        {
            // These code-column labels are reused throughout the method. en1992_1_1 tags the
            // general rows and the 7.3.1(5) tables, and en1992_2 tags the 7.3.1(105) tables. Each
            // label is also the string passed to NadNameCode together with a flag, so editing
            // either text changes both the plain code column and every NadNameCode result built
            // from it.
            string en1992_1_1 = "EC2-1-1";
            string en1992_2 = "EC2-2";

            // The as-cast yields null both for a null setup and for a setup of any other type.
            // Every GetNA_* call below is reached only through a csEn != null guard or through a
            // setup == null ternary, so the null result of this cast is what switches the whole
            // method to its literal defaults.
            IConcSetupECEN csEn = setup as IConcSetupECEN;

            // anInt and bUserCoeff are scratch flags for the whole method. GetNA_* calls write
            // them through ref, and later rows and NadNameCode calls read them. Both start at
            // false, so with csEn null they stay false until a section sets them explicitly, as
            // chapter 9 does with bUserCoeff = true.
            bool anInt = false;
            bool bUserCoeff = false;
            // These are the fallback gamma c factors. With a csEn present, GetNA_GammaC receives
            // them by ref and may replace them, so rows 8, 9, 13 and 14 always show whatever that
            // call left. Example: with csEn null the rows show 1.5 for the persistent case and 1.2
            // for the accidental case, and bUserCoeff stays false.
            double GammaCPers = 1.5;
            double GammaCAcc = 1.2;
            if (csEn != null)
            {
                // All three arguments are ref, so this one call sets the user-coefficient flag and
                // both partial factors together. The flag it returns reaches NadNameCode only for
                // rows 8 and 9, because bUserCoeff is forced back to false before the gamma s
                // rows.
                csEn.GetNA_GammaC(ref bUserCoeff, ref GammaCPers, ref GammaCAcc);
            }

            // Rows are appended here in display order. Grouped values are attached as a
            // List<DataSetupItem> inside one SetupItem rather than as separate top-level entries,
            // so one entry in this list may stand for several displayed values.
            List<SetupItem> items = new List<SetupItem>();

            // 2.
            items.Add(new SetupItem(7, SetupItemType.Header, Resources.Chapter + " 2"));
            // Rows 8 and 9 share the clause, the description, the NadNameCode label and the
            // equation reference. They differ only in the translated suffix after "γ c - " and in
            // the value: the persistent factor GammaCPers for row 8 and the accidental factor
            // GammaCAcc for row 9.
            items.Add(new SetupItem(8, "2.4.2.4(1)", "γ c - " + Translation.CodeValuesDictionary_persistent,
                                        Translation.CodeValuesDictionary_GammaCName, NadNameCode(setup, en1992_1_1, bUserCoeff), "(3.15),(3.16)", "", GammaCPers));
            items.Add(new SetupItem(9, "2.4.2.4(1)", "γ c - " + Translation.CodeValuesDictionary_accidental1,
                                        Translation.CodeValuesDictionary_GammaCName, NadNameCode(setup, en1992_1_1, bUserCoeff), "(3.15),(3.16)", "", GammaCAcc));

            // NOT FOR REPORT
            if (forReport == false)
            {
                // The description joins the gamma c name and a second translated sentence with a
                // period and a space, giving text of the form "Name. Sentence". Rows 13 and 14
                // repeat the same two factors with this text and with empty code, equation and
                // table columns. They are added only outside reports.
                string sNotNational = string.Format("{0}. {1}", Translation.CodeValuesDictionary_GammaCName, Translation.CodeValuesDictionary_GammaCNameDiableBecausePreTens);
                items.Add(new SetupItem(13, "2.4.2.4(1)", "γ c - " + Translation.CodeValuesDictionary_persistent,
                            sNotNational, "", "", "", GammaCPers));
                items.Add(new SetupItem(14, "2.4.2.4(1)", "γ c - " + Translation.CodeValuesDictionary_accidental1,
                            sNotNational, "", "", "", GammaCAcc));
            }

            // This reset makes the two gamma s rows pass false to NadNameCode, whatever
            // GetNA_GammaC returned. Their values come straight from the NA_GammaS pair rather
            // than from a GetNA_* call, so nothing sets the flag for them.
            bUserCoeff = false;
            // With setup null, the persistent gamma s is the literal 1.15 and the accidental one
            // is 1. Otherwise Value1 and Value2 of csEn.NA_GammaS are shown. The test is on setup,
            // not on csEn, so csEn must be non-null whenever setup is.
            items.Add(new SetupItem(10, "2.4.2.4(1)", "γ s - " + Translation.CodeValuesDictionary_persistent,
                                        Translation.CodeValuesDictionary_GammaSName, NadNameCode(setup, en1992_1_1, bUserCoeff), "(3.15),(3.16)", "", (setup == null) ? 1.15 : csEn.NA_GammaS.Value1));
            items.Add(new SetupItem(11, "2.4.2.4(1)", "γ s - " + Translation.CodeValuesDictionary_accidental1,
                                        Translation.CodeValuesDictionary_GammaSName, NadNameCode(setup, en1992_1_1, bUserCoeff), "(3.15),(3.16)", "", (setup == null) ? 1 : csEn.NA_GammaS.Value2));

            // The default gamma sp is 1.15 when csEn is null. GetNA_GammaSP returns the value and
            // also sets bUserCoeff, which row 12 then forwards to NadNameCode. With csEn null the
            // flag stays at the false set just above.
            double GammaSP = 1.15;
            if (csEn != null)
            {
                GammaSP = csEn.GetNA_GammaSP(ref bUserCoeff);
            }
            items.Add(new SetupItem(12, "2.4.2.4(1)", "γ sp",
                                        Translation.CodeValuesDictionary_GammaSPName, NadNameCode(setup, en1992_1_1, bUserCoeff), "(3.15),(3.16)", "", GammaSP));

            // NOT FOR REPORT
            if (forReport == false)
            {
                // AddItemsBLR appends into the same list between the chapter 2 factors and the
                // chapter 5 header, so any rows it adds appear in exactly that position. It
                // receives the raw setup, not csEn, and it is skipped for reports.
                AddItemsBLR(setup, items);
            }

            // 5.5
            // NOT FOR REPORT
            if (forReport == false)
            {
                // Outside reports, chapter 5 lists the fixed rows 21 to 35. Numeric rows and
                // formula rows alternate for the same symbol: numeric rows read NA_5_5_K* with
                // zero arguments, and formula rows carry text such as "f / (500 + f)". With setup
                // null the numeric rows fall back to literals such as 0.44, 0.40, 1, 0.54, 0.70
                // and 0.80.
                items.Add(new SetupItem(21, SetupItemType.Header, Resources.Chapter + " 5"));
                items.Add(new SetupItem(22, "5.5", "k1", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "(5.10a)", "", (setup == null) ? 0.44 : csEn.NA_5_5_K1(0)));
                items.Add(new SetupItem(23, "5.5", "k1", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "(5.10a)", "", "f / (500 + f)"));
                items.Add(new SetupItem(24, "5.5", "k1", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "(5.10a)", "", (setup == null) ? 0.40 : csEn.NA_5_5_K1(0)));
                // A formula row passes a string instead of a double as its last argument. The text
                // is stored exactly as written, including the comma decimal separators in "1,25 *
                // (0,6 + 0,0014 / εcu2)", and no code in this method parses or evaluates it.
                items.Add(new SetupItem(25, "5.5", "k2", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "(5.10a)", "", "1,25 * (0,6 + 0,0014 / εcu2)"));
                items.Add(new SetupItem(26, "5.5", "k2", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "(5.10a)", "", (setup == null) ? 1 : csEn.NA_5_5_K2(0)));
                items.Add(new SetupItem(27, "5.5", "k2", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "(5.10a)", "", "0,6 + 0,0014 / εcu2"));
                items.Add(new SetupItem(28, "5.5", "k3", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "(5.10b)", "", (setup == null) ? 0.54 : csEn.NA_5_5_K3(0, 0)));
                items.Add(new SetupItem(29, "5.5", "k3", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "(5.10a)", "", "7*f / (εcu *10e6 + 7*f)"));
                items.Add(new SetupItem(30, "5.5", "k3", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "(5.10a)", "", (setup == null) ? 0.40 : csEn.NA_5_5_K3(0, 0)));
                items.Add(new SetupItem(31, "5.5", "k4", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "(5.10b)", "", "1,25 * (0,6 + 0,0014 / εcu2)"));
                items.Add(new SetupItem(32, "5.5", "k4", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "(5.10a)", "", (setup == null) ? 1 : csEn.NA_5_5_K4(0)));
                items.Add(new SetupItem(33, "5.5", "k4", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "(5.10a)", "", "0,6 + 0,0014 / εcu2"));
                items.Add(new SetupItem(34, "5.5", "k5", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "", "", (setup == null) ? 0.70 : csEn.NA_5_5_K5(0)));
                items.Add(new SetupItem(35, "5.5", "k6", Translation.CodeValuesDictionary_coeffRedistribution, en1992_1_1, "", "", (setup == null) ? 0.80 : csEn.NA_5_5_K5(0)));
            }
            else
            {
                // In a report, the chapter 5 rows come only from GetNA_5_5_Coeffs. With csEn null
                // this block adds no rows at all. Unlike the non-report path, the report path
                // appends no chapter 5 header, so the coefficient rows follow the chapter 2 rows
                // directly.
                if (csEn != null)
                {
                    // Each coefficient starts as NaN and each formula as an empty string, so the
                    // single call can mark every coefficient as numeric, textual or absent. A
                    // coefficient left at NaN with an empty formula produces no row. k5 and k6
                    // have no formula form, so they are dropped whenever they stay NaN.
                    double k1 = double.NaN;
                    string k1formula = string.Empty;
                    double k2 = double.NaN;
                    string k2formula = string.Empty;
                    double k3 = double.NaN;
                    string k3formula = string.Empty;
                    double k4 = double.NaN;
                    string k4formula = string.Empty;
                    double k5 = double.NaN;
                    double k6 = double.NaN;
                    // One call fills all ten slots by ref. The arguments must stay paired as value
                    // then formula for k1 to k4, followed by k5 and k6. Swapping two of them would
                    // silently move values between rows, because every slot has a compatible type.
                    csEn.GetNA_5_5_Coeffs(ref k1, ref k1formula, ref k2, ref k2formula, ref k3, ref k3formula, ref k4, ref k4formula, ref k5, ref k6);

                    // A number takes priority over a formula. Example: if k1 is 0.44 and k1formula
                    // is also set, only the numeric row appears. If k1 is NaN and k1formula is "f
                    // / (500 + f)", row 22 shows that text. If k1 is NaN and k1formula is empty,
                    // no k1 row appears.
                    if (!double.IsNaN(k1))
                    {
                        // These report rows pass true to NadNameCode directly instead of
                        // bUserCoeff, because GetNA_5_5_Coeffs returns no flag. Id 22 matches the
                        // first k1 row of the non-report list, and the numeric and formula
                        // variants share it, so at most one row with that id is added.
                        items.Add(new SetupItem(22, "5.5", "k1", Translation.CodeValuesDictionary_coeffRedistribution, NadNameCode(setup, en1992_1_1, true), "(5.10a)", "", k1));
                    }
                    else
                    if (k1formula.Equals(string.Empty) == false)
                    {
                        items.Add(new SetupItem(22, "5.5", "k1", Translation.CodeValuesDictionary_coeffRedistribution, NadNameCode(setup, en1992_1_1, true), "(5.10a)", "", k1formula));
                    }

                    // The k2, k3 and k4 blocks repeat the k1 pattern with ids 25, 28 and 31 and
                    // their own equation references, (5.10a) for k2 and (5.10b) for k3 and k4. A
                    // new coefficient can follow the same test: NaN first, then the empty string.
                    if (!double.IsNaN(k2))
                    {
                        items.Add(new SetupItem(25, "5.5", "k2", Translation.CodeValuesDictionary_coeffRedistribution, NadNameCode(setup, en1992_1_1, true), "(5.10a)", "", k2));
                    }
                    else
                    if (k2formula.Equals(string.Empty) == false)
                    {
                        items.Add(new SetupItem(25, "5.5", "k2", Translation.CodeValuesDictionary_coeffRedistribution, NadNameCode(setup, en1992_1_1, true), "(5.10a)", "", k2formula));
                    }

                    if (!double.IsNaN(k3))
                    {
                        items.Add(new SetupItem(28, "5.5", "k3", Translation.CodeValuesDictionary_coeffRedistribution, NadNameCode(setup, en1992_1_1, true), "(5.10b)", "", k3));
                    }
                    else
                    if (k3formula.Equals(string.Empty) == false)
                    {
                        items.Add(new SetupItem(28, "5.5", "k3", Translation.CodeValuesDictionary_coeffRedistribution, NadNameCode(setup, en1992_1_1, true), "(5.10b)", "", k3formula));
                    }

                    if (!double.IsNaN(k4))
                    {
                        items.Add(new SetupItem(31, "5.5", "k4", Translation.CodeValuesDictionary_coeffRedistribution, NadNameCode(setup, en1992_1_1, true), "(5.10b)", "", k4));
                    }
                    else
                    if (k4formula.Equals(string.Empty) == false)
                    {
                        items.Add(new SetupItem(31, "5.5", "k4", Translation.CodeValuesDictionary_coeffRedistribution, NadNameCode(setup, en1992_1_1, true), "(5.10b)", "", k4formula));
                    }

                    // k5 and k6 appear only as numbers, with empty equation references, since the
                    // call returns no formula string for them. Their ids 34 and 35 are the same
                    // ids the non-report list uses.
                    if (!double.IsNaN(k5))
                    {
                        items.Add(new SetupItem(34, "5.5", "k5", Translation.CodeValuesDictionary_coeffRedistribution, NadNameCode(setup, en1992_1_1, true), "", "", k5));
                    }

                    if (!double.IsNaN(k6))
                    {
                        items.Add(new SetupItem(35, "5.5", "k6", Translation.CodeValuesDictionary_coeffRedistribution, NadNameCode(setup, en1992_1_1, true), "", "", k6));
                    }
                }
            }

            // 6.
            items.Add(new SetupItem(36, SetupItemType.Header, Resources.Chapter + " 6"));
            // An empty spacer row with id 321 sits directly under the chapter 6 header in both
            // modes, before the shear factors.
            items.Add(new SetupItem(321, SetupItemType.Empty, string.Empty));
            // Rows 37 and 38 read the two factors of UserValuesForShear through a cast of csEn to
            // IConcSetup, and both fall back to 0.9 when setup is null. The suffixes " d = h *"
            // and " z = d *" appended to the name tell the two rows apart.
            items.Add(new SetupItem(37, "6.2.2", Translation.CodeValuesDictionary_UserValuesForShearName + " d = h *",
                              Translation.CodeValuesDictionary_UserValuesForShearDescWS, en1992_1_1, "", "", (setup == null) ? 0.9 : ((IConcSetup)csEn).UserValuesForShear.Value1));
            items.Add(new SetupItem(38, "6.2.2", Translation.CodeValuesDictionary_UserValuesForShearName + " z = d *",
                              Translation.CodeValuesDictionary_UserValuesForShearDescWS, en1992_1_1, "", "", (setup == null) ? 0.9 : ((IConcSetup)csEn).UserValuesForShear.Value2));
            // When setup is null the ternary skips the call, so bUserCoeff keeps the value left by
            // the gamma sp step and the fallback 0.18 is used. Otherwise GetNA_CoeffCrdc returns
            // the coefficient and sets the flag for row 39. CoeffK1 and row 40 work the same way,
            // with 0.15 as the fallback.
            double CoeffCrdc = (setup == null) ? 0.18 : csEn.GetNA_CoeffCrdc(ref bUserCoeff);
            items.Add(new SetupItem(39, "6.2.2(1)", "C rdc", Translation.CodeValuesDictionary_CoeffCrdcDescr,
                              NadNameCode(setup, en1992_1_1, bUserCoeff), "(6.2a)", "", CoeffCrdc));
            double CoeffK1 = (setup == null) ? 0.15 : csEn.GetNA_CoeffK1(ref bUserCoeff);
            items.Add(new SetupItem(40, "6.2.2(1)", "k1", Translation.CodeValuesDictionary_CoeffK1Descr,
                              NadNameCode(setup, en1992_1_1, bUserCoeff), "(6.2a)", "", CoeffK1));

            // Row 41 holds a boolean value: CheckCrackedCss, or true when setup is null. The
            // equation column holds the clause reference text "(6.2.2(1))".
            items.Add(new SetupItem(41, "6.2.2(2)", Translation.CodeValuesDictionary_NeglectCrackingStatusName,
                              Translation.CodeValuesDictionary_NeglectCrackingStatusDescr, en1992_1_1, "(6.2.2(1))", "", (setup == null) ? true : csEn.CheckCrackedCss));
            // Angle rows carry both TypeUnit.Angle and an AngleConverter, so the stored double is
            // converted before display. The literal 40 is used only when setup is null.
            items.Add(new SetupItem(42, "6.2.3(1)", "θ",
                              Translation.CodeValuesDictionary_ThetaName, en1992_1_1, "(6.8), (6.9), (6.13), (6.14)", "", (setup == null) ? 40 : csEn.Theta, Common.TypeUnit.Angle, new CI.Common.UnitConverters.AngleConverter()));
            // GetNA_ThetaMin runs before the two tests below, so that bUserCoeff reflects its
            // result in both of them. The tests then choose between a numeric theta min row, 43,
            // and a row that shows a translated formula text, 44.
            double thetaMin = (setup == null) ? 21 : csEn.GetNA_ThetaMin(ref bUserCoeff);
            // Outside reports both rows 43 and 44 are added. In a report with csEn present, the
            // two tests are exact complements, so exactly one of them appears: annex DE with
            // bUserCoeff true gives row 44, and any other annex or a false flag gives row 43. In a
            // report without csEn neither row appears.
            if ((forReport == false) || ((csEn != null) && ((csEn.AnnexCode != NationalAnnexCode.DE) || bUserCoeff == false)))
            {
                items.Add(new SetupItem(43, "6.2.3(2)", "θ min",
                              Translation.CodeValuesDictionary_ThetaMinName, NadNameCode(setup, en1992_1_1, bUserCoeff), "", "", thetaMin, Common.TypeUnit.Angle, new CI.Common.UnitConverters.AngleConverter()));
            }

            if ((forReport == false) || ((csEn != null) && (csEn.AnnexCode == NationalAnnexCode.DE) && bUserCoeff))
            {
                items.Add(new SetupItem(44, "6.2.3(2)", "θ min",
                              Translation.CodeValuesDictionary_ThetaMinName, NadNameCode(setup, en1992_1_1, bUserCoeff), "", "", Translation.CodeValuesDictionary_formula67aDE));
            }

            // Row 45 is a check row that carries anInt. anInt is still false at this point,
            // because none of the calls before it take anInt as an argument.
            if (forReport == false)
            {
                items.Add(new SetupItem(45, "6.2.3(2)", "θ min",
                              Resources.Check, "", "", "", anInt));
            }

            // Theta max reads csEn.ThetaMax, with 45 used when setup is null. It uses the same
            // angle unit and converter as theta, and it appears in both modes.
            items.Add(new SetupItem(46, "6.2.3(2)", "θ max",
                              Translation.CodeValuesDictionary_ThetaMaxName, en1992_1_1, "", "", (setup == null) ? 45 : csEn.ThetaMax, Common.TypeUnit.Angle, new CI.Common.UnitConverters.AngleConverter()));
            // Outside reports, strut-angle optimisation is a plain boolean row 53 with the value
            // true, followed by spacer 54. In a report, the same ids go into one composite
            // SetupItem: a check row holding StrutAngleOptimalization.Value1 and a text row that
            // names the method taken from Value2.
            if (forReport == false)
            {
                items.Add(new SetupItem(53, "6.2.3(2)", Translation.CodeValuesDictionary_StrutAngleOptimalizationName,
                                Translation.CodeValuesDictionary_StrutAngleOptimalizationDescr, en1992_1_1, "", "", true));
                items.Add(new SetupItem(54, SetupItemType.Empty, string.Empty));
            }
            else
            if ((forReport == true) && (setup != null))
            {
                List<DataSetupItem> fullItems = new List<DataSetupItem>();
                fullItems.Add(new DataSetupItem(53, "6.2.3(2)",
                            Translation.CodeValuesDictionary_StrutAngleOptimalizationName, Resources.Check, csEn.StrutAngleOptimalization.Value1));
                // Any value other than StrutAngleMethod.MinAngle gets the maximum-angle text, so a
                // new enum member would be shown as maximum.
                string value = (csEn.StrutAngleOptimalization.Value2 == StrutAngleMethod.MinAngle) ? Translation.CodeValuesDictionary_MinStrutAngle : Translation.CodeValuesDictionary_MaxStrutAngle;
                // This object initializer sets Type to ParameterName and fills AddName and
                // ValueString explicitly. The row therefore shows the method name under the
                // translated "type" caption instead of a number.
                fullItems.Add(new DataSetupItem()
                {
                    Id = 54,
                    Type = SetupItemType.ParameterName,
                    Clause = "6.2.3 (2)",
                    Name = Translation.CodeValuesDictionary_StrutAngleOptimalizationName,
                    AddName = Translation.CodeValuesDictionary_type,
                    ValueString = value
                });

                // This SetupItem constructor takes no id and wraps the DataSetupItem list. The ids
                // 53 and 54 live on the entries of the list, not on the wrapper.
                items.Add(new SetupItem(Translation.CodeValuesDictionary_StrutAngleOptimalizationDescr, en1992_1_1, "", "", fullItems));
            }

            // AlphaCw defaults to 1. GetNA_AlphaCw writes bUserCoeff, anInt and AlphaCw together,
            // so from here on anInt may be true. That matters for row 47 and for rows 58 and 59 in
            // chapter 7, which read anInt.
            double AlphaCw = 1;
            if (csEn != null)
            {
                csEn.GetNA_AlphaCw(ref bUserCoeff, ref anInt, ref AlphaCw);
            }

            // This single remark entry is passed only to row 47. Row 49 passes null in the same
            // position.
            List<string> lstRemarks = new List<string>() { Resources.Check };

            // This is the same complementary pair as for theta min. In a report with csEn, annex
            // DE with bUserCoeff true shows row 49, which holds the value only. Any other case
            // shows row 47, which holds anInt, the value and the remark list. Outside reports both
            // rows appear.
            if ((forReport == false) || ((csEn != null) && ((csEn.AnnexCode != NationalAnnexCode.DE) || bUserCoeff == false)))
            {
                items.Add(new SetupItem(47, "6.2.3(3)", "α cw",
                              Translation.CodeValuesDictionary_AlphaCwDescr, NadNameCode(setup, en1992_1_1, bUserCoeff), "(6.9), (6.14)", "", anInt, AlphaCw, Common.TypeUnit.Ratio, lstRemarks));
            }

            if ((forReport == false) || ((csEn != null) && (csEn.AnnexCode == NationalAnnexCode.DE) && bUserCoeff))
            {
                items.Add(new SetupItem(49, "6.2.3(3)", "α cw",
                              Translation.CodeValuesDictionary_AlphaCwDescr, NadNameCode(setup, en1992_1_1, bUserCoeff), "(6.9), (6.14)", "", AlphaCw, Common.TypeUnit.Ratio, null));
            }

            if (forReport == false)
            {
                // Placeholder row 50 has empty texts and the value false, and it is present only
                // outside reports.
                items.Add(new SetupItem(50, "", "", "", "", "", "", false));
            }

            // Row 51 is always added with the value true, in both modes, without looking anything
            // up in the setup.
            items.Add(new SetupItem(51, "6.2.3(3)", "ρ w,max",
                              Translation.CodeValuesDictionary_RhoWMaxDescr, en1992_1_1, "(6.12)", "", true));

            // Outside reports, spacer 52 closes the chapter 6 group. In a report with a setup, a
            // row naming the joint shear stress method is added instead, with id 0 and clause
            // "6.2.5 (1)". In a report without a setup neither row is added.
            if (forReport == false)
            {
                items.Add(new SetupItem(52, SetupItemType.Empty, string.Empty));
            }
            else
            if ((forReport == true) && (setup != null))
            {
                // EqShearCode maps to the code-method text, and every other JointShearStressType
                // value maps to the delta-forces text.
                string methodName = (csEn.JointShearStressType == JointShearStressType.EqShearCode) ? Translation.CodeValuesDictionary_JointShearStressCode : Translation.CodeValuesDictionary_JointShearStressDeltaForces;
                items.Add(new SetupItem(0, "6.2.5 (1)", Translation.CodeValuesDictionary_JointShearStressTypeName, Translation.CodeValuesDictionary_JointShearStressTypeDescr, "", "", "", methodName));
            }

            // 7.
            items.Add(new SetupItem(55, SetupItemType.Header, Resources.Chapter + " 7"));
            // The chapter 7 deflection rows appear in both modes. The boolean uses a short-circuit
            // &&, so a null setup gives false without touching csEn. The absolute limit falls back
            // to 25.0 / 1000.0, which is 0.025, and is shown through a PLConverter with
            // TypeUnit.Length_PL.
            items.Add(new SetupItem(305, "", Resources.CheckLimitDeflectionValue, Resources.CheckLimitDeflectionValueTT, "", "", "", (setup != null) && csEn.LimitDeflectionValue.Value1));
            items.Add(new SetupItem(306, "", Resources.AbsoluteValueDeflection, Resources.AbsoluteValueDeflectionTT, "", "", "", (setup == null) ? 25.0 / 1000.0 : csEn.LimitDeflectionValue.Value2, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
            // Rows 303 and 304 take LimitDeflectionNormal and LimitDeflectionAdvanced, with 250
            // and 500 as the defaults. Neither row has a unit or a converter.
            items.Add(new SetupItem(303, "", Resources.LimitDeflection, Resources.LimitDeflectionTT, "", "", "", (setup == null) ? 250 : csEn.LimitDeflectionNormal));
            items.Add(new SetupItem(304, "", Resources.LimitDeflection2, Resources.LimitDeflection2TT, "", "", "", (setup == null) ? 500 : csEn.LimitDeflectionAdvanced));

            // The non-report branch lists every crack-width table variant with fixed numbers,
            // whatever the annex. The report branch further down asks csEn for the values that
            // apply. The ids in this block are not in display order; for example, 66 is added
            // before 64. Only the sequence of Add calls decides the order.
            if (forReport == false)
            {
                // These suffixes are appended to exposure-class labels, so paired rows with the
                // same classes can be told apart. For example, ": XC2, XC3, XC4 - wmax" heads a
                // crack-width pair and ": XC2, XC3, XC4 - d" heads the matching decompression
                // pair.
                string strSpace1 = " - wmax";
                string strSpace2 = " - d";

                // Rows 58 and 59 show anInt. At this point anInt holds whatever GetNA_AlphaCw
                // left, or false when csEn is null.
                items.Add(new SetupItem(58, "", "wmax NA", Resources.Check, "", "", "", anInt));
                items.Add(new SetupItem(59, "", "wmax 1992_2 NA", Resources.Check, "", "", "", anInt));

                // 7.3.1(5)
                items.Add(new SetupItem(56, "7.3.1(5)", Resources.LimitCrackWidthChapterReinf, Resources.LimitCrackWidthChapterDescr, en1992_1_1, "", "7.1N", ""));

                // These strings set label indentation. spaceFoWmax is nine spaces for an
                // exposure-class row, and spaceFoWmax_Leaves adds two more spaces for a row nested
                // under it. A wmax or decompression value row is therefore shown one level deeper
                // than the boolean row before it.
                string spaceFoWmax = "         ";
                string spaceFoWmax_Leaves = spaceFoWmax + "  ";

                // Each group is a header row with an empty string as its value, followed by one
                // row per set of exposure classes. The values are raw doubles labelled
                // TypeUnit.CrackWidth, with no converter. In this reinforcement group, row 60
                // carries 0.0004, and rows 61 and 62 carry 0.0003.
                items.Add(new SetupItem(60, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthChapterDescr, en1992_1_1, "", "7.1N", 0.0004, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(61, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthChapterDescr, en1992_1_1, "", "7.1N", 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(62, "", spaceFoWmax + Resources.ExposureClass + ": XD1, XD2, XS1, XS2, XS3",
                           Resources.LimitCrackWidthChapterDescr, en1992_1_1, "", "7.1N", 0.0003, Common.TypeUnit.CrackWidth));

                // 7.3.1(5)
                items.Add(new SetupItem(57, "7.3.1(5)", Resources.LimitCrackWidthChapterPrestress, Resources.LimitCrackWidthChapterPrestressDescr, en1992_1_1, "", "7.1N", ""));
                items.Add(new SetupItem(63, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthChapterPrestressDescr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.CrackWidth));
                // The prestressed group alternates a boolean row with the value row nested under
                // it. Row 66 (true) is followed by row 64 (wmax 0.0002), and row 70 (true) by row
                // 68 (decompression 0.025 as Length_PL). The XD, XS crack-width pair starts with
                // false in row 67, and its decompression pair with true in row 71.
                items.Add(new SetupItem(66, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthChapterPrestressDescr, en1992_1_1, "", "7.1N", true));
                items.Add(new SetupItem(64, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthChapterPrestressDescr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(70, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace2,
                            Resources.LimitDecompressionChapterPrestressDescr, en1992_1_1, "", "7.1N", true));
                items.Add(new SetupItem(68, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                            Resources.LimitDecompressionChapterPrestressDescr, en1992_1_1, "", "7.1N", 0.025, Common.TypeUnit.Length_PL));
                items.Add(new SetupItem(67, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS" + strSpace1,
                           Resources.LimitCrackWidthChapterPrestressDescr, en1992_1_1, "", "7.1N", false));
                items.Add(new SetupItem(65, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthChapterPrestressDescr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(71, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS" + strSpace2,
                            Resources.LimitDecompressionChapterPrestressDescr, en1992_1_1, "", "7.1N", true));
                items.Add(new SetupItem(69, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                            Resources.LimitDecompressionChapterPrestressDescr, en1992_1_1, "", "7.1N", 0.025, Common.TypeUnit.Length_PL));

                // 7.3.1(5)
                items.Add(new SetupItem(87, "7.3.1(5)", Resources.LimitCrackWidthDutchC1Chapter, Resources.LimitCrackWidthDutchC1ChapterDescr, en1992_1_1, "", "7.1N", ""));
                // The group labelled by LimitCrackWidthDutchC1Chapter uses the same three sets of
                // exposure classes as the reinforcement group, with values 0.0004, 0.0003 and
                // 0.0002.
                items.Add(new SetupItem(88, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthDutchC1ChapterDescr, en1992_1_1, "", "7.1N", 0.0004, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(89, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthDutchC1ChapterDescr, en1992_1_1, "", "7.1N", 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(90, "", spaceFoWmax + Resources.ExposureClass + ": XD1, XD2, XS1, XS2, XS3",
                           Resources.LimitCrackWidthDutchC1ChapterDescr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.CrackWidth));

                // 7.3.1(5)
                items.Add(new SetupItem(91, "7.3.1(5)", Resources.LimitCrackWidthDutchC2Chapter, Resources.LimitCrackWidthDutchC2ChapterDescr, en1992_1_1, "", "7.1N", ""));
                // In the C2 group the value drops by 0.0001 at each step: 0.0003, 0.0002, then
                // 0.0001.
                items.Add(new SetupItem(92, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthDutchC2ChapterDescr, en1992_1_1, "", "7.1N", 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(93, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthDutchC2ChapterDescr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(94, "", spaceFoWmax + Resources.ExposureClass + ": XD1, XD2, XS1, XS2, XS3",
                           Resources.LimitCrackWidthDutchC2ChapterDescr, en1992_1_1, "", "7.1N", 0.0001, Common.TypeUnit.CrackWidth));

                // 7.3.1(5)
                items.Add(new SetupItem(95, "7.3.1(5)", Resources.LimitCrackWidthDutchC3Chapter, Resources.LimitCrackWidthDutchC3ChapterDescr, en1992_1_1, "", "7.1N", ""));
                // C3 rows are typed TypeUnit.Stress rather than CrackWidth. This matches the
                // StressConverter used for the C3 group in the report branch, where those values
                // come from the GetNA_7_3_1_DeltaSigma_* calls.
                items.Add(new SetupItem(96, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthDutchC3ChapterDescr, en1992_1_1, "", "7.1N", 0.0003, Common.TypeUnit.Stress));
                items.Add(new SetupItem(97, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthDutchC3ChapterDescr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.Stress));
                items.Add(new SetupItem(98, "", spaceFoWmax + Resources.ExposureClass + ": XD1, XD2, XS1, XS2, XS3",
                           Resources.LimitCrackWidthDutchC3ChapterDescr, en1992_1_1, "", "7.1N", 0.0001, Common.TypeUnit.Stress));

                // Rows 99 to 101 repeat the reinforcement description with 0.0003 for every set of
                // classes. They have no header row of their own, so they are shown directly below
                // the C3 rows.
                items.Add(new SetupItem(99, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthChapterDescr, en1992_1_1, "", "7.1N", 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(100, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthChapterDescr, en1992_1_1, "", "7.1N", 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(101, "", spaceFoWmax + Resources.ExposureClass + ": XD1, XD2, XS1, XS2, XS3",
                           Resources.LimitCrackWidthChapterDescr, en1992_1_1, "", "7.1N", 0.0003, Common.TypeUnit.CrackWidth));

                // 7.3.1(105)
                items.Add(new SetupItem(72, "7.3.1(105)", Resources.LimitCrackWidthChapterReinf, Resources.LimitCrackWidthChapterDescr, en1992_2, "", "7.101N", ""));
                // The 7.3.1(105) groups repeat the 7.3.1(5) layout but use en1992_2 as the code
                // label and "7.101N" in the table column.
                items.Add(new SetupItem(74, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthChapterDescr, en1992_2, "", "7.101N", 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(75, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthChapterDescr, en1992_2, "", "7.101N", 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(76, "", spaceFoWmax + Resources.ExposureClass + ": XD1, XD2, XS1, XS2, XS3",
                           Resources.LimitCrackWidthChapterDescr, en1992_2, "", "7.101N", 0.0003, Common.TypeUnit.CrackWidth));

                // 7.3.1(105)
                items.Add(new SetupItem(73, "7.3.1(105)", Resources.LimitCrackWidthChapterPrestress, Resources.LimitCrackWidthChapterPrestressDescr, en1992_2, "", "7.101N", ""));
                // This prestressed 7.3.1(105) group mirrors ids 63 to 71 with ids 77 to 85, using
                // the same nesting of a boolean row followed by a value row.
                items.Add(new SetupItem(77, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthChapterPrestressDescr, en1992_2, "", "7.101N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(80, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthChapterPrestressDescr, en1992_2, "", "7.101N", true));
                items.Add(new SetupItem(78, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthChapterPrestressDescr, en1992_2, "", "7.101N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(84, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace2,
                            Resources.LimitDecompressionChapterPrestressDescr, en1992_2, "", "7.101N", true));
                items.Add(new SetupItem(82, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                            Resources.LimitDecompressionChapterPrestressDescr, en1992_2, "", "7.101N", 0.025, Common.TypeUnit.Length_PL));
                items.Add(new SetupItem(81, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS" + strSpace1,
                           Resources.LimitCrackWidthChapterPrestressDescr, en1992_2, "", "7.101N", false));
                items.Add(new SetupItem(79, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthChapterPrestressDescr, en1992_2, "", "7.101N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(85, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS" + strSpace2,
                            Resources.LimitDecompressionChapterPrestressDescr, en1992_2, "", "7.101N", true));
                items.Add(new SetupItem(83, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                            Resources.LimitDecompressionChapterPrestressDescr, en1992_2, "", "7.101N", 0.0002, Common.TypeUnit.CrackWidth));

                // 7.3.1(105)
                items.Add(new SetupItem(102, "7.3.1(105)", Resources.LimitCrackWidthDutchC1Chapter, Resources.LimitCrackWidthDutchC1ChapterDescr, en1992_2, "", "7.101N", ""));
                // The C1, C2 and C3 groups are repeated for en1992_2 with ids 102 to 113 and the
                // same values, and the C3 rows are again typed as Stress.
                items.Add(new SetupItem(103, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthDutchC1ChapterDescr, en1992_2, "", "7.101N", 0.0004, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(104, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthDutchC1ChapterDescr, en1992_2, "", "7.101N", 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(105, "", spaceFoWmax + Resources.ExposureClass + ": XD1, XD2, XS1, XS2, XS3",
                           Resources.LimitCrackWidthDutchC1ChapterDescr, en1992_2, "", "7.101N", 0.0002, Common.TypeUnit.CrackWidth));

                items.Add(new SetupItem(106, "7.3.1(105)", Resources.LimitCrackWidthDutchC2Chapter, Resources.LimitCrackWidthDutchC2ChapterDescr, en1992_2, "", "7.101N", ""));
                items.Add(new SetupItem(107, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthDutchC2ChapterDescr, en1992_2, "", "7.101N", 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(108, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthDutchC2ChapterDescr, en1992_2, "", "7.101N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(109, "", spaceFoWmax + Resources.ExposureClass + ": XD1, XD2, XS1, XS2, XS3",
                           Resources.LimitCrackWidthDutchC2ChapterDescr, en1992_2, "", "7.101N", 0.0001, Common.TypeUnit.CrackWidth));

                items.Add(new SetupItem(110, "7.3.1(105)", Resources.LimitCrackWidthDutchC3Chapter, Resources.LimitCrackWidthDutchC3ChapterDescr, en1992_2, "", "7.101N", ""));
                items.Add(new SetupItem(111, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthDutchC3ChapterDescr, en1992_2, "", "7.101N", 0.0003, Common.TypeUnit.Stress));
                items.Add(new SetupItem(112, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthDutchC3ChapterDescr, en1992_2, "", "7.101N", 0.0002, Common.TypeUnit.Stress));
                items.Add(new SetupItem(113, "", spaceFoWmax + Resources.ExposureClass + ": XD1, XD2, XS1, XS2, XS3",
                           Resources.LimitCrackWidthDutchC3ChapterDescr, en1992_2, "", "7.101N", 0.0001, Common.TypeUnit.Stress));

                // tableNdp holds the same "7.101N" text used as a literal above. From here on, the
                // en1992_2 rows use this variable, while the 7.3.1(5) groups further down keep the
                // literal "7.1N".
                string tableNdp = "7.101N";
                items.Add(new SetupItem(114, "7.3.1(105)", Resources.LimitCrackWidthChapterReinf, Resources.LimitCrackWidthChapterDescr, en1992_2, "", tableNdp, ""));
                items.Add(new SetupItem(115, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthChapterDescr, en1992_2, "", tableNdp, 0.0004, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(116, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthChapterDescr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(117, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS, XF",
                           Resources.LimitCrackWidthChapterDescr, en1992_2, "", tableNdp, 0.0002, Common.TypeUnit.CrackWidth));

                // Group 118 uses the CZ-suffixed prestress resources. Rows 119, 120, 130, 131 and
                // 141 are control-string rows: their name and description are the same translated
                // text, and their value is empty.
                items.Add(new SetupItem(118, "7.3.1(105)", Resources.LimitCrackWidthChapterPrestressCZ, Resources.LimitCrackWidthChapterPrestressDescrCZ, en1992_2, "", tableNdp, ""));
                // Two indent widths, three and six spaces, give the control-string rows two
                // nesting levels. Both are shallower than the nine-space exposure-class rows.
                string spaceFoControl1 = "   ";
                items.Add(new SetupItem(119, "", spaceFoControl1 + Translation.CodeValuesControlStringDictionary_C2R1, Translation.CodeValuesControlStringDictionary_C2R1, en1992_2, "", tableNdp, ""));
                string spaceFoControl2 = "      ";
                items.Add(new SetupItem(120, "", spaceFoControl2 + Translation.CodeValuesControlStringDictionary_C2R2, Translation.CodeValuesControlStringDictionary_C2R2, en1992_2, "", tableNdp, ""));
                // This block under the PretensPrestress description has an X0, XC1 row with
                // 0.0004. Then, for XC2 to XC4 and for XD, XS, XF, it has one true row for wmax
                // and one for decompression, each followed by its value row: 0.0001 crack width
                // and 0.1 as Length_PL.
                items.Add(new SetupItem(121, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1" + strSpace1,
                           Resources.LimitCrackWidthChapterPretensPrestressDescr, en1992_2, "", tableNdp, 0.0004, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(123, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthChapterPretensPrestressDescr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(122, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthChapterPretensPrestressDescr, en1992_2, "", tableNdp, 0.0001, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(125, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace2,
                           Resources.LimitCrackWidthChapterPretensPrestressDescr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(124, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                           Resources.LimitCrackWidthChapterPretensPrestressDescr, en1992_2, "", tableNdp, 0.1, Common.TypeUnit.Length_PL));
                items.Add(new SetupItem(127, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS, XF" + strSpace1,
                           Resources.LimitCrackWidthChapterPretensPrestressDescr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(126, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthChapterPretensPrestressDescr, en1992_2, "", tableNdp, 0.0001, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(129, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS, XF" + strSpace2,
                           Resources.LimitCrackWidthChapterPretensPrestressDescr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(128, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                           Resources.LimitCrackWidthChapterPretensPrestressDescr, en1992_2, "", tableNdp, 0.1, Common.TypeUnit.Length_PL));
                items.Add(new SetupItem(130, "", spaceFoControl1 + Translation.CodeValuesControlStringDictionary_C3R1, Translation.CodeValuesControlStringDictionary_C3R1, en1992_2, "", tableNdp, ""));
                items.Add(new SetupItem(131, "", spaceFoControl2 + Translation.CodeValuesControlStringDictionary_C3R2, Translation.CodeValuesControlStringDictionary_C3R2, en1992_2, "", tableNdp, ""));
                // The block under the PosttensPrestressPL1 description repeats that pattern. Row
                // 141 then introduces the PL2 rows 142 to 144, which all carry 0.0004 and have no
                // boolean rows.
                items.Add(new SetupItem(132, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1" + strSpace1,
                           Resources.LimitCrackWidthChapterPosttensPrestressPL1Descr, en1992_2, "", tableNdp, 0.0004, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(134, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthChapterPosttensPrestressPL1Descr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(133, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthChapterPosttensPrestressPL1Descr, en1992_2, "", tableNdp, 0.0001, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(136, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace2,
                           Resources.LimitCrackWidthChapterPosttensPrestressPL1Descr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(135, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                           Resources.LimitCrackWidthChapterPosttensPrestressPL1Descr, en1992_2, "", tableNdp, 0.1, Common.TypeUnit.Length_PL));
                items.Add(new SetupItem(138, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS, XF" + strSpace1,
                           Resources.LimitCrackWidthChapterPosttensPrestressPL1Descr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(137, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthChapterPosttensPrestressPL1Descr, en1992_2, "", tableNdp, 0.0001, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(140, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS, XF" + strSpace2,
                           Resources.LimitCrackWidthChapterPosttensPrestressPL1Descr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(139, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                           Resources.LimitCrackWidthChapterPosttensPrestressPL1Descr, en1992_2, "", tableNdp, 0.1, Common.TypeUnit.Length_PL));
                items.Add(new SetupItem(141, "", spaceFoControl2 + Translation.CodeValuesControlStringDictionary_C3R3, Translation.CodeValuesControlStringDictionary_C3R3, en1992_2, "", tableNdp, ""));
                items.Add(new SetupItem(142, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthChapterPosttensPrestressPL2Descr, en1992_2, "", tableNdp, 0.0004, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(143, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthChapterPosttensPrestressPL2Descr, en1992_2, "", tableNdp, 0.0004, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(144, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS, XF",
                           Resources.LimitCrackWidthChapterPosttensPrestressPL2Descr, en1992_2, "", tableNdp, 0.0004, Common.TypeUnit.CrackWidth));

                // 7.3.1(5)
                items.Add(new SetupItem(145, "7.3.1(5)", Resources.LimitCrackWidthGermanChapterCol1, Resources.LimitCrackWidthGermanChapterCol1Descr, en1992_1_1, "", "7.1N", ""));
                // The groups labelled by the LimitCrackWidthGermanChapterCol* resources follow.
                // Column 1 has plain values, columns 2 and 3 use the nesting of a boolean row
                // followed by a value row, and column 4 has no X0, XC1 row.
                items.Add(new SetupItem(146, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthGermanChapterCol1Descr, en1992_1_1, "", "7.1N", 0.0004, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(147, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthGermanChapterCol1Descr, en1992_1_1, "", "7.1N", 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(148, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS",
                           Resources.LimitCrackWidthGermanChapterCol1Descr, en1992_1_1, "", "7.1N", 0.0003, Common.TypeUnit.CrackWidth));

                // 7.3.1(5)
                items.Add(new SetupItem(149, "7.3.1(5)", Resources.LimitCrackWidthGermanChapterCol2, Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_1_1, "", "7.1N", ""));
                // In columns 2 and 3 the label "XC2, XC3, XC4 - wmax" occurs twice, for example in
                // rows 151/152 and 155/156. Labels are therefore not unique within a group, while
                // the ids are.
                items.Add(new SetupItem(150, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(151, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_1_1, "", "7.1N", true));
                items.Add(new SetupItem(152, "", spaceFoWmax_Leaves + "wmax",
                            Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(153, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace2,
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_1_1, "", "7.1N", true));
                items.Add(new SetupItem(154, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                            Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_1_1, "", "7.1N", 0.1, Common.TypeUnit.Length_PL));
                items.Add(new SetupItem(155, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_1_1, "", "7.1N", true));
                items.Add(new SetupItem(156, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(157, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS" + strSpace2,
                            Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_1_1, "", "7.1N", true));
                items.Add(new SetupItem(158, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                            Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_1_1, "", "7.1N", 0.1, Common.TypeUnit.Length_PL));

                // 7.3.1(5)
                items.Add(new SetupItem(159, "7.3.1(5)", Resources.LimitCrackWidthGermanChapterCol3, Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_1_1, "", "7.1N", ""));
                items.Add(new SetupItem(160, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(161, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_1_1, "", "7.1N", true));
                items.Add(new SetupItem(162, "", spaceFoWmax_Leaves + "wmax",
                            Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(163, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace2,
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_1_1, "", "7.1N", true));
                items.Add(new SetupItem(164, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                            Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_1_1, "", "7.1N", 0.1, Common.TypeUnit.Length_PL));
                // The second XC2 to XC4 boolean row of column 3 (165) is false, while its
                // counterpart in column 2 (155) is true. The decompression defaults in columns 2
                // to 4 are all 0.1 as Length_PL.
                items.Add(new SetupItem(165, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_1_1, "", "7.1N", false));
                items.Add(new SetupItem(166, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(167, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS" + strSpace2,
                            Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_1_1, "", "7.1N", true));
                items.Add(new SetupItem(168, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                            Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_1_1, "", "7.1N", 0.1, Common.TypeUnit.Length_PL));

                // 7.3.1(5)
                items.Add(new SetupItem(169, "7.3.1(5)", Resources.LimitCrackWidthGermanChapterCol4, Resources.LimitCrackWidthGermanChapterCol4Descr, en1992_1_1, "", "7.1N", ""));
                // Column 4 starts directly with the XC2 to XC4 wmax pair, 0.0002, and ends with a
                // false XD, XS decompression row (172) followed by its value 0.1.
                items.Add(new SetupItem(170, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol4Descr, en1992_1_1, "", "7.1N", true));
                items.Add(new SetupItem(171, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthGermanChapterCol4Descr, en1992_1_1, "", "7.1N", 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(172, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS" + strSpace2,
                           Resources.LimitCrackWidthGermanChapterCol4Descr, en1992_1_1, "", "7.1N", false));
                items.Add(new SetupItem(173, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                            Resources.LimitCrackWidthGermanChapterCol4Descr, en1992_1_1, "", "7.1N", 0.1, Common.TypeUnit.Length_PL));

                // 7.3.1(105)
                items.Add(new SetupItem(174, "7.3.1(105)", Resources.LimitCrackWidthGermanChapterCol1, Resources.LimitCrackWidthGermanChapterCol1Descr, en1992_2, "", tableNdp, ""));
                // The column groups are repeated for en1992_2 with tableNdp, ids 174 to 202, and
                // the same values and booleans as ids 145 to 173.
                items.Add(new SetupItem(175, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthGermanChapterCol1Descr, en1992_2, "", tableNdp, 0.0004, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(176, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4",
                           Resources.LimitCrackWidthGermanChapterCol1Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(177, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS",
                           Resources.LimitCrackWidthGermanChapterCol1Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));

                items.Add(new SetupItem(178, "7.3.1(105)", Resources.LimitCrackWidthGermanChapterCol2, Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_2, "", tableNdp, ""));
                items.Add(new SetupItem(179, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_2, "", tableNdp, 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(180, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(181, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_2, "", tableNdp, 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(182, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace2,
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(183, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_2, "", tableNdp, 0.1, Common.TypeUnit.Length_PL));
                items.Add(new SetupItem(184, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(185, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_2, "", tableNdp, 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(186, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS" + strSpace2,
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(187, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                           Resources.LimitCrackWidthGermanChapterCol2Descr, en1992_2, "", tableNdp, 0.1, Common.TypeUnit.Length_PL));

                items.Add(new SetupItem(188, "7.3.1(105)", Resources.LimitCrackWidthGermanChapterCol3, Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_2, "", tableNdp, ""));
                items.Add(new SetupItem(189, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_2, "", tableNdp, 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(190, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(191, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_2, "", tableNdp, 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(192, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace2,
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(193, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_2, "", tableNdp, 0.1, Common.TypeUnit.Length_PL));
                items.Add(new SetupItem(194, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_2, "", tableNdp, false));
                items.Add(new SetupItem(195, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_2, "", tableNdp, 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(196, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS" + strSpace2,
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(197, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                           Resources.LimitCrackWidthGermanChapterCol3Descr, en1992_2, "", tableNdp, 0.1, Common.TypeUnit.Length_PL));

                items.Add(new SetupItem(198, "7.3.1(105)", Resources.LimitCrackWidthGermanChapterCol4, Resources.LimitCrackWidthGermanChapterCol4Descr, en1992_2, "", tableNdp, ""));
                items.Add(new SetupItem(199, "", spaceFoWmax + Resources.ExposureClass + ": XC2, XC3, XC4" + strSpace1,
                           Resources.LimitCrackWidthGermanChapterCol4Descr, en1992_2, "", tableNdp, true));
                items.Add(new SetupItem(200, "", spaceFoWmax_Leaves + "wmax",
                           Resources.LimitCrackWidthGermanChapterCol4Descr, en1992_2, "", tableNdp, 0.0002, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(201, "", spaceFoWmax + Resources.ExposureClass + ": XD, XS" + strSpace2,
                           Resources.LimitCrackWidthGermanChapterCol4Descr, en1992_2, "", tableNdp, false));
                items.Add(new SetupItem(202, "", spaceFoWmax_Leaves + Translation.CodeValuesDictionary_Decompression,
                           Resources.LimitCrackWidthGermanChapterCol4Descr, en1992_2, "", tableNdp, 0.1, Common.TypeUnit.Length_PL));

                // 7.3.1(105)
                items.Add(new SetupItem(203, "7.3.1(105)", Resources.LimitCrackWidthAustriaChapterCol1, Resources.LimitCrackWidthAustriaChapterCol1Descr, en1992_2, "", tableNdp, ""));
                // The groups labelled by the LimitCrackWidthAustriaChapterCol* resources use four
                // sets of exposure classes, including XA and XF classes. Every default in columns
                // 1 to 3 is 0.0003, and column 3 has only three rows.
                items.Add(new SetupItem(204, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthAustriaChapterCol1Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(205, "", spaceFoWmax + Resources.ExposureClass + ": XC2 - XC4, XD1, XF1 - XF3",
                           Resources.LimitCrackWidthAustriaChapterCol1Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(206, "", spaceFoWmax + Resources.ExposureClass + ": XA1, XA2, XD2",
                           Resources.LimitCrackWidthAustriaChapterCol1Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(207, "", spaceFoWmax + Resources.ExposureClass + ": XA3, XD3, XF4",
                           Resources.LimitCrackWidthAustriaChapterCol1Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));

                // 7.3.1(105)
                items.Add(new SetupItem(208, "7.3.1(105)", Resources.LimitCrackWidthAustriaChapterCol2, Resources.LimitCrackWidthAustriaChapterCol2Descr, en1992_2, "", tableNdp, ""));
                items.Add(new SetupItem(209, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthAustriaChapterCol2Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(210, "", spaceFoWmax + Resources.ExposureClass + ": XC2 - XC4, XD1, XF1 - XF3",
                           Resources.LimitCrackWidthAustriaChapterCol2Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(211, "", spaceFoWmax + Resources.ExposureClass + ": XA1, XA2, XD2",
                           Resources.LimitCrackWidthAustriaChapterCol2Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(212, "", spaceFoWmax + Resources.ExposureClass + ": XA3, XD3, XF4",
                           Resources.LimitCrackWidthAustriaChapterCol2Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));

                // 7.3.1(105)
                items.Add(new SetupItem(213, "7.3.1(105)", Resources.LimitCrackWidthAustriaChapterCol3, Resources.LimitCrackWidthAustriaChapterCol3Descr, en1992_2, "", tableNdp, ""));
                items.Add(new SetupItem(214, "", spaceFoWmax + Resources.ExposureClass + ": X0, XC1",
                           Resources.LimitCrackWidthAustriaChapterCol3Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(215, "", spaceFoWmax + Resources.ExposureClass + ": XC2 - XC4, XD1, XF1 - XF3",
                           Resources.LimitCrackWidthAustriaChapterCol3Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));
                items.Add(new SetupItem(216, "", spaceFoWmax + Resources.ExposureClass + ": XA1, XA2, XD2",
                           Resources.LimitCrackWidthAustriaChapterCol3Descr, en1992_2, "", tableNdp, 0.0003, Common.TypeUnit.CrackWidth));
            }
            else
            if (csEn != null)
            {
                // 7.3.1
                double ecDeltaWmax_C1_Ec21 = 0.0;
                // C1, C2 and C3 stand for the three sets queried below, X0, XC2 and XD1, which
                // feed the "X0, XC1", "XC2, XC3, XC4" and "XD, XS" rows. The NL-suffixed locals
                // receive the prestressed variants, and the Ec22 ones receive the second output of
                // those calls. All start at 0.0, so a row shows 0.0 if no call writes its local.
                double ecDeltaWmax_C2_Ec21 = 0.0;
                double ecDeltaWmax_C3_Ec21 = 0.0;
                // Prestressed
                double ecDeltaWmax_C1_NL_Ec21 = 0.0;
                double ecDeltaWmax_C2_NL_Ec21 = 0.0;
                double ecDeltaWmax_C3_NL_Ec21 = 0.0;
                double ecDeltaWmax_C2_NL_Ec22 = 0.0;
                double ecDeltaWmax_C3_NL_Ec22 = 0.0;
                // These flags gate rows in the default branch. allowPS_C2 and allowPS_C3 decide
                // whether the prestressed XC2 and XD rows appear, and addTendons_C2 and
                // addTendons_C3 decide whether the decompression rows do.
                bool allowPS_C2 = false;
                bool allowPS_C3 = false;
                bool addTendons_C2 = false;
                bool addTendons_C3 = false;
                bool allowPS_C1 = false;
                bool addTendons_C1 = false;
                double ecDecompression_Ec21 = 0.0;
                // All calls share bUserCoeff, so after these six calls, or twelve with Code1992_2,
                // only the last result survives. That final value decides whether the NL, DE/AT
                // and CZ branches are taken, and it is passed to NadNameCode in those branches.
                // Reordering the calls can therefore change the branch.
                csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.X0, false, 0, ref bUserCoeff, ref allowPS_C1, ref addTendons_C1, ref ecDeltaWmax_C1_Ec21, ref ecDecompression_Ec21);
                csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XC2, false, 0, ref bUserCoeff, ref allowPS_C1, ref addTendons_C1, ref ecDeltaWmax_C2_Ec21, ref ecDecompression_Ec21);
                csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XD1, false, 0, ref bUserCoeff, ref allowPS_C1, ref addTendons_C1, ref ecDeltaWmax_C3_Ec21, ref ecDecompression_Ec21);

                // The prestressed calls pass true and 1. The XC2 and XD1 calls put their second
                // output into the _NL_Ec22 locals and their flags into allowPS_C2/C3 and
                // addTendons_C2/C3. The X0 call reuses the _C1 flags.
                csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.X0, true, 1, ref bUserCoeff, ref allowPS_C1, ref addTendons_C1, ref ecDeltaWmax_C1_NL_Ec21, ref ecDecompression_Ec21);
                csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XC2, true, 1, ref bUserCoeff, ref allowPS_C2, ref addTendons_C2, ref ecDeltaWmax_C2_NL_Ec21, ref ecDeltaWmax_C2_NL_Ec22);
                csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XD1, true, 1, ref bUserCoeff, ref allowPS_C3, ref addTendons_C3, ref ecDeltaWmax_C3_NL_Ec21, ref ecDeltaWmax_C3_NL_Ec22);

                List<DataSetupItem> fullItems = new List<DataSetupItem>();
                // Both strings are chosen once from Code1992_2. True gives the clause "7.3.1(105)"
                // and the table "7.101N"; false gives "7.3.1(5)" and "7.1N". Every DataSetupItem
                // Clause in this block and every table column of its SetupItems use these two
                // strings.
                string Numberingof711etvolgnr = Code1992_2 ? "7.3.1(105)" : "7.3.1(5)";
                string NDP711etvolgnr = Code1992_2 ? "7.101N" : "7.1N";
                // With Code1992_2, the Ec2_2 calls overwrite every local filled just above,
                // including bUserCoeff and the gate flags, so the Ec2_1_1 results are replaced.
                // For the prestressed cases these calls pass 0 as the third argument, where the
                // Ec2_1_1 calls pass 1.
                if (Code1992_2)
                {
                    csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.X0, false, 0, ref bUserCoeff, ref allowPS_C1, ref addTendons_C1, ref ecDeltaWmax_C1_Ec21, ref ecDecompression_Ec21);
                    csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XC2, false, 0, ref bUserCoeff, ref allowPS_C1, ref addTendons_C1, ref ecDeltaWmax_C2_Ec21, ref ecDecompression_Ec21);
                    csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XD1, false, 0, ref bUserCoeff, ref allowPS_C1, ref addTendons_C1, ref ecDeltaWmax_C3_Ec21, ref ecDecompression_Ec21);

                    csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.X0, true, 0, ref bUserCoeff, ref allowPS_C1, ref addTendons_C1, ref ecDeltaWmax_C1_NL_Ec21, ref ecDecompression_Ec21);
                    csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XC2, true, 0, ref bUserCoeff, ref allowPS_C2, ref addTendons_C2, ref ecDeltaWmax_C2_NL_Ec21, ref ecDeltaWmax_C2_NL_Ec22);
                    csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XD1, true, 0, ref bUserCoeff, ref allowPS_C3, ref addTendons_C3, ref ecDeltaWmax_C3_NL_Ec21, ref ecDeltaWmax_C3_NL_Ec22);
                }

                // The NL branch runs only when the final bUserCoeff is true. It always adds the C1
                // group, built from the reinforcement locals. The C2 and C3 groups follow only
                // when ExistTendon or Code1992_2 is true.
                if (csEn.AnnexCode == NationalAnnexCode.NL && bUserCoeff)
                {
                    // Each report row is a Value DataSetupItem. Its Name joins the group resource
                    // and the exposure-class caption with ": ", and its AddName holds the set of
                    // classes. The three rows of a group therefore differ only in AddName and
                    // Value.
                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthDutchC1Chapter + ": " + Resources.ExposureClass,
                        AddName = "X0, XC1",
                        Value = ecDeltaWmax_C1_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthDutchC1Chapter + ": " + Resources.ExposureClass,
                        AddName = "XC2, XC3, XC4",
                        Value = ecDeltaWmax_C2_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthDutchC1Chapter + ": " + Resources.ExposureClass,
                        AddName = "XD, XS",
                        Value = ecDeltaWmax_C3_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    // The code label switches with Code1992_2 between en1992_2 and en1992_1_1. The
                    // equation column is empty, and the table column is NDP711etvolgnr.
                    items.Add(new SetupItem(Resources.LimitCrackWidthDutchC1ChapterDescr, Code1992_2 ? NadNameCode(setup, en1992_2, bUserCoeff) : NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                "", NDP711etvolgnr, fullItems));

                    if (ExistTendon || Code1992_2)
                    {
                        // A new list is created before each group, so the next group's rows stay
                        // apart from the list already handed to the previous SetupItem, whatever
                        // that SetupItem does with its list.
                        fullItems = new List<DataSetupItem>();
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthDutchC2Chapter + ": " + Resources.ExposureClass,
                            AddName = "X0, XC1",
                            Value = ecDeltaWmax_C1_NL_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthDutchC2Chapter + ": " + Resources.ExposureClass,
                            AddName = "XC2, XC3, XC4",
                            Value = ecDeltaWmax_C2_NL_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthDutchC2Chapter + ": " + Resources.ExposureClass,
                            AddName = "XD, XS",
                            Value = ecDeltaWmax_C3_NL_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });
                        items.Add(new SetupItem(Resources.LimitCrackWidthDutchC2ChapterDescr, Code1992_2 ? NadNameCode(setup, en1992_2, bUserCoeff) : NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                    "", NDP711etvolgnr, fullItems));

                        // The DeltaSigma calls reuse the reinforcement locals C1 to C3 as output
                        // slots. The C1 group was built earlier from doubles passed by value, so
                        // overwriting these locals now leaves those rows unchanged. With
                        // Code1992_2, the Ec2_2 call then overwrites the Ec2_1_1 result.
                        csEn.GetNA_7_3_1_DeltaSigma_Ec2_1_1(ref bUserCoeff, ref ecDeltaWmax_C1_Ec21, ref ecDeltaWmax_C2_Ec21, ref ecDeltaWmax_C3_Ec21);
                        if (Code1992_2)
                        {
                            csEn.GetNA_7_3_1_DeltaSigma_Ec2_2(ref bUserCoeff, ref ecDeltaWmax_C1_Ec21, ref ecDeltaWmax_C2_Ec21, ref ecDeltaWmax_C3_Ec21);
                        }
                        fullItems = new List<DataSetupItem>();
                        // These C3 rows show the outputs of the DeltaSigma calls, so they use
                        // StressConverter instead of CrackWidthConverter.
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthDutchC3Chapter + ": " + Resources.ExposureClass,
                            AddName = "X0, XC1",
                            Value = ecDeltaWmax_C1_Ec21,
                            Converter = new CI.Common.UnitConverters.StressConverter()
                        });
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthDutchC3Chapter + ": " + Resources.ExposureClass,
                            AddName = "XC2, XC3, XC4",
                            Value = ecDeltaWmax_C2_Ec21,
                            Converter = new CI.Common.UnitConverters.StressConverter()
                        });
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthDutchC3Chapter + ": " + Resources.ExposureClass,
                            AddName = "XD, XS",
                            Value = ecDeltaWmax_C3_Ec21,
                            Converter = new CI.Common.UnitConverters.StressConverter()
                        });
                        items.Add(new SetupItem(Resources.LimitCrackWidthDutchC3ChapterDescr, Code1992_2 ? NadNameCode(setup, en1992_2, bUserCoeff) : NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));
                    }
                }
                else
                if ((csEn.AnnexCode == NationalAnnexCode.DE || csEn.AnnexCode == NationalAnnexCode.AT) && bUserCoeff)
                {
                    bool allowPS = false;
                    bool addTendons = false;
                    double ecDeltaWmax_Ec21 = 0.0;
                    double ecDeltaWmax_Ec22 = 0.0;
                    // Each row here is preceded by its own call, so the class and integer
                    // arguments of that call decide the value shown, not the earlier locals. For
                    // example, the X0 call with false and 0 feeds the "X0, XC1" row of column 1.
                    if (!Code1992_2)
                    {
                        csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.X0, false, 0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthGermanChapterCol1 + ": " + Resources.ExposureClass,
                            AddName = "X0, XC1",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XC2, false, 0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthGermanChapterCol1 + ": " + Resources.ExposureClass,
                            AddName = "XC2, XC3, XC4",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XD1, false, 0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthGermanChapterCol1 + ": " + Resources.ExposureClass,
                            AddName = "XD, XS",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol1Descr, NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));

                        // The prestressed columns appear only when ExistTendon is true. Columns 2
                        // and 3 pass the integers 1 and 2, and column 4 passes 3. Within a column
                        // the X0 row is always added, while the XC2 and XD rows depend on the
                        // allowPS returned by the same call.
                        if (ExistTendon)
                        {
                            fullItems = new List<DataSetupItem>();
                            csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.X0, true, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitCrackWidthGermanChapterCol2 + ": " + Resources.ExposureClass,
                                AddName = "X0, XC1",
                                Value = ecDeltaWmax_Ec21,
                                Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                            });

                            csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XC2, true, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                            // allowPS from the call just before decides this row. For example, if
                            // the XC2 call with true and 1 returns allowPS false, the list for
                            // column 2 keeps only its "X0, XC1" row.
                            if (allowPS)
                            {
                                fullItems.Add(new DataSetupItem()
                                {
                                    Type = SetupItemType.Value,
                                    Clause = Numberingof711etvolgnr,
                                    Name = Resources.LimitCrackWidthGermanChapterCol2 + ": " + Resources.ExposureClass,
                                    AddName = "XC2, XC3, XC4",
                                    Value = ecDeltaWmax_Ec21,
                                    Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                                });
                            }

                            csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XD1, true, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                            if (allowPS)
                            {
                                fullItems.Add(new DataSetupItem()
                                {
                                    Type = SetupItemType.Value,
                                    Clause = Numberingof711etvolgnr,
                                    Name = Resources.LimitCrackWidthGermanChapterCol2 + ": " + Resources.ExposureClass,
                                    AddName = "XD, XS",
                                    Value = ecDeltaWmax_Ec21,
                                    Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                                });
                            }

                            items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol2Descr, NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                         "", NDP711etvolgnr, fullItems));

                            // The XC2 and XD1 calls are repeated to read addTendons and the second
                            // output, ecDeltaWmax_Ec22, for the decompression rows, which are
                            // shown with PLConverter. This group is added under the column 2
                            // description again.
                            fullItems = new List<DataSetupItem>();
                            csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XC2, true, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                            if (addTendons)
                            {
                                fullItems.Add(new DataSetupItem()
                                {
                                    Type = SetupItemType.Value,
                                    Clause = Numberingof711etvolgnr,
                                    Name = Resources.LimitDecompressionGermanChapterCol2 + ": " + Resources.ExposureClass,
                                    AddName = "XC2, XC3, XC4",
                                    Value = ecDeltaWmax_Ec22,
                                    Converter = new CI.Common.UnitConverters.PLConverter()
                                });
                            }

                            csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XD1, true, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                            if (addTendons)
                            {
                                fullItems.Add(new DataSetupItem()
                                {
                                    Type = SetupItemType.Value,
                                    Clause = Numberingof711etvolgnr,
                                    Name = Resources.LimitDecompressionGermanChapterCol2 + ": " + Resources.ExposureClass,
                                    AddName = "XD, XS",
                                    Value = ecDeltaWmax_Ec22,
                                    Converter = new CI.Common.UnitConverters.PLConverter()
                                });
                            }

                            // This count check stops an empty group from being added when neither
                            // call set addTendons.
                            if (fullItems.Count > 0)
                            {
                                items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol2Descr, NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));
                            }

                            fullItems = new List<DataSetupItem>();
                            csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.X0, true, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitCrackWidthGermanChapterCol3 + ": " + Resources.ExposureClass,
                                AddName = "X0, XC1",
                                Value = ecDeltaWmax_Ec21,
                                Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                            });

                            csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XC2, true, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                            if (allowPS)
                            {
                                fullItems.Add(new DataSetupItem()
                                {
                                    Type = SetupItemType.Value,
                                    Clause = Numberingof711etvolgnr,
                                    Name = Resources.LimitCrackWidthGermanChapterCol3 + ": " + Resources.ExposureClass,
                                    AddName = "XC2, XC3, XC4",
                                    Value = ecDeltaWmax_Ec21,
                                    Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                                });
                            }

                            csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XD1, true, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                            if (allowPS)
                            {
                                fullItems.Add(new DataSetupItem()
                                {
                                    Type = SetupItemType.Value,
                                    Clause = Numberingof711etvolgnr,
                                    Name = Resources.LimitCrackWidthGermanChapterCol3 + ": " + Resources.ExposureClass,
                                    AddName = "XD, XS",
                                    Value = ecDeltaWmax_Ec21,
                                    Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                                });
                            }

                            // The crack-width group of column 3 always holds at least its X0 row,
                            // so it is added without a count check. Its decompression group below
                            // keeps the check.
                            items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol3Descr, NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                         "", NDP711etvolgnr, fullItems));

                            fullItems = new List<DataSetupItem>();
                            csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XC2, true, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                            if (addTendons)
                            {
                                fullItems.Add(new DataSetupItem()
                                {
                                    Type = SetupItemType.Value,
                                    Clause = Numberingof711etvolgnr,
                                    Name = Resources.LimitDecompressionGermanChapterCol3 + ": " + Resources.ExposureClass,
                                    AddName = "XC2, XC3, XC4",
                                    Value = ecDeltaWmax_Ec22,
                                    Converter = new CI.Common.UnitConverters.PLConverter()
                                });
                            }

                            csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XD1, true, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                            if (addTendons)
                            {
                                fullItems.Add(new DataSetupItem()
                                {
                                    Type = SetupItemType.Value,
                                    Clause = Numberingof711etvolgnr,
                                    Name = Resources.LimitDecompressionGermanChapterCol3 + ": " + Resources.ExposureClass,
                                    AddName = "XD, XS",
                                    Value = ecDeltaWmax_Ec22,
                                    Converter = new CI.Common.UnitConverters.PLConverter()
                                });
                            }

                            if (fullItems.Count > 0)
                            {
                                items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol3Descr, NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));
                            }

                            fullItems = new List<DataSetupItem>();
                            // Column 4 makes a single call, for XD1 with the integer 3. Its
                            // allowPS gates the crack-width row, and its addTendons and
                            // ecDeltaWmax_Ec22 feed the decompression group that follows without
                            // another call.
                            csEn.GetNA_7_3_1_Wmax_Ec2_1_1(ExposureClassEc2.XD1, true, 3, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                            if (allowPS)
                            {
                                fullItems.Add(new DataSetupItem()
                                {
                                    Type = SetupItemType.Value,
                                    Clause = Numberingof711etvolgnr,
                                    Name = Resources.LimitCrackWidthGermanChapterCol4 + ": " + Resources.ExposureClass,
                                    AddName = "XD, XS",
                                    Value = ecDeltaWmax_Ec21,
                                    Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                                });
                            }

                            if (fullItems.Count > 0)
                            {
                                items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol4Descr, NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));
                            }

                            fullItems = new List<DataSetupItem>();
                            // No call comes before this check, so addTendons and ecDeltaWmax_Ec22
                            // still hold the results of the XD1 call with 3 made for column 4 just
                            // above.
                            if (addTendons)
                            {
                                fullItems.Add(new DataSetupItem()
                                {
                                    Type = SetupItemType.Value,
                                    Clause = Numberingof711etvolgnr,
                                    Name = Resources.LimitDecompressionGermanChapterCol4 + ": " + Resources.ExposureClass,
                                    AddName = "XD, XS",
                                    Value = ecDeltaWmax_Ec22,
                                    Converter = new CI.Common.UnitConverters.PLConverter()
                                });
                            }

                            if (fullItems.Count > 0)
                            {
                                items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol4Descr, NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));
                            }
                        }
                    }
                    else
                    if (csEn.AnnexCode == NationalAnnexCode.DE)
                    {
                        // Table 7.101-DE
                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.X0, false, 0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        // For annex DE with Code1992_2, this follows the same sequence as the
                        // Ec2_1_1 column layout, but through GetNA_7_3_1_Wmax_Ec2_2. It has no
                        // ExistTendon gate and uses en1992_2 as the code label. Columns 1 to 4
                        // pass the integers 0, 1, 2 and 3.
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthGermanChapterCol1 + ": " + Resources.ExposureClass,
                            AddName = "X0, XC1",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });
                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XC2, false, 0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthGermanChapterCol1 + ": " + Resources.ExposureClass,
                            AddName = "XC2, XC3, XC4",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });
                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XD1, false, 0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthGermanChapterCol1 + ": " + Resources.ExposureClass,
                            AddName = "XD, XS",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol1Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));

                        fullItems = new List<DataSetupItem>();
                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.X0, true, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthGermanChapterCol2 + ": " + Resources.ExposureClass,
                            AddName = "X0, XC1",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XC2, true, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        if (allowPS)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitCrackWidthGermanChapterCol2 + ": " + Resources.ExposureClass,
                                AddName = "XC2, XC3, XC4",
                                Value = ecDeltaWmax_Ec21,
                                Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                            });
                        }

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XD1, true, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        if (allowPS)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitCrackWidthGermanChapterCol2 + ": " + Resources.ExposureClass,
                                AddName = "XD, XS",
                                Value = ecDeltaWmax_Ec21,
                                Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                            });
                        }

                        // The crack-width groups always include their "X0, XC1" row, so they are
                        // added without a count check. The decompression groups may be empty, so
                        // they keep the check.
                        items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol2Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));

                        fullItems = new List<DataSetupItem>();
                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XC2, true, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        if (addTendons)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitDecompressionGermanChapterCol2 + ": " + Resources.ExposureClass,
                                AddName = "XC2, XC3, XC4",
                                Value = ecDeltaWmax_Ec22,
                                Converter = new CI.Common.UnitConverters.PLConverter()
                            });
                        }

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XD1, true, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        if (addTendons)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitDecompressionGermanChapterCol2 + ": " + Resources.ExposureClass,
                                AddName = "XD, XS",
                                Value = ecDeltaWmax_Ec22,
                                Converter = new CI.Common.UnitConverters.PLConverter()
                            });
                        }

                        if (fullItems.Count > 0)
                        {
                            items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol2Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                         "", NDP711etvolgnr, fullItems));
                        }

                        fullItems = new List<DataSetupItem>();
                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.X0, true, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthGermanChapterCol3 + ": " + Resources.ExposureClass,
                            AddName = "X0, XC1",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XC2, true, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        if (allowPS)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitCrackWidthGermanChapterCol3 + ": " + Resources.ExposureClass,
                                AddName = "XC2, XC3, XC4",
                                Value = ecDeltaWmax_Ec21,
                                Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                            });
                        }

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XD1, true, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        if (allowPS)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitCrackWidthGermanChapterCol3 + ": " + Resources.ExposureClass,
                                AddName = "XD, XS",
                                Value = ecDeltaWmax_Ec21,
                                Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                            });
                        }

                        items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol3Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));

                        fullItems = new List<DataSetupItem>();
                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XC2, true, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        if (addTendons)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitDecompressionGermanChapterCol3 + ": " + Resources.ExposureClass,
                                AddName = "XC2, XC3, XC4",
                                Value = ecDeltaWmax_Ec22,
                                Converter = new CI.Common.UnitConverters.PLConverter()
                            });
                        }

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XD1, true, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        if (addTendons)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitDecompressionGermanChapterCol3 + ": " + Resources.ExposureClass,
                                AddName = "XD, XS",
                                Value = ecDeltaWmax_Ec22,
                                Converter = new CI.Common.UnitConverters.PLConverter()
                            });
                        }

                        if (fullItems.Count > 0)
                        {
                            items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol3Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                         "", NDP711etvolgnr, fullItems));
                        }

                        // Table 7.101-DE Fig 7.101F
                        fullItems = new List<DataSetupItem>();
                        // As in the Ec2_1_1 layout, column 4 makes a single XD1 call with the
                        // integer 3. Its addTendons and second output are reused by the
                        // decompression group after it.
                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XD1, true, 3, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        if (allowPS)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitCrackWidthGermanChapterCol4 + ": " + Resources.ExposureClass,
                                AddName = "XD, XS",
                                Value = ecDeltaWmax_Ec21,
                                Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                            });
                        }

                        if (fullItems.Count > 0)
                        {
                            items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol4Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                         "", NDP711etvolgnr, fullItems));
                        }

                        fullItems = new List<DataSetupItem>();
                        if (addTendons)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitDecompressionGermanChapterCol4 + ": " + Resources.ExposureClass,
                                AddName = "XD, XS",
                                Value = ecDeltaWmax_Ec22,
                                Converter = new CI.Common.UnitConverters.PLConverter()
                            });
                        }

                        if (fullItems.Count > 0)
                        {
                            items.Add(new SetupItem(Resources.LimitCrackWidthGermanChapterCol4Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                         "", NDP711etvolgnr, fullItems));
                        }
                    }
                    else
                    if (csEn.AnnexCode == NationalAnnexCode.AT)
                    {
                        // The AT tables query four classes, including XA1 and XA3. They pass the
                        // integers 0, 1 and 2 for columns 1 to 3 and false as the second argument
                        // throughout. No row here depends on allowPS or addTendons, and column 3
                        // queries only three classes.
                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.X0, false, 0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthAustriaChapterCol1 + ": " + Resources.ExposureClass,
                            AddName = "X0, XC1",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XC2, false, 0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthAustriaChapterCol1 + ": " + Resources.ExposureClass,
                            AddName = "XC2 - XC4, XD1, XF1 - XF3",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XA1, false, 0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthAustriaChapterCol1 + ": " + Resources.ExposureClass,
                            AddName = "XA1, XA2, XD2",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XA3, false, 0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthAustriaChapterCol1 + ": " + Resources.ExposureClass,
                            AddName = "XA3, XD3, XF4",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        items.Add(new SetupItem(Resources.LimitCrackWidthAustriaChapterCol1Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));

                        fullItems = new List<DataSetupItem>();
                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.X0, false, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthAustriaChapterCol2 + ": " + Resources.ExposureClass,
                            AddName = "X0, XC1",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XC2, false, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthAustriaChapterCol2 + ": " + Resources.ExposureClass,
                            AddName = "XC2 - XC4, XD1, XF1 - XF3",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XA1, false, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthAustriaChapterCol2 + ": " + Resources.ExposureClass,
                            AddName = "XA1, XA2, XD2",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XA3, false, 1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthAustriaChapterCol2 + ": " + Resources.ExposureClass,
                            AddName = "XA3, XD3, XF4",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        items.Add(new SetupItem(Resources.LimitCrackWidthAustriaChapterCol2Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));

                        // Table 7.101-AT
                        fullItems = new List<DataSetupItem>();
                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.X0, false, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthAustriaChapterCol3 + ": " + Resources.ExposureClass,
                            AddName = "X0, XC1",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XC2, false, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthAustriaChapterCol3 + ": " + Resources.ExposureClass,
                            AddName = "XC2 - XC4, XD1, XF1 - XF3",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        csEn.GetNA_7_3_1_Wmax_Ec2_2(ExposureClassEc2.XA1, false, 2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthAustriaChapterCol3 + ": " + Resources.ExposureClass,
                            AddName = "XA1, XA2, XD2",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        items.Add(new SetupItem(Resources.LimitCrackWidthAustriaChapterCol3Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));
                    }
                }
                else
                if ((csEn.AnnexCode == NationalAnnexCode.CZ) && Code1992_2 && bUserCoeff)
                {
                    // The CZ branch also requires Code1992_2. Its reinforcement group reads the
                    // shared C1 to C3 locals, which at this point hold the Ec2_2 results, and it
                    // labels the third set "XD, XS, XF".
                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthChapterReinf + ": " + Resources.ExposureClass,
                        AddName = "X0, XC1",
                        Value = ecDeltaWmax_C1_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthChapterReinf + ": " + Resources.ExposureClass,
                        AddName = "XC2, XC3, XC4",
                        Value = ecDeltaWmax_C2_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthChapterReinf + ": " + Resources.ExposureClass,
                        AddName = "XD, XS, XF",
                        Value = ecDeltaWmax_C3_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    items.Add(new SetupItem(Resources.LimitCrackWidthChapterDescr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                "", NDP711etvolgnr, fullItems));

                    fullItems = new List<DataSetupItem>();
                    // individualEvaluation and prestProtLevel are passed to
                    // GetNA_7_3_1_WmaxValue_Ec2_2. true with PL1 feeds the groups labelled by the
                    // PreTens resources, false with PL1 the PosttensPrestressPL1 groups, and false
                    // with PL2 the PL2 group. Both are changed between groups, so the order of
                    // these blocks decides which values each group gets.
                    bool individualEvaluation = true;
                    PrestressProtectionLevelEc2 prestProtLevel = PrestressProtectionLevelEc2.PL1;
                    bool allowPS = false;
                    bool addTendons = false;
                    double ecDeltaWmax_Ec21 = 0.0;
                    double ecDeltaWmax_Ec22 = 0.0;
                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.X0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthChapterPreTensPrestress + ": " + Resources.ExposureClass,
                        AddName = "X0, XC1",
                        Value = ecDeltaWmax_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.XC2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    if (allowPS)
                    {
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthChapterPreTensPrestress + ": " + Resources.ExposureClass,
                            AddName = "XC2, XC3, XC4",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });
                    }

                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.XD1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    if (allowPS)
                    {
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthChapterPreTensPrestress + ": " + Resources.ExposureClass,
                            AddName = "XD, XS, XF",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });
                    }

                    items.Add(new SetupItem(Resources.LimitCrackWidthChapterPretensPrestressDescr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                 "", NDP711etvolgnr, fullItems));

                    fullItems = new List<DataSetupItem>();
                    // The XC2 and XD1 queries are repeated with the same two arguments to read
                    // addTendons and the second output for the decompression rows. The group is
                    // added only if at least one of those rows was kept.
                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.XC2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    if (addTendons)
                    {
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitDecompressionChapterPreTensPrestress + ": " + Resources.ExposureClass,
                            AddName = "XC2, XC3, XC4",
                            Value = ecDeltaWmax_Ec22,
                            Converter = new CI.Common.UnitConverters.PLConverter()
                        });
                    }

                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.XD1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    if (addTendons)
                    {
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitDecompressionChapterPreTensPrestress + ": " + Resources.ExposureClass,
                            AddName = "XD, XS, XF",
                            Value = ecDeltaWmax_Ec22,
                            Converter = new CI.Common.UnitConverters.PLConverter()
                        });
                    }

                    if (fullItems.Count > 0)
                    {
                        items.Add(new SetupItem(Resources.LimitCrackWidthChapterPretensPrestressDescr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));
                    }

                    // Switching to false before the next calls moves the queries to the
                    // PosttensPrestressPL1 groups, while prestProtLevel is still PL1.
                    individualEvaluation = false;
                    fullItems = new List<DataSetupItem>();
                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.X0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthChapterPosttensPrestressPL1 + ": " + Resources.ExposureClass,
                        AddName = "X0, XC1",
                        Value = ecDeltaWmax_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.XC2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    if (allowPS)
                    {
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthChapterPosttensPrestressPL1 + ": " + Resources.ExposureClass,
                            AddName = "XC2, XC3, XC4",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });
                    }

                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.XD1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    if (allowPS)
                    {
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthChapterPosttensPrestressPL1 + ": " + Resources.ExposureClass,
                            AddName = "XD, XS, XF",
                            Value = ecDeltaWmax_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });
                    }

                    items.Add(new SetupItem(Resources.LimitCrackWidthChapterPosttensPrestressPL1Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                 "", NDP711etvolgnr, fullItems));

                    fullItems = new List<DataSetupItem>();

                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.XC2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    if (addTendons)
                    {
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitDecompressionChapterPosttensPrestressPL1 + ": " + Resources.ExposureClass,
                            AddName = "XC2, XC3, XC4",
                            Value = ecDeltaWmax_Ec22,
                            Converter = new CI.Common.UnitConverters.PLConverter()
                        });
                    }

                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.XD1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    if (addTendons)
                    {
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitDecompressionChapterPosttensPrestressPL1 + ": " + Resources.ExposureClass,
                            AddName = "XD, XS, XF",
                            Value = ecDeltaWmax_Ec22,
                            Converter = new CI.Common.UnitConverters.PLConverter()
                        });
                    }

                    if (fullItems.Count > 0)
                    {
                        items.Add(new SetupItem(Resources.LimitCrackWidthChapterPosttensPrestressPL1Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));
                    }

                    // The PL2 group shows all three sets of classes without checking allowPS, and
                    // no decompression group follows it.
                    prestProtLevel = PrestressProtectionLevelEc2.PL2;

                    fullItems = new List<DataSetupItem>();
                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.X0, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthChapterPosttensPrestressPL2 + ": " + Resources.ExposureClass,
                        AddName = "X0, XC1",
                        Value = ecDeltaWmax_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.XC2, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthChapterPosttensPrestressPL2 + ": " + Resources.ExposureClass,
                        AddName = "XC2, XC3, XC4",
                        Value = ecDeltaWmax_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    csEn.GetNA_7_3_1_WmaxValue_Ec2_2(individualEvaluation, prestProtLevel, ExposureClassEc2.XD1, ref bUserCoeff, ref allowPS, ref addTendons, ref ecDeltaWmax_Ec21, ref ecDeltaWmax_Ec22);
                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthChapterPosttensPrestressPL2 + ": " + Resources.ExposureClass,
                        AddName = "XD, XS, XF",
                        Value = ecDeltaWmax_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    items.Add(new SetupItem(Resources.LimitCrackWidthChapterPosttensPrestressPL2Descr, NadNameCode(setup, en1992_2, bUserCoeff),
                                                 "", NDP711etvolgnr, fullItems));
                }
                else
                {
                    // This is the fallback for every annex when bUserCoeff is false, for any other
                    // annex, and for CZ without Code1992_2. The reinforcement group comes from the
                    // shared C1 to C3 locals. When ExistTendon or Code1992_2 holds, the
                    // prestressed groups come from the _NL locals, gated by the flags of the
                    // initial calls.
                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthChapterReinf + ": " + Resources.ExposureClass,
                        AddName = "X0, XC1",
                        Value = ecDeltaWmax_C1_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthChapterReinf + ": " + Resources.ExposureClass,
                        AddName = "XC2, XC3, XC4",
                        Value = ecDeltaWmax_C2_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    fullItems.Add(new DataSetupItem()
                    {
                        Type = SetupItemType.Value,
                        Clause = Numberingof711etvolgnr,
                        Name = Resources.LimitCrackWidthChapterReinf + ": " + Resources.ExposureClass,
                        AddName = "XD, XS",
                        Value = ecDeltaWmax_C3_Ec21,
                        Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                    });

                    items.Add(new SetupItem(Resources.LimitCrackWidthChapterDescr, Code1992_2 ? NadNameCode(setup, en1992_2, bUserCoeff) : NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                "", NDP711etvolgnr, fullItems));

                    if (ExistTendon || Code1992_2)
                    {
                        fullItems = new List<DataSetupItem>();
                        fullItems.Add(new DataSetupItem()
                        {
                            Type = SetupItemType.Value,
                            Clause = Numberingof711etvolgnr,
                            Name = Resources.LimitCrackWidthChapterPrestress + ": " + Resources.ExposureClass,
                            AddName = "X0, XC1",
                            Value = ecDeltaWmax_C1_NL_Ec21,
                            Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                        });

                        // allowPS_C2 and allowPS_C3 come from the prestressed XC2 and XD1 calls
                        // made before the annex branches, so no further call is needed here.
                        if (allowPS_C2)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitCrackWidthChapterPrestress + ": " + Resources.ExposureClass,
                                AddName = "XC2, XC3, XC4",
                                Value = ecDeltaWmax_C2_NL_Ec21,
                                Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                            });
                        }

                        if (allowPS_C3)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitCrackWidthChapterPrestress + ": " + Resources.ExposureClass,
                                AddName = "XD, XS",
                                Value = ecDeltaWmax_C3_NL_Ec21,
                                Converter = new CI.Common.UnitConverters.CrackWidthConverter()
                            });
                        }

                        items.Add(new SetupItem(Resources.LimitCrackWidthChapterPrestressDescr, Code1992_2 ? NadNameCode(setup, en1992_2, bUserCoeff) : NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                     "", NDP711etvolgnr, fullItems));

                        fullItems = new List<DataSetupItem>();

                        if (addTendons_C2)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitDecompressionChapterPrestress + ": " + Resources.ExposureClass,
                                AddName = "XC2, XC3, XC4",
                                Value = ecDeltaWmax_C2_NL_Ec22,
                                Converter = new CI.Common.UnitConverters.PLConverter()
                            });
                        }

                        if (addTendons_C3)
                        {
                            fullItems.Add(new DataSetupItem()
                            {
                                Type = SetupItemType.Value,
                                Clause = Numberingof711etvolgnr,
                                Name = Resources.LimitDecompressionChapterPrestress + ": " + Resources.ExposureClass,
                                AddName = "XD, XS",
                                Value = ecDeltaWmax_C3_NL_Ec22,
                                Converter = new CI.Common.UnitConverters.PLConverter()
                            });
                        }

                        // The decompression group is added only if addTendons_C2 or addTendons_C3
                        // added a row.
                        if (fullItems.Count > 0)
                        {
                            items.Add(new SetupItem(Resources.LimitDecompressionChapterPrestressDescr, Code1992_2 ? NadNameCode(setup, en1992_2, bUserCoeff) : NadNameCode(setup, en1992_1_1, bUserCoeff),
                                                         "", NDP711etvolgnr, fullItems));
                        }
                    }
                }
            }

            // 8.
            items.Add(new SetupItem(217, SetupItemType.Header, Resources.Chapter + " 8"));

            // dataItems is reused for every grouped item in chapters 8 and 9, and each section
            // assigns a new list before filling it. In a report with csEn null, it stays null and
            // chapter 8 has only its header.
            List<DataSetupItem> dataItems = null;
            if (forReport == false)
            {
                // Outside reports, every alternative 8.2(2) row is listed with fixed values. These
                // are two check rows, the general distance 0.020 and factors 1.0 and 0.005 (ids
                // 220 to 222), the one-layer and more-layer increments 0.0 and 0.010 (223, 224),
                // and a k1 row with the k2 pair split at 16 mm (225 to 227).
                dataItems = new List<DataSetupItem>();
                dataItems.Add(new DataSetupItem(218, "8.2(2)", "s l,min", Resources.Check, true));
                dataItems.Add(new DataSetupItem(219, "8.2(2)", "s l,min", Resources.Check, true));
                dataItems.Add(new DataSetupItem(220, "8.2(2)", "s l,min", Translation.CodeValuesDictionary_DistanceName, 0.020,
                                Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                // The labels are built with string interpolation, so the k1 and k2 captions carry
                // the translated Multiple and Increment words inside parentheses.
                dataItems.Add(new DataSetupItem(221, "8.2(2)", "s l,min", $"k1({Resources.Multiple})", 1.0, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(222, "8.2(2)", "s l,min", $"k2({Resources.Increment})", 0.005, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                dataItems.Add(new DataSetupItem(223, "8.2(2)", "s l,min", Translation.CodeValuesDictionary_IncrementOneLayerName, 0.0, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                dataItems.Add(new DataSetupItem(224, "8.2(2)", "s l,min", Translation.CodeValuesDictionary_IncrementMoreLayersName, 0.010, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                dataItems.Add(new DataSetupItem(225, "8.2(2)", "s l,min", $"k1({Resources.Multiple})", 1.0, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(226, "8.2(2)", "s l,min", "k2(dg <= 16mm)", 0.0, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                dataItems.Add(new DataSetupItem(227, "8.2(2)", "s l,min", "k2(dg > 16mm)", 5.0, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                items.Add(new SetupItem(Translation.CodeValuesDictionary_MinLongReinfDistDesc, en1992_1_1, "", "", dataItems));

                // Diameter of Mandrel and Stirrup Anchor
                dataItems = new List<DataSetupItem>();
                // The mandrel-diameter list holds three pairs of limits split at 16 mm or 20 mm,
                // given as multiples of the bar diameter: 4 and 7, 4 and 5, then 4 and 7. The
                // table column uses the translated Table8_1N reference.
                dataItems.Add(new DataSetupItem(228, "8.3(2)", "Φ m,min", Resources.Check, true));
                dataItems.Add(new DataSetupItem(229, "8.3(2)", "Φ m,min", Resources.Check, true));
                dataItems.Add(new DataSetupItem(230, "8.3(2)", "Φ m,min", $"Φs <= 16mm ({Translation.CodeValuesDictionary_MultipleOfDiameterName} Φs)", 4.0, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(231, "8.3(2)", "Φ m,min", $"Φs > 16mm ({Translation.CodeValuesDictionary_MultipleOfDiameterName} Φs)", 7.0, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(232, "8.3(2)", "Φ m,min", $"Φs <= 16mm ({Translation.CodeValuesDictionary_MultipleOfDiameterName} Φs)", 4.0, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(233, "8.3(2)", "Φ m,min", $"Φs > 16mm ({Translation.CodeValuesDictionary_MultipleOfDiameterName} Φs)", 5.0, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(234, "8.3(2)", "Φ m,min", $"Φs < 20mm ({Translation.CodeValuesDictionary_MultipleOfDiameterName} Φs)", 4.0, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(235, "8.3(2)", "Φ m,min", $"Φs >= 20mm ({Translation.CodeValuesDictionary_MultipleOfDiameterName} Φs)", 7.0, Common.TypeUnit.Ratio));
                items.Add(new SetupItem(Translation.CodeValuesDictionary_MinDiameterOfMandrelStirrup, en1992_1_1, "", Translation.CodeValuesDictionary_Table8_1N, dataItems));
            }
            else
            if (csEn != null)
            {
                // anInt is reset before GetNA_MinLongReinfDist, so the value left by the alpha cw
                // call does not carry into this layout choice. The four array slots start at 0.0
                // and are passed one element at a time by ref.
                anInt = false;
                double[] value8_2_2 = new double[4];
                csEn.GetNA_MinLongReinfDist(ref anInt, ref bUserCoeff, ref value8_2_2[0], ref value8_2_2[1], ref value8_2_2[2], ref value8_2_2[3]);
                dataItems = new List<DataSetupItem>();
                dataItems.Add(new DataSetupItem(218, "8.2(2)", "s l,min", Resources.Check, bUserCoeff));
                // The layout depends on anInt and the annex. anInt false gives rows 220 to 222
                // from slots 0 to 2. anInt true with DE gives the k1 multiple and the two k2 rows
                // from slots 0 to 2. Any other case with anInt true gives rows 220, 221, 223 and
                // 224 from all four slots; for example, with NL, slot 3 appears as the more-layers
                // increment.
                if (anInt == false)
                {
                    dataItems.Add(new DataSetupItem(220, "8.2(2)", "s l,min", Translation.CodeValuesDictionary_DistanceName,
                                value8_2_2[0], Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                    dataItems.Add(new DataSetupItem(221, "8.2(2)", "s l,min", $"k1({Resources.Multiple})", value8_2_2[1], Common.TypeUnit.Ratio));
                    dataItems.Add(new DataSetupItem(222, "8.2(2)", "s l,min", $"k2({Resources.Increment})", value8_2_2[2],
                                Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                }
                else
                    if (csEn.AnnexCode == NationalAnnexCode.DE)
                    {
                        dataItems.Add(new DataSetupItem(225, "8.2(2)", "s l,min", $"k1({Resources.Multiple})", value8_2_2[0], Common.TypeUnit.Ratio));
                        dataItems.Add(new DataSetupItem(226, "8.2(2)", "s l,min", "k2(dg <= 16mm)", value8_2_2[1], Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                        dataItems.Add(new DataSetupItem(226, "8.2(2)", "s l,min", "k2(dg > 16mm)", value8_2_2[2], Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                    }
                    else
                    {
                        dataItems.Add(new DataSetupItem(220, "8.2(2)", "s l,min", Translation.CodeValuesDictionary_DistanceName,
                                        value8_2_2[0], Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                        dataItems.Add(new DataSetupItem(221, "8.2(2)", "s l,min", $"k1({Resources.Multiple})", value8_2_2[1], Common.TypeUnit.Ratio));
                        dataItems.Add(new DataSetupItem(223, "8.2(2)", "s l,min", Translation.CodeValuesDictionary_IncrementOneLayerName, value8_2_2[2],
                                    Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                        dataItems.Add(new DataSetupItem(224, "8.2(2)", "s l,min", Translation.CodeValuesDictionary_IncrementMoreLayersName, value8_2_2[3],
                                    Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                    }

                // This NadNameCode call, and the mandrel one, pass anInt instead of bUserCoeff.
                // bUserCoeff feeds only the check rows 218 and 228.
                items.Add(new SetupItem(Translation.CodeValuesDictionary_MinLongReinfDistDesc, NadNameCode(setup, en1992_1_1, anInt), "", "", dataItems));

                double[] value8_3_2 = new double[2];
                // GetNA_8_3_2_MinDiameterOfMandrel receives anInt as the previous call left it,
                // because nothing resets it between the two calls.
                csEn.GetNA_8_3_2_MinDiameterOfMandrel(ref anInt, ref bUserCoeff, ref value8_3_2[0], ref value8_3_2[1]);

                dataItems = new List<DataSetupItem>();
                dataItems.Add(new DataSetupItem(228, "8.3(2)", "Φ m,min", Resources.Check, bUserCoeff));
                // The mandrel layout follows the same selection. anInt false gives rows 230 and
                // 231, split at 16 mm. DE gives rows 234 and 235, split at 20 mm. Any other case
                // with anInt true gives rows 232 and 233. Each layout takes slot 0 for the smaller
                // bars and slot 1 for the larger.
                if (anInt == false)
                {
                    dataItems.Add(new DataSetupItem(230, "8.3(2)", "Φ m,min", $"Φs <= 16mm ({Resources.Increment} Φs)",
                                value8_3_2[0], Common.TypeUnit.Ratio));
                    dataItems.Add(new DataSetupItem(231, "8.3(2)", "Φ m,min", $"Φs > 16mm ({Resources.Increment} Φs)",
                                value8_3_2[1], Common.TypeUnit.Ratio));
                }
                else
                    if (csEn.AnnexCode == NationalAnnexCode.DE)
                    {
                        dataItems.Add(new DataSetupItem(234, "8.3(2)", "Φ m,min", $"Φs < 20mm ({Resources.Increment} Φs)",
                                    value8_3_2[0], Common.TypeUnit.Ratio));
                        dataItems.Add(new DataSetupItem(235, "8.3(2)", "Φ m,min", $"Φs >= 20mm ({Resources.Increment} Φs)",
                                    value8_3_2[1], Common.TypeUnit.Ratio));
                    }
                    else
                    {
                        dataItems.Add(new DataSetupItem(232, "8.3(2)", "Φ m,min", $"Φs <= 16mm ({Translation.CodeValuesDictionary_MultipleOfDiameterName})",
                                    value8_3_2[0], Common.TypeUnit.Ratio));
                        dataItems.Add(new DataSetupItem(233, "8.3(2)", "Φ m,min", $"Φs > 16mm ({Translation.CodeValuesDictionary_MultipleOfDiameterName})",
                                    value8_3_2[1], Common.TypeUnit.Ratio));
                    }

                items.Add(new SetupItem(Translation.CodeValuesDictionary_MinDiameterOfMandrelStirrup, NadNameCode(setup, en1992_1_1, anInt), "", Translation.CodeValuesDictionary_Table8_1N, dataItems));
            }

            // 9.
            items.Add(new SetupItem(236, SetupItemType.Header, Resources.Chapter + " 9"));

            // 9.2.1.1
            dataItems = new List<DataSetupItem>();
            // csEn == null || Value1 short-circuits, so without csEn the check shows true and
            // MinLongReinfPercBeam is never read.
            dataItems.Add(new DataSetupItem(237, "9.2.1.1(1)", "ρ l,min", Resources.Check, csEn == null || csEn.MinLongReinfPercBeam.Value1));
            // There are three layouts. Outside reports: ratio, factor and the NDP reference text
            // row. In a report with annex DE: only the NDP text row. Otherwise: ratio and factor,
            // which fall back to 0.0013 and 0.26 when csEn is null.
            if (forReport == false)
            {
                dataItems.Add(new DataSetupItem(238, "9.2.1.1(1)", "ρ l,min", Translation.CodeValuesDictionary_RatioName, csEn == null ? 0.0013 : csEn.MinLongReinfPercBeam.Value2,
                              Common.TypeUnit.Percentage, new CI.Common.UnitConverters.ReinfRatioConverter()));
                dataItems.Add(new DataSetupItem(239, "9.2.1.1(1)", "ρ l,min", Translation.CodeValuesDictionary_FactorName, csEn == null ? 0.26 : csEn.MinLongReinfPercBeam.Value3, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(240, "9.2.1.1(1)", "ρ l,min", "", "NDP re 9.2.1.1(1)"));
            }
            else
            if ((csEn != null) && csEn.AnnexCode == NationalAnnexCode.DE)
            {
                dataItems.Add(new DataSetupItem(240, "9.2.1.1(1)", "ρ l,min", "", "NDP re 9.2.1.1(1)"));
            }
            else
            {
                dataItems.Add(new DataSetupItem(238, "9.2.1.1(1)", "ρ l,min", Translation.CodeValuesDictionary_RatioName, csEn == null ? 0.0013 : csEn.MinLongReinfPercBeam.Value2,
                              Common.TypeUnit.Percentage, new CI.Common.UnitConverters.ReinfRatioConverter()));
                dataItems.Add(new DataSetupItem(239, "9.2.1.1(1)", "ρ l,min", Translation.CodeValuesDictionary_FactorName, csEn == null ? 0.26 : csEn.MinLongReinfPercBeam.Value3, Common.TypeUnit.Ratio));
            }

            // The code column here is the plain en1992_1_1 label, not a NadNameCode result, so no
            // flag affects it.
            items.Add(new SetupItem(Translation.CodeValuesDictionary_MinLongReinfPercColumnDesc, en1992_1_1, "(9.1N)", "", dataItems));

            // Max
            bUserCoeff = true;
            // bUserCoeff is set to true before each chapter 9 getter, so with csEn null the check
            // rows show true. anInt is not reset here, so it enters the call with whatever earlier
            // steps left, and that value reaches NadNameCode if the call does not change it.
            double ecMaxLongReinfPercBeam = 0.04;
            if (csEn != null)
            {
                csEn.GetNA_MaxLongReinfPercBeam(ref anInt, ref bUserCoeff, ref ecMaxLongReinfPercBeam);
            }

            dataItems = new List<DataSetupItem>();
            dataItems.Add(new DataSetupItem(241, "9.2.1.1(3)", "ρ l,max", Resources.Check, bUserCoeff));
            // The maximum ratio, 0.04 by default, is shown as a percentage through
            // ReinfRatioConverter. The preceding row shows the flag from the getter.
            dataItems.Add(new DataSetupItem(242, "9.2.1.1(3)", "ρ l,max", "", ecMaxLongReinfPercBeam, Common.TypeUnit.Percentage, new CI.Common.UnitConverters.ReinfRatioConverter()));
            items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxLongReinfPercColumnDesc, NadNameCode(setup, en1992_1_1, anInt), "", "", dataItems));

            // 9.2.2
            bUserCoeff = true;
            // The minimum shear ratio defaults to 0.08 and is shown with TypeUnit.Ratio and no
            // converter.
            double minShearReinfPercBeam = 0.08;
            if (csEn != null)
            {
                csEn.GetNA_MinShearReinfPercBeam(ref anInt, ref bUserCoeff, ref minShearReinfPercBeam);
            }

            dataItems = new List<DataSetupItem>();
            dataItems.Add(new DataSetupItem(243, "9.2.2(5)", "ρ w,min", Resources.Check, bUserCoeff));
            dataItems.Add(new DataSetupItem(244, "9.2.2(5)", "ρ w,min", "", minShearReinfPercBeam, Common.TypeUnit.Ratio));
            items.Add(new SetupItem(Translation.CodeValuesDictionary_MinShearReinfPercBeamDesc, NadNameCode(setup, en1992_1_1, anInt), "(9.5N)", "", dataItems));

            // Max
            bUserCoeff = true;
            // Both flags are reset before GetNA_MaxShearReinfDistBeam, because anInt and the annex
            // choose the report layout below. With csEn null the defaults 0.750 and 300 stay in
            // place.
            anInt = false;
            double maxShearReinfPercBeam = 0.750;
            double maxShearReinfPercBeamDist = 300;

            if (csEn != null)
            {
                // The first argument is 0 here. The DE report layout calls again with 3, 1, 4 and
                // 2, one call per range of shear force, and each call overwrites
                // maxShearReinfPercBeam, maxShearReinfPercBeamDist and both flags.
                csEn.GetNA_MaxShearReinfDistBeam(0, ref anInt, ref bUserCoeff, ref maxShearReinfPercBeam, ref maxShearReinfPercBeamDist);
            }

            dataItems = new List<DataSetupItem>();
            dataItems.Add(new DataSetupItem(245, "9.2.2(6)", "s w,max", Resources.Check, bUserCoeff));

            // Outside reports, every variant of 9.2.2(6) is listed. This includes two check rows,
            // factors of 0.75 with distances 0.300 and 0.250, and, for each range of shear force,
            // a caption row with empty texts, a multiple-of-h row and a distance row.
            if (forReport == false)
            {
                dataItems.Add(new DataSetupItem(246, "9.2.2(6)", "s w,max", Resources.Check, bUserCoeff));
                dataItems.Add(new DataSetupItem(247, "9.2.2(6)", "s w,max", "", 0.75, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(320, "9.2.2(6)", "s w,max", Translation.CodeValuesDictionary_FactorName, 0.75, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(248, "9.2.2(6)", "s w,max", Translation.CodeValuesDictionary_DistanceName, 0.300, Common.TypeUnit.Length_PL));
                dataItems.Add(new DataSetupItem(249, "9.2.2(6)", "s w,max", Translation.CodeValuesDictionary_FactorName, 0.75, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(250, "9.2.2(6)", "s w,max", Translation.CodeValuesDictionary_DistanceName, 0.250, Common.TypeUnit.Length_PL));
                dataItems.Add(new DataSetupItem(251, "9.2.2(6)", $"  VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", "", ""));
                dataItems.Add(new DataSetupItem(252, "9.2.2(6)", $"  {Resources.Multiple} h", "", 0.7, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(253, "9.2.2(6)", "s w,max", "", 0.3, Common.TypeUnit.Length_PL));
                dataItems.Add(new DataSetupItem(254, "9.2.2(6)", $"  VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_Over50}", "", ""));
                dataItems.Add(new DataSetupItem(255, "9.2.2(6)", $"  {Resources.Multiple} h", "", 0.7, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(256, "9.2.2(6)", "s w,max", "", 0.2, Common.TypeUnit.Length_PL));
                dataItems.Add(new DataSetupItem(257, "9.2.2(6)", $"  0.3 VRdmax < VEd <= 0.6 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", "", ""));
                dataItems.Add(new DataSetupItem(258, "9.2.2(6)", $"  {Resources.Multiple} h", "", 0.5, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(259, "9.2.2(6)", "s w,max", "", 0.3, Common.TypeUnit.Length_PL));
                dataItems.Add(new DataSetupItem(260, "9.2.2(6)", $"  0.3 VRdmax < VEd <= 0.6 VRdmax, {Translation.CodeValuesDictionary_Over50}", "", ""));
                dataItems.Add(new DataSetupItem(261, "9.2.2(6)", $"  {Resources.Multiple} h", "", 0.5, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(262, "9.2.2(6)", "s w,max", "", 0.3, Common.TypeUnit.Length_PL));
                dataItems.Add(new DataSetupItem(263, "9.2.2(6)", "  VEd > 0.6 VRdmax", "", ""));
                dataItems.Add(new DataSetupItem(264, "9.2.2(6)", $"  {Resources.Multiple} h", "", 0.5, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(265, "9.2.2(6)", "s w,max", "", 0.3, Common.TypeUnit.Length_PL));
            }
            else
            if (csEn != null)
            {
                // anInt selects an annex layout. AT, CZ or SK show the factor and distance as rows
                // 249 and 250. NL shows them as rows 320 and 248, with a CoeffConverter on the
                // factor. anInt false, or any other annex apart from DE, shows only row 247 with
                // the factor.
                if (anInt && ((csEn.AnnexCode == NationalAnnexCode.AT) || (csEn.AnnexCode == NationalAnnexCode.CZ) || (csEn.AnnexCode == NationalAnnexCode.SK)))
                {
                    dataItems.Add(new DataSetupItem(249, "9.2.2(6)", "s w,max", Translation.CodeValuesDictionary_FactorName, maxShearReinfPercBeam, Common.TypeUnit.Ratio));
                    dataItems.Add(new DataSetupItem(250, "9.2.2(6)", "s w,max", Translation.CodeValuesDictionary_DistanceName,
                  maxShearReinfPercBeamDist, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                }
                else
                if (anInt && csEn.AnnexCode == NationalAnnexCode.NL)
                {
                    dataItems.Add(new DataSetupItem(320, "9.2.2(6)", "s w,max", Translation.CodeValuesDictionary_FactorName, maxShearReinfPercBeam, Common.TypeUnit.Ratio, new CI.Common.UnitConverters.CoeffConverter()));
                    dataItems.Add(new DataSetupItem(248, "9.2.2(6)", "s w,max", Translation.CodeValuesDictionary_DistanceName,
                  maxShearReinfPercBeamDist, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                }
                else
                if (anInt && csEn.AnnexCode == NationalAnnexCode.DE)
                {
                    // For DE the range rows are split over several SetupItems. Four groups are
                    // added inside this block, using the results for 0, 3, 1 and 4 in that order.
                    // The list for 2 is added by the shared Add after the if chain. If bUserCoeff
                    // is false, that shared Add receives a list holding only check row 245.
                    if (bUserCoeff)
                    {
                        dataItems = new List<DataSetupItem>();
                        dataItems.Add(new DataSetupItem(245, "9.2.2(6)", $"s w,max: VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", Resources.Check, bUserCoeff));
                        dataItems.Add(new DataSetupItem(252, "9.2.2(6)", $"s w,max: VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", Resources.Multiple + " h", maxShearReinfPercBeam, Common.TypeUnit.Ratio, new CI.Common.UnitConverters.CoeffConverter()));
                        dataItems.Add(new DataSetupItem(253, "9.2.2(6)", $"s w,max: VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", "s w,max", maxShearReinfPercBeamDist, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                        items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxShearReinfDistBeamDesc, NadNameCode(setup, en1992_1_1, anInt), "(9.6N)", "", dataItems));

                        dataItems = new List<DataSetupItem>();
                        csEn.GetNA_MaxShearReinfDistBeam(3, ref anInt, ref bUserCoeff, ref maxShearReinfPercBeam, ref maxShearReinfPercBeamDist);
                        // Ids 255 and 256 are reused by three range groups, and only the Name text
                        // tells them apart.
                        dataItems.Add(new DataSetupItem(255, "9.2.2(6)", $"s w,max: VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_Over50}", Resources.Multiple + " h", maxShearReinfPercBeam, Common.TypeUnit.Ratio, new CI.Common.UnitConverters.CoeffConverter()));
                        dataItems.Add(new DataSetupItem(256, "9.2.2(6)", $"s w,max: VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_Over50}", "s w,max", maxShearReinfPercBeamDist, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                        items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxShearReinfDistBeamDesc, NadNameCode(setup, en1992_1_1, anInt), "(9.6N)", "", dataItems));

                        dataItems = new List<DataSetupItem>();
                        csEn.GetNA_MaxShearReinfDistBeam(1, ref anInt, ref bUserCoeff, ref maxShearReinfPercBeam, ref maxShearReinfPercBeamDist);
                        dataItems.Add(new DataSetupItem(255, "9.2.2(6)", $"s w,max: 0.3 VRdmax < VEd <= 0.6 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", Resources.Multiple + " h", maxShearReinfPercBeam, Common.TypeUnit.Ratio, new CI.Common.UnitConverters.CoeffConverter()));
                        dataItems.Add(new DataSetupItem(256, "9.2.2(6)", $"s w,max: 0.3 VRdmax < VEd <= 0.6 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", "s w,max", maxShearReinfPercBeamDist, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                        items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxShearReinfDistBeamDesc, NadNameCode(setup, en1992_1_1, anInt), "(9.6N)", "", dataItems));

                        dataItems = new List<DataSetupItem>();
                        csEn.GetNA_MaxShearReinfDistBeam(4, ref anInt, ref bUserCoeff, ref maxShearReinfPercBeam, ref maxShearReinfPercBeamDist);
                        dataItems.Add(new DataSetupItem(255, "9.2.2(6)", $"s w,max: 0.3 VRdmax < VEd <= 0.6 VRdmax, {Translation.CodeValuesDictionary_Over50}", Resources.Multiple + " h", maxShearReinfPercBeam, Common.TypeUnit.Ratio, new CI.Common.UnitConverters.CoeffConverter()));
                        dataItems.Add(new DataSetupItem(256, "9.2.2(6)", $"s w,max: 0.3 VRdmax < VEd <= 0.6 VRdmax, {Translation.CodeValuesDictionary_Over50}", "s w,max", maxShearReinfPercBeamDist, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                        items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxShearReinfDistBeamDesc, NadNameCode(setup, en1992_1_1, anInt), "(9.6N)", "", dataItems));

                        dataItems = new List<DataSetupItem>();
                        csEn.GetNA_MaxShearReinfDistBeam(2, ref anInt, ref bUserCoeff, ref maxShearReinfPercBeam, ref maxShearReinfPercBeamDist);
                        dataItems.Add(new DataSetupItem(264, "9.2.2(6)", "s w,max: VEd > 0.6 VRdmax", Resources.Multiple + " h", maxShearReinfPercBeam, Common.TypeUnit.Ratio, new CI.Common.UnitConverters.CoeffConverter()));
                        dataItems.Add(new DataSetupItem(265, "9.2.2(6)", "s w,max: VEd > 0.6 VRdmax", "s w,max", maxShearReinfPercBeamDist, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                    }
                }
                else
                {
                    dataItems.Add(new DataSetupItem(247, "9.2.2(6)", "s w,max", "", maxShearReinfPercBeam, Common.TypeUnit.Ratio));
                }
            }

            // This Add is shared by all 9.2.2(6) layouts. For DE with the flag set, it carries the
            // "VEd > 0.6 VRdmax" rows from the call with 2.
            items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxShearReinfDistBeamDesc, NadNameCode(setup, en1992_1_1, anInt), "(9.6N)", "", dataItems));

            // transverse
            bUserCoeff = true;
            anInt = false;
            // The defaults for transverse spacing are a distance of 0.6 and a factor of 0.75.
            // GetNA_MaxShearReinfTransDist with 0 may replace both and set the two flags.
            double maxShearReinfTransDist = 0.6;
            double maxShearReinfTransDistFactor = 0.75;
            if (csEn != null)
            {
                csEn.GetNA_MaxShearReinfTransDist(0, ref anInt, ref bUserCoeff, ref maxShearReinfTransDist, ref maxShearReinfTransDistFactor);
            }

            dataItems = new List<DataSetupItem>();
            dataItems.Add(new DataSetupItem(266, "9.2.2(8)", "s t,max", Resources.Check, bUserCoeff));

            // Outside reports, the distance and factor rows show the getter's values rather than
            // literals. Each range row pair then shows a fixed multiple of 1.0 and a distance of
            // 0.8, 0.6, 0.6 or 0.4.
            if (forReport == false)
            {
                dataItems.Add(new DataSetupItem(267, "9.2.2(8)", "s t,max", Resources.Check, bUserCoeff));
                dataItems.Add(new DataSetupItem(268, "9.2.2(8)", "s t,max", Translation.CodeValuesDictionary_DistanceName, maxShearReinfTransDist, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                dataItems.Add(new DataSetupItem(269, "9.2.2(8)", "s t,max", Translation.CodeValuesDictionary_FactorName, maxShearReinfTransDistFactor, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(270, "9.2.2(8)", $"  VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", "", ""));
                dataItems.Add(new DataSetupItem(271, "9.2.2(8)", $"  {Resources.Multiple} h", "", 1.0, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(272, "9.2.2(8)", "s t,max", "", 0.8, Common.TypeUnit.Length_PL));
                dataItems.Add(new DataSetupItem(273, "9.2.2(8)", $"  VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_Over50}", "", ""));
                dataItems.Add(new DataSetupItem(274, "9.2.2(8)", $"  {Resources.Multiple} h", "", 1.0, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(275, "9.2.2(8)", "s t,max", "", 0.6, Common.TypeUnit.Length_PL));
                dataItems.Add(new DataSetupItem(276, "9.2.2(8)", $" VEd > 0.3 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", "", ""));
                dataItems.Add(new DataSetupItem(277, "9.2.2(8)", $"  {Resources.Multiple} h", "", 1.0, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(278, "9.2.2(8)", "s t,max", "", 0.6, Common.TypeUnit.Length_PL));
                dataItems.Add(new DataSetupItem(279, "9.2.2(8)", $"  VEd > 0.3 VRdmax, {Translation.CodeValuesDictionary_Over50}", "", ""));
                dataItems.Add(new DataSetupItem(280, "9.2.2(8)", $"  {Resources.Multiple} h", "", 1.0, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(281, "9.2.2(8)", "s t,max", "", 0.4, Common.TypeUnit.Length_PL));
            }
            else
            if ((csEn != null) && csEn.AnnexCode == NationalAnnexCode.DE && anInt)
            {
                // For DE with anInt in a report, the groups use the results for 0, 2, 1 and 3 in
                // that order. The first three are added inside this block, and the last one by the
                // shared Add after it. If bUserCoeff is false, that Add receives only check row
                // 266.
                if (bUserCoeff)
                {
                    dataItems = new List<DataSetupItem>();
                    dataItems.Add(new DataSetupItem(266, "9.2.2(8)", $"s t,max: VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", Resources.Check, bUserCoeff));
                    dataItems.Add(new DataSetupItem(271, "9.2.2(8)", $"s t,max: VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", Resources.Multiple + " h", maxShearReinfTransDist, Common.TypeUnit.Ratio, new CI.Common.UnitConverters.CoeffConverter()));
                    dataItems.Add(new DataSetupItem(272, "9.2.2(8)", $"s t,max: VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", "s t,max", maxShearReinfTransDistFactor, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                    items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxShearReinfTransDistDesc, NadNameCode(setup, en1992_1_1, anInt), "(9.8N)", "", dataItems));

                    dataItems = new List<DataSetupItem>();
                    csEn.GetNA_MaxShearReinfTransDist(2, ref anInt, ref bUserCoeff, ref maxShearReinfTransDist, ref maxShearReinfTransDistFactor);
                    dataItems.Add(new DataSetupItem(274, "9.2.2(8)", $"s t,max: VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_Over50}", Resources.Multiple + " h", maxShearReinfTransDist, Common.TypeUnit.Ratio, new CI.Common.UnitConverters.CoeffConverter()));
                    dataItems.Add(new DataSetupItem(275, "9.2.2(8)", $"s t,max: VEd <= 0.3 VRdmax, {Translation.CodeValuesDictionary_Over50}", "s t,max", maxShearReinfTransDistFactor, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                    items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxShearReinfTransDistDesc, NadNameCode(setup, en1992_1_1, anInt), "(9.8N)", "", dataItems));

                    dataItems = new List<DataSetupItem>();
                    csEn.GetNA_MaxShearReinfTransDist(1, ref anInt, ref bUserCoeff, ref maxShearReinfTransDist, ref maxShearReinfTransDistFactor);
                    dataItems.Add(new DataSetupItem(277, "9.2.2(8)", $"s t,max: VEd > 0.3 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", Resources.Multiple + " h", maxShearReinfTransDist, Common.TypeUnit.Ratio, new CI.Common.UnitConverters.CoeffConverter()));
                    dataItems.Add(new DataSetupItem(278, "9.2.2(8)", $"s t,max: VEd > 0.3 VRdmax, {Translation.CodeValuesDictionary_UpTo50}", "s t,max", maxShearReinfTransDistFactor, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                    items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxShearReinfTransDistDesc, NadNameCode(setup, en1992_1_1, anInt), "(9.8N)", "", dataItems));

                    dataItems = new List<DataSetupItem>();
                    csEn.GetNA_MaxShearReinfTransDist(3, ref anInt, ref bUserCoeff, ref maxShearReinfTransDist, ref maxShearReinfTransDistFactor);
                    dataItems.Add(new DataSetupItem(280, "9.2.2(8)", $"s t,max: VEd > 0.3 VRdmax, {Translation.CodeValuesDictionary_Over50}", Resources.Multiple + " h", maxShearReinfTransDist, Common.TypeUnit.Ratio, new CI.Common.UnitConverters.CoeffConverter()));
                    dataItems.Add(new DataSetupItem(281, "9.2.2(8)", $"s t,max: VEd > 0.3 VRdmax, {Translation.CodeValuesDictionary_Over50}", "s t,max", maxShearReinfTransDistFactor, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                }
            }
            else
            {
                // In the general report layout, a check row, the distance with PLConverter and the
                // factor are added to the list started above.
                dataItems.Add(new DataSetupItem(266, "9.2.2(8)", "s t,max", Resources.Check, bUserCoeff));
                dataItems.Add(new DataSetupItem(268, "9.2.2(8)", "s t,max", Translation.CodeValuesDictionary_DistanceName,
                              maxShearReinfTransDist, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                dataItems.Add(new DataSetupItem(269, "9.2.2(8)", "s t,max", Translation.CodeValuesDictionary_FactorName,
                              maxShearReinfTransDistFactor, Common.TypeUnit.Ratio));
            }

            // This Add is shared by every 9.2.2(8) layout. For DE it carries the "VEd > 0.3
            // VRdmax" group from the call with 3.
            items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxShearReinfTransDistDesc, NadNameCode(setup, en1992_1_1, anInt), "(9.8N)", "", dataItems));

            // 9.2.3
            bUserCoeff = true;
            anInt = false;
            // MaxLongReinfDist is read directly as a flag and value pair, with no GetNA_* call.
            // The default 0.35 is shown with PLConverter, and the code column is the plain label.
            double dProp4 = 0.35;
            if (csEn != null)
            {
                bUserCoeff = csEn.MaxLongReinfDist.Value1;
                dProp4 = csEn.MaxLongReinfDist.Value2;
            }

            dataItems = new List<DataSetupItem>();
            dataItems.Add(new DataSetupItem(282, "9.2.3(4)", "s l,max", Resources.Check, bUserCoeff));
            dataItems.Add(new DataSetupItem(283, "9.2.3(4)", "s l,max", "", dProp4, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
            items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxAxialBrasDistanceDesc, en1992_1_1, "", "", dataItems));

            // 9.5.2
            bUserCoeff = true;
            anInt = false;
            // Both minimum column bar diameters default to 0.008. GetNA_MinLongReinfDiamColumn may
            // replace them and set anInt, which chooses between one value and two.
            double minLongReinfDiamColumn = 0.008;
            double minLongReinfDiamColumn2 = 0.008;
            if (csEn != null)
            {
                csEn.GetNA_MinLongReinfDiamColumn(ref anInt, ref bUserCoeff, ref minLongReinfDiamColumn, ref minLongReinfDiamColumn2);
            }

            dataItems = new List<DataSetupItem>();
            dataItems.Add(new DataSetupItem(284, "9.5.2(1)", "Φ min", Resources.Check, bUserCoeff));
            if (forReport == false)
            {
                dataItems.Add(new DataSetupItem(285, "9.5.2(1)", "Φ min", Resources.Check, bUserCoeff));
                dataItems.Add(new DataSetupItem(286, "9.5.2(1)", "Φ min", "", 0.008, Common.TypeUnit.Length_PL));
                dataItems.Add(new DataSetupItem(287, "9.5.2(1)", "Φ min", "Min(b,h) >= 200mm", 0.008, Common.TypeUnit.Length_PL));
                dataItems.Add(new DataSetupItem(288, "9.5.2(1)", "Φ min", Translation.CodeValuesDictionary_OtherCasesName, 0.008, Common.TypeUnit.Length_PL));
            }
            else
            {
                if (csEn != null)
                {
                    // AT or CZ with anInt show separate values for "Min(b,h) >= 200mm" and for
                    // other cases. Every other report case shows one row with the first value. In
                    // a report without csEn only the check row is added.
                    if (anInt && ((csEn.AnnexCode == NationalAnnexCode.AT) || (csEn.AnnexCode == NationalAnnexCode.CZ)))
                    {
                        dataItems.Add(new DataSetupItem(287, "9.5.2(1)", "Φ min", "Min(b,h) >= 200mm", minLongReinfDiamColumn, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                        dataItems.Add(new DataSetupItem(288, "9.5.2(1)", "Φ min", Translation.CodeValuesDictionary_OtherCasesName, minLongReinfDiamColumn2, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                    }
                    else
                    {
                        dataItems.Add(new DataSetupItem(286, "9.5.2(1)", "Φ min", "", minLongReinfDiamColumn, Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
                    }
                }
            }

            items.Add(new SetupItem(Translation.CodeValuesDictionary_MinLongReinfDiamColumnName, NadNameCode(setup, en1992_1_1, anInt), "", "", dataItems));

            bUserCoeff = true;
            anInt = false;
            double minLongReinfPercColumn = 0.002;
            double minLongReinfPercColumn2 = 0.10;
            if (csEn != null)
            {
                csEn.GetNA_MinLongReinfPercColumn(ref anInt, ref bUserCoeff, ref minLongReinfPercColumn, ref minLongReinfPercColumn2);
            }

            dataItems = new List<DataSetupItem>();
            dataItems.Add(new DataSetupItem(289, "9.5.2(2)", "ρ l,min", Resources.Check, bUserCoeff));

            if (forReport == false)
            {
                dataItems.Add(new DataSetupItem(290, "9.5.2(2)", "ρ l,min", Resources.Check, bUserCoeff));
                dataItems.Add(new DataSetupItem(291, "9.5.2(2)", "ρ l,min", Translation.CodeValuesDictionary_RatioName, minLongReinfPercColumn,
                              Common.TypeUnit.Percentage, new CI.Common.UnitConverters.ReinfRatioConverter()));
                dataItems.Add(new DataSetupItem(292, "9.5.2(2)", "ρ l,min", Translation.CodeValuesDictionary_FactorName, minLongReinfPercColumn2, Common.TypeUnit.Ratio));
                dataItems.Add(new DataSetupItem(293, "9.5.2(2)", "ρ l,min", "", "0,15|Ned|/fyd"));
            }
            else
            {
                // If anInt is false, the && stops before csEn is read. anInt can only become true
                // through the call on a non-null csEn just above, because it is reset to false
                // first, so csEn is read only when it exists.
                if (anInt && csEn.AnnexCode == NationalAnnexCode.DE)
                {
                    dataItems.Add(new DataSetupItem(293, "9.5.2(2)", "ρ l,min", "", "0,15|Ned|/fyd"));
                }
                else
                {
                    dataItems.Add(new DataSetupItem(291, "9.5.2(2)", "ρ l,min", Translation.CodeValuesDictionary_RatioName, minLongReinfPercColumn,
                                  Common.TypeUnit.Percentage, new CI.Common.UnitConverters.ReinfRatioConverter()));
                    dataItems.Add(new DataSetupItem(292, "9.5.2(2)", "ρ l,min", Translation.CodeValuesDictionary_FactorName, minLongReinfPercColumn2, Common.TypeUnit.Ratio));
                }
            }

            items.Add(new SetupItem(Translation.CodeValuesDictionary_MinLongReinfPercColumnDesc, NadNameCode(setup, en1992_1_1, anInt), "(9.12N)", "", dataItems));

            // Max
            bUserCoeff = true;
            // MaxLongReinfPercColumn is read as a flag and value pair. The default 0.002 is shown
            // as a percentage through ReinfRatioConverter.
            double maxLongReinfPercColumn = 0.002;
            if (csEn != null)
            {
                bUserCoeff = csEn.MaxLongReinfPercColumn.Value1;
                maxLongReinfPercColumn = csEn.MaxLongReinfPercColumn.Value2;
            }

            dataItems = new List<DataSetupItem>();
            dataItems.Add(new DataSetupItem(294, "9.5.2(3)", "ρ l,max", Resources.Check, bUserCoeff));
            dataItems.Add(new DataSetupItem(295, "9.5.2(3)", "ρ l,max", "", maxLongReinfPercColumn, Common.TypeUnit.Percentage, new CI.Common.UnitConverters.ReinfRatioConverter()));
            items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxLongReinfPercColumnDesc, en1992_1_1, "", "", dataItems));

            bUserCoeff = true;
            int minNoBarCircColumn = 4;
            if (csEn != null)
            {
                bUserCoeff = csEn.MinNoBarCircColumn.Value1;
                // The (int) cast drops any fractional part of Value2, so a stored 4.7 would be
                // shown as 4. The default is 4 bars.
                minNoBarCircColumn = (int)csEn.MinNoBarCircColumn.Value2;
            }

            dataItems = new List<DataSetupItem>();
            dataItems.Add(new DataSetupItem(296, "9.5.2(4)", "n Φ", Resources.Check, bUserCoeff));
            dataItems.Add(new DataSetupItem(297, "9.5.2(4)", "n Φ", "", minNoBarCircColumn));
            items.Add(new SetupItem(Translation.CodeValuesDictionary_MinNoBarCircColumnName, en1992_1_1, "", "", dataItems));

            // 9.5.3
            bUserCoeff = true;
            // The minimum diameter of column links defaults to 6 and is shown through PLConverter,
            // with the flag read directly from MinShearReinfDiamColumn.
            double minShearReinfDiamColumn = 6;
            if (csEn != null)
            {
                bUserCoeff = csEn.MinShearReinfDiamColumn.Value1;
                minShearReinfDiamColumn = csEn.MinShearReinfDiamColumn.Value2;
            }
            dataItems = new List<DataSetupItem>();
            dataItems.Add(new DataSetupItem(298, "9.5.3(1)", "Φ w,min", Resources.Check, bUserCoeff));
            dataItems.Add(new DataSetupItem(299, "9.5.3(1)", "Φ w,min", "", minShearReinfDiamColumn,
                          Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
            items.Add(new SetupItem(Translation.CodeValuesDictionary_MinShearReinfDiamColumnDescr, en1992_1_1, "", "", dataItems));

            bUserCoeff = true;
            anInt = false;
            double maxShearReinfDistColumn = 0.4;
            // The maximum link spacing in columns defaults to a distance of 0.4 and a factor of
            // 20. GetNA_MaxShearReinfDistColumn may replace both and set anInt, which reaches
            // NadNameCode.
            double maxShearReinfDistColumnNumber = 20;
            if (csEn != null)
            {
                csEn.GetNA_MaxShearReinfDistColumn(ref anInt, ref bUserCoeff, ref maxShearReinfDistColumn, ref maxShearReinfDistColumnNumber);
            }

            dataItems = new List<DataSetupItem>();
            dataItems.Add(new DataSetupItem(300, "9.5.3(3)", "s ct,tmax", Resources.Check, bUserCoeff));
            dataItems.Add(new DataSetupItem(301, "9.5.3(3)", "s ct,tmax", Translation.CodeValuesDictionary_DistanceName, maxShearReinfDistColumn,
                          Common.TypeUnit.Length_PL, new CI.Common.UnitConverters.PLConverter()));
            dataItems.Add(new DataSetupItem(302, "9.5.3(3)", "s ct,tmax", Translation.CodeValuesDictionary_FactorName, maxShearReinfDistColumnNumber, Common.TypeUnit.Ratio));
            items.Add(new SetupItem(Translation.CodeValuesDictionary_MaxShearReinfDistColumnDesc, NadNameCode(setup, en1992_1_1, anInt), "", "", dataItems));

            // The general chapter header uses id 0, and the ids of the rows after it are not in
            // display order.
            items.Add(new SetupItem(0, SetupItemType.Header, Resources.GeneralChapter));

            // bUserCoeff is reused here as a plain local for two booleans, no-tendon exclusion and
            // the simplified cross-section model. The short-circuit && gives false for a null
            // setup without reading csEn.
            bUserCoeff = (setup != null) && csEn.NoTendonExclusion;
            items.Add(new SetupItem(5, "", Translation.CodeValuesDictionary_NoTendonExclusionText, Translation.CodeValuesDictionary_NoTendonExclusionDescr,
                                        "", "", "", bUserCoeff));

            // The general values are read through IConcSetup casts, with 0.1, 1.0 and 20 as the
            // fallbacks when setup is null. The two TypeUnit.Percentage rows use
            // ReinfRatioConverter.
            double neglectRedistributionOfMoments = (setup == null) ? 0.1 : ((IConcSetup)csEn).NeglectRedistributionOfMoments;
            items.Add(new SetupItem(4, "", Translation.CodeValuesDictionary_NameNeglectRedistributionOfMomentsShort,
                                        Translation.CodeValuesDictionary_NameNeglectRedistributionOfMoments, "", "", "",
                                        neglectRedistributionOfMoments, Common.TypeUnit.Percentage, new CI.Common.UnitConverters.ReinfRatioConverter()));

            double limitCheckValue = (setup == null) ? 1.0 : ((IConcSetup)csEn).LimitCheckValue;
            items.Add(new SetupItem(1, "", Translation.CodeValuesDictionary_LimitCheckValueName, Translation.CodeValuesDictionary_LimitCheckValueDesc, "", "", "",
                                        limitCheckValue, Common.TypeUnit.Percentage, new CI.Common.UnitConverters.ReinfRatioConverter()));

            int iIterationSteps = (setup == null) ? 20 : ((IConcSetup)csEn).IterationSteps;
            items.Add(new SetupItem(2, "", Translation.CodeValuesDictionary_IterationStepsName, Translation.CodeValuesDictionary_IterationStepsDesc, "", "", "",
                                        iIterationSteps));

            bUserCoeff = (setup != null) && ((IConcSetup)csEn).SimplifiedCssModel;
            items.Add(new SetupItem(6, "", Translation.CodeValuesDictionary_SimplifiedCssModelText, Translation.CodeValuesDictionary_SimplifiedCssModelTooltip, "", "", "",
                                        bUserCoeff));

            // These general rows appear only in reports and only when setup is present. Each has
            // id 0, and all but the zone length show a text value chosen from an enum.
            if (forReport == true)
            {
                if (setup != null)
                {
                    // Type of Interaction Diagram Check
                    string IntDiagCheckType = "NuMuMu";
                    if (((IConcSetup)csEn).InteractionDiagramCheckType == IntDiagram.IntDiagCheckMethod.NuMM)
                    {
                        IntDiagCheckType = "NuMM";
                    }
                    else
                    if (((IConcSetup)csEn).InteractionDiagramCheckType == IntDiagram.IntDiagCheckMethod.NMuMu)
                    {
                        IntDiagCheckType = "NMuMu";
                    }

                    items.Add(new SetupItem(0, "", Translation.CodeValuesDictionary_InteractionDiagramCheckTypeName, Translation.CodeValuesDictionary_InteractionDiagramCheckTypeName, "",
                                              "", "", IntDiagCheckType));

                    // Direction of Imperfection
                    string ImperfectionDir = (csEn.ImperfectionDirection == GALVENO.Services.Setup.Concrete.ImperfectionDirection.BiggerSlend) ? Resources.DirectionOfImperfection_BiggerSlend :
                                                                                                                                            Resources.DirectionOfImperfection_MomentRes;
                    // BiggerSlend maps to its own text, and every other ImperfectionDirection
                    // value maps to the moment-resistance text.
                    items.Add(new SetupItem(0, "", Resources.DirectionOfImperfection, Resources.DirectionOfImperfectionTT, "",
                                              "", "", ImperfectionDir));

                    // Sin maps to the sine text, and every other InterpolationCurve value maps to
                    // the parabolic text.
                    string InterpolCurve = (csEn.InterpolationCurve == GALVENO.Services.Setup.Concrete.InterpolationCurve.Sin) ? Resources.InterpolationCurveSin :
                                                                                                                          Resources.InterpolationCurveParabolic;
                    items.Add(new SetupItem(0, "", Resources.InterpolationCurve, Resources.InterpolationCurveTT, "",
                                              "", "", InterpolCurve));

                    // Maximum length of a design zone
                    items.Add(new SetupItem(0, "", Resources.MaxLengthZone, Resources.MaxLengthZoneTT, "",
                                                "", "", ((IConcSetup)csEn).MaxLengthOfZone, Common.TypeUnit.Length_GL, new CI.Common.UnitConverters.GLConverter()));
                }
            }

            // The list holds every row and group in the order they were appended. Its length
            // differs between forReport modes and between annexes, so callers cannot rely on a
            // fixed count or fixed positions.
            return items;
        }
    }
}
