/*
 * Imports a model from an external link into this DRD editor. ImportModelBimPlus loads the link
 * assembly by name at runtime and passes it the 2D design model, this editor and a 3D presenter.
 * It gets back one data contract and a list of operations. It then copies materials, material
 * data, cross-sections, geometry operations and reinforcement operations into myWsData, giving a
 * new ID to any incoming ID that collides with an existing one and rewriting references through ID
 * maps kept per kind. Materials go first because every later step looks up their new IDs in
 * matIdMap. The records are sorted by kind and Id, handed to the data recorder, and the design is
 * fully regenerated.
 */
using CI.CommonUI.Dialogs.Forms;
using CI.Diagnostics.WPF;
using CI.EyeshotStarter;
using CI.Geometry3D;
using CI.Geometry3DToSceneDrw2DConverters;
using CI.LibrariesPresentation.Manufacturers.Communication;
using CI.Loading;
using CI.Localization;
using CI.Math;
using CI.Math.Units;
using CI.Presentation2D;
using CI.SceneDrw2D;
using SyneLin.WsBasicTypes.Common;
using DRDModeler.Data;
using DRDModeler.DRDPlugIn.Service;
using DRDModeler.DRDPlugIn.Service.Scene3D;
using DRDModeler.DRDPlugIn.Service.Scene3D.Import;
using DRDModeler.Properties;
using SyneLin.CBaseUI;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Service;
using Newtonsoft.Json;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using Button = System.Windows.Forms.Button;
using CBaseUIWPF = CI.ControlLibraryWpfCB.CBaseUIWPF;
using CheckBox = System.Windows.Forms.CheckBox;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using OpeningData = SyneLin.DRDesign.Data.OpeningData;
using Panel = System.Windows.Forms.Panel;
using Point = System.Drawing.Point;
using PointF = System.Drawing.PointF;
using Size = System.Drawing.Size;
using TextBox = System.Windows.Forms.TextBox;
using Unity = CI.Unity.Unity;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {

        /// <summary>
        /// Returns the records added in dependency order, or null when the link returns nothing
        /// usable, when nothing was imported, or when any exception occurs. Only the exception case
        /// shows a message box; the other null cases are silent.
        /// </summary>
        private List<WsDataRecord> ImportModelBimPlus()
        {
            // Everything, including the runtime assembly load and the dynamic call, is inside one
            // try, so a missing assembly, an absent type or an unexpected return type all end in
            // the catch below.
            try
            {
                // The controller gets its own plain viewport. The setup turns reinforcement
                // drawing off and full 3D drawing of 1D members on, and this presenter is the one
                // passed to the link object below.
                Scene3DController controller = new Scene3DController(ViewPortCreator.CreatePlainViewPort());
                var setup = new DRDDrawingSetup();
                setup.ActualMemberPartId = -1;
                setup.DrawReinfocement = false;
                setup.Full3DMember1DDrawing = true;

                var drdModel3dPresenter = controller.BimplusDRDModelPresenter(this, setup);

                string assemblyString = "SyneLin.BimplusLink";
                string className = "SyneLin.BimplusLink.BimPlusLink";

                // The link assembly is loaded by name only at runtime. If it cannot be found,
                // Assembly.Load throws and the catch shows the initialization error.
                Assembly assembly = Assembly.Load(assemblyString);
                // The constructor arguments are matched by position to the three objects in the
                // array. With ignoreCase true, the class name lookup ignores case. If the type is
                // not found, CreateInstance returns null and the dynamic Create call below throws
                // a runtime binder exception.
                var magicObject = assembly.CreateInstance(className, true, BindingFlags.Default, null,
                    new object[] {DRDesignModel2D, this, drdModel3dPresenter}, null, null);

                var result = magicObject as dynamic;
                // Create is bound at runtime. Its result must convert to this exact dictionary
                // type, or the assignment throws and lands in the catch.
                Dictionary<MainDataContract, List<object>> model = result.Create();

                if (model == null)
                    return null;

                // Only the first entry is used. A Dictionary enumerates Keys and Values in the
                // same order, so this contract and this operation list come from the same entry.
                MainDataContract dataContract = model.Keys.FirstOrDefault();
                List<object> operations = model.Values.FirstOrDefault();

                if (dataContract == null || operations == null)
                    return null;

                // Collects one Add record for every item written into myWsData. The records are
                // reordered by kind before they are returned.
                List<WsDataRecord> data = new List<WsDataRecord>();

                #region Import Material

                // The counter for new IDs starts at the highest existing key, or 0 when there are
                // no materials. Incoming IDs are compared with the Id of each existing value, not
                // with the keys.
                int maxMatId = DataWs.Materials.Count > 0 ? DataWs.Materials.Max(i => i.Key) : 0;
                Dictionary<int, int> matIdMap =new Dictionary<int, int>();

                // Example: the existing materials have IDs 1, 2 and 5, so maxMatId is 5. Incoming
                // material 2 collides and becomes 6, and the map gets 2→6. Incoming 9 does not
                // collide and keeps 9 (9→9). maxMatId then rises to 9, so the next collision gets
                // 10.
                foreach (var mat in dataContract.Material)
                {
                    int matId = mat.Value.Id;

                    if (DataWs.Materials.Any(i => i.Value.Id == mat.Value.Id))
                    {
                        matId = ++maxMatId;
                        matIdMap.Add(mat.Value.Id, maxMatId);
                    }
                    else
                        matIdMap.Add(mat.Value.Id, mat.Value.Id);

                    // Raising the counter to an incoming ID that was kept as it is stops a later
                    // collision from being given that same number.
                    if (maxMatId < matId)
                        maxMatId = matId;

                    // The material object itself is renumbered here. The cross-section step relies
                    // on this when it looks materials up by their new Id.
                    mat.Value.Id = matId;
                    myWsData.Materials.Add(mat.Value.Id, mat.Value);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = mat.Value.Id, Value = mat.Value, Type = "Material" });
                }
                
                // Material data uses its own counter, started from the highest existing material
                // data key. No ID map is built for it, so nothing else in this method is rewritten
                // to point at its new IDs.
                maxMatId = DataWs.DRDMaterialData.Count > 0 ? DataWs.DRDMaterialData.Max(i => i.Key) : 0;

                foreach (var mat in dataContract.DRDMaterialData)
                {

                    int matId = mat.Value.Id;

                    if (DataWs.DRDMaterialData.Any(i => i.Value.Id == mat.Value.Id))
                        matId = ++maxMatId;

                    if (maxMatId < matId)
                        maxMatId = matId;

                    // The material references of each material data entry are translated through
                    // matIdMap. IDs without a map entry are dropped. Example: [3, 7] with the map
                    // {3→6} becomes [6].
                    List<int> newMatsId = new List<int>(); 

                    foreach (int matIdLocal in mat.Value.MaterialId)
                    {
                        int matIdNew;
                        if (matIdMap.TryGetValue(matIdLocal, out matIdNew))
                            newMatsId.Add(matIdNew);
                    }

                    mat.Value.MaterialId = newMatsId;
                    mat.Value.Id = matId;
                    myWsData.DRDMaterialData.Add(mat.Value.Id, mat.Value);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = mat.Value.Id, Value = mat.Value, Type = "drdMaterialData" });
                }

                #endregion

                #region Import CrossSection

                // Cross-sections are renumbered the same way as materials. cssIdMap is later used
                // to rewrite the cross-section names of 1D members.
                int maxCssId = DataWs.CrossSections.Count > 0 ? DataWs.CrossSections.Max(i => i.Key) : 0;
                var cssIdMap = new Dictionary<int, int>();
                foreach (var css in dataContract.CrossSection)
                {
                    int cssId = css.Value.Id;

                    if (DataWs.CrossSections.Any(i => i.Value.Id == css.Value.Id))
                    {
                        cssId = ++maxCssId;
                        cssIdMap.Add(css.Value.Id, maxCssId);
                    }
                    else
                        cssIdMap.Add(css.Value.Id, css.Value.Id);

                    if (maxCssId < cssId)
                        maxCssId = cssId;

                    var libItemData = css.Value.ReadData();
                    var cssItem = CssItemFactory.Create(css.Value.LibraryId);
                    var crossSection = cssItem.GetCrossSection(libItemData, cssItem.GetLocalCssFactory(), null, css.Value.Id);

                    var matTable = new GALVENO.StructModel.Sync.MaterialContainerConversionTable();
                    var materialDict = new Dictionary<int, MaterialData>();

                    foreach (var cssComponent in crossSection.Components.Items)
                    {
                        // The lookup key is the component material Id plus 10000. For example,
                        // component material 3 is looked up as 10003. Components without a match
                        // keep their material and are left out of both collections.
                        if (matIdMap.TryGetValue(cssComponent.Material.Id + 10000, out var newId))
                        {
                            cssComponent.Material.Id = newId;
                            matTable.AddMaterialPair(cssComponent.Material, newId);

                            materialDict.Add(newId, dataContract.Material.FirstOrDefault(i => i.Value.Id == newId).Value);
                        }

                        dataContract.Material.FirstOrDefault().Value.ReadData();
                    }

                    crossSection.Id = cssId;
                    var css3DPresentation = new KeyValuePair<int, GALVENO.StructModel.Libraries.CrossSection.ICrossSection>(crossSection.Id, crossSection);

                    // The converter fills this dictionary, and only its first entry is stored and
                    // recorded. The stored Id is the one set on the converted data, not the loop's
                    // cssId.
                    var wsCStCss = new Dictionary<int, CrossSectionData>();
                    WsSMMaterialCSSConverter.CreateCrossSection(css3DPresentation, matTable, materialDict, wsCStCss, string.Empty);

                    myWsData.CrossSections.Add(wsCStCss.FirstOrDefault().Value.Id, wsCStCss.FirstOrDefault().Value);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = wsCStCss.FirstOrDefault().Value.Id, Value = wsCStCss.FirstOrDefault().Value, Type = "drdCss" });
                }

                #endregion

                #region Import Geom

                // One counter and one ID map serve all seven geometry loops. The order of the
                // loops decides which IDs are already in geomIdMap when a later kind rewrites its
                // master path.
                int maxGeomId = DataWs.Geometry.Count > 0 ? DataWs.Geometry.Max(i => i.Key) : 0;
                Dictionary<int, int> geomIdMap = new Dictionary<int, int>();

                // Every geometry loop follows the same steps. It renumbers the operation through
                // GetID, creates the library item for the kind's command, rewrites path references
                // through the ID maps, converts with FromDRD, and wraps the result in a GeomData
                // under the new Id.
                foreach (var operation in operations.OfType<SyneLin.DRDesign.Data.Member1DData>().ToList())
                {
                    // GetID receives the counter by ref, so each call can advance it for the next
                    // operation. The new ID is set before FromDRD so the conversion sees it.
                    operation.OperationId = GetID(operation.OperationId, ref maxGeomId, geomIdMap, true);

                    var libItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateMember1DCommandGuid);

                    operation.MasterMemberPath       = GetMasterComponentString(geomIdMap, operation.MasterMemberPath);
                    // A 1D member refers to cross-sections, so both its cross-section name and its
                    // haunch cross-section name go through cssIdMap rather than matIdMap.
                    operation.CrossSectionName       = GetMaterialPathString(cssIdMap, operation.CrossSectionName);
                    operation.HaunchCrossSectionName = GetMaterialPathString(cssIdMap, operation.HaunchCrossSectionName);

                    var libdata = libItem.FromDRD(operation, this);

                    var drdGeom = new GeomData
                    {
                        CommandId = DRDesignCmdTypes.CreateMember1DCommandGuid,
                        Id = operation.OperationId,
                        Data = libdata,
                        Name = operation.Name
                    };

                    // The final Id and the converted data are passed back to the library item
                    // before the geometry is stored and recorded.
                    libItem.SetOperationID(drdGeom.Id, drdGeom.Data);
                    myWsData.Geometry.Add(drdGeom.Id, drdGeom);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = drdGeom.Id, Value = drdGeom, Type = "drdGeom" });
                }

                foreach (var operation in operations.OfType<SyneLin.DRDesign.Data.WallData>().ToList())
                {
                    operation.OperationId = GetID(operation.OperationId, ref maxGeomId, geomIdMap, true);

                    var libItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateWallCommandGuid);

                    operation.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.MasterComponentPath);
                    operation.MaterialPath = GetMaterialPathString(matIdMap, operation.MaterialName);

                    var libdata = libItem.FromDRD(operation, this);

                    var drdGeom = new GeomData
                    {
                        CommandId = DRDesignCmdTypes.CreateWallCommandGuid,
                        Id = operation.OperationId,
                        Data = libdata,
                        Name = operation.Name
                    };

                    libItem.SetOperationID(drdGeom.Id, drdGeom.Data);
                    myWsData.Geometry.Add(drdGeom.Id, drdGeom);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = drdGeom.Id, Value = drdGeom, Type = "drdGeom" });
                }

                foreach (var operation in operations.OfType<SyneLin.DRDesign.Data.DiaphragmData>().ToList())
                {
                    operation.OperationId = GetID(operation.OperationId, ref maxGeomId, geomIdMap, true);

                    var libItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateDiaphragmCommandGuid);

                    operation.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.MasterComponentPath);
                    operation.MaterialPath = GetMaterialPathString(matIdMap, operation.MaterialName);

                    var libdata = libItem.FromDRD(operation, this);

                    var drdGeom = new GeomData
                    {
                        CommandId = DRDesignCmdTypes.CreateDiaphragmCommandGuid,
                        Id = operation.OperationId,
                        Data = libdata,
                        Name = operation.Name
                    };

                    libItem.SetOperationID(drdGeom.Id, drdGeom.Data);
                    myWsData.Geometry.Add(drdGeom.Id, drdGeom);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = drdGeom.Id, Value = drdGeom, Type = "drdGeom" });
                }

                // Openings, dapped ends and fixing devices have no material reference, so only
                // their master path is rewritten.
                foreach (var operation in operations.OfType<SyneLin.DRDesign.Data.OpeningData>().ToList())
                {
                    operation.OperationId = GetID(operation.OperationId, ref maxGeomId, geomIdMap, true);

                    var libItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateOpeningCommandGuid);

                    operation.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.MasterComponentPath);

                    var libdata = libItem.FromDRD(operation, this);

                    var drdGeom = new GeomData
                    {
                        CommandId = DRDesignCmdTypes.CreateOpeningCommandGuid,
                        Id = operation.OperationId,
                        Data = libdata,
                        Name = operation.Name
                    };

                    libItem.SetOperationID(drdGeom.Id, drdGeom.Data);
                    myWsData.Geometry.Add(drdGeom.Id, drdGeom);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = drdGeom.Id, Value = drdGeom, Type = "drdGeom" });
                }

                foreach (var operation in operations.OfType<SyneLin.DRDesign.Data.DappedEndData>().ToList())
                {
                    operation.OperationId = GetID(operation.OperationId, ref maxGeomId, geomIdMap, true);

                    var libItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateDappedEndCommandGuid);

                    operation.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.MasterComponentPath);

                    var libdata = libItem.FromDRD(operation, this);

                    var drdGeom = new GeomData
                    {
                        CommandId = DRDesignCmdTypes.CreateDappedEndCommandGuid,
                        Id = operation.OperationId,
                        Data = libdata,
                        Name = operation.Name
                    };

                    libItem.SetOperationID(drdGeom.Id, drdGeom.Data);
                    myWsData.Geometry.Add(drdGeom.Id, drdGeom);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = drdGeom.Id, Value = drdGeom, Type = "drdGeom" });
                }

                foreach (var operation in operations.OfType<SyneLin.DRDesign.Data.FixingDeviceData>().ToList())
                {
                    operation.OperationId = GetID(operation.OperationId, ref maxGeomId, geomIdMap, true);

                    var libItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateFixingDeviceCommandGuid);

                    operation.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.MasterComponentPath);

                    var libdata = libItem.FromDRD(operation, this);

                    var drdGeom = new GeomData
                    {
                        CommandId = DRDesignCmdTypes.CreateFixingDeviceCommandGuid,
                        Id = operation.OperationId,
                        Data = libdata,
                        Name = operation.Name
                    };

                    libItem.SetOperationID(drdGeom.Id, drdGeom.Data);
                    myWsData.Geometry.Add(drdGeom.Id, drdGeom);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = drdGeom.Id, Value = drdGeom, Type = "drdGeom" });

                }

                foreach (var operation in operations.OfType<SyneLin.DRDesign.Data.HangingData>().ToList())
                {
                    operation.OperationId = GetID(operation.OperationId, ref maxGeomId, geomIdMap, true);

                    var libItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateHangingCommandGuid);

                    operation.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.MasterComponentPath);
                    operation.MaterialName = GetMaterialPathString(matIdMap, operation.MaterialName);

                    var libdata = libItem.FromDRD(operation, this);

                    var drdGeom = new GeomData
                    {
                        CommandId = DRDesignCmdTypes.CreateHangingCommandGuid,
                        Id = operation.OperationId,
                        Data = libdata,
                        Name = operation.Name
                    };

                    libItem.SetOperationID(drdGeom.Id, drdGeom.Data);
                    myWsData.Geometry.Add(drdGeom.Id, drdGeom);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = drdGeom.Id, Value = drdGeom, Type = "drdGeom" });
                }

                #endregion

                #region Import Reinforcement

                // Reinforcement has its own counter and map, and GetID is called with false.
                // reinfIdMap is used only inside GetID, while the master paths of reinforcement
                // still go through geomIdMap.
                int maxReinfId = DataWs.Reinforcements.Count > 0 ? DataWs.Reinforcements.Max(i => i.Key) : 0;
                var reinfIdMap = new Dictionary<int, int>();
                foreach (var operation in operations.OfType<SyneLin.DRDesign.Data.InclinedReinfBarData>().ToList())
                {
                    operation.OperationId = GetID(operation.OperationId, ref maxReinfId, reinfIdMap, false);

                    var libItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateInclinedReinfBarCommandGuid);

                    // Master paths of reinforcement items point at geometry and are rewritten
                    // through geomIdMap.
                    operation.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.MasterComponentPath);
                    operation.MasterDappedEndPath = GetMasterComponentString(geomIdMap, operation.MasterDappedEndPath);
                    operation.MasterOpeningPath = GetMasterComponentString(geomIdMap, operation.MasterOpeningPath);
                    operation.MaterialName = GetMaterialPathString(matIdMap, operation.MaterialName);

                    var libdata = libItem.FromDRD(operation, this);

                    var drdReinforData = new ReinforData
                    {
                        CommandId = DRDesignCmdTypes.CreateInclinedReinfBarCommandGuid,
                        Id = operation.OperationId,
                        Data = libdata,
                        Name = operation.Name
                    };

                    libItem.SetOperationID(drdReinforData.Id, drdReinforData.Data);
                    myWsData.Reinforcements.Add(drdReinforData.Id, drdReinforData);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = drdReinforData.Id, Value = drdReinforData, Type = "drdReinforcement" });

                }

                foreach (var operation in operations.OfType<SyneLin.DRDesign.Data.ReinforcementNetData>().ToList())
                {
                    operation.OperationId = GetID(operation.OperationId, ref maxReinfId, reinfIdMap, false);

                    var libItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateReinforcementNetWholeWallCommandGuid);

                    operation.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.MasterComponentPath);
                    operation.MaterialName = GetMaterialPathString(matIdMap, operation.MaterialName);

                    var libdata = libItem.FromDRD(operation, this);

                    var drdReinforData = new ReinforData
                    {
                        CommandId = DRDesignCmdTypes.CreateReinforcementNetWholeWallCommandGuid,
                        Id = operation.OperationId,
                        Data = libdata,
                        Name = operation.Name
                    };

                    libItem.SetOperationID(drdReinforData.Id, drdReinforData.Data);
                    myWsData.Reinforcements.Add(drdReinforData.Id, drdReinforData);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = drdReinforData.Id, Value = drdReinforData, Type = "drdReinforcement" });
                }

                foreach (var operation in operations.OfType<SyneLin.DRDesign.Data.GroupReinfBarsData>().ToList())
                {
                    operation.OperationId = GetID(operation.OperationId, ref maxReinfId, reinfIdMap, false);

                    var libItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateGroupReinfBarsCommandGuid);

                    // A group of bars keeps master paths in four nested input objects, and each is
                    // rewritten. If any of those objects is null, the access throws and the whole
                    // import ends in the catch.
                    operation.ReinforcementBar.PolyLineOnEdgesInputData.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.ReinforcementBar.PolyLineOnEdgesInputData.MasterComponentPath);
                    operation.ReinforcementBar.LineVertexesInputData.LineBegPoint.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.ReinforcementBar.LineVertexesInputData.LineBegPoint.MasterComponentPath);
                    operation.ReinforcementBar.LineVertexesInputData.LineEndPoint.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.ReinforcementBar.LineVertexesInputData.LineEndPoint.MasterComponentPath);
                    operation.ReinforcementBar.LineOnEdgeInputData.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.ReinforcementBar.LineOnEdgeInputData.MasterComponentPath);
                    operation.MaterialName = GetMaterialPathString(matIdMap, operation.MaterialName);

                    var libdata = libItem.FromDRD(operation, this);

                    var drdReinforData = new ReinforData
                    {
                        CommandId = DRDesignCmdTypes.CreateGroupReinfBarsCommandGuid,
                        Id = operation.OperationId,
                        Data = libdata,
                        Name = operation.Name
                    };

                    libItem.SetOperationID(drdReinforData.Id, drdReinforData.Data);
                    myWsData.Reinforcements.Add(drdReinforData.Id, drdReinforData);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = drdReinforData.Id, Value = drdReinforData, Type = "drdReinforcement" });

                }

                foreach (var operation in operations.OfType<SyneLin.DRDesign.Data.ReinfAroundDeviceData>().ToList())
                {
                    operation.OperationId = GetID(operation.OperationId, ref maxReinfId, reinfIdMap, false);

                    var libItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateReinfAroundDeviceCommandGuid);

                    // For reinforcement around a device, only the device path and the material are
                    // remapped. The reinforcement around an opening below also rewrites its
                    // component path.
                    operation.MasterDevicePath       = GetMasterComponentString(geomIdMap, operation.MasterDevicePath);
                    operation.MaterialName = GetMaterialPathString(matIdMap, operation.MaterialName);

                    var libdata = libItem.FromDRD(operation, this);

                    var drdReinforData = new ReinforData
                    {
                        CommandId = DRDesignCmdTypes.CreateReinfAroundDeviceCommandGuid,
                        Id = operation.OperationId,
                        Data = libdata,
                        Name = operation.Name
                    };

                    libItem.SetOperationID(drdReinforData.Id, drdReinforData.Data);
                    myWsData.Reinforcements.Add(drdReinforData.Id, drdReinforData);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = drdReinforData.Id, Value = drdReinforData, Type = "drdReinforcement" });

                }

                foreach (var operation in operations.OfType<SyneLin.DRDesign.Data.ReinfAroundOpeningData>().ToList())
                {
                    operation.OperationId = GetID(operation.OperationId, ref maxReinfId, reinfIdMap, false);

                    var libItem = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateReinfAroundOpeningCommandGuid);

                    operation.MasterDevicePath = GetMasterComponentString(geomIdMap, operation.MasterDevicePath);
                    operation.MasterComponentPath = GetMasterComponentString(geomIdMap, operation.MasterComponentPath);
                    operation.MaterialName = GetMaterialPathString(matIdMap, operation.MaterialName);

                    var libdata = libItem.FromDRD(operation, this);

                    var drdReinforData = new ReinforData
                    {
                        CommandId = DRDesignCmdTypes.CreateReinfAroundOpeningCommandGuid,
                        Id = operation.OperationId,
                        Data = libdata,
                        Name = operation.Name
                    };

                    libItem.SetOperationID(drdReinforData.Id, drdReinforData.Data);
                    myWsData.Reinforcements.Add(drdReinforData.Id, drdReinforData);
                    data.Add(new WsDataRecord { Action = WsDataRecordAction.Add, Id = drdReinforData.Id, Value = drdReinforData, Type = "drdReinforcement" });

                }


                #endregion

                // When nothing was imported, no recorder update or regeneration happens, and
                // control falls through to return null.
                if (data.Count > 0)
                {
                    // Records are grouped as materials, material data, cross-sections, geometry
                    // and reinforcement, and each group is sorted by Id. The items that others
                    // refer to after remapping therefore reach the recorder first.
                    List<WsDataRecord> orderedData = new List<WsDataRecord>();
                    orderedData.AddRange(data.Where(i => i.Type == "Material").OrderBy(j => j.Id));
                    orderedData.AddRange(data.Where(i => i.Type == "drdMaterialData").OrderBy(j => j.Id));
                    orderedData.AddRange(data.Where(i => i.Type == "drdCss").OrderBy(j => j.Id));
                    orderedData.AddRange(data.Where(i => i.Type == "drdGeom").OrderBy(j => j.Id));
                    orderedData.AddRange(data.Where(i => i.Type == "drdReinforcement").OrderBy(j => j.Id));

                    // The recorder gets the ordered list before the full regeneration, which runs
                    // on the data already added to myWsData.
                    myWsDataRecorderInfo.DataRecorderUpdate(orderedData);
                    FullRegenerateDRDesign();
                    return orderedData;
                }

            }
            catch (Exception)
            {
                // Every exception type gets the same error text and icon, and the method then
                // returns null.
                System.Windows.MessageBox.Show(Properties.Resources.BimplusInitializationError, PrideZa.Translation.Resources.CommonDictionary_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            return null;
        }

    }
}
