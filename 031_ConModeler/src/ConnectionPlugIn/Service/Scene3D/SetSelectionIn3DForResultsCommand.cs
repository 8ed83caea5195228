/*
 * Rebuilds the presenter's selected items so the 3D scene highlights the parts that the chosen
 * check result row refers to. Execute accepts only a SetSelectionInForResultsCommandArg and clears
 * the selection. Unless the model or check setup is missing or the analysis model is drawn
 * deformed, it branches on the selected result table and matches ActualItemTable against plates,
 * welds, fasteners or base plates of the connection model. For welds shown with non-normal
 * transparency, AllWeldsItems widens the selection to welds of the same operation that sit on the
 * same uncoiled plate beam.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Resources;
using CI.DataModel;
using static GALVENO.Extension;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn.Service.Scene3D;
using ConModeler.ConnectionPlugIn.Vcs;
using SyneLin.ConnectionPresenter;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter3DObjModels;
using SyneLin.ConnectionPresenter3DObjModels.DragArrows;
using ConModeler.ConnectionPlugIn.View.Scene3D;
using SyneLin.ConnectionCalculator;
using CI.Math;
using SyneLin.Controls;
using CI.ControlLibraryWpf.Controls;
using System.Windows.Controls;
using SyneLin.Controls.ViewModel;
using CI.CoordinateSys.Geometry3D;
using SyneLin.ConnectionPresenter.Anchors;
using IdeaServices.Services.Connections;
using ConModeler.ConnectionPlugIn.Service.Tools;
using SyneLin.ResultsConnectionPresenter;
using SyneLin.ResultsConnectionPresenter.Graphics3D;
using SyneLin.ConnectionCalculationEngine.CheckItemResults;
using SyneLin.ConnectionCalculator.ConnectionContributions;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    /// <summary>
    /// Handles the visualization on the scene when checkItem is launched.
    /// </summary>
    public class SetSelectionIn3DForResultsCommand : CommandBase
    {
        public SetSelectionIn3DForResultsCommand()
        {
        }

        public override void Execute(object parameter)
        {
            // Any other parameter type leaves the current selection untouched, because this check
            // happens before Clear.
            if (!(parameter is SetSelectionInForResultsCommandArg))
                return;

            var arg = parameter as SetSelectionInForResultsCommandArg;

            var connectionModel = arg.DataSource.ConnectionOperations.ConnectionModel;
            if (connectionModel == null)
                return;

            // Clearing comes before the check-setup and deformation tests, so a missing check
            // setup or a deformed view ends with an empty selection.
            arg.PresenterSetup.SelectedItems.Clear(); //only for the visualisation purpose

            if (arg.CheckSetup == null)
                return;
            if (arg.DrawSetup.AnalysisModelDeformed)
                return;

            if (arg.CheckSetup.SelectedTable == CheckSetupData.TypeTable.Plate) //plate
            {
                // ActualItemTable is the key into AllPlates; when no plate has that key, nothing
                // is selected for this table.
                if (connectionModel.AllPlates.TryGetValue(arg.CheckSetup.ActualItemTable, out var plate))
                {
                    (plate as IMember2D).Elements2D.ForEach(x => arg.PresenterSetup.SelectedItems.Add(x));
                }
                
            }
            else if (arg.CheckSetup.SelectedTable == CheckSetupData.TypeTable.Weld)
            {
                // The result id is first compared with each weld's UniqueId. The fallback compares
                // it with the plate ids from GetProperWeldPlateId for both boolean arguments, and
                // the first weld matching either way is taken.
                var weld = connectionModel.Welds.Values.FirstOrDefault(x => x.UniqueId == arg.CheckSetup.ActualItemTable);

                if (weld == null)
                {
                    // this checkItem is for the weld connection check only, we don't have id of member
                    weld = connectionModel.Welds.Values.FirstOrDefault(x => AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetProperWeldPlateId(x, true) == arg.CheckSetup.ActualItemTable ||
                                                                    AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetProperWeldPlateId(x, false) == arg.CheckSetup.ActualItemTable);
                }

                if (weld != null)
                {
                    // The weld objects are added only when transparency is not normal; the plastic
                    // weld plate elements below are added in both cases.
                    if (arg.DrawSetup.Transparency != eConnectionTransparency.Normal)
                    {
                        arg.PresenterSetup.SelectedItems.Add(weld as IModelItem);

                        var allWelds = AllWeldsItems(weld, connectionModel);
                        foreach (var item in allWelds)
                        {
                            arg.PresenterSetup.SelectedItems.Add(item as IModelItem);
                        }
                    }
                    

                    // Scene items are filtered to PlasticWeldPlateVM instances referencing this
                    // weld, and the first 2D element of each one's representation is selected.
                    var selectedItems = arg.SceneModel.DataCollection.Where(item => (item as PlasticWeldPlateVM) is PlasticWeldPlateVM retVal && retVal.Weld == weld)
                        .Select(item => ((item as PlasticWeldPlateVM).PlasticWeldRepresentation as IMember2D).Elements2D[0]);
                    arg.PresenterSetup.SelectedItems.AddRange(selectedItems);
                  
                }
            }
            else if (arg.CheckSetup.SelectedTable == CheckSetupData.TypeTable.Connector || arg.CheckSetup.SelectedTable == CheckSetupData.TypeTable.Loads ||
                arg.CheckSetup.SelectedTable == CheckSetupData.TypeTable.HolesBlock || arg.CheckSetup.SelectedTable == CheckSetupData.TypeTable.Resistance)
            {
                // Every grid is scanned. Each fastener whose UniqueId equals the result id adds
                // the elements of the first connected part's plate, and grids without connected
                // parts add nothing.
                foreach (var grid in connectionModel.ConnectorGrids)
                {
                    if (grid.Value != null)
                    {
                        foreach (var connector in grid.Value.Fasteners)
                        {
                            if (connector.UniqueId == arg.CheckSetup.ActualItemTable && grid.Value.ConnectedParts.Count > 0)
                            {
                                (grid.Value.ConnectedParts[0].Plate as IMember2D).Elements2D.ForEach(x => arg.PresenterSetup.SelectedItems.Add(x));
                            }
                        }
                    }
                }
            }
            else if (arg.CheckSetup.SelectedTable == CheckSetupData.TypeTable.Anchor)
            {
                // The Anchor table ignores ActualItemTable and selects the elements of every base
                // plate found among the anchor grids.
                var basePlates = ConnectionModelHelper.BasePlates(connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>().ToList());

                foreach (var plate in basePlates)
                {
                    (plate as IMember2D).Elements2D.ForEach(x => arg.PresenterSetup.SelectedItems.Add(x));
                }
            }
            else if (arg.CheckSetup.SelectedTable == CheckSetupData.TypeTable.AnchorPullout)
            {
                // Base plates are keyed by UniqueId for lookup by the result id; ToDictionary
                // throws if two base plates share a UniqueId.
                var baseplates = ConnectionModelHelper.BasePlates(connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>().ToList()).ToDictionary(g => g.UniqueId, g => g);
                if (baseplates.TryGetValue(arg.CheckSetup.ActualItemTable, out var anchoredPlate))
                {
                    (anchoredPlate as IMember2D).Elements2D.ForEach(x => arg.PresenterSetup.SelectedItems.Add(x));
                }
            }
            else if (arg.CheckSetup.SelectedTable == CheckSetupData.TypeTable.Fatigue)
            {
                // Fatigue results are not mapped to model parts. A new view-model carrying only
                // the result id is put into the selection instead.
                var fatigueVm = new FatigueVM()
                {
                    Id = arg.CheckSetup.ActualItemTable,
                };
                arg.PresenterSetup.SelectedItems.Add(fatigueVm);
            }
            else if (arg.CheckSetup.SelectedTable == CheckSetupData.TypeTable.FatigueSections)
            {
                // Same as the fatigue case, using the sections view-model.
                var fatigueVm = new FatigueSectionsVM()
                {
                    Id = arg.CheckSetup.ActualItemTable,
                };
                arg.PresenterSetup.SelectedItems.Add(fatigueVm);
            }
        }

        /// <summary>
        /// Returns an empty list unless the selected weld uses MPC, connects exactly two parts and
        /// its second part resolves to an uncoiled plate beam. In that case it collects every MPC
        /// weld with the same OperationId whose second part resolves to that same beam.
        /// </summary>
        private IList<IWeld> AllWeldsItems(IWeld selectedWeld, IConnectionModel model)
        {
            IList<IWeld> retVal = new List<IWeld>();

            if (selectedWeld.UseMPC == true && selectedWeld.ConnectedParts.Length == 2)
            {
                // Only the second connected part locates the plate beam, and the same index is
                // read for every candidate weld below.
                var member = selectedWeld.ConnectedParts[1] as IPlate;

                var plateBeam = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetPlateBeam(member, model);

                if (plateBeam != null && plateBeam.IsUncoiled)
                {
                    foreach (var w in model.Welds)
                    {
                        if (w.Value != null && w.Value.UseMPC == true && w.Value.OperationId == selectedWeld.OperationId)
                        {
                            var beam = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetPlateBeam(w.Value.ConnectedParts[1] as IPlate, model);
                            // Beams are compared by reference, so a candidate must resolve to the
                            // very same plate beam object.
                            if (plateBeam == beam)
                            {
                                retVal.Add(w.Value);
                            }
                        }
                    }
                }
            }

            return retVal;
        }
    }
}
