/*
 * Adds the connection model's non-primary beams to the 3D scene and decides, beam by beam, whether
 * each one is shown for the active task and the selected operation. Each run first removes the
 * items its previous run left in cache. It then adds every new item to both target and cache, so
 * the next run can take them out again. Outside the operations panel, or with no operation
 * selected, all non-Operation beams are drawn and Operation beams are hidden. With an operation
 * selected, an Operation beam is shown only when it belongs to that operation or, for cut
 * operations, when its operation comes before the cut.
 */
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	/// <summary>
	/// Converts connection objects into model elements
	/// </summary>
	internal class AddAddedBeams : SyneLin.Presentation.Scene3D.ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
	{
		public AddAddedBeams()
		{
		}

		public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, CI.DataModel.IDataModel target, System.Collections.Generic.List<CI.DataModel.IModelItem> cache)
		{
            // Removing before adding keeps repeated runs from stacking duplicate items in target;
            // on the first run cache is empty and this step is skipped.
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            var connectionModel = source.ConnectionOperations.ConnectionModel;
            foreach (var beam in connectionModel.Beams)
            {
                //Primary beams are added in AddBeams
                if (beam.Value.BeamType == SyneLin.Connections.Model.BeamType.Primary)
                    continue;

                if (setup.DrawSetup.ActualTaskID == TaskIdent.OperationsPanel)
                {
                    // An id of zero or below counts as no operation selected and falls through to
                    // the else-if that hides Operation beams.
                    if (setup.DrawSetup.ActualIdOfOPCommand > 0) //operation selected
                    {
                        //operation affects beams
                        if (beam.Value.BeamType == SyneLin.Connections.Model.BeamType.Operation)
                        {
                            // If the selected id has no entry in Parameters, the Operation beam is
                            // not drawn.
                            if (connectionModel.Parameters.ContainsKey(setup.DrawSetup.ActualIdOfOPCommand))
                            {
                                var operationCurrent = connectionModel.Parameters[setup.DrawSetup.ActualIdOfOPCommand];

                                bool isCutOperation = operationCurrent is SyneLin.Connections.ICutBeamParam
                                                      || operationCurrent is SyneLin.Connections.ICutBeamByBeamParam;
                                bool isCutPlateOperation = operationCurrent is SyneLin.Connections.ICutPlateParam;

                                var view = setup.DrawSetup.ActualViewType;

                                // The lookup uses the selected id plus 0x40000000, so a selected
                                // id of 5 looks for 0x40000005. When no beam is found, the
                                // null-conditional yields null, which never equals the beam's
                                // OperationId and sends the beam to the cut branch.
                                var operationToDraw = connectionModel.BeamByOperationId(setup.DrawSetup.ActualIdOfOPCommand + 0x40000000)?.OperationId;
                                if (operationToDraw == beam.Value.OperationId && (view == TaskIdent.OperationsPanel))
                                {
                                    target.AddDataElement(beam.Value as CI.DataModel.IModelItem);
                                    cache.Add(beam.Value as CI.DataModel.IModelItem);
                                }
                                else
                                {
                                    //still cut operation
                                    if ((isCutOperation || isCutPlateOperation) && (view == TaskIdent.OperationsPanel))
                                    {
                                        // Both ids are masked to their low 16 bits before they are
                                        // compared, so 0x00030002 and 0x00010005 compare as 2 and
                                        // 5.
                                        long operationIdToDraw = beam.Value.OperationId & 0xFFFF;
                                        long operationIdOfCutOperation = ((operationCurrent as SyneLin.Connections.ICutBeamParam)?.OperationId ??
                                                                          (operationCurrent as SyneLin.Connections.ICutBeamByBeamParam)?.OperationId ??
                                                                          (operationCurrent as SyneLin.Connections.ICutPlateParam)?.OperationId ?? 0) & 0xFFFF;

                                        // The test is strictly less-than: in the example above the
                                        // beam with 2 is drawn, while a beam whose masked id
                                        // equals or exceeds the cut's is hidden.
                                        if (operationIdToDraw < operationIdOfCutOperation)
                                        {
                                            target.AddDataElement(beam.Value as CI.DataModel.IModelItem);
                                            cache.Add(beam.Value as CI.DataModel.IModelItem);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With an operation selected, all other non-primary beam types are
                            // drawn without further checks.
                            target.AddDataElement(beam.Value as CI.DataModel.IModelItem);
                            cache.Add(beam.Value as CI.DataModel.IModelItem);
                        }
                    }
                    // Always draw anything else beside operations
                    else if (beam.Value.BeamType != SyneLin.Connections.Model.BeamType.Operation)
                    {
                        target.AddDataElement(beam.Value as CI.DataModel.IModelItem);
                        cache.Add(beam.Value as CI.DataModel.IModelItem);
                    }
                }
                else if (beam.Value.BeamType != SyneLin.Connections.Model.BeamType.Operation)
                {
                    target.AddDataElement(beam.Value as CI.DataModel.IModelItem);
                    cache.Add(beam.Value as CI.DataModel.IModelItem);
                }
            }
		}
	}
}
