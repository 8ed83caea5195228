/*
 * Draws the scene for the active connection operation. On each run it first removes the items it
 * added last time, which are tracked in the cache list. If an operation id is set, it scans the
 * design members for the first one whose operations contain a command with that id. When that
 * command is general member weld data, drawing is delegated to BuildSceneFromMemberGeneralWeld,
 * together with the owning member's id.
 */
#nullable enable
using CI.DataModel;
using SyneLin.Connections.Data;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMember
{
    /// <summary>
    /// Defines the <see cref="ToolboxContext" />
    /// </summary>
    internal partial class ToolboxContext : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolboxContext"/> class.
        /// </summary>
        public ToolboxContext()
        {
        }

        /// <summary>
        /// The ExecuteTask
        /// </summary>
        /// <param name="source">The source<see cref="IPresentationData"/></param>
        /// <param name="setup">The setup<see cref="SMemberSceneBuilderSetup"/></param>
        /// <param name="target">The target<see cref="IDataModel"/></param>
        /// <param name="cache">The cache<see cref="List{CI.DataModel.IModelItem}"/></param>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            if (cache.Count > 0)
            {
                target.RemoveModelItems(cache);
                cache.Clear();
            }

            // Ids of zero or below mean no active operation, so the scene is left cleared and
            // nothing is drawn.
            if (setup.ConnectionSetup.ActiveOperationId > 0)
            {
                ConnectionCmdData? firstConCmd = null;
                int desMemberId = -1;
                foreach (IDesignMemberOperations desMemberOps in source.DesignMemberOperations)
                {
                    // Members are searched in order, and the first matching command wins.
                    firstConCmd = desMemberOps.OperationWs.FirstOrDefault(x => (x as ConnectionCmdData).OperationId == setup.ConnectionSetup.ActiveOperationId) as ConnectionCmdData;
                    if (firstConCmd != null)
                    {
                        desMemberId = desMemberOps.Id;
                        break;
                    }
                }

                if (firstConCmd == null)
                {
                    // No member owns the active operation, so the run ends with only the old items
                    // removed.
                    return;
                }

                // Command types other than general member weld data draw nothing.
                if (firstConCmd is MemberGeneralWeldData weldData)
                {
                    BuildSceneFromMemberGeneralWeld(weldData, desMemberId, source, setup, target, cache);
                }
            }
        }
    }
}
