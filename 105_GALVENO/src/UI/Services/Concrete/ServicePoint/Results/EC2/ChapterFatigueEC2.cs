/*
 * Builds the EC2 fatigue chapter of an HTML concrete check protocol when the chapter's data
 * context changes. SetItemsSource keeps the result view model in a field, merges three
 * presentation dictionaries once, and finds a single-combination fatigue result, either directly
 * or inside a fatigue result's combination list. It then adds tables in a fixed order: forces
 * moved to the reference point, an overall summary, and fatigue forces. These are followed by
 * reinforcement and prestressing resistance, concrete compression, shear, and non-conformities.
 * Each section appears only when its sub-result is non-null. The NN annex flag and the bridge type
 * (railway or road) choose table builders and headers.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Converters;
using PrideZa.Translation;
using PrideZa.Diagnostics;
using System;
using System.Threading;
using System.Windows;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.Ec2;
using GALVENO.ConcServicePresentation.Presenters.ResultsPresentations;
using GALVENO.Services.Setup;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Presenters;
using SimpleTable = GALVENO.UI.Common.HtmlProtocol.SimpleTable;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    public class ChapterFatigueEC2 : HtmlProtocolChapter
    {
        /// <summary>
        /// Rendering is deferred until a data context is assigned; each later assignment appends
        /// the chapter content again through SetItemsSource.
        /// </summary>
        public ChapterFatigueEC2()
        {
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Static handler that forwards the event to the chapter instance that raised it.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterFatigueEC2).SetItemsSource();
        }

        /// <summary>
        /// Holds the view model from the latest data context change; the non-conformity step at the
        /// end reads it through this field.
        /// </summary>
        private ResultCheckViewModel result;

        private bool dictionariesMerged;

        /// <summary>
        /// Appends the chapter content for the current DataContext; the order of the AddTable calls
        /// below is the order of the tables in the protocol.
        /// </summary>
        private void SetItemsSource()
        {
            // Stays false when the data context already holds a one-combination result, so that
            // path always uses the non-NN tables and headers.
            bool annexNn = false;

            this.result = DataContext as ResultCheckViewModel;

            // The dictionaries are merged before any table is built because the table builders
            // receive this.Resources. They are merged only on the first data context change.
            if (!dictionariesMerged)
            {
            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
                });

            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/AddData/EC2/AddDataENDictionary.xaml")
                });

            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationsEC2/DictionaryConcreteResultsEc2.xaml")
                });
                // The flag is set only after all three dictionaries are added, so it marks a
                // completed merge for this instance.
                dictionariesMerged = true;
            }

            // A direct one-combination result is used as is. Otherwise, for a multi-combination
            // fatigue result, the annex flag is read from the parent and the first combination
            // entry of the one-combination type is taken.
            ResFatigueOneCombiEC2 resFatigue = result.Result as ResFatigueOneCombiEC2;
            if (resFatigue == null && result.Result is IResFatigueEC2)
            {
                annexNn = (result.Result as IResFatigueEC2).AnnexNN;
                resFatigue = (result.Result as IResFatigueEC2).CombiResults.Find(r => r is ResFatigueOneCombiEC2) as ResFatigueOneCombiEC2;
            }
            
            // Returning before the heading leaves the chapter empty for results of any other type.
            if (resFatigue == null)
                return;
            this.AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameFatigue, 1);
            // The force table receives both the design forces and the same forces moved to the
            // view model's reference point, so both can be shown.
            SimpleTable tableResForcesMoved = new HtmlTableForceRelatedToCss(resFatigue.Fd, ForceHelper.Move(resFatigue.Fd, result.ReferencePoint), this.Resources).Table();
            if (tableResForcesMoved != null)
            {
                this.AddTable(tableResForcesMoved,
                          PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo, false, true);
            }

            // The overall summary is shown only when the summary model reports a governing check.
            // Its caption is the converted check angle, or null when the result has no angle.
            var table = new TableFatigueOverallVM(resFatigue);
            if (!table.GoverningCheck.Equals(String.Empty))
            {
                string combiAngleString = null;
                if (resFatigue.CheckAngle.HasValue)
                {
                    combiAngleString = new CheckAngleConverter().Convert(resFatigue.CheckAngle.Value, typeof(String), null, Thread.CurrentThread.CurrentCulture).ToString();
                }
                SimpleTable tableResFatigueOverall = new HtmlTableFatigueOverall(this.Resources, table).Table();
                this.AddTable(tableResFatigueOverall, combiAngleString, false, true);
            }
        
            SimpleTable tableResForceACI = new HtmlTableForceForFatigue(resFatigue, this.Resources).Table();
            if (tableResForceACI != null)
            {
                this.AddTable(tableResForceACI, UI.Concrete.ServicePoint.Properties.Resources.HeaderFatigueInternalForces, false, true);
            }

            //Reinforcement capacity d.e. 6.8.6

            bool shownVariableInternalForce = false;
            // The flag declared just above records whether a lambda_s table was already added, so
            // the prestressing section below does not add it a second time.
            if (resFatigue.NonPrestressedReinforcementDamageEquivalentStressRange_6_8_6_3 != null)
            {
                // Under the NN annex, the lambda_s table uses the railway builder for railway
                // bridges and the road builder for every other bridge type; the flag is set only
                // when a table was actually produced.
                if (annexNn)
                {
                    if (resFatigue.Bridge == TypeOfBridgeEc2.Railway)
                    {
                        SimpleTable lambdaS = new HtmlTableLambdaSRailway(this.Resources, resFatigue).Table();
                        if (lambdaS != null)
                        {
                            shownVariableInternalForce = true;
                            this.AddTable(lambdaS, UI.Concrete.ServicePoint.Properties.Resources.LambdaSHeader, false, true);
                        }
                    }
                    else
                    {
                        SimpleTable lambdaS = new HtmlTableLambdaSRoad(this.Resources, resFatigue).Table();
                        if (lambdaS != null)
                        {
                            shownVariableInternalForce = true;
                            this.AddTable(lambdaS, UI.Concrete.ServicePoint.Properties.Resources.LambdaSHeader, false, true);
                        }

                    }
                }
                // The resistance table depends on the annex and the bridge. NN with railway uses
                // the NN31 builder and header, NN with any other bridge uses NN21, and without NN
                // the general table is used. The header is chosen before the builder runs, even
                // when the table comes back null.
                string headerResitanceReinf = string.Empty;
                if (annexNn)
                {
                    if (resFatigue.Bridge == TypeOfBridgeEc2.Railway)
                    {
                        headerResitanceReinf = UI.Concrete.ServicePoint.Properties.Resources
                            .HeaderFatigueReinfResistance_NN_31_Table;

                        SimpleTable tableResistanceNonPrestressReinforcement = new HtmlTableReinfResistanceNN31(this.Resources,
                            resFatigue.NonPrestressedReinforcementDamageEquivalentStressRange_6_8_6_3).Table();
                        if (tableResistanceNonPrestressReinforcement != null)
                        {
                            this.AddTable(tableResistanceNonPrestressReinforcement, headerResitanceReinf, false, true);
                        }
                    }
                    else
                    {
                        headerResitanceReinf = UI.Concrete.ServicePoint.Properties.Resources
                            .HeaderFatigueReinfResistance_NN_21_Table;

                        SimpleTable tableResistanceNonPrestressReinforcement = new HtmlTableReinfResistanceNN21(this.Resources,
                            resFatigue.NonPrestressedReinforcementDamageEquivalentStressRange_6_8_6_3).Table();
                        if (tableResistanceNonPrestressReinforcement != null)
                        {
                            this.AddTable(tableResistanceNonPrestressReinforcement, headerResitanceReinf, false, true);
                        }
                    }
                    
                }
                else
                {
                    headerResitanceReinf = UI.Concrete.ServicePoint.Properties.Resources.HeaderFatigueReinfResistanceTable;

                    SimpleTable tableResistanceNonPrestressReinforcement = new HtmlTableReinfResistance(this.Resources,
                        resFatigue.NonPrestressedReinforcementDamageEquivalentStressRange_6_8_6_3).Table();
                    if (tableResistanceNonPrestressReinforcement != null)
                    {
                        this.AddTable(tableResistanceNonPrestressReinforcement, headerResitanceReinf, false, true);
                    }
                }

                // The eta table appears only when both the non-prestressed and the prestressing
                // stress-range results exist; its builder is given the non-prestressed result.
                if (resFatigue.PrestressingReinforcementDamageEquivalentStressRange_6_8_6_3 != null)
                {
                    headerResitanceReinf = UI.Concrete.ServicePoint.Properties.Resources
                        .HeaderFatigueReinfEtaTable;
                    SimpleTable tableReinfEta = new HtmlTableReinfEta(this.Resources,
                        resFatigue.NonPrestressedReinforcementDamageEquivalentStressRange_6_8_6_3).Table();
                    if (tableReinfEta != null)
                    {
                        this.AddTable(tableReinfEta, headerResitanceReinf, false, true);
                    }
                }
            }

            // When the non-prestressed section was skipped or produced no lambda_s table, this
            // section adds one under NN. For example, a result with only prestressing data still
            // gets the lambda_s table here.
            if (resFatigue.PrestressingReinforcementDamageEquivalentStressRange_6_8_6_3 != null)
            {
                if (annexNn && !shownVariableInternalForce)
                {
                    if (resFatigue.Bridge == TypeOfBridgeEc2.Railway)
                    {
                        SimpleTable lambdaS = new HtmlTableLambdaSRailway(this.Resources, resFatigue).Table();
                        if (lambdaS != null)
                        {
                            shownVariableInternalForce = true;
                            this.AddTable(lambdaS, UI.Concrete.ServicePoint.Properties.Resources.LambdaSHeader, false, true);
                        }
                    }
                    else
                    {
                        SimpleTable lambdaS = new HtmlTableLambdaSRoad(this.Resources, resFatigue).Table();
                        if (lambdaS != null)
                        {
                            shownVariableInternalForce = true;
                            this.AddTable(lambdaS, UI.Concrete.ServicePoint.Properties.Resources.LambdaSHeader, false, true);
                        }
                    }
                }
                // Under NN, the header branches on road versus railway in the opposite test order
                // to the reinforcement section: the road branch takes the NN_21 header and the
                // railway branch the NN_31 header.
                string headerResitanceReinf = string.Empty;
                if (annexNn)
                {
                    if (resFatigue.Bridge != TypeOfBridgeEc2.Railway)
                    {
                        headerResitanceReinf = UI.Concrete.ServicePoint.Properties.Resources
                            .HeaderFatiguePrestressResistance_NN_21_Table;

                        SimpleTable tablePrestressResistance = new HtmlTablePrestressResistanceNN21(this.Resources,
                            resFatigue.PrestressingReinforcementDamageEquivalentStressRange_6_8_6_3).Table();
                        if (tablePrestressResistance != null)
                        {
                            this.AddTable(tablePrestressResistance, headerResitanceReinf, false, true);
                        }
                    }
                    else
                    {
                        headerResitanceReinf = UI.Concrete.ServicePoint.Properties.Resources
                            .HeaderFatiguePrestressResistance_NN_31_Table;

                        SimpleTable tablePrestressResistance = new HtmlTablePrestressResistanceNN21(this.Resources,
                            resFatigue.PrestressingReinforcementDamageEquivalentStressRange_6_8_6_3).Table();
                        if (tablePrestressResistance != null)
                        {
                            this.AddTable(tablePrestressResistance, headerResitanceReinf, false, true);
                        }
                    }
                }
                else
                {
                    headerResitanceReinf = UI.Concrete.ServicePoint.Properties.Resources.HeaderFatiguePrestressResistanceTable;

                    SimpleTable tablePrestressResistance = new HtmlTablePrestressResistance(this.Resources,
                        resFatigue.PrestressingReinforcementDamageEquivalentStressRange_6_8_6_3).Table();
                    if (tablePrestressResistance != null)
                    {
                        this.AddTable(tablePrestressResistance, headerResitanceReinf, false, true);
                    }
                }
            }
            //concrete resistance 6.8.7.1
            if (resFatigue.ConcreteUnderCompression_6_8_7_101 != null)
            {
                // The concrete sections below are tested independently, so a result carrying
                // several of these sub-results gets one table per non-null result, in the order
                // written.
                SimpleTable tableResistanceConcrete2 = new HtmlTableConcreteResistance_2_2(this.Resources,
                    resFatigue.ConcreteUnderCompression_6_8_7_101).Table();
                if (tableResistanceConcrete2 != null)
                {
                    this.AddTable(tableResistanceConcrete2, UI.Concrete.ServicePoint.Properties.Resources.HeaderFatigueConcreteResistance_2_2Table,
                        false, true);
                }
            }
           

            if (resFatigue.ConcreteUnderCompression_6_8_7_1 != null)
            {
                SimpleTable tableResistanceConcrete = new HtmlTableConcreteResistance(this.Resources,
                    resFatigue.ConcreteUnderCompression_6_8_7_1).Table();
                if (tableResistanceConcrete != null)
                {
                    this.AddTable(tableResistanceConcrete, UI.Concrete.ServicePoint.Properties.Resources.HeaderFatigueConcreteResistanceTable, false, true);
                }
            }
            if (resFatigue.ConcreteUnderCompression_NN_3_2 != null)
            {
                SimpleTable lambdaC = new HtmlTableLambdaC(this.Resources, resFatigue).Table();
                if (lambdaC != null)
                {
                    this.AddTable(lambdaC, UI.Concrete.ServicePoint.Properties.Resources.LambdaCHeader, false, true);
                }
                SimpleTable tableResistanceConcrete = new HtmlTableConcreteResistance(this.Resources,
                    resFatigue.ConcreteUnderCompression_NN_3_2).Table();
                if (tableResistanceConcrete != null)
                {
                    this.AddTable(tableResistanceConcrete, UI.Concrete.ServicePoint.Properties.Resources.HeaderFatigueConcreteResistance_NN_32_Table, false, true);
                }
            }

            if (resFatigue.ConcreteUnderCompression_6_8_7_2 != null)
            {
                SimpleTable tableConcreteUnderCompression = new HtmlTableConcreteUnderCompression(this.Resources,
                    resFatigue.ConcreteUnderCompression_6_8_7_2).Table();
                if (tableConcreteUnderCompression != null)
                {
                    this.AddTable(tableConcreteUnderCompression, UI.Concrete.ServicePoint.Properties.Resources.HeaderFatigueConcreteCompressionTable, false, true);
                }
            }

            //6.8.3, 6.8.4
            if (resFatigue.ShearFatigue_6_8_4 != null)
            {
                // Shear fatigue to 6.8.4 is rendered with a dedicated concrete shear table.
                SimpleTable tableConcreteUnderShear = new HtmlTableConcreteUnderShear(this.Resources, resFatigue.ShearFatigue_6_8_4).Table();
                if (tableConcreteUnderShear != null)
                {
                    this.AddTable(tableConcreteUnderShear, UI.Concrete.ServicePoint.Properties.Resources.HeaderFatigueConcreteShearTable, false, true);
                }
            }
            if (resFatigue.ShearFatigue_6_8_5_3 != null)
            {
                SimpleTable tableShearReinfResistance = new HtmlTableReinfResistance(this.Resources,
                    resFatigue.ShearFatigue_6_8_5_3).Table();
                if (tableShearReinfResistance != null)
                {
                    this.AddTable(tableShearReinfResistance, UI.Concrete.ServicePoint.Properties.Resources.HeaderFatigueShearReinfResistanceTable, false, true);
                }
            }
            if (resFatigue.ShearFatigue_6_8_2 != null)
            {
                // The 6.8.2 shear result reuses the concrete compression builder, under the header
                // for the case where the shear is below the concrete resistance.
                SimpleTable tableConcreteUnderShearVrdcLessThan = new HtmlTableConcreteUnderCompression(this.Resources, resFatigue.ShearFatigue_6_8_2).Table();
                if (tableConcreteUnderShearVrdcLessThan != null)
                {
                    this.AddTable(tableConcreteUnderShearVrdcLessThan, UI.Concrete.ServicePoint.Properties.Resources.HeaderFatigueConcreteShearTableVrdcLessThan, false, true);
                }
            }

            //nonconformities
            if (this.result.AddNonConformities)
            {
                // Lists the non-conformities of the selected combination result, using the view
                // model's non-conformity setup, only when the view model requests them.
                this.AddText(ProtocolHelpersCs.WriteNonconformityTable(resFatigue.NonConformityInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
            }
        }
    }
}
