/*
 * Builds the 3D scene for one connection as web draw data, together with a JSON export of the same
 * connection model. GetSceneData applies the requested units to a process-wide unit controller,
 * makes the requested connection (or the first one) the editor's active item, and derives
 * presenter and drawing settings from the scene's presentation and view types. One group of scene
 * builders then fills a presentation model, either the model parts or the analysis results. Each
 * item in that model is turned into a draw entity and added to DrawData under a selection id.
 * Bolts and anchors of one grid, and result plates of one connected beam, share an id and a
 * colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Media;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.EyeshotAdapter;
using CI.EyeshotAdapter.WebDraw;
using CI.GraphicModel;
using GALVENO.StructModel.Libraries.Material;
using CI.Math;
using GALVENO.Presenter;
using GALVENO.Results.Presenter;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Scene3D;
using ConModeler.Data;
using ConModeler.Modules.ToolsModules;
using SyneLin.Connections.Model;
using SyneLin.Connections.Tools;
using SyneLin.ConnectionPresenter;
using SyneLin.ConnectionPresenter.Presenters;
using SyneLin.ResultsConnectionPresenter;
using SyneLin.ViewPortJs;
using SyneLin.WsBase.DataProvider;
using Unity.Resolution;
using Unity;

namespace ConModeler.DataProviderService
{
    public partial class ConDataProviderService : DataProvider<ConDataContract, ConModel>, IConDataService
    {
        /// <summary>
        /// Gets 3D data for web Eyeshot start
        /// </summary>
        /// <param name="sceneSetup"></param>
        /// <returns></returns>
        public Tuple<DrawData, string> GetSceneData(Guid connectionId, SceneSetup sceneSetup)
        {
            // set current scene Units setting
		    UnitDataControler.Instance.Setting.Default( sceneSetup.Units);
		    // Units are applied to the shared UnitDataControler singleton, so the setting outlives
		    // this call and affects any later use of that controller, not just this scene. Default
		    // must run before AplyUnitsSetting, because the second call reads the Setting the
		    // first one just reset.
		    UnitDataControler.Instance.UnitsData.AplyUnitsSetting(UnitDataControler.Instance.Setting);

		    // The resolved editor is cast with 'as' to the concrete ConnectionEditor, so any other
		    // IConnectionEditor implementation yields null here.
		    var connectionEditor = myContainer.Container.Resolve(typeof(IConnectionEditor)) as ConnectionPlugIn.ConnectionEditor;
		    ConnEditorItem conEditorItem;
		    // Guid.Empty means no connection was chosen, so the first connection in the model's
		    // dictionary is used instead. First() throws InvalidOperationException when the model
		    // holds no connections.
		    if (connectionId == Guid.Empty)
		    {
		        var conn = myModel.Data.Connections.Values.First();
		        // SetActualConnItem makes this connection the editor's active item and returns it;
		        // the 'as' cast leaves null if the result is not a ConnEditorItem.
		        conEditorItem = ConnectionEditorTools.SetActualConnItem(connectionEditor, conn.Header.ConnectionID,  myModel.Data) as ConnEditorItem;
		    }
		    else
		    {
		        conEditorItem = ConnectionEditorTools.SetActualConnItem(connectionEditor, connectionId, myModel.Data) as ConnEditorItem;
		    }
			// Debug.Assert only fires in debug builds; in a release build a null item fails with a
			// NullReferenceException on the next line.
			System.Diagnostics.Debug.Assert(conEditorItem != null, "conEditorItem != null");
			IConnectionModel connModel = conEditorItem.ConnectionModel;

			// Receives every face group produced by the draw loop below and is the first element
			// of the returned tuple.
			DrawData drawData = new DrawData();

            // The view port is handed only to the 3D model presenter built further down.
            var viewPort = new ViewPort();

			// 3d scene settings
			// default settings
			var presenterSetup = new ConnectionPresenterSetup();
			// Fixed default palette: every colour is fully opaque (alpha 255). Load uses FromRgb,
			// which also gives alpha 255. The Members and Load colours are used again in the draw
			// loop for beam axis lines and node loads.
			presenterSetup.PaletteSetting.Members = Color.FromArgb(255, 150, 190, 240);
            presenterSetup.PaletteSetting.Plates  = Color.FromArgb(255, 50, 75, 140);
            presenterSetup.PaletteSetting.Bolts   = Color.FromArgb(255, 255, 210, 0);
            presenterSetup.PaletteSetting.Welds   = Color.FromArgb(255, 255, 210, 0);
            presenterSetup.PaletteSetting.Concrete = Color.FromArgb(255, 180, 180, 180);
            presenterSetup.PaletteSetting.Current = Color.FromArgb(255, 243, 110, 34);
            presenterSetup.PaletteSetting.Load    = Color.FromRgb(9, 255, 0);
            
		    // Solids are switched on only for the Model presentation with the Model view. Model
		    // with Mesh or Result view leaves DrawSolids at its default. Every non-Model
		    // presentation uses a 1D texture instead.
		    if (sceneSetup.scenePresentationType == ScenePresentationType.Model)
		    {
                // model settings
		        if (sceneSetup.sceneViewType == SceneViewType.Model)
		        {
		            presenterSetup.DrawSolids = true;
		        }
		    }
		    else
		    {
		        presenterSetup.UseTexture1D = true;
		    }

		    // Local coordinate systems and loads are hidden in the presenter, while member labels
		    // are shown. Loads are still passed to the drawing setup through DisplayLoad and
		    // AddLoads.
		    presenterSetup.DrawLCS = false;
		    presenterSetup.DrawMemberLabel = true;
                presenterSetup.DrawLoad = false;

            var socketConConverter = new ConnectionExporter();
		    // Exports the connection model to IOM; the JSON that is returned is produced by a
		    // second export further down, not from this value.
		    var iom = socketConConverter.ExportToIOM(connModel);

            // Scene 3D
		    IDataModel drawDataModel = new ConnectionPresentModel();
		    // The presenter is bound to the same drawDataModel that the scene builders fill below.
		    ConnectionModelPresenter3D modelPresenter3D = new ConnectionModelPresenter3D(drawDataModel, viewPort, presenterSetup);


			// Scene3DBuilder configure.
			ConnectionDrawingSetup drawingSetup = new ConnectionDrawingSetup();
		    // The load case chosen by the caller is passed straight to the drawing setup.
		    // SceneAction asks for the whole connection to be shown.
		    drawingSetup.ActualIdLoadCase = sceneSetup.ActualIdLoadCase;
            drawingSetup.SceneAction = eSceneAction.ShowWholeCon;
            drawingSetup.DisplayLoad = true;
		    // In Model presentation, the view type only selects transparency. Example: Mesh makes
		    // everything transparent, and Result makes only concrete transparent. An unlisted view
		    // type keeps the default transparency.
		    if (sceneSetup.scenePresentationType == ScenePresentationType.Model)
		    {
                switch (sceneSetup.sceneViewType)
		        {
                    case SceneViewType.Model:
                        {
                            drawingSetup.Transparency = eConnectionTransparency.NoTransparency;
                            break;
                        }
                    case SceneViewType.Mesh:
                        {
                            drawingSetup.Transparency = eConnectionTransparency.TransparentAll;
                            break;
                        }
                    case SceneViewType.Result:
                        {
                            drawingSetup.Transparency = eConnectionTransparency.TransparentConcrete;
                            break;
                        }
                }

		        drawingSetup.SelectedPresentation = eSelectedPresentation.Model;
		        drawingSetup.DisplayMemberLabel = true;
		        drawingSetup.ActualViewType = TaskIdent.IDDConnectionEditor;
            }
            var ccd = new CheckSetupData();
		    // The result settings apply only outside Model presentation and only when the
		    // connection already has check results. Example: Stresses requested with zero check
		    // results leaves AnalysisResultsReady false. The model builders then run, and
		    // SelectedPresentation stays at its default, because the Model branch above was
		    // skipped.
		    if ((sceneSetup.scenePresentationType != ScenePresentationType.Model)
		        && GetResultDataObj(connectionId).ConnectionCheckRes.Count > 0)
		    {
		        // These defaults apply to every result presentation; the switch below then
		        // overrides the presentation and, for some cases, the node/element mode and mesh
		        // flags.
		        drawingSetup.AnalysisResultsReady = true;
                drawingSetup.ResultNodesElements = eResultNodesElements.RESULT_PLATES;
                drawingSetup.Transparency = eConnectionTransparency.TransparentPointedLoad;
                drawingSetup.DisplayMemberLabel = false;
                drawingSetup.ActualViewType = TaskIdent.IDDConnectionCheckResult;

		        switch (sceneSetup.scenePresentationType)
		        {
                    case ScenePresentationType.Checks:
                        {
                            drawingSetup.SelectedPresentation = eSelectedPresentation.CheckResult;
                            break;
                        }

                    // Equilibrium is the only case that also sets the task id and view type. It
                    // also sets the table on ccd, which LoadResults receives below.
                    case ScenePresentationType.CheckEquilibrium:
                    {
                        drawingSetup.SelectedPresentation = eSelectedPresentation.Equilibrium;
                        drawingSetup.ResultNodesElements = eResultNodesElements.RESULT_NODES;
                        drawingSetup.DrawMesh = sceneSetup.DrawMesh;
                        drawingSetup.AnalysisModelDeformed = sceneSetup.DrawDeformedMesh;
                        drawingSetup.ActualTaskID = TaskIdent.IDDConnectionCheckResult;
                        drawingSetup.ActualViewType = TaskIdent.IDDMAModelEditor;
                            // The table is set on ccd, which goes to LoadResults. The CheckSetup
                            // in scene3DSetup is a separate object created with the same table.
                            ccd.SelectedTable = CheckSetupData.TypeTable.T_PLATE_STRESSES_3D;
                        break;
                    }

                    // Deformation and Stresses copy the caller's mesh and deformed-mesh flags.
                    // Stresses also switches results to nodes, while Deformed keeps RESULT_PLATES
                    // from the defaults.
                    case ScenePresentationType.DeformationMesh:
                    {
                        drawingSetup.SelectedPresentation = eSelectedPresentation.Deformed;
                        drawingSetup.DrawMesh = sceneSetup.DrawMesh;
                        drawingSetup.AnalysisModelDeformed = sceneSetup.DrawDeformedMesh;
                        break;
                    }

                    case ScenePresentationType.Stresses:
                    {
                        drawingSetup.SelectedPresentation = eSelectedPresentation.Stresses;
                        drawingSetup.DrawMesh = sceneSetup.DrawMesh;
                        drawingSetup.AnalysisModelDeformed = sceneSetup.DrawDeformedMesh;
                        drawingSetup.ResultNodesElements = eResultNodesElements.RESULT_NODES;
                        break;
                    }
                }
            }

            // Scene3DBuilder configure.
            ConSceneBuilderSetup scene3DSetup = new ConSceneBuilderSetup
            {
                DrawSetup = drawingSetup,
                ConnectionPresentSetup = presenterSetup,
                ConnectionAnalysisSetup = conEditorItem.ConnectionAnalysisSetup,
                CheckSetup = new CheckSetupData() { SelectedTable = CheckSetupData.TypeTable.T_PLATE_STRESSES_3D }
            };
            
            // One list is shared by every builder called below; nothing in this method reads it
            // afterwards.
            List<IModelItem> autoMembers = new List<IModelItem>();
            // The presentation model is cleared before the builders receive it; the draw loop then
            // walks its NewDataList.
            drawDataModel.ClearDataList();

            if (drawingSetup.AnalysisResultsReady)
            {
                // The CheckResult presentation uses a single builder. All other result
                // presentations add plate, weld and anchor results in that order.
                if (drawingSetup.SelectedPresentation == eSelectedPresentation.CheckResult)
                {
                    AddCheckResults sceneBuilder = new AddCheckResults();
                    sceneBuilder.ExecuteTask(conEditorItem, scene3DSetup, drawDataModel, autoMembers);
                }
                else
                {
                    AddPlateResults sceneBuilder = new AddPlateResults();
                    sceneBuilder.ExecuteTask(conEditorItem, scene3DSetup, drawDataModel, autoMembers);
                    // add Welds
                    AddWeldResults sceneWeldBuilder = new AddWeldResults();
                    sceneWeldBuilder.ExecuteTask(conEditorItem, scene3DSetup, drawDataModel, autoMembers);
                    // add Anchors
                    AddAnchorResults sceneAanchoresBuilder = new AddAnchorResults();
                    sceneAanchoresBuilder.ExecuteTask(conEditorItem, scene3DSetup, drawDataModel, autoMembers);
                }
            }
            else
            {
                // model
                AddBeams sceneBeamsBuilder = new AddBeams();
                // Model mode runs the part builders in a fixed order: beams, plates, bolts, welds,
                // parts, concrete block, added beams, and last the loads. All of them write into
                // the same drawDataModel.
                sceneBeamsBuilder.ExecuteTask(conEditorItem, scene3DSetup, drawDataModel, autoMembers);
                // add Plates
                AddPlates scenePlateBuilder = new AddPlates();
                scenePlateBuilder.ExecuteTask(conEditorItem, scene3DSetup, drawDataModel, autoMembers);
                // add Bolts
                AddBolts scenesceneBoltBuilder = new AddBolts();
                scenesceneBoltBuilder.ExecuteTask(conEditorItem, scene3DSetup, drawDataModel, autoMembers);
                // add Welds
                AddWelds sceneWeldBuilder = new AddWelds();
                sceneWeldBuilder.ExecuteTask(conEditorItem, scene3DSetup, drawDataModel, autoMembers);
                // add Anchors
                AddParts sceneAanchoresBuilder = new AddParts();
                sceneAanchoresBuilder.ExecuteTask(conEditorItem, scene3DSetup, drawDataModel, autoMembers);
                AddConcreteBlock sceneConcreteBlockBuilder = new AddConcreteBlock();
                sceneConcreteBlockBuilder.ExecuteTask(conEditorItem, scene3DSetup, drawDataModel, autoMembers);
                AddAddedBeams added = new AddAddedBeams();
                added.ExecuteTask(conEditorItem, scene3DSetup, drawDataModel, autoMembers);
                AddLoads addLoadsBuilder = new AddLoads();
                addLoadsBuilder.ExecuteTask(conEditorItem, scene3DSetup, drawDataModel, autoMembers);
            }

            // These maps hold the colour chosen for each bolt grid, anchor grid and connected
            // beam, keyed by id string. The first drawn member of a group fixes the colour that
            // later members reuse.
            Dictionary<string, SingleColor> boltColors = new Dictionary<string, SingleColor>();
            Dictionary<string, SingleColor> anchorColors = new Dictionary<string, SingleColor>();
            Dictionary<string, SingleColor> connderColors = new Dictionary<string, SingleColor>();

            // Create WebScene
            Dictionary<string, Selected> subselectedList = new Dictionary<string, Selected>();
            // Stays null in model mode; it is read only inside the branches of the loop guarded by
            // AnalysisResultsReady.
            ResultsModelPresenter3DManager modelResultManager = null;
            // Create WebScene
            if (drawingSetup.AnalysisResultsReady)
            {
                // Runs before the manager is built, and the manager takes the item's AnalysisModel
                // and ResultsData.
                conEditorItem.LoadResults(drawingSetup, ccd);
                modelResultManager = new ResultsModelPresenter3DManager(conEditorItem.AnalysisModel, conEditorItem.ResultsData, presenterSetup);
            }

            // Each item gets its own colour, which starts at null. Draw3DObjects can change it
            // through the ref parameter, and the grid or beam maps can also supply it, so members
            // of one group share a colour.
            foreach (var data in drawDataModel.NewDataList)
            {
                SingleColor color = null;

                // Result mode handles only three kinds of items: check results, result plates, and
                // everything else through a generic result presenter. The model part types checked
                // further down are reached only when no results are shown.
                if (drawingSetup.AnalysisResultsReady)
                {
                    if (data is CheckResultVM)
                    {
                        var crUC = (CheckResultVM)data;
                        // Items for which the manager has no presenter are skipped without drawing
                        // anything.
                        var presenter = modelResultManager.GetPresenter(crUC);

                        if (presenter != null)
                        {
                            var drawEntity = presenter.PrepareDrawEntity();

                            Selected newSelected = null;
                            
                            // The selection id and type depend on the checked subject. Plates of a
                            // connected beam, bolts and anchors draw and 'continue' inside their
                            // own branch. Other subjects fall through to the common draw call
                            // after the chain.
                            if (crUC.Subject is Plate pl)
                            {
                                if (pl.Assembly != null)
                                {
                                    
                                    if (pl.Assembly is IConnectedBeam cb)
                                    {
                                        // Only one Selected exists per connected beam id, so every
                                        // plate result of that beam is added under one member
                                        // selection.
                                        if (!subselectedList.ContainsKey(cb.Id.ToString()))
                                        {
                                            newSelected = new Selected()
                                            {
                                                Id = cb.Id.ToString(),
                                                Type = new SelectedTypeMember()
                                            };

                                            subselectedList[cb.Id.ToString()] = newSelected;
                                        }
                                        else
                                        {
                                            newSelected = subselectedList[cb.Id.ToString()];
                                        }

                                        // If an earlier plate of the same beam already fixed a
                                        // colour, it is reused; otherwise color stays null for
                                        // this call.
                                        if (connderColors.TryGetValue(cb.Id.ToString(), out SingleColor conndercolor))
                                        {
                                            color = conndercolor;
                                        }
                                        Draw3DObjects.CreateGroupFromDrawEntity(newSelected, (int)TypeOfFaceGroup.Face,
                                            drawData, ref color, drawEntity, Colors.Black);

                                        // The colour left by the draw call is stored under the
                                        // beam id for the beam's next plate; 'continue' then skips
                                        // the common draw call below.
                                        connderColors[newSelected.Id] = color;
                                        continue;
                                    }
                                    else
                                    {
                                        // A plate that belongs to an assembly other than a
                                        // connected beam is selected as a single plate, the same
                                        // as a plate with no assembly.
                                        newSelected = new Selected()
                                        {
                                            Id = pl.UniqueId.ToString(),
                                            Type = new SelectedTypePlate()
                                        };
                                    }
                                }
                                else
                                {
                                    newSelected = new Selected()
                                    {
                                        Id = pl.UniqueId.ToString(),
                                        Type = new SelectedTypePlate()
                                    };
                                }
                            }
                            else if (crUC.Subject is BoltedPlateVM pv)
                            {
                                // The selection id comes from the wrapped bolted plate's UniqueId,
                                // not from the view model.
                                newSelected = new Selected()
                                {
                                    Id = pv.BoltedPlate.UniqueId.ToString(),
                                    Type = new SelectedTypePlate()
                                };

                            }
                            else if (crUC.Subject is BoltVM bv)
                            {
                                // The selection starts with the bolt's own id. When the bolt
                                // belongs to a BoltGrid, the id becomes the grid id, so all bolts
                                // of the grid form one selection.
                                newSelected = new Selected()
                                {
                                    Id = bv.Bolt.UniqueId.ToString(),
                                    Type = new SelectedTypeBoltGrid()
                                };

                                if (bv.Grid != null)
                                {
                                    if (bv.Grid is BoltGrid bg)
                                    {
                                        newSelected.Id = bg.Id.ToString();
                                        if (boltColors.TryGetValue(bg.Id.ToString(), out SingleColor newcol))
                                        {
                                            color = newcol;
                                        }
                                    }
                                }
                                // Drawn here because the branch ends with 'continue' and so never
                                // reaches the common draw call.
                                Draw3DObjects.CreateGroupFromDrawEntity(newSelected, (int)TypeOfFaceGroup.Face, drawData, ref color, drawEntity, Colors.Black);

                                // The colour is stored only for grid members; a bolt without a
                                // BoltGrid keeps its own id and shares nothing.
                                if (bv.Grid != null && bv.Grid is BoltGrid)
                                {
                                    boltColors[newSelected.Id] = color;
                                }
                                continue;
                            }
                            else if (crUC.Subject is Weld weld)
                            {
                                newSelected = new Selected()
                                {
                                    Id = weld.UniqueId.ToString(),
                                    Type = new SelectedTypeWeld()
                                };
                            }
                            else if (crUC.Subject is AnchorVM av)
                            {
                                // Anchors follow the bolt rule: the selection type is bolt grid,
                                // and the id and colour are taken from the AnchorGrid when there
                                // is one.
                                newSelected = new Selected()
                                {
                                    Id = av.Anchor.UniqueId.ToString(),
                                    Type = new SelectedTypeBoltGrid()
                                };

                                if (av.Grid != null)
                                {
                                    if (av.Grid is AnchorGrid anchorGrid)
                                    {
                                        newSelected.Id = anchorGrid.Id.ToString();

                                        if (anchorColors.TryGetValue(anchorGrid.Id.ToString(), out SingleColor newcol))
                                        {
                                            color = newcol;
                                        }
                                    }
                                }
                                Draw3DObjects.CreateGroupFromDrawEntity(newSelected, (int)TypeOfFaceGroup.Face, drawData, ref color, drawEntity, Colors.Black);

                                if (av.Grid != null && av.Grid is AnchorGrid)
                                {
                                    anchorColors[newSelected.Id] = color;
                                }
                                continue;
                            }
                            else if (crUC.Subject is ConcreteBlockVM)
                            {
                                // Concrete block results are drawn without a selection. Subjects
                                // of any type not listed above also reach the draw call with
                                // newSelected still null.
                                newSelected = null;
                            }


                            Draw3DObjects.CreateGroupFromDrawEntity(newSelected, (int)TypeOfFaceGroup.Face, drawData, ref color, drawEntity, Colors.Black);

                        }
                    }
                    else if (data is SyneLin.Connections.Model.Plate platedata)
                    {
                        // Result plates are drawn with CreateGroupFromDrawResultEntity, which
                        // takes no colour argument, under a plate selection.
                        var presenter = modelResultManager.GetPresenter(data);

                        if (presenter != null)
                        {
                            var drawEntity = presenter.PrepareDrawEntity();
                            var selected = new Selected()
                            {
                                Id = platedata.UniqueId.ToString(),
                                Type = new SelectedTypePlate()
                            };

                            Draw3DObjects.CreateGroupFromDrawResultEntity(selected, (int)TypeOfFaceGroup.Face, drawData, drawEntity, false);
                        }
                    }
                    else
                    {
                        // Any other result item is drawn as an unselectable result group; the draw
                        // call gets no selection and no colour argument.
                        var presenter = modelResultManager.GetPresenter(data);
                        if (presenter != null)
                        {
                            var drawEntity = presenter.PrepareDrawEntity();
                            Draw3DObjects.CreateGroupFromDrawResultEntity(null, (int)TypeOfFaceGroup.Face, drawData, drawEntity);
                        }
                    }
                }
                else if (data is ConnectedBeam connBeam)
                {
                    // In model mode, a connected beam's own plates and its axis lines all go into
                    // one member selection keyed by the beam id.
                    Selected newSelected = new Selected()
                    {
                        Id = connBeam.Id.ToString(),
                        Type = new SelectedTypeMember()
                    };
                    // Each plate in the beam's Plates dictionary is presented from its Value and
                    // drawn with black as the last colour argument.
                    foreach (var item in connBeam.Plates)
                    {
                        // plate can be attached on many places, ... it would be good to user plate defined in this connection   
                        var platePres = new PlatePresenter(presenterSetup, item.Value, true);
                        IDrawEntity drEnt = platePres.PrepareDrawEntity();

                        Draw3DObjects.CreateGroupFromDrawEntity(newSelected, (int)TypeOfFaceGroup.Face, drawData, ref color,
                            drEnt, Colors.Black);
                    }

                    // The axis entity is always built, but it is added only for ring and stiffener
                    // beams, or for any beam when the caller asks for stiffening member labels. It
                    // is drawn in the members palette colour, with both trailing flags false.
                    IDrawEntity memPresEnt = new ConnectedBeamPresenter(presenterSetup, connBeam).PrepareDrawEntity();
                    // add beam axis lines (stiffeners)
                    if (connBeam.BeamType == BeamType.Ring || connBeam.BeamType == BeamType.Stiffener || sceneSetup.DrawStiffeningMemberLabel)
                    {
                        Draw3DObjects.CreateGroupFromDrawEntity(newSelected, (int)TypeOfFaceGroup.Face, drawData, ref color,
                            memPresEnt, presenterSetup.PaletteSetting.Members, false, false);
                    }
                }
                else if (data is BeamSegmentStub beamStub)
                {
                    // Beam stubs follow the connected-beam pattern. Their axis lines depend only
                    // on the DrawStiffeningMemberLabel flag, without the beam type test.
                    Selected newSelected = new Selected()
                    {
                        Id = beamStub.Id.ToString(),
                        Type = new SelectedTypeMember()
                    };
                    foreach (var item in beamStub.Plates)
                    {
                        var platePres = new PlatePresenter(presenterSetup, item.Value, true);
                        IDrawEntity drEnt = platePres.PrepareDrawEntity();
                        Draw3DObjects.CreateGroupFromDrawEntity(newSelected, (int)TypeOfFaceGroup.Face, drawData, ref color,
                            drEnt, Colors.Black);
                    }

                    IDrawEntity memPresEnt = new ConnectedBeamPresenter(presenterSetup, beamStub).PrepareDrawEntity();
                    // add beam axis lines (stiffeners)
                    if (sceneSetup.DrawStiffeningMemberLabel)
                    {
                        Draw3DObjects.CreateGroupFromDrawEntity(newSelected, (int)TypeOfFaceGroup.Face, drawData, ref color,
                            memPresEnt, presenterSetup.PaletteSetting.Members, false, false);
                    }
                }
                else if (data is Plate plate)
                {
                    // Plates owned by a connected beam are skipped here unless flagged
                    // BracedByFinite. Example: a plate with no assembly, or with any other
                    // assembly type, is always drawn.
                    if (plate.Assembly == null || (!(plate.Assembly is IConnectedBeam)) || plate.PartType.HasFlag(ConnectionPartType.BracedByFinite))
                    {
                        IDrawEntity drEnt = new PlatePresenter(presenterSetup, plate, true).PrepareDrawEntity();

                        var selected2 = new Selected()
                        {
                            Id = plate.UniqueId.ToString(),
                            Type = new SelectedTypePlate()
                        };
                        // A concrete-type plate with UniqueId 0 and a MaterialConcrete material is
                        // drawn without a selection. Every other plate gets a plate selection
                        // keyed by its UniqueId.
                        if (plate.PartType == ConnectionPartType.Concrete  && plate.UniqueId == 0 && plate.Material is MaterialConcrete)
                        {
                            selected2 = null;
                        }
                        Draw3DObjects.CreateGroupFromDrawEntity(selected2, (int)TypeOfFaceGroup.Face, drawData, ref color,
                            drEnt, Colors.Black);

                    }
                }
                else if (data is BoltedPlateVM)
                {
                    var boltedPlate = ((BoltedPlateVM)data).BoltedPlate;
                    // Bolted plates use the same assembly test as plain plates, without the
                    // BracedByFinite exception.
                    if (boltedPlate.Assembly == null || (!(boltedPlate.Assembly is IConnectedBeam)))
                    {
                        // SlottedHoleDecorator wraps the plate presenter together with the view
                        // model's fasteners, and the decorated result is what gets drawn.
                        IDrawEntity drEnt =
                            new SlottedHoleDecorator(
                                new PlatePresenter(presenterSetup, boltedPlate, true), ((BoltedPlateVM)data).Fasteners).PrepareDrawEntity();

                        Draw3DObjects.CreateGroupFromDrawEntity(new Selected()
                        {
                            Id = boltedPlate.UniqueId.ToString(),
                            Type = new SelectedTypePlate()
                        }, (int)TypeOfFaceGroup.Face, drawData, ref color, drEnt, Colors.Black);
                    }
                }
                else if (data is BoltVM boltVM)
                {
                    IDrawEntity drEnt = new BoltPresenter(presenterSetup, boltVM).PrepareDrawEntity();

                    var selected = new Selected()
                    {
                        Id = boltVM.Bolt.UniqueId.ToString(),
                        Type = new SelectedTypeBoltGrid()
                    };

                    // Same grid rule as for bolt results: bolts of one BoltGrid share the grid id
                    // as selection id and share the first stored colour.
                    if (boltVM.Grid != null)
                    {
                        if (boltVM.Grid is BoltGrid gg)
                        {
                            selected.Id = gg.Id.ToString();

                            if (boltColors.TryGetValue(gg.Id.ToString(), out SingleColor newcol))
                            {
                                color = newcol;
                            }
                        }
                    }

                    Draw3DObjects.CreateGroupFromDrawEntity(selected, (int)TypeOfFaceGroup.Face, drawData, ref color,
                        drEnt, Colors.Black);

                    // The grid's colour is recorded after drawing so that later bolts of this grid
                    // reuse it.
                    if (boltVM.Grid != null && boltVM.Grid is BoltGrid)
                    {
                        boltColors[selected.Id] = color;
                    }
                }
                else if (data is Weld weldd)
                {

                        // Each weld is drawn under its own weld selection keyed by UniqueId,
                        // without any grouping.
                        IDrawEntity drEnt = new WeldPresenter(presenterSetup, weldd, false).PrepareDrawEntity();

                        var selected2 = new Selected()
                        {
                            Id = weldd.UniqueId.ToString(),
                            Type = new SelectedTypeWeld()
                        };
                        Draw3DObjects.CreateGroupFromDrawEntity(selected2, (int)TypeOfFaceGroup.Face, drawData, ref color,
                            drEnt, Colors.Black);
                }
                else if (data is AnchorVM)
                {
                    var aVM = (AnchorVM)data;

                    IDrawEntity drEnt = new AnchorPresenter(presenterSetup, aVM).PrepareDrawEntity();

                    var selected = new Selected()
                    {
                        Id = aVM.Anchor.UniqueId.ToString(),
                        Type = new SelectedTypeBoltGrid()
                    };

                    // Anchors of one AnchorGrid are grouped under the grid id and share a colour
                    // through anchorColors, the same way as bolts.
                    if (aVM.Grid != null)
                    {
                        if (aVM.Grid is AnchorGrid gg)
                        {
                            selected.Id = gg.Id.ToString();

                            if (anchorColors.TryGetValue(gg.Id.ToString(), out SingleColor newcol))
                            {
                                color = newcol;
                            }
                        }
                    }

                    Draw3DObjects.CreateGroupFromDrawEntity(selected, (int)TypeOfFaceGroup.Face, drawData, ref color,
                        drEnt, Colors.Black);

                    if (aVM.Grid != null && aVM.Grid is AnchorGrid)
                    {
                        anchorColors[selected.Id] = color;
                    }
                }
                else if (data is ConcreteBlockVM)
                {
                    var cbVM = (ConcreteBlockVM)data;

                    // The block is presented from its Geometry with the plate presenter and drawn
                    // without a selection.
                    IDrawEntity drEnt = new PlatePresenter(presenterSetup, cbVM.Geometry, true).PrepareDrawEntity();

                    Draw3DObjects.CreateGroupFromDrawEntity(null, (int)TypeOfFaceGroup.Face, drawData, ref color,
                        drEnt, Colors.Black);
                }
                else if (data is LoadInPointVM)
                {
                    var loadInPVM = (LoadInPointVM)data;

                    // Everything the node load presenter uses comes from the load view model:
                    // coordinate system, label and arrow options, supported edge, direction,
                    // disabled state and the force and moment unit converters.
                    IDrawEntity drEnt = new NodeLoadPresenter(presenterSetup, null, loadInPVM.LoadInPoint, loadInPVM.GetCoordinateSystemMatrix(), 
                        loadInPVM.DisplayLoadLabel, loadInPVM.InvertedPresentation, loadInPVM.Is3DArrows, loadInPVM.SupportedEdge, 
                        loadInPVM.StaticBehavior, loadInPVM.Label, loadInPVM.OppositeDirection)
                    {
                        ForceUnitConverter  = loadInPVM.ForceUnitConverter,
                        MomentUnitConverter = loadInPVM.MomentUnitConverter,
                        IsDisabled = loadInPVM.IsDisabled
                    }.PrepareDrawEntity();


                    // Loads are unselectable groups drawn in the palette Load colour, with the
                    // first trailing flag true and the second false.
                    Draw3DObjects.CreateGroupFromDrawEntity(null, (int)TypeOfFaceGroup.Face, drawData, ref color,
                        drEnt, presenterSetup.PaletteSetting.Load, true, false);
                }
            }
            
            // CamelCasePropertyNamesContractResolver writes property names with a lower-case first
            // letter; for example, a property named Units is written as units.
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            settings.ContractResolver = new
                Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();

            // The connection model is exported to IOM again, and this second export is what
            // becomes the returned JSON string.
            var ioWebMem = new ConnectionExporter().ExportToIOM(connModel);
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(ioWebMem, settings);
            // The tuple pairs the filled DrawData, which holds the scene groups, with the
            // camel-case JSON of the connection export.
            return new Tuple<DrawData, string>(drawData, json);
        }
    }
}
