/*
 * Turns an EC2 serviceability stress-limitation result into display tables, and exposes the view
 * model's toolbar and diagram commands along with its model-access properties. GenerateTables
 * walks the combination results and keeps only ResOneCombiExtended entries that have component
 * results. For each kept combination it adds two tables in a fixed order: concrete components
 * first, with a forces caption, then reinforcement components. GenerateTable flattens each
 * component's Eps list into rows, and the two header methods pick a resource string from the
 * combination's check type. The command properties are plain auto-properties with no logic here,
 * and the last properties wrap the modelFactory, calcManager and modelCache fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.BasicTypes.Input;
using CI.BasicTypes.Input.Concrete.SectionResistance;
using CI.Common;
using GALVENO.ConcServicePresentation;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.Common;
using GALVENO.Concrete.EC2.Calculations;
using GALVENO.Concrete.Input;
using GALVENO.Concrete.Results;
using GALVENO.Concrete.Results.ReinforcedSectResult;
using GALVENO.Concrete.ServicePoint.Results.ReinforcedSectResult;
using GALVENO.Concrete.Spandrel.Results.ReinforcedSectResult;
using CI.ConcResultsEC2.ServicePoint.Results;
using CI.ConcreteCalc.Slender;
using CI.ConcreteSetup;
using CI.CrossSection;
using CI.ReinforcedSection;
using CI.ReinfSectionResultPresenter;
using GALVENO.Results.Checks;
using GALVENO.Results.Iteration;
using CI.ServicePointDE.Concrete.Results;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Dialogs;
using Prism.Commands;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
    {
        #region Methods

        /// <summary>
        /// Builds the tables for every qualifying combination of one stress-limitation result. The
        /// argument is used without a null check, so callers must pass a non-null result whose
        /// CombiResults list is non-null; otherwise the first access of CombiResults throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "<Pending>")]
        private ResultTables GenerateTables(ResSLSStressLimitationEC2 results)
        {
            // One ResultTables collects every table; if no combination qualifies it is returned
            // with no tables rather than null.
            ResultTables table = new ResultTables();
            // Index order over CombiResults fixes the order of tables, so combination j's two
            // tables always follow those of combination j-1.
            for (int j = 0; j < results.CombiResults.Count; j++)
            {
                // The as cast yields null for entries of any other result type, and those entries
                // are skipped silently by the check below rather than reported.
                var combiItem = results.CombiResults[j] as ResOneCombiExtended;

                // Both the cast result and its ComponentResults must be non-null; a combination
                // failing either test contributes no table at all.
                if (combiItem is not null && combiItem.ComponentResults is not null)
                {
                    // The Where filter is lazy and is only enumerated inside GenerateTable, where
                    // it runs against ComponentResults as it is at that moment.
                    IEnumerable<IResultComponentBase> properties =
                        combiItem.ComponentResults
                            .Where(cc => cc.Attribute == CssCompModelAttribute.Concrete);
                    // The header comes from the combination's Check; an unmapped check type still
                    // produces a table, just with an empty header.
                    ResultTable extensionTable2 = GenerateTable(ConcreteHeader(combiItem.Check), properties);
                    // Each force is rounded to two decimals using the current culture, so N =
                    // -1234.5678 becomes "N = -1234.57" (or "-1234,57" under a comma-decimal
                    // culture), and the string ends with a tab.
                    string formatedLoad = $"N = {combiItem.Fd.N:0.00};My = {combiItem.Fd.My:0.00};Mz = {combiItem.Fd.Mz:0.00}\t";
                    // The caption is the CombiType name, a colon, then the formatted forces. Only
                    // the concrete table receives Forces; the reinforcement table added below
                    // keeps its default value.
                    extensionTable2.Forces = combiItem.CombiType.ToString() + ":" + formatedLoad;
                    table.AddTable(extensionTable2);

                    // A second filter selects reinforcement components; a component whose
                    // Attribute is neither Concrete nor Reinforcement appears in neither table.
                    IEnumerable<IResultComponentBase> components =
                        combiItem.ComponentResults
                            .Where(cc => cc.Attribute == CssCompModelAttribute.Reinforcement);
                    // Reassigning the local is harmless because the concrete table was already
                    // added; both tables are added even when a filter matched nothing, giving a
                    // header with no rows.
                    extensionTable2 = GenerateTable(ReinforcementHeader(combiItem.Check), components);
                    table.AddTable(extensionTable2);
                }
            }

            return table;
        }

        /// <summary>
        /// Creates one table under the given header with one row per Eps entry, in component order
        /// and then Eps order; for example, two components holding three and two Eps values give
        /// five rows, and an empty sequence gives a table with only the header.
        /// </summary>
        private ResultTable GenerateTable(string header, IEnumerable<IResultComponentBase> components)
        {
            ResultTable extensionTable = new ResultTable();
            // Because components is a lazy query, Count runs the filter once, and each
            // ElementAt(i) below runs it again from the start to reach index i.
            int count = components.Count();
            extensionTable.Header = header;
            for (int i = 0; i < count; i++)
            {
                IResultComponentBase component = components.ElementAt(i);
                // A component with an empty Eps list adds no rows, and the loop reads Eps as
                // non-null.
                for (int j = 0; j < component.Eps.Count; j++)
                {
                    // Each row carries the component's Attribute next to the Eps value, so
                    // concrete and reinforcement rows remain distinguishable after flattening.
                    extensionTable.AddRow(new ResultTableRow(component.Eps[j], component.Attribute));
                }
            }

            return extensionTable;
        }

        /// <summary>
        /// Maps the check type to the concrete table's header resource. Three check types have a
        /// header of their own, and every other value falls through to the default branch.
        /// </summary>
        private string ConcreteHeader(CalculationType check)
        {
            switch (check)
            {
                case CalculationType.NsEcCombination:
                    return Properties.Resources.StressLimitationEC2HeaderDetailedConcreteShort;

                case CalculationType.NsEcIsComprehensive:
                    return Properties.Resources.StressLimitationEC2HeaderDetailedConcreteLong;

                case CalculationType.NsEcCconcrStressLimit:
                    return Properties.Resources.StressLimitationEC2HeaderDetailedConcrete;

                default:
                    // Returning an empty string instead of throwing lets GenerateTables still
                    // build tables for check types that have no header text.
                    return string.Empty;
            }
        }

        /// <summary>
        /// Mirrors ConcreteHeader for the reinforcement table with the same three check types.
        /// GenerateTables calls both for each combination, so a new check type needs a case in each
        /// switch to get headers on both tables.
        /// </summary>
        private string ReinforcementHeader(CalculationType check)
        {
            switch (check)
            {
                case CalculationType.NsEcCombination:
                    return Properties.Resources.StressLimitationEC2HeaderDetailedReinforcementShort;

                case CalculationType.NsEcIsComprehensive:
                    return Properties.Resources.StressLimitationEC2HeaderDetailedReinforcementLong;

                case CalculationType.NsEcCconcrStressLimit:
                    return Properties.Resources.StressLimitationEC2HeaderDetailedReinforcement;

                default:
                    // As in ConcreteHeader, any unmapped check type yields a blank reinforcement
                    // header rather than an error.
                    return string.Empty;
            }
        }

        /// <summary>
        /// /Button action in the upper toolbar take place between iterations and navigate to last check
        /// </summary>
        public DelegateCommand<ConcServicePresentStateEnum?> NavigateChecksCommand
        {
            // The parameter is a nullable presentation state, so a binding may pass null. Like
            // every command below, this is an auto-property with a public setter, and nothing here
            // assigns it, so it stays null until the command is set.
            set; get;
        }

        /// <summary>
        /// /Button action in the upper toolbar - DE checked 
        /// </summary>
        public DelegateCommand<object> OnOffDrawingStrainConcrCommand
        {
            // Takes an untyped object parameter, as do most toggle commands here; any
            // interpretation of that parameter belongs to whatever handler the command is given.
            set; get;

        }

        /// <summary>
        /// /Button action in the upper toolbar - DE  checked
        /// </summary>
        public DelegateCommand<object> OnOffDrawingStrainReinfCommand
        {
            set; get;
        }

        /// <summary>
        /// /Button action in the upper toolbar - DE  checked
        /// </summary>
        public DelegateCommand<object> OnOffDrawingStrainTendonCommand
        {
            set; get;
        }

        /// <summary>
        /// /Button action in the upper toolbar - stress - DE checked
        /// </summary>
        public DelegateCommand<object> OnOffDrawingStressConcrCommand
        {
            set; get;
        }
        /// <summary>
        /// Toolbar toggle for stress drawing of reinforcement, matching the concrete stress toggle
        /// above and the tendon one below.
        /// </summary>
        public DelegateCommand<object> OnOffDrawingStressReinfCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffDrawingStressTendonCommand
        {
            set; get;
        }

        /// <summary>
        /// Toolbar toggle alongside the drawing toggles, with the same untyped parameter and
        /// auto-property shape.
        /// </summary>
        public DelegateCommand<object> OnOffStressStrainOutsideCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffRotatedCssStressStrainCommand
        {
            set; get;
        }

        public DelegateCommand<object> ChangeDepictStrainConcrCommand
        {
            set; get;
        }

        public DelegateCommand<object> ChangeHatchStrainConcrCommand
        {
            set; get;
        }

        public DelegateCommand<object> ChangeHatchPressureConcrCommand
        {
            set; get;
        }

        /// <summary>
        /// Unlike its neighbours this command is typed on int?, so the bound parameter must convert
        /// to an integer or be null.
        /// </summary>
        public DelegateCommand<int?> ChangeConstantColorStressLineCommand
        {
            set; get;
        }

        public DelegateCommand<object> ChangeDepictStrainReinfCommand
        {
            set; get;
        }

        public DelegateCommand<object> ChangeDepictStrainTendonCommand
        {
            set; get;
        }

        public DelegateCommand<object> ChangeHatchStrainReinfCommand
        {
            set; get;
        }

        public DelegateCommand<object> ChangeHatchStrainTendonCommand
        {
            set; get;
        }

        /// <summary>
        /// The Plus and Minus relevation commands come in pairs for strain and stress, each split
        /// into concrete, reinforcement and tendon, giving twelve commands from here to
        /// RelevationStressMinusTendonCommand.
        /// </summary>
        public DelegateCommand<object> RelevationStrainPlusConcrCommand
        {
            set; get;

        }

        public DelegateCommand<object> RelevationStrainMinusConcrCommand
        {
            set; get;
        }

        public DelegateCommand<object> RelevationStrainPlusReinfCommand
        {
            set; get;
        }

        public DelegateCommand<object> RelevationStrainMinusReinfCommand
        {
            set; get;
        }

        public DelegateCommand<object> RelevationStrainPlusTendonCommand
        {
            set; get;
        }

        public DelegateCommand<object> RelevationStrainMinusTendonCommand
        {
            set; get;
        }

        public DelegateCommand<object> RelevationStressPlusConcrCommand
        {
            set; get;

        }

        public DelegateCommand<object> RelevationStressMinusConcrCommand
        {
            set; get;    
        }

        public DelegateCommand<object> RelevationStressPlusReinfCommand
        {
            set; get;
        }

        public DelegateCommand<object> RelevationStressMinusReinfCommand
        {
            set; get;
        }

        public DelegateCommand<object> RelevationStressPlusTendonCommand
        {
            set; get;
        }

        public DelegateCommand<object> RelevationStressMinusTendonCommand
        {
            set; get;
        }

        /// <summary>
        /// Dimension-line toggles grouped together; each one is an independent command property.
        /// </summary>
        public DelegateCommand<object> OnOffDimLinesCssCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffDimLinesPressConcrCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffDimLinesStresStrainCutCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffUnitDimeLinesCommand
        {
            set; get;
        }

        /// <summary>
        /// Plus and minus commands for extreme-point marks; they are declared as a pair and nothing
        /// here links them.
        /// </summary>
        public DelegateCommand<object> ExtremePointMarkPlusCommand
        {
            set; get;
        }

        public DelegateCommand<object> ExtremePointMarkMinusCommand
        {
            set; get;
        }

        public DelegateCommand<object> ChangeMarkExtremeConcreteFibreCommand
        {
            set; get;
        }

        public DelegateCommand<object> ChangeMarkExtremeReinforcementBarCommand
        {
            set; get;
        }

        public DelegateCommand<object> ChangeTypeDepictConcreteFibreCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffDepictReinfBarsCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffDepictTendonsCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffDrawEccDiagramCommand
        {
            // Diagram-setting toggles start here and follow the same untyped auto-property
            // pattern.
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffDrawStandardDiagramCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffDrawMyMzDiagramCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> SetCheckDiagramColorCommand
        {
            // Named as a setter rather than a toggle, but it has the same untyped parameter as the
            // on/off commands.
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> SetCheckDiagramTypeResultCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffDrawNMDiagramCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffDrawNMyDiagramCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffDrawNMzDiagramCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffShowExternalLoadPointCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffShowUltimateLoadPointCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffCenterGravityFcCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffCenterGravityFrcCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffCenterGravityFrtCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffCenterGravityFttCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffPressureConcreteAreaCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffShowExtremeConcretePointCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffShowExtremeReinfBarPointCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffShowExtremeTendonPointCommand
        {
            set; get;
        }

        /// <summary>
        ///  Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffLabelExtremeConcretePointCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffLabelExtremeReinfBarPointCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffLabelExtremeTendonPointCommand
        {
            set; get;
        }


        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffShortStiffnessCommand
        {
            // Short, long, uncracked and cracked stiffness each have a separate toggle command.
            set; get;
        }


        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffLongStiffnessCommand
        {
            set; get;
        }



        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffUnCrackedStiffnessCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffCrackedStiffnessCommand
        {
            set; get;
        }
        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffDrawCurvedPointsOnDiamgramCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> IncreaseNumberCurvedPointsCommand
        {
            // Increase and decrease commands for the curved-point count are declared as a pair.
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> DecreaseNumberCurvedPointsCommand
        {
            set; get;
        }

        /// <summary>
        /// Didgram scale
        /// </summary>
        public DelegateCommand<object> ScaleXDiagramPlusCommand
        {
            // The X and Y scale commands each have a plus and a minus form, with
            // ScaleDiagramDefaultCommand below as a fifth scale command.
            set; get;
        }

        /// <summary>
        /// Didgram scale
        /// </summary>
        public DelegateCommand<object> ScaleXDiagramMinusCommand
        {
            set; get;
        }

        /// <summary>
        /// Didgram scale
        /// </summary>
        public DelegateCommand<object> ScaleYDiagramPlusCommand
        {
            set; get;
        }

        /// <summary>
        /// Didgram scale
        /// </summary>
        public DelegateCommand<object> ScaleYDiagramMinusCommand
        {
            set; get;
        }

        /// <summary>
        /// Stands between the scale commands but carries no summary; it follows the same untyped
        /// auto-property pattern.
        /// </summary>
        public DelegateCommand<object> ChangeUserSettingGridIDCommand
        {
            set; get;
        }

        /// <summary>
        /// Didgram scale
        /// </summary>
        public DelegateCommand<object> ScaleDiagramDefaultCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> OnOffCracksInGroundCommand
        {
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> RelevationCracksPlusCommand
        {
            // Crack relevation, like the strain and stress ones, has separate plus and minus
            // commands.
            set; get;
        }

        /// <summary>
        /// Diagram settings
        /// </summary>
        public DelegateCommand<object> RelevationCracksMinusCommand
        {
            set; get;
        }

        public DelegateCommand<object> ExtremeCheckAngleCommand
        {
            set; get;
        }

        /// <summary>
        /// Previous and next check-angle commands are declared as a pair next to
        /// ExtremeCheckAngleCommand.
        /// </summary>
        public DelegateCommand<object> CheckAnglePrevCommand
        {
            set; get;
        }

        public DelegateCommand<object> CheckAngleNextCommand
        {
            set; get;
        }

        /// <summary>
        /// Result, initial and total stress result states each get their own toggle command.
        /// </summary>
        public DelegateCommand<object> OnOffShowStressResultStateResultCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffShowStressResultStateInitialCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffShowStressResultStateTotalCommand
        {
            set; get;
        }

        /// <summary>
        /// Declared among the toggles with the same untyped parameter and no logic of its own here.
        /// </summary>
        public DelegateCommand<object> UpdateViewConcreteResultsAfterChangeSettingCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffModelLabelReinfBarCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffModelLabelStirrupCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffModelLabelTendonCommand
        {
            set; get;
        }

        public DelegateCommand<object> OnOffModelLabelTendonDuctCommand
        {
            set; get;
        }

        /// <summary>
        /// SetActualResultCombiCommand and SetActualFatigueCombiCommand are two separate commands
        /// with the same shape.
        /// </summary>
        public DelegateCommand<object> SetActualResultCombiCommand
        {
            set; get;
        }

        public DelegateCommand<object> SetActualFatigueCombiCommand
        {
            set; get;
        }

        /// <summary>
        /// The single-line property form behaves the same as the multi-line auto-properties above.
        /// </summary>
        public DelegateCommand<object> SetTimeAxisPointTypeCommand
        { set; get; }

        /// <summary>
        /// The four MNKappa point toggles, Mr, Mc, Ms and Mu, are separate commands.
        /// </summary>
        public DelegateCommand<object> OnOffMNKappaPointMrCommand
        { set; get; }
        public DelegateCommand<object> OnOffMNKappaPointMcCommand
        { set; get; }
        public DelegateCommand<object> OnOffMNKappaPointMsCommand
        { set; get; }
        public DelegateCommand<object> OnOffMNKappaPointMuCommand
        { set; get; }

        /// <summary>
        /// Three MNKappa type toggles follow (ULS, Short and Long), declared as independent
        /// commands.
        /// </summary>
        public DelegateCommand<object> OnOffMNKappaTypeULSCommand
        { set; get; }
        public DelegateCommand<object> OnOffMNKappaTypeShortCommand
        { set; get; }
        public DelegateCommand<object> OnOffMNKappaTypeLongCommand
        { set; get; }

        /// <summary>
        /// Y and Z direction toggles for MNKappa close the command list.
        /// </summary>
        public DelegateCommand<object> OnOffMNKappaDirectionYCommand
        { set; get; }
        public DelegateCommand<object> OnOffMNKappaDirectionZCommand
        { set; get; }
        #endregion
        #region Properties
        /// <summary>
        /// Model factory for intermediates calculation model
        /// </summary>
        public IReinforcedSectModelFactory ModelFactory
        {
            // Reads the modelFactory field directly with no extra logic.
            get { return modelFactory; }
            // The setter only stores the value; it raises no change notification even though the
            // class derives from NotifyPropertyChangedImpl.
            set { modelFactory = value; }
        }


        /// <summary>
        /// Calculation managers
        /// </summary>
        public CalculatorManager CalculatorManager
        {
            // Reads the calcManager field directly.
            get { return calcManager; }
            // The setter replaces the manager reference and raises no change notification.
            set { calcManager = value; }
        }

        /// <summary>
        /// Model cashe
        /// </summary>
        public ReinforcedSectModelCache ModelCache
        {
            // Reads the same modelCache field that ModelCacheObj returns.
            get { return modelCache; }
            // Assigning here also changes what ModelCacheObj returns, since both share the field,
            // and no change notification is raised.
            set { modelCache = value; }
        }

        public object ModelCacheObj
        {
            // Read-only untyped view of the same modelCache instance, for consumers that take an
            // object rather than ReinforcedSectModelCache.
            get { return modelCache; }
        }
        #endregion
    }
}
