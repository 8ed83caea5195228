/*
 * Rebuilds the presenter's selected items so the 3D scene highlights the parts tied to what is
 * being edited. Execute accepts only a SesSelectionCommandArg and clears the selection. When the
 * drawing task is Operations, it picks parts according to the active view type: the current
 * operation, a beam, a load effect or a dissipative zone. Once the model is found,
 * ApplyAdditionalData runs last, and it may replace the whole selection with the plates of beams
 * listed in the additional data.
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
using ConModeler.ConnectionPlugIn.Service.Tools;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    /// <summary>
    /// Handles the visualization on the scene
    /// </summary>
    public class SetSelectionIn3DPresentationCommand : CommandBase
    {
        public SetSelectionIn3DPresentationCommand()
        {
        }

        public override void Execute(object parameter)
        {
            if (!(parameter is SesSelectionCommandArg))
                return;

            var arg = parameter as SesSelectionCommandArg;

            var connectionModel = arg.DataSource.ConnectionOperations.ConnectionModel;
            if (connectionModel == null)
                return;

            // Clearing happens before the task test, so any task other than Operations keeps only
            // what ApplyAdditionalData adds.
            arg.PresenterSetup.SelectedItems.Clear(); //only for the visualisation purpose

            // Only the Operations task selects anything here; the switch then reads
            // ActualViewType, and view types without a case add nothing.
            if (arg.DrawSetup.ActualTaskID == TaskIdent.Operations)
            {
                switch (arg.DrawSetup.ActualViewType)
                {
                    case TaskIdent.Operations:
                        //CrSc 3D View loaded with an operation selected

                        foreach (var item in connectionModel.GetPartsAssociatedWithOperation(arg.DrawSetup.ActualIdOfOPCommand, true))
                        {
                            //add contact plane
                            if (item is IFastenerGrid && !((item as IFastenerGrid).OriginalFasteners.Any()))
                            {
                                // A fastener grid with no original fasteners is also shown through
                                // a contact-plane view-model, added ahead of the grid itself.
                                arg.PresenterSetup.SelectedItems.Add(new ContactPlaneVM(item as IFastenerGrid));
                            }

                            arg.PresenterSetup.SelectedItems.Add(item);
                        }

                        // The operation's own parameter adds further parts; ids of zero or less,
                        // and ids without a parameter entry, skip this step.
                        if (arg.DrawSetup.ActualIdOfOPCommand > 0 && connectionModel.Parameters.ContainsKey(arg.DrawSetup.ActualIdOfOPCommand))
                        {
                            var param = connectionModel.Parameters[arg.DrawSetup.ActualIdOfOPCommand];
                            if (param is IGussetParam)
                            {
                                var eccParam = param as IGussetParam;
                                if (eccParam.ConnectedMember != null)
                                {
                                    // For a gusset parameter, every plate of the connected member
                                    // is selected when a member is set.
                                    eccParam.ConnectedMember.Plates.Values.ForEach(plt => arg.PresenterSetup.SelectedItems.Add(plt));
                                }
                            }
                            else if (param is IAddedMemberParam)
                            {
                                // An added member is looked up as the beam whose operation id is
                                // the current id plus the fixed offset 1073741824; for operation 5
                                // the lookup uses 1073741829.
                                var addedBeam = connectionModel.BeamByOperationId(arg.DrawSetup.ActualIdOfOPCommand + 1073741824);

                                if (addedBeam != null)
                                {
                                    arg.PresenterSetup.SelectedItems.Add(addedBeam);
                                }
                            }
                            else if(param is ILineSupportParam lsup)
                            {
                                // The first supported area created by the same operation is
                                // selected together with its supported plate. When none matches,
                                // FirstOrDefault yields a default pair whose Value is null.
                                var supAreaWithLinSupport = connectionModel.SupportedAreas.FirstOrDefault(s => s.Value.OperationId == lsup.OperationId).Value;
                                if (supAreaWithLinSupport != null)
                                {
                                    arg.PresenterSetup.SelectedItems.Add(supAreaWithLinSupport);
                                    var supPlateWithLinSupport = supAreaWithLinSupport.SupportedPlate;
                                    arg.PresenterSetup.SelectedItems.Add(supPlateWithLinSupport);
                                }
                            }
                        }
                        break;

                    case TaskIdent.Beams:
                        //CrSc 3D View loaded with a beam selected
                        if (arg.DrawSetup.ActualBeamId > 0)
                        {
                            var selectedBeam = connectionModel.BeamByOperationId(arg.DrawSetup.ActualBeamId);
                            if (selectedBeam != null)
                            {
                                // A beam with no plates is selected itself, while a beam with
                                // plates contributes only its plates.
                                if (!selectedBeam.Plates.Any())
                                {
                                    arg.PresenterSetup.SelectedItems.Add(selectedBeam);
                                }

                                foreach (var plate in selectedBeam.Plates)
                                    arg.PresenterSetup.SelectedItems.Add(plate.Value);
                            }
                        }
                        break;

                    case TaskIdent.LoadEffects:
                        //CrSc 3D View loaded with a beam selected

                        if (arg.DataSource.GetLoadCase(arg.DrawSetup.ActualIdLoadCase) == null)
                            break;
                        // A load effect id below 1 adds nothing from the editing step.
                        if (arg.DrawSetup.ActualIdOfLoadEffect < 1)
                            break;

                        // The forces record links the load effect to a beam through BeamId, and
                        // that beam's plates are selected; an unknown id or beam adds nothing.
                        if (arg.DataSource.DataWs.Forces.TryGetValue(arg.DrawSetup.ActualIdOfLoadEffect, out InternalForcesData actualForces))
                        {
                            var selectedBeam = connectionModel.BeamByOperationId(actualForces.BeamId);
                            if (selectedBeam != null)
                            {
                                foreach (var plate in selectedBeam.Plates)
                                    arg.PresenterSetup.SelectedItems.Add(plate.Value);
                            }
                        }
                        break;

                    case TaskIdent.DissipativeZone:
                        //CrSc 3D View loaded with a Dissipative zone selected
                        if (arg.DrawSetup.ActualDissipativeItemId > 0 && connectionModel.DissipativeZones.TryGetValue(arg.DrawSetup.ActualDissipativeItemId, out var zone))
                        {
                            // Each dissipative part is selected, and a part that is a connected
                            // beam also adds all of its plates.
                            if (zone.DissipativeParts.Count > 0)
                            {
                                foreach (var item in zone.DissipativeParts)
                                {
                                    arg.PresenterSetup.SelectedItems.Add(item);
                                    if (item is IConnectedBeam beam && beam != null)
                                    {
                                        arg.PresenterSetup.SelectedItems.AddRange(beam.Plates.Values);
                                    }
                                }
                            }
                        }

                        break;
                }
            }

            ApplyAdditionalData(arg);
        }

        private void ApplyAdditionalData(SesSelectionCommandArg arg)
        {
            // Without additional data, the selection built above stays as it is.
            if (arg.AddData == null)
                return;

            var model = arg.DataSource.ConnectionOperations.ConnectionModel;

            //selected beams
            if (arg.AddData.TryGetValue("Selected_beams", out var iDs))
            {
                // A Selected_beams entry discards everything selected so far and replaces it with
                // the plates of the listed beams. The entry is read as a List<int> of beam ids,
                // and ids that resolve to no beam are skipped.
                arg.PresenterSetup.SelectedItems.Clear();

                foreach (int id in iDs as List<int>)
                {
                    var selectedBeam = model.GetBeam(id);
                    if (selectedBeam != null)
                    {
                        arg.PresenterSetup.SelectedItems.AddRange(selectedBeam.Plates.Values);
                    }
                }
            }
        }
    }
}
