/*
 * Copies one connection from an imported project into the target workspace data and returns add
 * and update records for each change it makes. Execute copies header fields, then active beams,
 * active op commands, loads, forces, force percentages and dissipative zones under their original
 * keys. Referenced cross sections, bolt assemblies and materials are matched to workspace items or
 * added under new ids, and the references inside each item's library data are rewritten to those
 * ids. Seismic (max capacity) connections keep the project's materials and bolt assemblies;
 * otherwise the wizard-setting defaults replace them.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Sync;
using ConModeler.Data;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Unity;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    public static class AddConnection
    {
        /// <summary>
        /// This changes DataWs, the selected connection's items and their library data in place.
        /// The returned list keeps the records in the order the changes were made.
        /// </summary>
        public static List<WsDataRecord> Execute(ConnectionDataContract DataWs, DataContract.AddConnectionArg arg, IUnityContainer container)
        {
            ConDataContract conData = arg.Project;
            List<WsDataRecord> addedData = new List<WsDataRecord>();

            // add default material to list
            TestAndAddMaterial(DataWs.Materials, conData.Material, arg.Setting.DefaultSteel.IdMprl, addedData, arg.Setting, false);

            // The default steel is ensured before this check, so even a project without
            // connections can add one material record.
            if (!conData.Connections.Any())
            {
                return addedData;
            }

            // These map project cross-section and bolt assembly ids to workspace ids. A section or
            // assembly used by several beams or commands is then added once, and every reference
            // gets the same new id.
            Dictionary<int, int> cssMap = new Dictionary<int, int>();
            Dictionary<int, int> baMap = new Dictionary<int, int>();
            ConnData data = conData.Connections[arg.ProjectItemID];

            // A max capacity check marks the connection as seismic, which keeps the project's
            // materials and bolt assemblies instead of the defaults.
            bool seismicConnection = data.Header.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity;

            DataWs.HeaderData.AnalysisCheck = data.Header.AnalysisCheck;
            DataWs.HeaderData.Description = arg.Setting.Description;
            DataWs.HeaderData.PercentageLoad = data.Header.PercentageLoad;
            DataWs.HeaderData.CheckEquilibrium = data.Header.CheckEquilibrium;

            // A blank or whitespace-only name in the settings leaves the workspace name as it is.
            if (!string.IsNullOrWhiteSpace(arg.Setting.ConnectionName)) DataWs.HeaderData.Name = arg.Setting.ConnectionName; 

            // The header is recorded as an update under id 1 because its fields were written into
            // the existing HeaderData object.
            addedData.Add(new WsDataRecord { Action = WsDataRecordAction.Update, Id = 1, Value = DataWs.HeaderData, Type = TypeIdent.cnHeader.ToString() });
            // The ids of deactivated beams are collected so that op commands selecting any of them
            // can be dropped below.
            List<int> deactivBeam = new List<int>();
            // add beams
            foreach (var beam in data.Beams)
            {
                if (beam.Value.Deactive)
                {
                    deactivBeam.Add(beam.Value.Id);
                    continue;
                }

					SyneLin.WsLib.LibItemData libData = beam.Value.Data;
                // Beam library data holds its cross-section property under key 1. The section is
                // added or reused, and the beam's reference is rewritten to the workspace id
                // before the beam is stored.
                TestAndAddCrossSection(DataWs, conData, arg.Setting, addedData, cssMap, libData, 1, seismicConnection);

                DataWs.Beams.Add(beam.Key, beam.Value);
                addedData.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = beam.Key, Value = beam.Value, Type = TypeIdent.cnBeam.ToString() });
            }

            // add op commands
            foreach (var opCommand in data.OpCommands)
            {
                if (opCommand.Value.IsActive == false) continue;

                bool isDeactived = false;
                // Each XmlObject record is dispatched by its type name. Property objects are read,
                // edited and written back under the same key, so the stored command refers to
                // workspace ids.
                foreach (var rec in opCommand.Value.Data.Data) {
                    if (rec.Value.TypeValue == TypeValue.XmlObject && rec.Value.Type == nameof(SelectOpCmdProp)) {
                        SelectOpCmdProp selProp = opCommand.Value.Data.ReadObject<SelectOpCmdProp>(rec.Key);

						// Selecting a deactivated beam stops the scan and discards the whole
						// command.
						if (deactivBeam.Contains(selProp.ActualId)) {
                            isDeactived = true;
                            break;
                        } else continue;
                    } else if (rec.Value.TypeValue == TypeValue.XmlObject && rec.Value.Type == nameof(CssOpCmdProp)) {
                        TestAndAddCrossSection(DataWs, conData, arg.Setting, addedData, cssMap, opCommand.Value.Data, rec.Key,
                            seismicConnection);
                    }
                    else if (rec.Value.TypeValue == TypeValue.XmlObject && rec.Value.Type == nameof(BoltAssemblyOpCmdProp)) {
                        TestAndAddBoltAssembly(DataWs, conData, arg.Setting, addedData, baMap, opCommand.Value.Data, rec.Key, container, seismicConnection);
                    }
                    else if (rec.Value.TypeValue == TypeValue.XmlObject && rec.Value.Type == nameof(MatOpCmdProp)) {
                        MatOpCmdProp mat = opCommand.Value.Data.ReadObject<MatOpCmdProp>(rec.Key);
                        // Material references missing from the project stay unchanged. A found
                        // material is replaced by a matching or new workspace material, and MatId
                        // is rewritten only when the id differs.
                        if (conData.Material.TryGetValue(mat.MatId, out var material))
                        {
                            var newMat = TestAndAddMaterial(DataWs.Materials, conData.Material, material.IdMprl, addedData, arg.Setting, seismicConnection);
                            if (newMat.Id != mat.MatId) {
                                mat.MatId = newMat.Id;
                                opCommand.Value.Data.WriteObject(rec.Key, mat);
                            }
                        }
                    }
                    else if (rec.Value.TypeValue == TypeValue.XmlObject && rec.Value.Type == nameof(WeldDataCmdProp))
                    {
                        WeldDataCmdProp weldData = opCommand.Value.Data.ReadObject<WeldDataCmdProp>(rec.Key);
                        // The weld material is always set to the default welding material, for
                        // seismic connections too.
                        weldData.Material = arg.Setting.DefaultWeldingMaterial.IdMprl;
                        opCommand.Value.Data.WriteObject(rec.Key, weldData);
                    }
                }
                if (isDeactived) continue;

                DataWs.OpCommands.Add(opCommand.Key, opCommand.Value);
                addedData.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = opCommand.Key, Value = opCommand.Value, Type = TypeIdent.cnOpCommand.ToString() });
            }

            // add loads
            foreach (var load in data.Loads)
            {
                // Every copied load is made active, whatever its state in the project.
                load.Value.IsActive = true;
                DataWs.Loads.Add(load.Key, load.Value);
                addedData.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = load.Key, Value = load.Value, Type = TypeIdent.cnLoads.ToString() });
            }

            // add internal forces
            foreach (var intForce in data.Forces)
            {
                // Forces, force percentages and dissipative zones are copied under their original
                // keys, with no id remapping or material handling.
                DataWs.Forces.Add(intForce.Key, intForce.Value);
                addedData.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = intForce.Key, Value = intForce.Value, Type = TypeIdent.cnIForces.ToString() });
            }

            // add internal forces percentage
            foreach (var intForce in data.ForcesPercentage)
            {
                DataWs.ForcesPercentage.Add(intForce.Key, intForce.Value);
                addedData.Add(new WsDataRecord
                {
                    Action = WsDataRecordAction.Add,
                    Id = intForce.Key,
                    Value = intForce.Value,
                    Type = TypeIdent.cnIForcesPercentage.ToString()
                });
            }

            // add dissipative items
            foreach (var dissipative in data.DissipativeZones)
            {
                DataWs.DissipativeZones.Add(dissipative.Key, dissipative.Value);
                addedData.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = dissipative.Key, Value = dissipative.Value, Type = TypeIdent.cnDissipativeItem.ToString() });
            }

            return addedData;
        }

        /// <summary>
        /// Resolves the bolt assembly property at baPropID to a workspace assembly and writes that
        /// id back into libData. An id unknown to the project returns early and leaves the property
        /// untouched. Each project id is resolved once per Execute call through baMap.
        /// </summary>
        private static void TestAndAddBoltAssembly(ConnectionDataContract dataWs, ConDataContract conData, DataContract.WizardSettings setting, List<WsDataRecord> ret, Dictionary<int, int> baMap, LibItemData libData, int baPropID, IUnityContainer container, bool seismicConnection)
        {
            BoltAssemblyOpCmdProp baOpCmdProp = libData.ReadObject<BoltAssemblyOpCmdProp>(baPropID);

            if (!conData.BoltAssembly.TryGetValue(baOpCmdProp.Id, out BoltAssemblyData boltAssemblyData)) return;

            if (!baMap.ContainsKey(baOpCmdProp.Id))
            {
                IMaterialContainerConversionTable mcData = new SyneLin.WsLibCssService.Gcss.Service.ConversionTableAdapter(conData.Material);
                // A non-seismic connection replaces the project's assembly with the default
                // assembly, which the helper builds for the design code and the project materials.
                var defData = seismicConnection ? boltAssemblyData : ConnectionModelHelperLite.GetBoltAssemblyData(container, setting.DefaultBoltAssembly, setting.DesignCode, mcData);
                BoltAssemblyData trgBa = null;

                // An existing workspace assembly with the same MprlId is reused instead of adding
                // a copy.
                if (dataWs.BoltAssembly.Any()) trgBa = dataWs.BoltAssembly.Values.FirstOrDefault(ba => ba.MprlId.Equals(defData.MprlId));

                if (trgBa != null)
                {
                    baMap.Add(baOpCmdProp.Id, trgBa.Id);
                }
                else
                {
                    // Materials in the assembly's library data are moved to workspace materials
                    // first, and any renumbered material is written back into defData. For a
                    // seismic connection, defData is the project's own assembly object, so that
                    // object is changed.
                    foreach (var it in defData.LibData.Data)
                    {
                        if (it.Value.TypeValue == TypeValue.XmlObject && it.Value.Type == nameof(MaterialMprlData))
                        {
                            MaterialMprlData mat = defData.LibData.ReadObject<MaterialMprlData>(it.Key);
                            MaterialMprlData newMat = TestAndAddMaterial(dataWs.Materials, conData.Material, mat, ret, setting,seismicConnection);

                            if (newMat.Id != mat.Id)
                                defData.LibData.WriteObject(it.Key, newMat);
                        }
                    }

                    if (dataWs.BoltAssembly.Any()) trgBa = dataWs.BoltAssembly.Values.FirstOrDefault(ba => ba.MprlId.Equals(defData.MprlId));

                    if (trgBa != null)
                        baMap.Add(baOpCmdProp.Id, trgBa.Id);
                    else
                    {
                        int ret0 = AddBoltAssembly(dataWs.BoltAssembly, defData, ret, setting);
                        baMap.Add(baOpCmdProp.Id, ret0);
                    }
                }
            }

            int id = baMap[baOpCmdProp.Id];
            baOpCmdProp.Id = id;
            libData.WriteObject(baPropID, baOpCmdProp);
        }

        /// <summary>
        /// Resolves the cross-section property at cssOpCmdPropID to a workspace section and writes
        /// the new id back. An id unknown to the project returns without change. The material pass
        /// runs on the clone, not on the project section.
        /// </summary>
        private static void TestAndAddCrossSection(ConnectionDataContract DataWs, ConDataContract conData, DataContract.WizardSettings setting, List<WsDataRecord> ret, Dictionary<int, int> cssMap, LibItemData libData, int cssOpCmdPropID, bool seismicConnection)
        {
            CssOpCmdProp cssPro = libData.ReadObject<CssOpCmdProp>(cssOpCmdPropID);
            if (!conData.CrossSection.TryGetValue(cssPro.CssId, out CrossSectionData css)) return;

            CrossSectionData tmpSec = css.Clone();

            // This pass runs on every call, even when cssMap already holds the section id.
            foreach (var it in tmpSec.LibData.Data)
            {
                if (it.Value.TypeValue == TypeValue.XmlObject && it.Value.Type == nameof(MaterialMprlData))
                {
                    MaterialMprlData mat = tmpSec.LibData.ReadObject<MaterialMprlData>(it.Key);
                    MaterialMprlData newMat = TestAndAddMaterial(DataWs.Materials, conData.Material, mat, ret, setting, seismicConnection);

                    if (newMat.Id != mat.Id)
                        tmpSec.LibData.WriteObject(it.Key, newMat);
                }
            }

            // Only the first reference to a project section adds the clone; later references reuse
            // its id.
            if (!cssMap.ContainsKey(cssPro.CssId))
            {
                int id0 = AddCrossSection(DataWs.CrossSections, tmpSec, ret);
                cssMap.Add(cssPro.CssId, id0);
            }

            int id = cssMap[cssPro.CssId];
            cssPro.CssId = id;
            libData.WriteObject(cssOpCmdPropID, cssPro);
        }

        /// <summary>
        /// Returns the workspace material identity for the given material, adding a clone when no
        /// workspace material compares equal. A material with Id 0 is wrapped as new material data;
        /// any other id is looked up in sourceList. A new id is one above the largest key, or 1 for
        /// an empty target; for example, keys 1 and 3 give 4.
        /// </summary>
        private static MaterialMprlData TestAndAddMaterial(Dictionary<int, MaterialData> targetList, IDictionary<int, MaterialData> sourceList, MaterialMprlData material, List<WsDataRecord> recorder, DataContract.WizardSettings setting, bool seismicConnection)
        {
            int id = 1;

            MaterialData srcMat = null;
            if (material.Id == 0)
            {
                srcMat = new MaterialData { IdMprl = material };
            }
            else
            {
                srcMat = sourceList[material.Id];
            }

            // For a non-seismic connection, steel, concrete and weld materials become the
            // defaults, so many project steels collapse into one workspace steel.
            MaterialData defMat = GetDefaultMaterial(srcMat, setting, seismicConnection);

            if (targetList.Any())
            {
                // When a match is found, its existing IdMprl is returned, and its Id is the
                // workspace key that callers write back.
                MaterialData trgMat = targetList.Values.FirstOrDefault(mat => MaterialMprlData.IsEqual(mat.IdMprl, defMat.IdMprl, false));
                if (trgMat != null)
                {
                    return trgMat.IdMprl;
                }

                id = targetList.Keys.Max() + 1;
            }

            MaterialData newMat = defMat.Clone() as MaterialData;

            // Id and IdMprl.Id both take the new key, so the dictionary key, the material and its
            // identity agree.
            newMat.Id = id;
            newMat.IdMprl.Id = id;

            targetList.Add(id, newMat);
            recorder.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = id, Value = newMat, Type = TypeIdent.Material.ToString() });

            return newMat.IdMprl;
        }

        private static MaterialData GetDefaultMaterial(MaterialData srcMat, DataContract.WizardSettings setting, bool seismicConnection)
        {
            if (seismicConnection) return srcMat;
            switch (srcMat.IdMprl.Type)
            {
            case MaterialType.Steel:   return setting.DefaultSteel;
            case MaterialType.Concrete: return setting.DefaultConcrete;
            case MaterialType.Weld: return setting.DefaultWeldingMaterial;
            default: return srcMat;
            }
        }

        /// <summary>
        /// Stores a clone of css under the largest key plus one, or under 1 when the target is
        /// empty, records the add and returns the id.
        /// </summary>
        private static int AddCrossSection(Dictionary<int, CrossSectionData> targetList, CrossSectionData css, List<WsDataRecord> recorder)
        {
            int id = 1;

            if (targetList.Any()) id = targetList.Keys.Max() + 1;

            CrossSectionData newCss = css.Clone();

            newCss.Id = id;

            targetList.Add(id, newCss);
            recorder.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = id, Value = newCss, Type = TypeIdent.cnCss.ToString() });

            return id;
        }

        /// <summary>
        /// Numbers bolt assemblies the same way AddCrossSection numbers sections, storing a clone
        /// and returning its new id.
        /// </summary>
        private static int AddBoltAssembly(Dictionary<int, BoltAssemblyData> targetList, BoltAssemblyData ba, List<WsDataRecord> recorder, DataContract.WizardSettings setting)
        {
            int id = 1;

            if (targetList.Any()) id = targetList.Keys.Max() + 1;

            BoltAssemblyData newIt = ba.Clone() as BoltAssemblyData;
            newIt.Id = id;

            targetList.Add(id, newIt);
            recorder.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = id, Value = newIt, Type = TypeIdent.cnBoltAssembly.ToString() });

            return id;
        }
    }
}
