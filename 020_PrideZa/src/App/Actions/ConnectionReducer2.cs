/*
 * Maintains a steel structure model held as untyped state. For project lifecycle, model-change,
 * aggregated, substructure-selection and reinforcement actions, it builds a fresh model through
 * the injected model builder service. Builder parameters come from the project's material factory,
 * the calculation settings, the design members' connection commands and the structure model type.
 * For an UpdateImperfectionAction it patches imperfection cases inside the existing model in
 * place. Every other action returns the state unchanged.
 */
namespace App.Actions {
    using System.Collections;
    using GALVENO.StructModel.Structure;
    using CI.DataModel;
    using GALVENO.StructModel.Loading;
    using CI.StructuralElements;
    using SyneLin;
    using SyneLin.ConnectionBuilder;
    using SyneLin.Connections;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Structure;
    using PrideZa.Structure;
    using PrideZa.Structure.Services.CalculationSettings;
    using Redux;
    using ProjectModule;
    using GALVENO.StructModel.Libraries.Material;
    using System.Linq;
    using System.Collections.Generic;
    using PrideZa.SMemberStore.Actions;

    internal class ConnectionReducer2
    {
        /// <summary>
        /// Builds the steel structure model from the project, substructure geometry and loading,
        /// and the parameters assembled in Reduce.
        /// </summary>
        private readonly IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object> modelBuilderService;

        internal ConnectionReducer2(
            IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object> modelBuilderService)
        {
            this.modelBuilderService = modelBuilderService;
        }

        internal object Reduce(
            object state,
            IIdeaProject project,
            ISubStructure subStructure,
            IList<IDesignMemberOperations> designMembers,
            StructureModelType modelType,
            CalculationSettings calculationSettings,
            IContainerStorage containerStorage,
            IAction action)
        {
            {
                if (action is OpenProjectAction || (action is AssignProjectAction ||
                                                    action is IChangeModelAction || action is AggregatedAction ||
                                                    action is CreateProjectAction || action is SetCurrentSubStructureId ||
                                                    action is ReinforcementActionCore))
                {
                    // Without a substructure there is nothing to build from, so even a rebuild
                    // action keeps the previous state.
                    if (subStructure == null)
                    {
                        return state;
                    }

                    // The cast to IdeaProject throws InvalidCastException if another IIdeaProject
                    // implementation is passed.
                    var materialFactory = (IMaterialFactory)((SyneLin.IdeaProject.IdeaProject)project)
                        .FactoriesContainer.GetFactory(typeof(IMaterialFactory), ProjectConstants.DEFAULTTCPMATERIALFACTORY);
                    // The context is created from container storage and the material factory, then
                    // adjusted by two calculation settings before it is attached to the builder
                    // parameters.
                    StructModelContext steelMemberModelBuilderContext = StructModelContext.GetDefaultContext(containerStorage, materialFactory);
                    steelMemberModelBuilderContext.SetMemberDimensionalityType(calculationSettings.DimensionalityType);
                    steelMemberModelBuilderContext.SetFlipZaxisAndRotationAngleNotToggleLCSY(calculationSettings.FlipZaxisAndRotationAngleNotToggleLCSY);
                    SyneLin.ConnectionBuilder.SteelMemberModelBuilderParam steelMemberModelBuilderParam = SyneLin.ConnectionBuilder.SteelMemberModelBuilderParam.GetDefaultParam();

                    steelMemberModelBuilderParam.SetSubStructure(steelMemberModelBuilderContext);
                    // Properties are keyed by design member Id, so duplicate member ids, or
                    // duplicate command ids within one member, make ToDictionary throw
                    // ArgumentException.
                    steelMemberModelBuilderParam.SetProperties(
                        designMembers.ToDictionary(s => s.Id, s =>
                        {
                            ConnectionPropData propData = new ConnectionPropData();
                            // OfType keeps only ConnectionCmdData commands; any other command type
                            // on a member is dropped.
                            propData.Commands = s.Commands.OfType<ConnectionCmdData>().ToDictionary(c => c.Id, c => c);
                            return propData;
                        }));
                    // Joint2D is on for both two-dimensional connection types. For example,
                    // Connection2Steel gives Joint2D true and the limited pattern set false, while
                    // Connection2TimberSteel gives both true.
                    steelMemberModelBuilderParam.SetJoint2D(modelType == StructureModelType.Connection2Steel ||
                        modelType == StructureModelType.Connection2TimberSteel);
                    steelMemberModelBuilderParam.SetJoint2DLimitedEuroCodesPatternSet(modelType ==
                        StructureModelType.Connection2TimberSteel);

                    var steelMemberModelBuilderParams = steelMemberModelBuilderParam;
                    // The newly built model replaces the previous state entirely rather than being
                    // merged into it.
                    state = this.modelBuilderService.GetSteelStructureModel(
                        project,
                        subStructure,
                        subStructure.Geometry,
                        subStructure.Loading,
                        steelMemberModelBuilderParams);

                    return state;
                }

                // handle limited changes - UpdateImperfectionAction 
                var typedAction = action as UpdateImperfectionAction;
                // A null state has no load cases to patch, so the action is ignored.
                if (typedAction != null && state != null)
                {
                    // The load case is matched by ImperfectionId; Find returns null when none
                    // matches, and the update is then skipped.
                    ILoadCase loadCase = (state as ISteelStructureModel).Loading.LoadCases.Find(lc => lc.Id == typedAction.ImperfectionId);

                    if (loadCase != null)
                    {
                        // The loop does not stop at the first match, so every imperfection case
                        // with the item's Id is replaced.
                        for (int i = 0; i < loadCase.ImperfectionCases.Count; i++)
                        {
                            if (loadCase.ImperfectionCases[i].Id != typedAction.ImperfectionCaseItem.Id)
                            {
                                continue;
                            }

                            // This assignment changes the existing model in place, and the same
                            // state reference is returned below.
                            loadCase.ImperfectionCases[i] = typedAction.ImperfectionCaseItem;
                        }
                    }
                }

                return state;
            }
        }
    }
}
