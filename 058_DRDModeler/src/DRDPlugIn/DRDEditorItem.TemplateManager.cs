/*
 * Finds the load cases, internal forces and load impulses that depend on chosen geometry items. It
 * also picks a support to reconnect internal forces to, builds and stores design and reinforcement
 * templates, and answers two scripting queries about model parts. The dependency lookup walks
 * every load case in the workspace data. It matches forces by beam id or master component id, and
 * matches impulses by the owner id parsed from their master paths. Both template methods pass a
 * factory-built template to CreateReinfTemplateBase. That method either returns the template as
 * XML text, or writes a temporary folder holding the template file and a thumbnail, hands the file
 * to a template provider and then deletes the folder. GetTemplateProvider resolves the provider
 * from the owner's container only when the provider assembly sits in the application base
 * directory.
 */
using System;
using System.Windows;
using SyneLin.WsBaseCore;
using SyneLin.WsBase;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using SyneLin.WsBasicTypes;
using System.Xml;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.ConcreteBuilder;
using GALVENO.Presenter;
using SyneLin.WsLibCssSolver;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignDRModel2DClearSript;
using PrideZa.ResultsComponents;
using SyneLin.WsBaseCore.OperationsResults;
using Unity;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// DRDesign editor item
    /// </summary>
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        #region dependent list of loadcases

        /// <summary>
        /// For every checked geometry id, collects the distinct load-case ids (as IntParam) that
        /// hold an internal force or load impulse tied to that item. Through dependLoads it returns
        /// the distinct force ids under drdIForces and the impulse ids under drdLoadImpulses.
        /// Example: checked beam 7 and load case 3 holding force 12 with BeamId 7 give [3] and
        /// {drdIForces: [12]}.
        /// </summary>
        private List<SyneLin.WsLib.IntParam> GetDependentLoadCasesOnGeomObject(List<SyneLin.WsLib.IntParam> checkedItemIds, out IDictionary<TypeIdent, IList<int>> dependLoads)
        {
            // The out parameter must be assigned on every path, so the early null return also
            // leaves dependLoads null.
            dependLoads = null;

            // Missing workspace data, geometry or reinforcements gives null for both outputs
            // rather than empty collections.
            if (myWsData == null || myWsData.Geometry == null || myWsData.Reinforcements == null)
            {
                return null;
            }

            // These lists are shared across all checked items, so an id reached through two items
            // is recorded once, in order of first discovery.
            dependLoads = new Dictionary<TypeIdent, IList<int>>();
            List<int> usedForceIds = new List<int>();
            List<int> usedImpulseIds = new List<int>();
            List<IntParam> usedLoadcases = new List<IntParam>();
            foreach (IntParam checkedItemId in checkedItemIds)
            {
                // A checked id with no matching geometry record is skipped without error.
                GeomData checkedGeom = myWsData.Geometry.Values.FirstOrDefault(data => data.Id == checkedItemId.Value);
                if (checkedGeom != null)
                {
                    {
                        // 1D members match forces by BeamId here. The same command id also appears
                        // in the next condition, so members are matched a second time by
                        // MasterComponentId and by impulse paths.
                        if (checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)
                        {
                            foreach (var item in myWsData.Loads.Values)
                            {
                                foreach (var forceId in item.InternalForces)
                                {
                                    InternalForcesData data;
                                    // A force id listed in a load case but absent from Forces is
                                    // ignored.
                                    if (myWsData.Forces.TryGetValue(forceId, out data) && data.BeamId == checkedItemId.Value)
                                    {
                                        // The linear Any checks keep each list free of duplicates,
                                        // at a cost that grows with list length.
                                        if (!usedForceIds.Any(i => i == forceId))
                                        {
                                            usedForceIds.Add(forceId);
                                        }
                                        if (!usedLoadcases.Any(l => l.Value == item.Id))
                                        {
                                            usedLoadcases.Add(new IntParam() { Value = item.Id });
                                        }
                                    }
                                }
                            }


                        }

                        // Component kinds that can own load impulses or internal forces. Each
                        // impulse in every load case is tested against the checked item below.
                        if (checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 ||
                            checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0 ||
                            checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0 ||
                            checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0 ||
                            checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreateRectBearingPlateCommandGuid) == 0 ||
                            checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreateHangingCommandGuid) == 0 ||
                            checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreateFixingDeviceCommandGuid) == 0 ||
                            checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid) == 0)
                        {
                            foreach (var item in myWsData.Loads.Values)
                            {
                                foreach (var impulseId in item.LoadImpulses)
                                {

                                    LoadImpulseData loadImpulseData;
                                    // An impulse id listed in a load case but missing from
                                    // LoadImpulses is skipped.
                                    if (myWsData.LoadImpulses.TryGetValue(impulseId, out loadImpulseData))
                                    {

                                        // Turns the stored impulse payload into typed command
                                        // data, using the factory type for the impulse's command
                                        // id. The casts below give null when the type differs,
                                        // which leaves the impulse not dependent.
                                        DRDesignCmdData commandData = myOwner.LibDataFactory.CreateType(loadImpulseData.CommandId).ToDRD(loadImpulseData.Data);

                                        // Impulse kinds other than point, line and surface loads
                                        // keep this false and are never collected.
                                        bool isDependentImpulse = false;

                                        // For point loads, a device path takes precedence over a
                                        // component path. Each device kind parses its own
                                        // operation id from the path and compares it with the
                                        // checked id.
                                        if (loadImpulseData.CommandId.CompareTo(DRDesignCmdTypes.CreatePointLoadCommandGuid) == 0)
                                        {
                                            PointLoadData pointData = commandData as PointLoadData;
                                            if (pointData != null)
                                            {
                                                if (!string.IsNullOrEmpty(pointData.MasterDevicePath))
                                                {
                                                    if (DRDesignTemplatesTools.IsHangingByOperationArg(pointData.MasterDevicePath))
                                                    {
                                                        isDependentImpulse = DRDesignTemplatesTools.ParseHangingOperationId(pointData.MasterDevicePath) == checkedItemId.Value;
                                                    }
                                                    else if (DRDesignTemplatesTools.IsBearingPlateByOperationArg(pointData.MasterDevicePath))
                                                    {
                                                        isDependentImpulse = DRDesignTemplatesTools.ParseBearingPlateOperationId(pointData.MasterDevicePath) == checkedItemId.Value;
                                                    }
                                                    else if (DRDesignTemplatesTools.IsFixingDeviceByOperationArg(pointData.MasterDevicePath))
                                                    {
                                                        isDependentImpulse = DRDesignTemplatesTools.ParseFixingDeviceOperationId(pointData.MasterDevicePath) == checkedItemId.Value;
                                                    }
                                                    else if (DRDesignTemplatesTools.IsPartiallyLoadedAreaByOperationArg(pointData.MasterDevicePath))
                                                    {
                                                        isDependentImpulse = DRDesignTemplatesTools.ParsePartiallyLoadedAreaOperationId(pointData.MasterDevicePath) == checkedItemId.Value;
                                                    }
                                                    else
                                                    {
                                                        throw new NotImplementedException("GetDependentLoadCasesOnGeomObject");
                                                    }
                                                }
                                                else if (!string.IsNullOrEmpty(pointData.MasterComponentPath))
                                                {
                                                    isDependentImpulse = DRDesignTemplatesTools.ParseWallOperationId(pointData.MasterComponentPath) == checkedItemId.Value;
                                                }
                                            }
                                        }
                                        else if (loadImpulseData.CommandId.CompareTo(DRDesignCmdTypes.CreateLineLoadCommandGuid) == 0)
                                        {
                                            LineLoadData data = commandData as LineLoadData;
                                            if (data != null && !string.IsNullOrEmpty(data.MasterComponentPath))
                                            {
                                                isDependentImpulse = DRDesignTemplatesTools.ParseWallOperationId(data.MasterComponentPath) == checkedItemId.Value;
                                            }
                                        }
                                        else if (loadImpulseData.CommandId.CompareTo(DRDesignCmdTypes.CreateSurfaceLoadCommandGuid) == 0)
                                        {
                                            SurfaceLoadData data = commandData as SurfaceLoadData;
                                            if (data != null)
                                            {
                                                // A surface load with a component path depends on
                                                // that component.
                                                if (!string.IsNullOrEmpty(data.MasterComponentPath))
                                                {
                                                    isDependentImpulse = DRDesignTemplatesTools.ParseWallOperationId(data.MasterComponentPath) == checkedItemId.Value;
                                                }
                                                else
                                                {
                                                    // Without a component path, a surface load counts as
                                                    // dependent when any frame joint lists the checked
                                                    // item in SelectedItems. The test does not look at
                                                    // the load's own data, so every such surface load in
                                                    // the loop is collected.
                                                    isDependentImpulse = myWsData.Geometry.Values.Any(data2 => data2.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0 && data2.SelectedItems != null && data2.SelectedItems.Any(p => p == checkedItemId.Value));
                                                }

                                            }
                                        }


                                        // The impulse id and its load-case id are each recorded
                                        // once.
                                        if (isDependentImpulse)
                                        {
                                            if (!usedImpulseIds.Any(i => i == impulseId))
                                            {
                                                usedImpulseIds.Add(impulseId);
                                            }
                                            if (!usedLoadcases.Any(l => l.Value == item.Id))
                                            {
                                                usedLoadcases.Add(new IntParam() { Value = item.Id });
                                            }
                                        }
                                    }
                                }

                                // Forces of these component kinds are matched through
                                // MasterComponentId, the same way as supports below.
                                foreach (var forceId in item.InternalForces)
                                {
                                    InternalForcesData data;
                                    if (myWsData.Forces.TryGetValue(forceId, out data) &&
                                        data.MasterComponentId == checkedItemId.Value)
                                    {
                                        if (!usedForceIds.Any(i => i == forceId))
                                        {
                                            usedForceIds.Add(forceId);
                                        }
                                        if (!usedLoadcases.Any(l => l.Value == item.Id))
                                        {
                                            usedLoadcases.Add(new IntParam() { Value = item.Id });
                                        }
                                    }
                                }
                            }
                        }

                        // Supports take part only through internal forces; their impulses are not
                        // examined.
                        if (checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportCommandGuid) == 0
                            || checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid) == 0
                            || checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreateLineSupportCommandGuid) == 0)
                        {
                            foreach (var item in myWsData.Loads.Values)
                            {
                                foreach (var forceId in item.InternalForces)
                                {
                                    InternalForcesData data;
                                    if (myWsData.Forces.TryGetValue(forceId, out data) && data.MasterComponentId == checkedItemId.Value)
                                    {
                                        if (!usedForceIds.Any(i => i == forceId))
                                        {
                                            usedForceIds.Add(forceId);
                                        }
                                        if (!usedLoadcases.Any(l => l.Value == item.Id))
                                        {
                                            usedLoadcases.Add(new IntParam() { Value = item.Id });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A key is added only for a non-empty list, so callers see an absent key instead of an
            // empty list.
            if (usedForceIds.Count > 0)
            {
                dependLoads.Add(TypeIdent.drdIForces, usedForceIds);
            }
            if (usedImpulseIds.Count > 0)
            {
                dependLoads.Add(TypeIdent.drdLoadImpulses, usedImpulseIds);
            }

            // When data is present but nothing matches, this is an empty list, not null, and
            // dependLoads is an empty dictionary.
            return usedLoadcases;
        }

        #endregion

        #region Reconnect int forces

        /// <summary>
        /// Works only when exactly one item is checked; a null list, an empty list or several ids
        /// give null. For point supports, distributed point supports and hangings, it takes the id
        /// from GetPointSupportOnItemPosition and returns it if it is positive and exists in the
        /// geometry. Every other kind returns null.
        /// </summary>
        public IntParam GetSupportToReconnectIntForces(List<IntParam> checkedItemIds)
        {
            IntParam checkedItemId = (checkedItemIds != null && checkedItemIds.Count == 1) ? checkedItemIds.FirstOrDefault() : null;
            GeomData checkedGeom = checkedItemId != null ? myWsData.Geometry.Values.FirstOrDefault(data => data.Id == checkedItemId.Value) : null;
            if (checkedGeom == null)
            {
                return null;
            }

            if (checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportCommandGuid) == 0 ||
                checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid) == 0 ||
                checkedGeom.CommandId.CompareTo(DRDesignCmdTypes.CreateHangingCommandGuid) == 0)
            {
                int newItemId = GetPointSupportOnItemPosition(checkedGeom.Id);
                // Zero or a negative id means no candidate was found.
                if (newItemId > 0)
                {
                    // The candidate id is looked up again, so an id with no geometry record yields
                    // null instead of a dangling IntParam.
                    GeomData newGeom = myWsData.Geometry.Values.FirstOrDefault(data => data.Id == newItemId);
                    if (newGeom == null)
                    {
                        return null;
                    }
                    return new IntParam() { Value = newGeom.Id };
                }
            }
            return null;
        }
        #endregion


        /// <summary>
        /// Opens the provider's manager window over the main window with three filter requests:
        /// design templates, reinforcement templates and an empty-string request labelled as all
        /// templates. The completion callback does nothing.
        /// </summary>
        public void OpenTemplateManager(bool reinfTemplete)
        {
            SyneLin.Templates.ITemplateProvider templateProvider = GetTemplateProvider();
            List<Tuple<string, SyneLin.Templates.ITemplateRequest>> requests = new List<Tuple<string, SyneLin.Templates.ITemplateRequest>>();
            // "DRDesign" and "DRDReinforcement" are the same strings that CreateTemplate and
            // CreateReinfTemplate store as KeyWord tags in CreateReinfTemplateBase.
            requests.Add(new Tuple<string, SyneLin.Templates.ITemplateRequest>(DRDModeler.Properties.Resources.DRDesignTemplates, new SyneLin.TemplateFileManagerUI.SimpleStringRequest("DRDesign")));
            requests.Add(new Tuple<string, SyneLin.Templates.ITemplateRequest>(DRDModeler.Properties.Resources.DRDesignTemplatesReinf, new SyneLin.TemplateFileManagerUI.SimpleStringRequest("DRDReinforcement")));
            requests.Add(new Tuple<string, SyneLin.Templates.ITemplateRequest>(DRDModeler.Properties.Resources.AllTemplates, new SyneLin.TemplateFileManagerUI.SimpleStringRequest("")));

            templateProvider.BeginOpenTemplateManager(System.Windows.Application.Current.MainWindow, requests,
                iAsyncResult =>
                {

                }, null);
        }

        /// <summary>
        /// Builds a design template from the current design data and 2D model. A null result from
        /// the factory returns null. Otherwise the template is stored or serialized with the
        /// .drdtemp extension and the DRDesign keyword.
        /// </summary>
        public StringParam CreateTemplate(CI.GraphicModel.IViewport viewPort, bool addToTemplateMng, SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting, bool useEyeshot)
        {
            SyneLin.DRDesign.DRDesignTemplateFactory factory = new SyneLin.DRDesign.DRDesignTemplateFactory();
            SyneLin.DRDesign.Data.DRDesignTemplate drdesignTemplate = factory.CreateTemplate(DRDesignOperations.DRDesignData, DRDesignModel2D, 36);
            if (drdesignTemplate == null)
            {
                return null;
            }

            return CreateReinfTemplateBase(viewPort, addToTemplateMng, drdesignTemplate, ".drdtemp", "DRDesign", paletteSetting, useEyeshot);
        }

        /// <summary>
        /// Reinforcement counterpart of CreateTemplate. It uses the factory's reinforcement
        /// template, the .drdreinf extension and the DRDReinforcement keyword.
        /// </summary>
        public StringParam CreateReinfTemplate(CI.GraphicModel.IViewport viewPort, bool addToTemplateMng, SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting, bool useEyeshot)
        {
            SyneLin.DRDesign.DRDesignTemplateFactory factory = new SyneLin.DRDesign.DRDesignTemplateFactory();
            SyneLin.DRDesign.Data.DRDesignTemplate drdesignTemplate = factory.CreateReinfTemplate(DRDesignOperations.DRDesignData, DRDesignModel2D, 36);
            if (drdesignTemplate == null)
            {
                return null;
            }

            return CreateReinfTemplateBase(viewPort, addToTemplateMng, drdesignTemplate, ".drdreinf", "DRDReinforcement", paletteSetting, useEyeshot);
        }

        /// <summary>
        /// Has two outcomes. When addToTemplateMng is true and a provider resolves, the template
        /// goes to the provider and a StringParam with a null Value is returned. Otherwise the
        /// serialized XML is returned as text, so a missing provider silently falls back to the
        /// text path.
        /// </summary>
        public StringParam CreateReinfTemplateBase(CI.GraphicModel.IViewport viewport, bool addToTemplateMng, SyneLin.DRDesign.Data.DRDesignTemplate drdesignTemplate, string templateExt, string taggedAttribute, SyneLin.DRDesignPresenter.PaletteSettingData paletteSetting, bool useEyeshot)
        {
            // The known types from DRDesignRegistration.CommandDataTypes let the serializer write
            // the command-data subtypes held inside the template.
            DataContractSerializer serializer = new DataContractSerializer(typeof(SyneLin.DRDesign.Data.DRDesignTemplate), DRDesignRegistration.CommandDataTypes);
            // CloseOutput false leaves the file stream to its own using block. The same settings
            // serve both the file writer and the StringBuilder writer.
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings
            {
                CloseOutput = false,
                Encoding = System.Text.Encoding.Unicode,
                Indent = true,
            };

            SyneLin.Templates.ITemplateProvider templateProvider = addToTemplateMng ? GetTemplateProvider() : null;

            if (templateProvider != null)
            {
                // The temporary folder sits under ProjectPathRoot and is named "Template" plus the
                // first eight characters of TemplateId's string form. string.Format gets no
                // arguments here, so it returns the concatenated text unchanged.
                string tfm = System.IO.Path.Combine(ProjectPathRoot, string.Format("Template" + drdesignTemplate.TemplateId.ToString().Substring(0, 8)));
                try
                {
                    System.IO.Directory.CreateDirectory(tfm);

                    // A fresh Guid names the file, and the thumbnail reuses that base name with
                    // .png, so repeated saves into one folder do not overwrite each other.
                    string templateFileName = Guid.NewGuid() + templateExt;
                    string templateThumbnailFileName = System.IO.Path.ChangeExtension(templateFileName, ".png");

                    string templateFileNamePath = System.IO.Path.Combine(tfm, templateFileName);
                    string templateThumbnailFileNamePath = System.IO.Path.Combine(tfm, templateThumbnailFileName);
                    using (System.IO.FileStream fileStream = new System.IO.FileStream(templateFileNamePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        using (System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(fileStream, settings)) // Template			
                        {
                            serializer.WriteObject(xmlWriter, drdesignTemplate);
                            xmlWriter.Flush();
                        }
                    }

                    // With the Eyeshot viewport, the view is rendered at 1000×1000 and scaled down
                    // to a 400×400 PNG thumbnail.
                    if (useEyeshot)
                    {
                        using (System.IO.FileStream fileStreamTg = new System.IO.FileStream(templateThumbnailFileNamePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                        {
                            using (System.Drawing.Bitmap bitmap = GALVENO.UI.Common.BitmapHelper.ResizeBitmap(viewport.RenderToBitmap(1000, 1000), new System.Drawing.Size(400, 400)))
                            {
                                bitmap.Save(fileStreamTg, System.Drawing.Imaging.ImageFormat.Png);
                            }
                        }
                    }

                    SyneLin.Templates.TemplateFileManifest taggedFile = new SyneLin.Templates.TemplateFileManifest();
                    taggedFile.Description = DRDModeler.Properties.Resources.TemplateDescription;
                    taggedFile.Name = templateFileName;
                    // The manifest keeps the template's bare file name but the thumbnail's full
                    // path inside the temporary folder.
                    taggedFile.ThumbnailFileName = templateThumbnailFileNamePath;
                    // Without Eyeshot, the 2D model is drawn with the grid, input loads, solver
                    // data, LCS, labels and dimension lines switched off and written as a 300×300
                    // PNG. CreateThumbnailFile's bool result is ignored, so a failed thumbnail
                    // does not stop the save.
                    if (useEyeshot == false)
                    {
                        SyneLin.DRDesignPresenter.DRModel2DPresenterSetup presenterSetup = new SyneLin.DRDesignPresenter.DRModel2DPresenterSetup();
                        presenterSetup.DrawGrid = false;
                        presenterSetup.DrawInputLoad = false;
                        presenterSetup.DrawSolverData = false;
                        presenterSetup.ActualItemId = 0;
                        presenterSetup.ActualItemCommandId = Guid.Empty;
                        presenterSetup.DrawActualItem = true;
                        presenterSetup.TypeIdentStr = "";
                        presenterSetup.PaletteSetting = paletteSetting;
                        presenterSetup.DrawLcs = false;
                        presenterSetup.LabelModelItemName = false;
                        presenterSetup.DimensionLinesType = SyneLin.DRDesignPresenter.DimensionLinesType.None;
                        CI.SceneDrw2D.Scene2D scene = SyneLin.DRDesignPresenter.DRModel2DPresenter.DRModel2DScene(DRDesignModel2D, presenterSetup);

                        CreateThumbnailFile(scene, templateThumbnailFileNamePath, 300, 300);
                        taggedFile.ThumbnailFileName = templateThumbnailFileNamePath;
                    }

                    // Two KeyWord tags are stored: the filter keyword passed by the caller, and
                    // "DRDMemberCode_" followed by the template's member model code.
                    taggedFile.TaggedAttributes.Add(new SyneLin.Templates.TaggedAttribute() { Tag = "KeyWord", Value = taggedAttribute });
                    taggedFile.TaggedAttributes.Add(new SyneLin.Templates.TaggedAttribute() { Tag = "KeyWord", Value = "DRDMemberCode_" + drdesignTemplate.DRMemberModelCode.ToString() });

                    // Saves under the last selected template-manager tree item. The callback is
                    // empty, and the call's result is not awaited before the finally block runs.
                    templateProvider.BeginSaveTemplate(taggedFile, templateFileNamePath, this.lastSelectedTMTreeItemID,
                        iAsyncResult =>
                        {

                        }, null);
                }
                catch (Exception)
                {
                    // no error should propagate here, we are skipping
                }
                finally
                {
                    // Removes the temporary folder and all its files whether saving succeeded or
                    // not. Deletion errors are swallowed too.
                    try
                    {
                        if (System.IO.Directory.Exists(tfm))
                        {
                            System.IO.Directory.Delete(tfm, true);
                        }
                    }
                    catch
                    {
                    }
                }

                // A null Value tells the caller the template was handed to the manager rather than
                // returned as text.
                return new StringParam() { Value = null };
            }
            else
            {
                // Text path: the template is serialized into memory and no file or thumbnail is
                // produced.
                StringBuilder result = new StringBuilder();

                using (XmlWriter xmlWriter = XmlWriter.Create(result, settings))
                {
                    serializer.WriteObject(xmlWriter, drdesignTemplate);
                    xmlWriter.Flush();

                    // The flush above completes the XML before ToString. The return inside the
                    // using block still disposes the writer.
                    return new StringParam() { Value = result.ToString() };
                }
            }
        }

        /// <summary>
        /// Renders the scene to PNG in a memory stream at the given width and height, then copies
        /// it to the file, overwriting any existing one. Any exception during rendering or writing
        /// gives false; otherwise it returns true.
        /// </summary>
        private bool CreateThumbnailFile(CI.SceneDrw2D.Scene2D scene, string thumbnailFileName, double width, double height)
        {
            try
            {
                System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                GALVENO.ControlLibraryWpf.PngFromScene2D.Go(scene, null, CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.BottomRightCell, width, height, memoryStream);

                // The stream must be rewound after rendering, or CopyTo would start at the end and
                // copy nothing.
                memoryStream.Position = 0;

                using (System.IO.FileStream fileStream = System.IO.File.Create(thumbnailFileName))
                {
                    memoryStream.CopyTo(fileStream);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Returns null when SyneLin.TemplateFileManagerUI.dll is absent from the application base
        /// directory. Otherwise it resolves the provider type by its assembly-qualified name
        /// through the owner's Unity container. The "as" cast gives null if the resolved object is
        /// not an ITemplateProvider.
        /// </summary>
        private SyneLin.Templates.ITemplateProvider GetTemplateProvider()
        {
            if (!System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"SyneLin.TemplateFileManagerUI.dll")))
                return null;

            Type templateProviderType = Type.GetType("SyneLin.TemplateFileManagerUI.TemplateProvider,SyneLin.TemplateFileManagerUI");

            object o = myOwner.Container.Resolve(templateProviderType);
            return o as SyneLin.Templates.ITemplateProvider;
        }

        #region scripting services

        /// <summary>
        /// Finds the first model part whose operation id, or one of whose wall openings' ids,
        /// equals operationId. It returns -1 when there is no 2D model or no part matches.
        /// </summary>
        public IntParam GetSelectedGeomItemOperationId(IntParam operationId, DoubleParam ptX, DoubleParam ptY)
        {
            if (DRDesignModel2D == null)
                return new IntParam() { Value = -1 };

            SyneLin.DRDesign.MemberPart actPart =
                DRDesignModel2D.Member.Parts.FirstOrDefault(p => p.OperationId == operationId.Value
                                                                 || (p is SyneLin.DRDesign.Wall2D
                                                                     && ((SyneLin.DRDesign.Wall2D)p).Openings.FirstOrDefault(o => o.OperationId == operationId.Value) != null
                                                                     || (p is SyneLin.DRDesign.Wall2D
                                                                         && ((SyneLin.DRDesign.Wall2D)p).Openings.FirstOrDefault(d => d.OperationId == operationId.Value) != null)));
            if (actPart == null)
                return new SyneLin.WsLib.IntParam() { Value = -1 };

            // For a wall, the click point decides between the wall and its openings. The first
            // opening in the wall's group whose outline passes IsPointOnPolyline with 0.01 wins.
            // Example: a click on an edge of opening 9 in wall 5 returns 9.
            if (actPart is SyneLin.DRDesign.Wall2D)
            {
                // A wall that belongs to no group skips the opening test and returns its own id.
                SyneLin.DRDesign.Model2DGroup groupOfOpening = DRDesignModel2D.Member.Groups.FirstOrDefault(g => g.Parts.Contains(actPart));
                if (groupOfOpening != null)
                {
                    var openingsOfGroup = groupOfOpening.GetAttributesOfType<SyneLin.DRDesign.IOpeningParam>();
                    if (openingsOfGroup != null)
                    {
                        System.Windows.Point pt = new System.Windows.Point(ptX.Value, ptY.Value);
                        foreach (SyneLin.DRDesign.IOpeningParam opening in openingsOfGroup)
                        {
                            CI.Geometry2D.IPolyLine2D polyline = SyneLin.DRDesign.Member2DHelper.GetOpeningPolyline(DRDesignModel2D, opening);

                            // segIndex only receives the matched segment index from
                            // IsPointOnPolyline and is not used afterwards.
                            int segIndex = 0;
                            if (polyline != null && CI.Geometry2D.GeomTools2D.IsPointOnPolyline(polyline, pt, ref segIndex, 0.01))
                                return new SyneLin.WsLib.IntParam() { Value = opening.OperationId };
                        }
                    }
                }
            }
            // Non-wall parts, and clicks that hit no opening outline, return the part's own
            // operation id.
            return new SyneLin.WsLib.IntParam() { Value = actPart.OperationId };
        }

        #endregion


        #region scripting services

        /// <summary>
        /// GetCountWallEdges
        /// </summary>
        /// <param name="wallId"></param>
        /// <returns></returns>
        public IntParam GetCountWallEdges(IntParam wallId)
        {
            // Counts the outline segments of the first 2D part whose operation id equals wallId.
            // Any MemberPart2D qualifies, not only walls. A missing model or part gives 0.
            if (DRDesignModel2D != null)
            {
                SyneLin.DRDesign.MemberPart2D part =
                    DRDesignModel2D.Member.Parts.OfType<SyneLin.DRDesign.MemberPart2D>().FirstOrDefault(p => p.OperationId == wallId.Value);
                if (part == null)
                    return new SyneLin.WsLib.IntParam() {Value = 0};
                    
                return new SyneLin.WsLib.IntParam() {Value = part.Geometry.Outline.Segments.Count};
            } 
            return new SyneLin.WsLib.IntParam() { Value = 0 };
        }

        #endregion



        /// <summary>
        /// Passes true as ClearResults' first argument and forwards deleteDesignResult as its
        /// second.
        /// </summary>
        public void DeleteResults(bool deleteDesignResult)
        {
            ClearResults(true, deleteDesignResult);
        }
    }

}
