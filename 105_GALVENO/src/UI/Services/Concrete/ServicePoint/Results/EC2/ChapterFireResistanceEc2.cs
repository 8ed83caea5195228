/*
 * Builds the Eurocode 2 fire resistance chapter of an HTML protocol from a ResultCheckViewModel
 * whose Result is an IResFireResistanceEC2, rebuilding on every DataContext change. A solid value
 * nonconformity short-circuits everything else and prints only that nonconformity. Otherwise a
 * summary of the extreme combination is followed by tabulated-method tables chosen by member type
 * and, when enabled, the full nonconformity table. The dispatcher hands each sub-result to a small
 * generator that adds a results table and, in some cases, condition and intermediate tables, all
 * built against the chapter's Resources.
 */
using GALVENO.ConcServicePresentation.Presenters.Ec2;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity;
using CI.ServiceTypes.Concrete.MemberData.Ec2;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.Ec2;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System;
using System.Threading;
using System.Windows;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    public class ChapterFireResistanceEc2 : HtmlProtocolChapter
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public ChapterFireResistanceEc2()
        {
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Static handler that forwards to the sending chapter; a sender of another type is ignored
        /// through the null-conditional call.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterFireResistanceEc2)?.SetItemsSource();
        }

        private void SetItemsSource()
        {
            var result = DataContext as ResultCheckViewModel;
            // The Ec2 results dictionary is merged on each rebuild, before any table builder reads
            // Resources.
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentationsEc2/DictionaryConcreteResultsEc2.xaml") });
            // Solid value nonconformity
            var fireResistance = result?.Result as IResFireResistanceEC2;
            // A solid value nonconformity replaces the whole result; only the heading and that
            // nonconformity are printed, and nothing at all when nonconformities are switched off.
            // fireResistance is null here for a result of another type, and the chapter is then
            // left empty.
            if (fireResistance?.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.SolidValueNonConformity)
            {
                // Here result is non-null because fireResistance was obtained from it.
                if (result.AddNonConformities)
                {
                    AddChapterDestription(TranslationResources.DictionaryConcreteResultsEc2_FireResistance);

                    // RemoveAllExcept is applied to what Clone returns rather than to
                    // result.Result.NonConformityInSection itself, so only solid value items reach
                    // this table.
                    var onlySolidnonconformity = result.Result.NonConformityInSection.Clone();
                    onlySolidnonconformity.RemoveAllExcept(NonConformitySeverity.SolidValueNonConformity);

                    AddText(ProtocolHelpersCs.WriteNonconformityTable(onlySolidnonconformity, result.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity);
                }
            }
            else if (fireResistance != null)
            {
                // Summary table
                GenerateSummaryTable(fireResistance);

                // The extreme combination feeds both the summary and the tabulated-method tables.
                // A null TableMethod leaves only the summary and the nonconformities.
                IResFireResistanceOneCombiEC2 oneCombi = fireResistance.FireResistanceExtremeCombi;
                if (oneCombi.TableMethod != null)
                {
                    GenerateTablesForTableMethod(oneCombi.MemberType, oneCombi.TwoWaySlabType, oneCombi.TableMethod, oneCombi.FireResistanceType);
                }
                // This branch passes the result's whole nonconformity collection, not a filtered
                // clone as the solid value branch does.
                if (result.AddNonConformities)
                {
                    AddText(ProtocolHelpersCs.WriteNonconformityTable(fireResistance.NonConformityInSection, result.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity);
                }
            }
        }

        /// <summary>
        /// Adds the fire resistance heading, then the summary table under a caption that starts
        /// with the check angle text when CheckAngle has a value. Example: with an angle, the
        /// caption is the converted angle, a protocol new line, the Resistance label, a colon and
        /// the FireResistanceType. Without an angle the caption is only the Resistance part. A null
        /// table adds neither caption nor table.
        /// </summary>
        private void GenerateSummaryTable(IResFireResistanceEC2 result)
        {
            AddChapterDestription(TranslationResources.DictionaryConcreteResultsEc2_FireResistance);

            var vm = new HtmlTableSummaryFireResistanceEc2(result.FireResistanceExtremeCombi, Resources);
            var table = vm.Table();

            string prefix = string.Empty;
            if (result.FireResistanceExtremeCombi.CheckAngle.HasValue)
            {
                // The converter is called directly with the current thread culture, outside any
                // binding.
                prefix += new CheckAngleConverter().Convert(result.FireResistanceExtremeCombi.CheckAngle.Value, typeof(string), null, Thread.CurrentThread.CurrentCulture).ToString();
            }
            if (table != null)
            {
                if (!string.IsNullOrEmpty(prefix))
                {
                    prefix += ProtocolHelpersCs.NewLine;
                }
                prefix += $"{TranslationResources.DictionaryConcreteResultsEc2_Resistance}: {result.FireResistanceExtremeCombi.FireResistanceType}";
                AddTable(table, prefix, isCenter: false);
            }
        }

        /// <summary>
        /// Chooses the tabulated-method tables by member type. Columns may print method A and
        /// method B; beams, ribbed slabs and joists share the beam tables; walls may print both the
        /// wall table and the M table; slabs depend on their support. Any member or slab support
        /// type not listed throws NotImplementedException, which propagates out of the
        /// DataContextChanged handler.
        /// </summary>
        private void GenerateTablesForTableMethod(MemberType type, TwoWaySlabType twoWaySlabType, IResFireResistanceTableEC2 table, FrResistanceType fireResistanceType)
        {
            switch (type)
            {
                case MemberType.Column:
                    IResFireResistanceTableColumnEC2 column = table.TableMethodColumn;
                    if (column != null)
                    {
                        // Method A and method B are independent, so either, both or neither may be
                        // printed.
                        if (column.A != null) GenerateTablesForColumnMethodA(column.A);
                        if (column.B != null) GenerateTablesForColumnMethodB(column.B);
                    }
                    break;
                case MemberType.Beam:
                case MemberType.RibbedSlab:
                case MemberType.Joist:
                    IResFireResistanceTableBeamEC2 beam = table.TableMethodBeam;
                    if (beam != null) GenerateTableForBeam(beam);
                    break;
                case MemberType.Wall:
                    IResFireResistanceTableWallEC2 wall = table.TableMethodWall;
                    if (wall != null) GenerateTableForWall(wall, fireResistanceType);
                    IResFireResistanceTableWallMEC2 wallM = table.TableMethodWallM;
                    if (wallM != null) GenerateTableForWallM(wallM);
                    
                    break;
                case MemberType.Slab:

                    // Two-way supported slabs reuse the wall tables, while one-way and unsupported
                    // slabs use the slab table.
                    switch (twoWaySlabType)
                    {
                        case TwoWaySlabType.YSupported:
                        case TwoWaySlabType.XSupported:
                        case TwoWaySlabType.XYSupported:
                            IResFireResistanceTableWallEC2 wall2 = table.TableMethodWall;
                            if (wall2 != null) GenerateTableForWall(wall2, fireResistanceType);
                            IResFireResistanceTableWallMEC2 wallM2 = table.TableMethodWallM;
                            if (wallM2 != null) GenerateTableForWallM(wallM2);
                            break;

                        case TwoWaySlabType.OneWay:
                        case TwoWaySlabType.NotSupported:
                            IResFireResistanceTableSlabEC2 slab = table.TableMethodSlab;
                            if (slab != null) GenerateTableForSlab(slab);
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        private void GenerateTablesForColumnMethodA(IResFireResistanceTableColumnAEC2 table)
        {
            if (table != null)
            {
                // The values table is printed only when the assumptions were evaluated as passed
                // or failed. For any other CheckResult only the method heading appears, with empty
                // text. Conditions and intermediate results follow in every case.
                if (table.AssumptionResult == CheckResult.AssumptionPassed || table.AssumptionResult == CheckResult.AssumptionFailed)
                {
                    var tableValues = new HtmlTableMethodResultsEc2(table.Values, Resources).Table();
                    AddTable(tableValues, TranslationResources.DictionaryConcreteResultsEc2_ProvisionMethodA);
                }
                else
                {
                    AddText("", TranslationResources.DictionaryConcreteResultsEc2_ProvisionMethodA);
                }

                SimpleTable tableConditions = new HtmlTableCheckConditionsEc2(table.AssumptionValues, Resources).Table();
                AddTable(tableConditions, TranslationResources.DictionaryConcreteResultsEc2_Conditions);

                // Intermediate results
                TableIntermediateResultsVM tabVm = new TableIntermediateResultsVM(table.Ned_fi, table.Nrd, table.mi_fi);
                // Method A's intermediate table is built from Ned_fi, Nrd and mi_fi, through the
                // same view model used for the listed wall resistance types.
                SimpleTable tableIntermediateRes = new HtmlTableIntermediateResultsEc2(tabVm, Resources).Table();
                AddTable(tableIntermediateRes, TranslationResources.DictionaryConcreteResultsEc2_IntermediateResults);
            }
        }

        /// <summary>
        /// Follows the same sequence as method A, except that the intermediate table is built by
        /// HtmlTableMethodColumnBEc2 from the whole method B result.
        /// </summary>
        private void GenerateTablesForColumnMethodB(IResFireResistanceTableColumnBEC2 table)
        {
            if (table != null)
            {
                if (table.AssumptionResult == CheckResult.AssumptionPassed || table.AssumptionResult == CheckResult.AssumptionFailed)
                {
                    var tableValues = new HtmlTableMethodResultsEc2(table.Values, Resources).Table();
                    AddTable(tableValues, TranslationResources.DictionaryConcreteResultsEc2_ProvisionMethodB);
                }
                else
                {
                    AddText("", TranslationResources.DictionaryConcreteResultsEc2_ProvisionMethodB);
                }

                SimpleTable tableConditions = new HtmlTableCheckConditionsEc2(table.AssumptionValues, Resources).Table();
                AddTable(tableConditions, TranslationResources.DictionaryConcreteResultsEc2_Conditions);

                // Intermediate results
                var tableIntermediateRes = new HtmlTableMethodColumnBEc2(table, Resources).Table();
                AddTable(tableIntermediateRes, TranslationResources.DictionaryConcreteResultsEc2_IntermediateResults);
            }
        }

        /// <summary>
        /// Without Values nothing is printed, not even the flange. A flange is printed after its
        /// own heading through the slab generator, so it gets the same results table as a slab.
        /// </summary>
        private void GenerateTableForBeam(IResFireResistanceTableBeamEC2 table)
        {
            if (table != null && table.Values != null)
            {
                // Results
                SimpleTable tableValues = new HtmlTableMethodResultsEc2(table.Values, Resources).Table();
                AddTable(tableValues, TranslationResources.DictionaryConcreteResultsEc2_ResultValues);
                var flange = table.Flange;
                if (flange != null)
                {
                    AddText("", TranslationResources.DictionaryConcreteResultsEc2_FlangePart);
                    GenerateTableForSlab(flange);
                }
            }
        }
        /// <summary>
        /// Also used for beam flanges; prints nothing when Values is null.
        /// </summary>
        private void GenerateTableForSlab(IResFireResistanceTableSlabEC2 table)
        {
            if (table != null && table.Values != null)
            {
                // Results
                SimpleTable tableValues = new HtmlTableMethodResultsEc2(table.Values, Resources).Table();
                AddTable(tableValues, TranslationResources.DictionaryConcreteResultsEc2_ResultValues);
            }
        }

        private void GenerateTableForWall(IResFireResistanceTableWallEC2 table, FrResistanceType fireResistanceType)
        {
            if(table != null && table.Values != null)
            {
                // Results
                SimpleTable tableValues = new HtmlTableMethodResultsEc2(table.Values, Resources).Table();
                AddTable(tableValues, TranslationResources.DictionaryConcreteResultsEc2_ResultValues);
                // The intermediate table is built like column method A's, here from n_ed_fi, n_rd
                // and mi_fi.
                if (fireResistanceType == FrResistanceType.WallSymmNonBearingNadIEsteqBearing ||
                    fireResistanceType == FrResistanceType.WallSymmNonBearingNadIEsteqNonBearing ||
                    fireResistanceType == FrResistanceType.WallLocSymmNonBearingNadIEsteqBearing ||
                    fireResistanceType == FrResistanceType.WallLocSymmNonBearingNadIEsteqNonBearing ||
                    fireResistanceType == FrResistanceType.WallLocNonSymmNonBearingNadIEsteqBearing ||
                    fireResistanceType == FrResistanceType.WallLocNonSymmNonBearingNadIEsteqNonBearing)
                {
                    // intermediate table only for case when check is NedIEsteq
                    TableIntermediateResultsVM vm = new TableIntermediateResultsVM(table.n_ed_fi, table.n_rd, table.mi_fi);
                    SimpleTable tableIntermediateRes = new HtmlTableIntermediateResultsEc2(vm, Resources).Table();
                    AddTable(tableIntermediateRes, TranslationResources.DictionaryConcreteResultsEc2_IntermediateResults);
                }
            }
        }
        /// <summary>
        /// The M table is captioned with the Resistance label followed by ": M" instead of the
        /// result values heading used by the other generators.
        /// </summary>
        private void GenerateTableForWallM(IResFireResistanceTableWallMEC2 table)
        {
            if (table != null && table.Values != null)
            {
                // Results
                var header = TranslationResources.DictionaryConcreteResultsEc2_Resistance + ": M";
                SimpleTable tableValues = new HtmlTableMethodResultsEc2(table.Values, Resources).Table();
                AddTable(tableValues, header);
            }
        }
    }
}
