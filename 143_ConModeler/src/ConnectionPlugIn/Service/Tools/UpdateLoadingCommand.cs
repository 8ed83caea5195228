/*
 * Copies each load case into the loading data. Each case gets one load-effect entry, one
 * internal-forces entry per segment force and optional percentage-force entries, and each entry is
 * also logged as an Add record. Force ids come from one counter that starts at 1 and runs across
 * all cases. Percentage entries reuse the ids that the same case's forces took. CanExecute and
 * UpdateLoading both return true.
 */
using CI.Logging;
using GALVENO.StructModel.Relays;
using GALVENO.StructModel;
using GALVENO.StructModel.Entities;
using GALVENO.StructModel.PartModel;
using GALVENO.StructModel.Operations.CssOperations;
using GALVENO.StructModel.Components;
using GALVENO.StructModel.Relationships;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Output;
using GALVENO.UI.Common.SelectionBuilding;
using ConModeler.ConnectionPlugIn.ViewModel;
using GALVENO.UI.PViews.Common;
using ConModeler.ConnectionPlugIn.TypeDefinitions;
using ConModeler.ConnectionPlugIn.ConnectionMenu;
using CM=GALVENO.StructModel;
using CIMath=GALVENO.UI.Common.CIMath;
using System;
using System.Collections.Generic;

using System.Windows;
using ConModeler.Services;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.Data;
using GALVENO.UI.Common.ModeChanges;
using CI.Types.Basic;
using SyneLin.Common;
using SyneLin.WsLibCssService;
using SyneLin.Connections.Data;
using ConModeler.ConnectionPlugIn.LibCommand;
using SyneLin.Connections.Model;
using SyneLin.Connections.Model.Operations;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    public class UpdateLoadingCommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            var loading = parameter as UpdateLoadingCmdParam;
            UpdateLoading(loading);
        }

        public bool UpdateLoading(UpdateLoadingCmdParam loading)
        {
            var data = loading.Data;
            // Counts from 1 on each call and never falls back below an id already given to a
            // force, so force ids are unique within one call.
            int newIdTemp = 1;
            foreach (CalcCaseData load in loading.LoadCases)
            {
                // Name falls back to the id as text when the case name is empty; Description is
                // always the id as text. A null name is not equal to string.Empty, so it is kept
                // as null.
                LoadEffectData loadefect = new LoadEffectData()
                {
                    InternalForces = new System.Collections.Generic.List<int>(),
                    Id = load.Id,
                    Name = load.Name != string.Empty ? load.Name : load.Id.ToString(),
                    Description = load.Id.ToString()
                };
                data.Loads.Add(load.Id, loadefect);

                // Every entry added to data is mirrored as an Add record, in the same order.
                loading.DataRecords.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = load.Id, Value = loadefect, Type = TypeIdent.cnLoads.ToString() });
                // Records where this case's force ids start, so the percentage entries can reuse
                // them.
                var idOffset = newIdTemp;
                foreach (var forcesOnSegment in load.ForcesOnSegments)
                {
                    var forces = new InternalForcesData();
                    forces.Id = newIdTemp;
                    forces.BeamId = forcesOnSegment.BeamSegmentId;
                    forces.LoadId = load.Id;
                    // Position 0 marks the segment start; any other position sets IsBegin to
                    // false.
                    forces.IsBegin = forcesOnSegment.Position == 0;
                    forces.N = forcesOnSegment.N;
                    // The input's Qz and Qy map to Vz and Vy on the stored forces.
                    forces.Vz = forcesOnSegment.Qz;
                    forces.Vy = forcesOnSegment.Qy;
                    forces.My = forcesOnSegment.My;
                    forces.Mz = forcesOnSegment.Mz;
                    forces.Mx = forcesOnSegment.Mx;
                    data.Forces.Add(newIdTemp, forces);
                    loadefect.InternalForces.Add(newIdTemp);

                    loading.DataRecords.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = newIdTemp, Value = forces, Type = TypeIdent.cnIForces.ToString() });
                    newIdTemp++;
                }

                // Example: a first case with 3 forces takes ids 1 to 3, so nextFreeId is 4 and the
                // counter goes back to 1 for its percentage entries.
                var nextFreeId = newIdTemp;
                newIdTemp = idOffset;

                // With a null list the null-conditional comparison is false, so a null list is
                // skipped just like an empty one.
                if (load.ForcesPercentageOnSegments?.Count > 0)
                {
                    foreach (var forcesOnSegment in load.ForcesPercentageOnSegments)
                    {
                        var forcesPercentage = new InternalForcesData();
                        // An existing percentage entry with this id is reused and overwritten
                        // field by field; otherwise a new one is added.
                        if (data.ForcesPercentage.ContainsKey(newIdTemp))
                            forcesPercentage = data.ForcesPercentage[newIdTemp];
                        forcesPercentage.Id = newIdTemp;
                        forcesPercentage.BeamId = forcesOnSegment.BeamSegmentId;
                        forcesPercentage.LoadId = load.Id;
                        forcesPercentage.IsBegin = forcesOnSegment.Position == 0;
                        forcesPercentage.N = forcesOnSegment.N;
                        forcesPercentage.Vz = forcesOnSegment.Qz;
                        forcesPercentage.Vy = forcesOnSegment.Qy;
                        forcesPercentage.My = forcesOnSegment.My;
                        forcesPercentage.Mz = forcesOnSegment.Mz;
                        forcesPercentage.Mx = forcesOnSegment.Mx;
                        if (!data.ForcesPercentage.ContainsKey(newIdTemp))
                            data.ForcesPercentage.Add(newIdTemp, forcesPercentage);
                        else
                            data.ForcesPercentage[newIdTemp] = forcesPercentage;

                        // This is logged as Add even when an existing entry was updated.
                        loading.DataRecords.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = newIdTemp, Value = forcesPercentage, Type = TypeIdent.cnIForcesPercentage.ToString() });
                        newIdTemp++;
                    }
                }

                // Resumes after whichever run went further. With 3 forces and 5 percentage entries
                // the next case starts at 6; with 3 forces and 2 it starts at 4.
                newIdTemp = Math.Max(newIdTemp, nextFreeId);
            }

            return true;
        }
            
    }
}
