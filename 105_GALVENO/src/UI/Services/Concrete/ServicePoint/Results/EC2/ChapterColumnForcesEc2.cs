/*
 * Builds the Eurocode 2 column-forces chapter of an HTML protocol whenever the DataContext changes
 * to a ResultCheckViewModel whose Result is an IResColumnsEc2Overall. The handler first walks the
 * five ultimate and fire result slots in a fixed order. It then handles the characteristic,
 * frequent and quasi-permanent combinations, adding one table per available part through the base
 * chapter's AddTable and AddText helpers. Every table builder receives the chapter's Resources,
 * which the constructor extends with the shared results dictionary. TablesCount is reset at the
 * start of each rebuild and records whether any forces table was added, so a fallback description
 * can be shown when none was.
 */
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using CI.Material.Concrete.Ec2;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using PrideZa.Translation;
using System.Windows;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    /// <summary>
    /// html chapter that displays the results of forces determined for eurocode 2 checks
    /// </summary>
    internal class ChapterColumnForcesEc2 : HtmlProtocolChapter
    {
        /// <summary>
        /// Counts the force, main-axes, biaxial, slenderness and SLS tables added during the
        /// current rebuild. The stiffness and curvature input tables are not counted. A count of
        /// zero at the end means the fallback description is added.
        /// </summary>
        private int TablesCount { get; set; }
        /// <summary>
        /// Ctor
        /// </summary>
        public ChapterColumnForcesEc2()
        {
            // Content is built only in reaction to DataContext changes, so the chapter stays empty
            // until a DataContext is set.
            DataContextChanged += OnDataContextChanged;
            // Merged at construction so that the Resources passed to every table builder carry the
            // shared concrete results dictionary.
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new System.Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml") });
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Reset before the type check, so a rebuild never inherits the count of an earlier
            // one.
            TablesCount = 0;
            // Any other DataContext, or none, leaves the chapter empty.
            var result = e.NewValue as ResultCheckViewModel;
            var resColumnsEc2OverallParent = result?.Result as IResColumnsEc2Overall;

            if (resColumnsEc2OverallParent == null)
                return;

            // imperfectionsOn is reassigned from each result's own ImperfectionsInput, so it never
            // carries over from one limit state to the next. firstPart makes the recalculation
            // description appear only above the first result that exists.
            bool imperfectionsOn = false;
            bool firstPart = true;
            // The index only selects one of five result slots and its heading: 0 fundamental ULS,
            // 1 accidental, 2 fatigue, 3 cyclic fatigue, 4 fire resistance. A null slot is skipped
            // entirely.
            for (int i = 0; i < 5; i++)
            {
                IResSecondOrderEffectEc2 modelsResults = null;
                string header = string.Empty;
                switch (i)
                {
                    case 0:
                        modelsResults = resColumnsEc2OverallParent.ResultUls;
                        header = TranslationResources.DictionaryConcreteResultsString_headerTableULSFundamental;
                        break;
                    case 1:
                        modelsResults = resColumnsEc2OverallParent.ResultAccidental;
                        header = TranslationResources.DictionaryConcreteResultsString_headerTableULSAccidental;
                        break;
                    case 2:
                        modelsResults = resColumnsEc2OverallParent.ResultFatigue;
                        header = TranslationResources.DictionaryConcreteResultsString_headerTableULSFatigue;
                        break;
                    case 3:
                        modelsResults = resColumnsEc2OverallParent.ResultFatigueCyclic;
                        header = TranslationResources.DictionaryConcreteResultsString_headerTableULSFatigueCyclic;
                        break;
                    case 4:
                        modelsResults = resColumnsEc2OverallParent.ResultFireResistance;
                        header = TranslationResources.DictionaryConcreteResultsString_headerTableFireResistance;
                        break;
                }

                if (modelsResults != null)
                {
                    if (firstPart)
                        AddChapterDestription(TranslationResources.DictionaryConcreteResultsString_TableNameRecalculationInternalForces);

                    firstPart = false;

                    // The false flag builds the forces table for the default axes; the same
                    // builder is used below with true for the main axes.
                    var vm = new HtmlTableResRecalcForcesColumn(false, modelsResults, Resources);
                    var table = vm.Table();
                    AddTable(table, header);
                    TablesCount++;

                    // A non-null ResultData1 adds the main-axes table. The same test is passed as
                    // the flag to the slenderness and input tables further down.
                    if (modelsResults.ResultData1 != null)
                    {
                        var header2 = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.MainAxes;
                        var vm2 = new HtmlTableResRecalcForcesColumn(true, modelsResults, Resources);
                        var table2 = vm2.Table();
                        AddTable(table2, header2);
                        TablesCount++;
                    }

                    // BiaxialBending12 takes precedence, so when both biaxial results exist only
                    // the BiaxialBending12 table is printed, built with the flag true.
                    if (modelsResults.BiaxialBending12 != null)
                    {
                        var vmBiaxial = new HtmlTableResRecalcForcesColumnBiaxialBending(true, modelsResults, Resources);
                        var tableBiaxial = vmBiaxial.Table();
                        AddTable(tableBiaxial, TranslationResources.DictionaryConcreteResultsString_checkBiaxial);
                        TablesCount++;
                    }
                    else if (modelsResults.BiaxialBending != null)
                    {
                        var vmBiaxial = new HtmlTableResRecalcForcesColumnBiaxialBending(false, modelsResults, Resources);
                        var tableBiaxial = vmBiaxial.Table();
                        AddTable(tableBiaxial, TranslationResources.DictionaryConcreteResultsString_checkBiaxial);
                        TablesCount++;
                    }

                    // The nonconformity table is written whenever the collected set has any item,
                    // without consulting AddNonConformities. Here result is non-null because the
                    // earlier cast succeeded.
                    var forcesNonConformities = GetRecalcForcesColumnNonConformities(modelsResults);
                    if (forcesNonConformities.Items.Count > 0)
                    {
                        AddText(ProtocolHelpersCs.WriteNonconformityTable(forcesNonConformities, result.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity);
                    }

                    imperfectionsOn = modelsResults.ImperfectionsInput == InputValue.ImperfectionOn;
                    // Slenderness and method input tables appear only when the calculated effects
                    // include every flag of FirstOrderEccIncludingImperfAndSoEffect and
                    // imperfections are not switched on for this result.
                    if (IsPartOf(ColumnsCalculatedEffects.FirstOrderEccIncludingImperfAndSoEffect, modelsResults.CalculatedEffects) && !imperfectionsOn)
                    {
                        var vm34 = new HtmlTableResSlendernessEC2(modelsResults.ResultData1 != null, modelsResults, Resources);
                        var table34 = vm34.Table();
                        AddTable(table34, TranslationResources.DictionaryConcreteResultsString_RecalculationSlenderness);
                        TablesCount++;

                        // Only the Isolated and NominalCurvature methods add input tables; any
                        // other method leaves just the slenderness table.
                        // HtmlTableResColumnInputsSecond is shared by both methods.
                        switch (modelsResults.Method)
                        {
                            case GALVENO.Services.Concrete.Ec2.SecondOrderEffectMethodEc2.Isolated:
                                HtmlTableResColumnInputsFirst vm5 = new HtmlTableResColumnInputsFirst(modelsResults.ResultData1 != null, modelsResults, Resources);
                                var table5 = vm5.Table();
                                // Input tables do not increment TablesCount, and only the first
                                // table of each group gets a heading.
                                AddTable(table5, TranslationResources.DictionaryConcreteResultsString_TableNameColumnRecalculationNominalStiffness);

                                HtmlTableResColumnInputsSecond vm6 = new HtmlTableResColumnInputsSecond(modelsResults.ResultData1 != null, modelsResults, Resources);
                                var table6 = vm6.Table();
                                AddTable(table6);

                                HtmlTableResColumnInputsThird vm1 = new HtmlTableResColumnInputsThird(modelsResults.ResultData1 != null, modelsResults, Resources);
                                var table1 = vm1.Table();
                                AddTable(table1);
                                break;
                            case GALVENO.Services.Concrete.Ec2.SecondOrderEffectMethodEc2.NominalCurvature:
                                HtmlTableResColumnInputsCurvatureFirst vm9 = new HtmlTableResColumnInputsCurvatureFirst(modelsResults.ResultData1 != null, modelsResults, Resources);
                                var table9 = vm9.Table();
                                AddTable(table9, TranslationResources.DictionaryConcreteResultsString_TableNameColumnRecalculationNominalCurvature);

                                HtmlTableResColumnInputsSecond vm2 = new HtmlTableResColumnInputsSecond(modelsResults.ResultData1 != null, modelsResults, Resources);
                                var table2 = vm2.Table();
                                AddTable(table2);

                                HtmlTableResColumnInputsCurvatureThird vm3 = new HtmlTableResColumnInputsCurvatureThird(modelsResults.ResultData1 != null, modelsResults, Resources);
                                var table3 = vm3.Table();
                                AddTable(table3);
                                break;
                        }
                    }
                }
            }

            // When Find yields no combination of the type, AddSlsChapter adds nothing for it.
            IResOneCombiBase modelResults = resColumnsEc2OverallParent.CombiResults.Find(r => r.CombiType == CombinationType.Characteristic);
            firstPart = AddSlsChapter(modelResults, TranslationResources.DictionaryConcreteResultsString_headerTableChar, result.Setup.NonConformity, firstPart);

            modelResults = resColumnsEc2OverallParent.CombiResults.Find(r => r.CombiType == CombinationType.Frequent);
            firstPart = AddSlsChapter(modelResults, TranslationResources.DictionaryConcreteResultsString_headerTableFreq, result.Setup.NonConformity, firstPart);

            modelResults = resColumnsEc2OverallParent.CombiResults.Find(r => r.CombiType == CombinationType.QuasiPermanent);
            firstPart = AddSlsChapter(modelResults, TranslationResources.DictionaryConcreteResultsString_headerTableQP, result.Setup.NonConformity, firstPart);

            // Zero happens only when no limit-state slot was set and no SLS combination was an
            // IResGeomImperfectionEc2, so the chapter then holds just the
            // ImperfAndSecondOrderIsOff description.
            if (TablesCount == 0)
            {
                AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ImperfAndSecondOrderIsOff);
            }
        }
        
        /// <summary>
        /// Adds the SLS forces table for one combination, plus a main-axes table when Result1
        /// exists. Returns false once tables were added, or true when the combination is null or is
        /// not an IResGeomImperfectionEc2.
        /// </summary>
        private bool AddSlsChapter(IResOneCombiBase result, string header, INonConformitySetup nonConformitySetup, bool first)
        {
            if (result != null && result is IResGeomImperfectionEc2)
            {
                var vm3 = new HtmlTableResRecalcForcesSLSColumn(false, result as IResGeomImperfectionEc2, Resources);
                var table3 = vm3.Table();
                AddTable(table3, header);
                TablesCount++;

                if ((result as IResGeomImperfectionEc2)?.Result1 != null)
                {
                    header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.MainAxes;
                    var vm4 = new HtmlTableResRecalcForcesSLSColumn(true, result as IResGeomImperfectionEc2, Resources);
                    var table4 = vm4.Table();
                    AddTable(table4, header);
                    TablesCount++;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if part == whole or part is included in whole
        /// </summary>
        /// <param name="part">Testing of this</param>
        /// <param name="entire">is part of this</param>
        /// <returns>True if part is included in whole</returns>
        static private bool IsPartOf(ColumnsCalculatedEffects part, ColumnsCalculatedEffects entire)
        {
            // Every bit of part must already be set in entire. Example: part 0b0100 with entire
            // 0b0110 gives 0b0110, which is equal, so true. With entire 0b0010 the result is
            // 0b0110, which is not equal, so false.
            return (part | entire) == entire;
        }

        /// <summary>
        /// Merges into a fresh NonConformityInSection the result's own nonconformities. For
        /// second-order results it adds at most one source per axis: ResultData1 else ResultDataY,
        /// ResultData2 else ResultDataZ, and BiaxialBending12 else BiaxialBending. A null result
        /// yields an empty collection.
        /// </summary>
        private INonConformityInSection GetRecalcForcesColumnNonConformities(IResultCheckBase result)
        {
            NonConformityInSection nonConformityInSection = new NonConformityInSection();

            if (result != null)
            {
                nonConformityInSection.AddNonConformity(result.NonConformityInSection);

                IResSecondOrderEffectEc2 secondOrderEffect = result as IResSecondOrderEffectEc2;
                if (secondOrderEffect != null)
                {
                    if (secondOrderEffect.ResultData1 != null)
                    {
                        nonConformityInSection.AddNonConformity(secondOrderEffect.ResultData1.NonConformityInSection);
                    }
                    else if (secondOrderEffect.ResultDataY != null)
                    {
                        nonConformityInSection.AddNonConformity(secondOrderEffect.ResultDataY.NonConformityInSection);
                    }

                    if (secondOrderEffect.ResultData2 != null)
                    {
                        nonConformityInSection.AddNonConformity(secondOrderEffect.ResultData2.NonConformityInSection);
                    }
                    else if (secondOrderEffect.ResultDataZ != null)
                    {
                        nonConformityInSection.AddNonConformity(secondOrderEffect.ResultDataZ.NonConformityInSection);
                    }

                    if (secondOrderEffect.BiaxialBending12 != null)
                    {
                        nonConformityInSection.AddNonConformity(secondOrderEffect.BiaxialBending12.NonConformityInSection);
                    }
                    else if (secondOrderEffect.BiaxialBending != null)
                    {
                        nonConformityInSection.AddNonConformity(secondOrderEffect.BiaxialBending.NonConformityInSection);
                    }
                }
            }
            return nonConformityInSection;
        }
    }
}
