/*
 * Runs an interactive multi-pick of beams and plates in the 3D scene and hands a list of ids to
 * the caller. Execute resolves the selection controller and event aggregator from the container,
 * puts a BeamAndPlateSelector into a command context, and starts a MultiSelectionCommand. When
 * that command reports Completed, each picked item is looked up through IConnectionEditorDAL and
 * mapped to an id. The list is then passed to selectionCompleted, and the selector is reset.
 */
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.Service.Scene3D;
using GALVENO.ServicePresentationManager.Selection;
using GALVENO.UI.Common.Commands.Selection;
using GALVENO.UI.Common.Selection;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace ConModeler.ConnectionPlugIn.Commands
{
    public static class SelectMemberIn3D
    {
        public static void Execute(IUnityContainer container, Action<List<int>> selectionCompleted)
        {
            var controller = container.Resolve<ISelectionController>();
            var eventAggregator = container.Resolve<EventAggregator>();
            
            var selector = new BeamAndPlateSelector();

            ISelectionCommandContext ctx = new SelectionCommandContext();
            ctx.Controller = controller;
            ctx.Selector = selector;

            MultiSelectionCommand selectMemberCommand =
                new MultiSelectionCommand(eventAggregator, ctx, new CombineSelectionRule());

            // Every lookup callback below adds to this one list, and nothing removes duplicates:
            // two beams with the same parent add that parent id twice.
            List<int> selectedIdsOfmembers = new List<int>();
            selectMemberCommand.CommandCompleted += (s, arg) =>
            {
                // Any other status skips both the caller's callback and the selector reset.
                if (arg.Status == GALVENO.UI.Common.Commands.CommandStatus.Completed)
                {
                    if (selector.SelectedItems.Any())
                    {
                        IConnectionEditorDAL service = container.Resolve<IConnectionEditorDAL>();
                        foreach (var eachItem in selector.SelectedItems)
                        {
                            service.GetCMEntityProperties(eachItem, (ret =>
                            {
                                if (ret != null)
                                {
                                    // A beam maps to its parent entity id, and only when that id
                                    // is positive. A plate maps to its OperationID. A null result
                                    // or any other entity type adds nothing.
                                    if (ret.ParentEntityID > 0 && ret.EntityType == EntityType.Beam)
                                    {
                                        selectedIdsOfmembers.Add(ret.ParentEntityID);
                                    }

                                    if (ret.EntityType == EntityType.Plate)
                                    {
                                        selectedIdsOfmembers.Add(ret.OperationID);
                                    }
                                }
                            }));
                        }

                        selectionCompleted?.Invoke(selectedIdsOfmembers);
                    }
                    else
                    {
                        // With nothing picked, the caller is still called, with an empty list.
                        selectionCompleted?.Invoke(selectedIdsOfmembers);
                    }

                    selector.Reset();
                }
            };

            selectMemberCommand.Execute(null);
        }
    }
}
