/*
 * Drives one 3D viewport for a structural member and its connections, switching it between a
 * design (geometry) view and a check (results) view. DrawGeometryView and DrawCheckView both start
 * the same way: they build a ConnectionDrawingSetup and a CheckSetupData from the caller's setups
 * and refresh the shared presentationSetup through UpdatePresentationSetup. They then choose
 * integer codes in three lists per builder and hand those lists, with one
 * SMemberSceneBuilderSetup, to the connection builders and to the member builder. The structure
 * presenter is created lazily and kept, while DrawResults rebuilds the results presenter each time
 * it gets results data and holds only one at a time. currentTransparency carries state between
 * draws: a geometry draw sets it to Opaque, a results draw copies it from the connection setup,
 * and both read it before deciding on extra work.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AnalysisModel;

using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.Results.Presenter;
using GALVENO.Services.Common.Setup;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI;

using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Scene3D;

using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using SyneLin.ResultsConnectionPresenter;

using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember.Services.Scene3D
{
    /// <summary>
    /// Owns one viewport and the presenters and scene builders drawn into it. Callers construct it
    /// with the viewport, call the draw methods, and dispose it when done.
    /// </summary>
    public class Scene3DStructureController : IDisposable
    {
        public enum SceneType
        {
            Design = 0,
            Results = 1
        }

        /// <summary>
        /// Target of all drawing. The constructor sets it and Dispose clears it to null, after
        /// which DrawCheckView returns at once because its first guard tests for null.
        /// </summary>
        private IViewport viewport;

        /// <summary>
        /// Holds one scene builder per connection key. DrawGeometryView reuses the stored builder
        /// for a key and creates and stores a new one only when the lookup for that key fails.
        /// ClearScene visits every entry.
        /// </summary>
        private readonly Dictionary<int, ISceneModelBuilder<IConnectionDataRepository, ConSceneBuilderSetup>> connectionSceneBuilders;

        /// <summary>
        /// Built once in the constructor from the data model. Both draw methods and ClearScene use
        /// it, and being readonly it lives as long as the controller.
        /// </summary>
        private readonly SceneModelBuilder<IPresentationData, SMemberSceneBuilderSetup> memberSceneBuilder;

        /// <summary>
        /// Created lazily by GetDataModel. The constructor's call makes it exist before any public
        /// method runs, which is why ClearScene can read the field directly.
        /// </summary>
        private IDataModel dataModel;

        /// <summary>
        /// Shared presentation settings written by UpdatePresentationSetup, SelectSourceItems and
        /// UpdateCheckSelection and passed to presenters and builders. It is created once and,
        /// being readonly, is never replaced, only re-initialised.
        /// </summary>
        private readonly IStructMemberPresenterSetup presentationSetup;

        /// <summary>
        /// Filled lazily through the StructurePresenter property. Read the property, not this
        /// field, except where a null test is wanted without creating the presenter, as in Dispose.
        /// </summary>
        private StructurePresenter3D structurePresenter;

        /// <summary>
        /// Holds at most one results presenter. CreateResultsPresenter deals with the old one
        /// before building a new one, and the field stays null when results data is missing.
        /// </summary>
        private ResultsModelPresenter3D resultsPresenter;

        /// <summary>
        /// Remembers the transparency of the last draw: DrawGeometryView sets Opaque and
        /// DrawResults copies the connection setup's value. DrawGeometryView tests it for Auto, and
        /// DrawResults tests it for Opaque, Transparent or Wireframe, before doing extra work.
        /// </summary>
        private eConnectionTransparency currentTransparency;

        /// <summary>
        /// Set only at the end of a successful Dispose(true), so later Dispose calls do nothing.
        /// </summary>
        private bool disposed;

        private readonly ActivityResolver resultsLoader;

        /// <summary>
        /// Exposes the shared setup through the connection-presenter interface, so outside code
        /// sees the same object that the draw methods modify.
        /// </summary>
        public IConnectionPresenterSetup PresentationSetup => presentationSetup;

        private ActivityResolver ResultsLoader
        {
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return resultsLoader;
            }
        }

        /// <summary>
        /// Order matters here: presentationSetup must exist before InitializePresentationSetup
        /// runs, and memberSceneBuilder is built from GetDataModel, which also creates dataModel
        /// for later use. Two stored settings, read under keys 874 and 875, are then each checked
        /// and applied to the viewport only when present and accepted.
        /// </summary>
        public Scene3DStructureController(IViewport viewport)
        {
            this.viewport = viewport;
            presentationSetup = new StructMemberPresentationSetup();
            resultsLoader = new ActivityResolver();
            InitializePresentationSetup();
            connectionSceneBuilders = new Dictionary<int, ISceneModelBuilder<IConnectionDataRepository, ConSceneBuilderSetup>>();
            // This first GetDataModel call creates dataModel; the member builder, the presenters
            // and the connection builders all receive this same instance afterwards.
            memberSceneBuilder = IconContextDirectorySerializer.UpdateDirectory(GetDataModel(this.viewport));
            object firstSetting = null;
            // firstSetting stays null when the lookup yields nothing, and the null test below then
            // skips the viewport call.
            BuilderConverter.UpdateDirectory(
                TextFileService.UpdateDirectory(DiskStream.UpdateDirectory()),
                874,
                ref firstSetting);
            // Both a non-null value and a true result from the check are required; a null value
            // never reaches the check because && short-circuits.
            if (firstSetting != null && ReferenceSiteXmlFileInvoker.UpdateDirectory(firstSetting))
            {
                XmlFileScopeDirectorySerializer.UpdateDirectory(
                    this.viewport,
                    MenuDesignerDirectorySerializer.UpdateDirectory());
            }
            // Same pattern with key 875 and a different value passed to the viewport. The two
            // settings are independent, so either, both or neither may be applied.
            object secondSetting = null;
            BuilderConverter.UpdateDirectory(
                TextFileService.UpdateDirectory(DiskStream.UpdateDirectory()),
                875,
                ref secondSetting);
            if (secondSetting != null && ReferenceSiteXmlFileInvoker.UpdateDirectory(secondSetting))
            {
                XmlFileScopeDirectorySerializer.UpdateDirectory(
                    this.viewport,
                    StubQueueDirectorySerializer.UpdateDirectory());
            }
        }

        /// <summary>
        /// Runs both at construction and from UpdatePresentationSetup whenever the setup's inner
        /// object reads back null, so it can run more than once on the same setup.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        internal void InitializePresentationSetup()
        {
            LineManagerDirectorySerializer.UpdateDirectory(presentationSetup, VectorListDirectorySerializer.UpdateDirectory());
        }

        /// <summary>
        /// Switches the viewport back to the structure: the results presenter, if any, receives
        /// false and the structure presenter receives true. Reading StructurePresenter here creates
        /// it if it does not exist yet.
        /// </summary>
        public void HideResultScene()
        {
            if (resultsPresenter != null)
            {
                BitmapConverterDirectorySerializer.UpdateDirectory(resultsPresenter, false);
            }
            BitmapConverterDirectorySerializer.UpdateDirectory(StructurePresenter, true);
        }

        /// <summary>
        /// Works in three stages. The data-model and viewport calls run only when the count read
        /// from the model is above zero. Each presenter's visibility is then recomputed from its
        /// own scene. Finally the member builder and each connection builder are called.
        /// </summary>
        public void ClearScene()
        {
            // With a count of zero the four data-model and viewport calls below are skipped, so an
            // empty model is left as it is.
            if (BuilderTreeXmlFileInvoker.UpdateDirectory(MethodProviderDirectorySerializer.UpdateDirectory(dataModel)) > 0)
            {
                PageServiceXmlFileInvoker.UpdateDirectory(
                    dataModel,
                    MethodProviderDirectorySerializer.UpdateDirectory(dataModel));
                ActionListDirectorySerializer.UpdateDirectory(dataModel);
                DriveTokenXmlFileInvoker.UpdateDirectory(MethodProviderDirectorySerializer.UpdateDirectory(dataModel));
                DeploymentDirectorySerializer.UpdateDirectory(viewport);
            }
            // show is computed from the presenter's scene before the EditorScope call and applied
            // after it, so the visibility reflects the scene as it was before that call.
            bool show = DomainStackDirectorySerializer.UpdateDirectory(
                GroupScopeDirectorySerializer.UpdateDirectory(
                    PluginSettingsDirectorySerializer.UpdateDirectory(StructurePresenter)));
            EditorScopeDirectorySerializer.UpdateDirectory(StructurePresenter);
            BitmapConverterDirectorySerializer.UpdateDirectory(StructurePresenter, show);
            // The results presenter goes through the same three steps only when one exists; the
            // structure presenter always does, since the property creates it on demand.
            if (resultsPresenter != null)
            {
                show = DomainStackDirectorySerializer.UpdateDirectory(
                    GroupScopeDirectorySerializer.UpdateDirectory(
                        PluginSettingsDirectorySerializer.UpdateDirectory(resultsPresenter)));
                EditorScopeDirectorySerializer.UpdateDirectory(resultsPresenter);
                BitmapConverterDirectorySerializer.UpdateDirectory(resultsPresenter, show);
            }
            AddinInfoDirectorySerializer.UpdateDirectory(memberSceneBuilder);
            // Walks every stored connection builder. The try/finally disposes the dictionary
            // enumerator even when a builder call throws.
            Dictionary<int, ISceneModelBuilder<IConnectionDataRepository, ConSceneBuilderSetup>>.Enumerator enumerator = EditorDictionaryDirectorySerializer.UpdateDirectory(connectionSceneBuilders);
            try
            {
                while (LineEditorDirectorySerializer.UpdateDirectory(ref enumerator))
                {
                    KeyValuePair<int, ISceneModelBuilder<IConnectionDataRepository, ConSceneBuilderSetup>> current = FormSerializerDirectorySerializer.UpdateDirectory(ref enumerator);
                    // Each entry's builder is taken from the pair and passed to the same call.
                    NetworkTypeDirectorySerializer.UpdateDirectory(QueueEditorDirectorySerializer.UpdateDirectory(ref current));
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }

        /// <summary>
        /// Creates the presenter on first read from the shared data model, the viewport and
        /// presentationSetup, and returns the cached one after that. Because any read can create
        /// it, HideResultScene and ClearScene may build it too.
        /// </summary>
        private StructurePresenter3D StructurePresenter
        {
            [System.Diagnostics.DebuggerNonUserCode]
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                if (structurePresenter == null)
                {
                    structurePresenter = ActivityQueueDirectorySerializer.UpdateDirectory(GetDataModel(viewport), viewport, presentationSetup);
                }
                return structurePresenter;
            }
        }

        /// <summary>
        /// Always deals with the current results presenter first: its scene goes to a viewport
        /// call, the presenter goes to another call, and the field is cleared. A failed rebuild
        /// therefore leaves the field null. DrawResults stops when this returns null.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private ResultsModelPresenter3D CreateResultsPresenter(IAnalysisModel analysisModel, IResultsData resultsData)
        {
            if (resultsPresenter != null)
            {
                IScene3D scene = GroupScopeDirectorySerializer.UpdateDirectory(PluginSettingsDirectorySerializer.UpdateDirectory(resultsPresenter));
                CommandCollectionDirectorySerializer.UpdateDirectory(viewport, scene);
                WindowDesignerDirectorySerializer.UpdateDirectory(resultsPresenter);
                resultsPresenter = null;
            }
            if (analysisModel != null && resultsData != null && presentationSetup != null)
            {
                // presentationSetup is readonly and assigned with new in the constructor, so it is
                // never null here; in practice the two data arguments decide whether a presenter
                // is made.
                resultsPresenter = EditorFactoryDirectorySerializer.UpdateDirectory(GetDataModel(viewport), viewport, analysisModel, resultsData, presentationSetup);
            }
            return resultsPresenter;
        }

        /// <summary>
        /// Chooses on or off for the viewport display from four rules tried in order, each
        /// returning on a match. Example: Auto transparency, Results presentation, a 3D model,
        /// steel analysis and the Stresses component. Rule one is skipped because the analysis is
        /// steel, rule two because the presentation is Results, and rule three because the
        /// component is Stresses, so rule four decides: on at the Full results level, otherwise
        /// off.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private void SetDisplayMode(ConnectionDrawingSetup drawSetup, ResultsDrawingSetup resultsSetup)
        {
            SetupAnalysisType setupAnalysisType;
            ConcreteDrawingSettings concreteDrawingSettings;
            // Rule one: the display is off for Auto transparency on a 3D model whose results
            // analysis is not steel and whose section component is Stresses. The model type comes
            // from drawSetup, while the analysis type comes from resultsSetup.
            if (TextFileHelperDirectorySerializer.UpdateDirectory(drawSetup) == eConnectionTransparency.Auto)
            {
                setupAnalysisType = PartitionTreeDirectorySerializer.UpdateDirectory(drawSetup);
                if (Function.UpdateDirectory(ref setupAnalysisType) == StructureModelType.Model3D)
                {
                    setupAnalysisType = SolutionFactory.UpdateDirectory(resultsSetup);
                    if (DirectoryTable.UpdateDirectory(ref setupAnalysisType) != SolverAnalysisType.Steel)
                    {
                        concreteDrawingSettings = PluginOptions.UpdateDirectory(resultsSetup);
                        if (DomainEventArgsXmlFileInvoker.UpdateDirectory(ref concreteDrawingSettings) == SectionResultComponent.Stresses)
                        {
                            ConditionSerializerDirectorySerializer.UpdateDirectory(viewport, DisplayTypeMode.off);
                            return;
                        }
                    }
                }
            }
            // Rule two: the display is on when the presentation setup's flag reads false,
            // transparency is Auto and the presentation is anything but Results. This rule does
            // not look at the model type. The ConfigSet call on the viewport comes before every
            // switch to on.
            if (!ActionEditorDirectorySerializer.UpdateDirectory(presentationSetup) && TextFileHelperDirectorySerializer.UpdateDirectory(drawSetup) == eConnectionTransparency.Auto && LineTokenDirectorySerializer.UpdateDirectory(drawSetup) != eSelectedPresentation.Results)
            {
                ConfigSetDirectorySerializer.UpdateDirectory(viewport);
                ConditionSerializerDirectorySerializer.UpdateDirectory(viewport, DisplayTypeMode.on);
                return;
            }
            // Rule three: Auto with Results on a 3D model turns the display on unless the
            // component is Stresses. Rule one sent Stresses to off only for non-steel analyses, so
            // steel with Stresses falls through to rule four.
            if (TextFileHelperDirectorySerializer.UpdateDirectory(drawSetup) == eConnectionTransparency.Auto && LineTokenDirectorySerializer.UpdateDirectory(drawSetup) == eSelectedPresentation.Results)
            {
                setupAnalysisType = PartitionTreeDirectorySerializer.UpdateDirectory(drawSetup);
                if (Function.UpdateDirectory(ref setupAnalysisType) == StructureModelType.Model3D)
                {
                    concreteDrawingSettings = PluginOptions.UpdateDirectory(resultsSetup);
                    if (DomainEventArgsXmlFileInvoker.UpdateDirectory(ref concreteDrawingSettings) != SectionResultComponent.Stresses)
                    {
                        ConfigSetDirectorySerializer.UpdateDirectory(viewport);
                        ConditionSerializerDirectorySerializer.UpdateDirectory(viewport, DisplayTypeMode.on);
                        return;
                    }
                }
            }
            // Rule four ignores transparency: Results on a 3D model at the Full results level
            // turns the display on.
            if (LineTokenDirectorySerializer.UpdateDirectory(drawSetup) == eSelectedPresentation.Results)
            {
                setupAnalysisType = PartitionTreeDirectorySerializer.UpdateDirectory(drawSetup);
                if (Function.UpdateDirectory(ref setupAnalysisType) == StructureModelType.Model3D)
                {
                    concreteDrawingSettings = PluginOptions.UpdateDirectory(resultsSetup);
                    if (AddinOptions.UpdateDirectory(ref concreteDrawingSettings) == ResultsLevel.Full)
                    {
                        ConfigSetDirectorySerializer.UpdateDirectory(viewport);
                        ConditionSerializerDirectorySerializer.UpdateDirectory(viewport, DisplayTypeMode.on);
                        return;
                    }
                }
            }
            // Every case not matched by the four rules ends with the display off.
            ConditionSerializerDirectorySerializer.UpdateDirectory(viewport, DisplayTypeMode.off);
        }

        /// <summary>
        /// Creates the data model on the first call and returns the same instance afterwards.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private IDataModel GetDataModel(IViewport targetViewport)
        {
            if (dataModel == null)
            {
                dataModel = LineDesignerDirectorySerializer.UpdateDirectory();
            }
            return dataModel;
        }

        /// <summary>
        /// Draws the design view. It prepares the setups, resets to opaque with the structure
        /// presenter shown, and picks connection codes by scene action. It then draws each
        /// connection with a reused or new builder, picks member codes and draws the member,
        /// selects the source item and optionally zooms to fit. The connection and member passes
        /// each get their own three lists.
        /// </summary>
        public void DrawGeometryView(IPresentationData source, DrawingSetup drawingSetup, ResultsDrawingSetup resultsDrawingSetup, Dictionary<int, IConnectionDataRepository> connectionData, bool zoomAll, IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object> memberModelBuilder)
        {
            ISceneModelBuilder<IConnectionDataRepository, ConSceneBuilderSetup> sceneModelBuilder = null;
            // The connection setup is set to the Default presentation here, unlike in
            // DrawCheckView, which leaves it as built.
            ConnectionDrawingSetup connectionDrawingSetup = RegistryTokenDirectorySerializer.UpdateDirectory();
            PathStackDirectorySerializer.UpdateDirectory(connectionDrawingSetup, eSelectedPresentation.Default);
            // Results are unwrapped in three steps, each guarded so that a missing level yields
            // null rather than an exception. The flag passed next is true only when all three
            // levels exist.
            var results = TreeNodeSiteXmlFileInvoker.UpdateDirectory(source);
            var femResults = results == null ? null : ActionStream.ExitAddin(results);
            IResultsData resultsData = femResults == null ? null : ResourceSetXmlFileInvoker.ExitAddin(femResults);
            ContextFactoryXmlFileInvoker.UpdateDirectory(connectionDrawingSetup, resultsData != null);
            // The caller's two setups are applied to connectionDrawingSetup before anything else
            // reads it.
            TreeNodeSetXmlFileInvoker.UpdateDirectory(drawingSetup, resultsDrawingSetup, connectionDrawingSetup);
            CheckSetupData checkSetupData = PartitionSetDirectorySerializer.UpdateDirectory();
            // Both draw methods always use the Standard table for the check setup.
            OptionsServiceXmlFileInvoker.UpdateDirectory(checkSetupData, CheckSetupData.TypeTable.Standard);
            NodeStreamXmlFileInvoker.UpdateDirectory(resultsDrawingSetup, checkSetupData);
            // UpdatePresentationSetup reads connectionDrawingSetup, so it has to follow the calls
            // above.
            UpdatePresentationSetup(connectionDrawingSetup, resultsDrawingSetup, source);
            // The extra call on the controller runs only when the previous draw left transparency
            // at Auto. The value is then set to Opaque, so a second geometry draw in a row skips
            // it.
            if (currentTransparency == eConnectionTransparency.Auto)
            {
                ProjectHelperDirectorySerializer.UpdateDirectory(this);
            }
            // The display is always off in the geometry view, whatever SetDisplayMode chose during
            // an earlier check view.
            ConditionSerializerDirectorySerializer.UpdateDirectory(viewport, DisplayTypeMode.off);
            currentTransparency = eConnectionTransparency.Opaque;
            // A leftover results presenter is processed and hidden, and SceneAction.None is passed
            // for drawingSetup before the switches below read its scene action.
            if (resultsPresenter != null)
            {
                EditorScopeDirectorySerializer.UpdateDirectory(resultsPresenter);
                BitmapConverterDirectorySerializer.UpdateDirectory(resultsPresenter, false);
                DatabaseServiceXmlFileInvoker.UpdateDirectory(drawingSetup, SceneAction.None);
            }
            BitmapConverterDirectorySerializer.UpdateDirectory(StructurePresenter, true);
            List<int> firstConnectionTypes = MenuInvoker.UpdateDirectory();
            List<int> secondConnectionTypes = MenuInvoker.UpdateDirectory();
            List<int> thirdConnectionTypes = MenuInvoker.UpdateDirectory();
            // Connection codes by scene action: Selection may pass 5 for the second list,
            // Rendering and Sections pass nothing, and any other action passes 8, 9, 18, 16 and 1,
            // and possibly 5, for the first list.
            switch (StoreTreeDirectorySerializer.UpdateDirectory(drawingSetup))
            {
                case SceneAction.Selection:
                    // Code 5 is used only when neither results flag is set and the drawing setup's
                    // flag is true; the same three-part test recurs in the member switch.
                    if (!LineManagerXmlFileInvoker.UpdateDirectory(resultsDrawingSetup) && !IconContextXmlFileInvoker.UpdateDirectory(resultsDrawingSetup) && DatabaseHelperDirectorySerializer.UpdateDirectory(drawingSetup))
                    {
                        ImageType.UpdateDirectory(secondConnectionTypes, 5);
                    }
                    break;
                case SceneAction.Rendering:
                case SceneAction.Sections:
                    break;
                default:
                    // The default action repeats the controller call from above, whatever the
                    // transparency.
                    ProjectHelperDirectorySerializer.UpdateDirectory(this);
                    ImageType.UpdateDirectory(firstConnectionTypes, 8);
                    ImageType.UpdateDirectory(firstConnectionTypes, 9);
                    ImageType.UpdateDirectory(firstConnectionTypes, 18);
                    ImageType.UpdateDirectory(firstConnectionTypes, 16);
                    ImageType.UpdateDirectory(firstConnectionTypes, 1);
                    if (!LineManagerXmlFileInvoker.UpdateDirectory(resultsDrawingSetup) && !IconContextXmlFileInvoker.UpdateDirectory(resultsDrawingSetup) && DatabaseHelperDirectorySerializer.UpdateDirectory(drawingSetup))
                    {
                        ImageType.UpdateDirectory(firstConnectionTypes, 5);
                    }
                    break;
            }
            // All builder settings are gathered on one object before any builder runs, and the
            // same object serves both the connection pass and the member pass.
            SMemberSceneBuilderSetup settings = OptionsSerializerDirectorySerializer.UpdateDirectory();
            DeploymentSiteDirectorySerializer.UpdateDirectory(settings, connectionDrawingSetup);
            DriveLayoutDirectorySerializer.UpdateDirectory(settings, checkSetupData);
            EditorSettingsDirectorySerializer.UpdateDirectory(settings, presentationSetup);
            ConnectionInvokerDirectorySerializer.UpdateDirectory(settings, memberModelBuilder);
            ProcessLayoutDirectorySerializer.UpdateDirectory(settings, AssemblyProviderDirectorySerializer.UpdateDirectory(drawingSetup));
            ImageSetDirectorySerializer.UpdateDirectory(settings, resultsDrawingSetup);
            // For each connection entry the builder stored under its key is reused. When the
            // lookup fails, a new builder is created from the data model and stored under that key
            // before drawing.
            Dictionary<int, IConnectionDataRepository>.Enumerator enumerator = BitmapDesignerDirectorySerializer.UpdateDirectory(connectionData);
            try
            {
                while (ConfigSiteDirectorySerializer.UpdateDirectory(ref enumerator))
                {
                    KeyValuePair<int, IConnectionDataRepository> current = MenuServiceDirectorySerializer.UpdateDirectory(ref enumerator);
                    // The lookup fills sceneModelBuilder through ref. When it fails, the variable
                    // is replaced just below, so a builder left over from the previous entry is
                    // not used for this one.
                    if (!BitmapInvokerDirectorySerializer.UpdateDirectory(connectionSceneBuilders, ActivatorInfoDirectorySerializer.UpdateDirectory(ref current), ref sceneModelBuilder))
                    {
                        // A new builder receives the data model, a value obtained from a null
                        // argument, and the entry's key.
                        sceneModelBuilder = QueueListDirectorySerializer.UpdateDirectory(GetDataModel(viewport), DeploymentTokenDirectorySerializer.UpdateDirectory(null), ActivatorInfoDirectorySerializer.UpdateDirectory(ref current));
                        StreamLoaderDirectorySerializer.UpdateDirectory(connectionSceneBuilders, ActivatorInfoDirectorySerializer.UpdateDirectory(ref current), sceneModelBuilder);
                    }
                    // Each connection is drawn with the shared code lists and settings; every
                    // builder draw in both methods passes true as the last argument.
                    EmulatorManagerDirectorySerializer.UpdateDirectory(sceneModelBuilder, PartitionScopeDirectorySerializer.UpdateDirectory(ref current), firstConnectionTypes, secondConnectionTypes, thirdConnectionTypes, settings, true);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            List<int> firstMemberTypes = MenuInvoker.UpdateDirectory();
            List<int> secondMemberTypes = MenuInvoker.UpdateDirectory();
            List<int> thirdMemberTypes = MenuInvoker.UpdateDirectory();
            // Member codes by scene action. For Sections, 3 alone is used. For Rendering, only 21
            // can be used.
            switch (StoreTreeDirectorySerializer.UpdateDirectory(drawingSetup))
            {
                case SceneAction.Selection:
                    if (!LineManagerXmlFileInvoker.UpdateDirectory(resultsDrawingSetup) && !IconContextXmlFileInvoker.UpdateDirectory(resultsDrawingSetup) && DatabaseHelperDirectorySerializer.UpdateDirectory(drawingSetup))
                    {
                        ImageType.UpdateDirectory(firstMemberTypes, 5);
                    }
                    break;
                case SceneAction.Rendering:
                    // Rendering uses 21 only when the drawing flag is set and the mode is not
                    // Wireframe; the default case repeats this test.
                    if (TextFileFactoryDirectorySerializer.UpdateDirectory(drawingSetup) && PathProvider.UpdateDirectory(drawingSetup) != RenderingMode.Wireframe)
                    {
                        ImageType.UpdateDirectory(firstMemberTypes, 21);
                    }
                    break;
                case SceneAction.Sections:
                    ImageType.UpdateDirectory(firstMemberTypes, 3);
                    break;
                // The default action passes a fixed run of codes first, then optional ones, each
                // guarded by its own flag, with the results-related codes last.
                default:
                    ImageType.UpdateDirectory(firstMemberTypes, 8);
                    ImageType.UpdateDirectory(firstMemberTypes, 9);
                    ImageType.UpdateDirectory(firstMemberTypes, 7);
                    ImageType.UpdateDirectory(firstMemberTypes, 3);
                    ImageType.UpdateDirectory(firstMemberTypes, 4);
                    ImageType.UpdateDirectory(firstMemberTypes, 20);
                    ImageType.UpdateDirectory(firstMemberTypes, 0);
                    ImageType.UpdateDirectory(firstMemberTypes, 1);
                    ImageType.UpdateDirectory(firstMemberTypes, 16);
                    if (!LineManagerXmlFileInvoker.UpdateDirectory(resultsDrawingSetup) && !IconContextXmlFileInvoker.UpdateDirectory(resultsDrawingSetup) && DatabaseHelperDirectorySerializer.UpdateDirectory(drawingSetup))
                    {
                        ImageType.UpdateDirectory(firstMemberTypes, 5);
                    }
                    // Codes 11 and 12 depend on separate drawing-setup flags, so either, both or
                    // neither may be used.
                    if (ProjectProviderXmlFileInvoker.UpdateDirectory(drawingSetup))
                    {
                        ImageType.UpdateDirectory(firstMemberTypes, 11);
                    }
                    if (TextFileFactoryDirectorySerializer.UpdateDirectory(drawingSetup) && PathProvider.UpdateDirectory(drawingSetup) != RenderingMode.Wireframe)
                    {
                        ImageType.UpdateDirectory(firstMemberTypes, 21);
                    }
                    if (BitmapManagerDirectorySerializer.UpdateDirectory(drawingSetup))
                    {
                        ImageType.UpdateDirectory(firstMemberTypes, 12);
                    }
                    // With the first results flag set, 29 is used when the source has check
                    // values, and 27 then 26 otherwise. The second results flag passes 26 on its
                    // own test, so 26 can be passed twice.
                    if (LineManagerXmlFileInvoker.UpdateDirectory(resultsDrawingSetup))
                    {
                        if (HasCheckValues(source))
                        {
                            ImageType.UpdateDirectory(firstMemberTypes, 29);
                        }
                        else
                        {
                            ImageType.UpdateDirectory(firstMemberTypes, 27);
                            ImageType.UpdateDirectory(firstMemberTypes, 26);
                        }
                    }
                    if (IconContextXmlFileInvoker.UpdateDirectory(resultsDrawingSetup))
                    {
                        ImageType.UpdateDirectory(firstMemberTypes, 26);
                    }
                    if (VectorListXmlFileInvoker.UpdateDirectory(resultsDrawingSetup))
                    {
                        ImageType.UpdateDirectory(firstMemberTypes, 28);
                    }
                    break;
            }
            // The member is drawn only after all connections. The selection is then rebuilt from
            // the source, and the data-model call follows.
            ServerTreeDirectorySerializer.UpdateDirectory(memberSceneBuilder, source, firstMemberTypes, secondMemberTypes, thirdMemberTypes, settings, true);
            SelectSourceItems(source);
            ActionListDirectorySerializer.UpdateDirectory(GetDataModel(viewport));
            // Zooming is optional here; ZoomAll makes the same two viewport calls.
            if (zoomAll)
            {
                ProjectLoaderDirectorySerializer.UpdateDirectory(viewport);
                StreamSetDirectorySerializer.UpdateDirectory(viewport);
            }
        }

        /// <summary>
        /// Looks up the name stored under a key derived from the source in the results' name table
        /// and reports whether parsing it yields at least one element. Returns false when the table
        /// is null or empty, when the key is missing, or when the name fails the ToolbarHelper
        /// test.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private bool HasCheckValues(IPresentationData source)
        {
            IDictionary<int, string> names = ToolboxLayoutXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
            if (names == null || BookmarkTypeXmlFileInvoker.UpdateDirectory(names) == 0)
            {
                return false;
            }
            string text = null;
            if (AddinFactoryXmlFileInvoker.UpdateDirectory(names, AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)), ref text) && ToolbarHelper.UpdateDirectory(text))
            {
                return AspectTokenDirectorySerializer.UpdateDirectory(text).Any();
            }
            return false;
        }

        /// <summary>
        /// Draws the check view. It does nothing without a viewport or when the setup's inner
        /// object reads back null. When the source has no results it hands over to the geometry
        /// path. Otherwise it chooses result codes from the changed drawing property and the
        /// analysis type before drawing the member.
        /// </summary>
        public void DrawCheckView(IPresentationData source, DrawingSetup drawingSetup, ResultsDrawingSetup resultsDrawingSetup, Dictionary<int, IConnectionDataRepository> connectionData, IConnectionSetup connectionAnalysisSetup, bool zoomAll, ChangeLogger actionChanges, IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object> memberModelBuilder)
        {
            if (viewport == null || NetworkInvokerDirectorySerializer.UpdateDirectory(presentationSetup) == null)
            {
                return;
            }
            // The changed-property name is read first; it decides below whether the analysis-type
            // branch, ApplyResultName and DrawResults run at all.
            string text = GetChangedPropertyName(actionChanges);
            ConnectionDrawingSetup connectionDrawingSetup = RegistryTokenDirectorySerializer.UpdateDirectory();
            var results = TreeNodeSiteXmlFileInvoker.UpdateDirectory(source);
            var femResults = results == null ? null : ActionStream.ExitAddin(results);
            IResultsData resultsData = femResults == null ? null : ResourceSetXmlFileInvoker.ExitAddin(femResults);
            ContextFactoryXmlFileInvoker.UpdateDirectory(connectionDrawingSetup, resultsData != null);
            TreeNodeSetXmlFileInvoker.UpdateDirectory(drawingSetup, resultsDrawingSetup, connectionDrawingSetup);
            CheckSetupData checkSetupData = PartitionSetDirectorySerializer.UpdateDirectory();
            OptionsServiceXmlFileInvoker.UpdateDirectory(checkSetupData, CheckSetupData.TypeTable.Standard);
            NodeStreamXmlFileInvoker.UpdateDirectory(resultsDrawingSetup, checkSetupData);
            // The preparation matches the geometry view, except that the presentation is not set
            // to Default and the display is not reset before SetDisplayMode.
            UpdatePresentationSetup(connectionDrawingSetup, resultsDrawingSetup, source);
            List<int> firstTypes = MenuInvoker.UpdateDirectory();
            List<int> secondTypes = MenuInvoker.UpdateDirectory();
            List<int> thirdTypes = MenuInvoker.UpdateDirectory();
            SMemberSceneBuilderSetup settings = OptionsSerializerDirectorySerializer.UpdateDirectory();
            DriveLayoutDirectorySerializer.UpdateDirectory(settings, checkSetupData);
            // Settings here also take the connection analysis setup. They lack the value from
            // drawingSetup that the geometry view adds.
            DatabaseSettingsDirectorySerializer.UpdateDirectory(settings, connectionAnalysisSetup);
            DeploymentSiteDirectorySerializer.UpdateDirectory(settings, connectionDrawingSetup);
            ImageSetDirectorySerializer.UpdateDirectory(settings, resultsDrawingSetup);
            EditorSettingsDirectorySerializer.UpdateDirectory(settings, presentationSetup);
            ConnectionInvokerDirectorySerializer.UpdateDirectory(settings, memberModelBuilder);
            // SetDisplayMode runs before the no-results test, so it runs on every path past the
            // first guard.
            SetDisplayMode(connectionDrawingSetup, resultsDrawingSetup);
            // Without results, every geometry-view argument is handed over and the method returns,
            // skipping the selection, member drawing and zoom below.
            if (TreeNodeSiteXmlFileInvoker.UpdateDirectory(source) == null)
            {
                EmulatorTreeXmlFileInvoker.ExitAddin(this, source, drawingSetup, resultsDrawingSetup, connectionData, zoomAll, memberModelBuilder);
                return;
            }
            // When the changed property matches the looked-up name, only code 22 goes to the
            // second list and one value from the connection setup is applied to the results data.
            // ApplyResultName and DrawResults do not run in this case.
            if (ConditionInfo.UpdateDirectory(text, Page.UpdateDirectory(30784)))
            {
                ImageType.UpdateDirectory(secondTypes, 22);
                DomainQueueDirectorySerializer.UpdateDirectory(ControlStreamDirectorySerializer.UpdateDirectory(PathLayoutDirectorySerializer.UpdateDirectory(ResourceSetXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))))), WindowListDirectorySerializer.UpdateDirectory(connectionDrawingSetup));
            }
            else
            {
                // This controller call comes before every analysis-type branch.
                ProjectHelperDirectorySerializer.UpdateDirectory(this);
                ConcreteDrawingSettings concreteDrawingSettings = PluginOptions.UpdateDirectory(resultsDrawingSetup);
                SetupAnalysisType setupAnalysisType = SolutionFactory.UpdateDirectory(resultsDrawingSetup);
                SolverAnalysisType analysisType = DirectoryTable.UpdateDirectory(ref setupAnalysisType);
                // Concrete analyses. At Full level without a steel diagram, 30 is used and the
                // Full-and-steel test fails. showStresses stays false because the level is not
                // Normal, and the Normal test fails too, so 21 and 4 follow, then 0. At Normal
                // level with Stresses and concrete results present, the result is 31, 4, full
                // transparency, then 0.
                if (analysisType == SolverAnalysisType.Concrete || analysisType == SolverAnalysisType.ConcreteNonLinear)
                {
                    if (AddinOptions.UpdateDirectory(ref concreteDrawingSettings) == ResultsLevel.Full)
                    {
                        ImageType.UpdateDirectory(firstTypes, 30);
                    }
                    if (AssemblyStack.UpdateDirectory(ref concreteDrawingSettings) == ConcretePresentationValueType.SteelDiagram)
                    {
                        ImageType.UpdateDirectory(firstTypes, 25);
                    }
                    // These checks read back through settings, which is why settings is filled
                    // before this branch.
                    if (IconContextXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(settings)) || LineManagerXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(settings)))
                    {
                        ImageType.UpdateDirectory(firstTypes, 26);
                    }
                    if (AddinOptions.UpdateDirectory(ref concreteDrawingSettings) == ResultsLevel.Full && AssemblyStack.UpdateDirectory(ref concreteDrawingSettings) == ConcretePresentationValueType.SteelDiagram)
                    {
                        ImageType.UpdateDirectory(firstTypes, 4);
                    }
                    else
                    {
                        // showStresses can be true only at the Normal level without a steel
                        // diagram, and then only if the component read through settings is
                        // Stresses.
                        bool showStresses = false;
                        if (AddinOptions.UpdateDirectory(ref concreteDrawingSettings) == ResultsLevel.Normal && AssemblyStack.UpdateDirectory(ref concreteDrawingSettings) != ConcretePresentationValueType.SteelDiagram)
                        {
                            ConcreteDrawingSettings memberDrawingSettings = PluginOptions.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(settings));
                            showStresses = DomainEventArgsXmlFileInvoker.UpdateDirectory(ref memberDrawingSettings) == SectionResultComponent.Stresses;
                        }
                        // Each result flag is tied to its own analysis type and analysisType holds
                        // a single value, so at most one of the two flags can be true.
                        bool hasConcreteResults = analysisType == SolverAnalysisType.Concrete && PluginDictionary.ExitAddin(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))) != null;
                        bool hasNonLinearResults = analysisType == SolverAnalysisType.ConcreteNonLinear && DirectoryOptions.ExitAddin(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))) != null;
                        if (showStresses && (hasConcreteResults || hasNonLinearResults))
                        {
                            ImageType.UpdateDirectory(firstTypes, 31);
                            ImageType.UpdateDirectory(firstTypes, 4);
                            // Besides the two codes, this case sets full transparency on the inner
                            // presentation object reached through settings.
                            ContextServiceDirectorySerializer.UpdateDirectory(NetworkInvokerDirectorySerializer.UpdateDirectory(EmulatorAttributeXmlFileInvoker.UpdateDirectory(settings)), Transparency.Full);
                        }
                        else if (AddinOptions.UpdateDirectory(ref concreteDrawingSettings) == ResultsLevel.Normal && (hasConcreteResults || hasNonLinearResults) && AssemblyStack.UpdateDirectory(ref concreteDrawingSettings) != ConcretePresentationValueType.SteelDiagram)
                        {
                            // Normal level with results present but without Stresses gives 32
                            // alone before the final 0.
                            ImageType.UpdateDirectory(firstTypes, 32);
                        }
                        else
                        {
                            ImageType.UpdateDirectory(firstTypes, 21);
                            ImageType.UpdateDirectory(firstTypes, 4);
                        }
                    }
                    ImageType.UpdateDirectory(firstTypes, 0);
                }
                else if (analysisType == SolverAnalysisType.Steel)
                {
                    ImageType.UpdateDirectory(firstTypes, 26);
                    ImageType.UpdateDirectory(firstTypes, 0);
                }
                else
                {
                    ImageType.UpdateDirectory(firstTypes, 0);
                    if (ClientDesigner.UpdateDirectory(resultsDrawingSetup) == ResultsType.Selection || AssemblyStack.UpdateDirectory(ref concreteDrawingSettings) == ConcretePresentationValueType.SteelDiagram)
                    {
                        ImageType.UpdateDirectory(firstTypes, 25);
                        ImageType.UpdateDirectory(firstTypes, 21);
                    }
                }
                // The result name is applied before DrawResults builds a presenter from the same
                // analysis model.
                ApplyResultName(PartitionTreeDirectorySerializer.UpdateDirectory(connectionDrawingSetup), NetworkListDirectorySerializer.UpdateDirectory(checkSetupData), source);
                DrawResults(source, connectionDrawingSetup, connectionAnalysisSetup, checkSetupData, resultsDrawingSetup, firstTypes, secondTypes, thirdTypes);
            }
            // Unlike the geometry view, the selection here comes from the results setup, not from
            // the source item.
            UpdateCheckSelection(resultsDrawingSetup);
            ServerTreeDirectorySerializer.UpdateDirectory(memberSceneBuilder, source, firstTypes, secondTypes, thirdTypes, settings, true);
            ActionListDirectorySerializer.UpdateDirectory(GetDataModel(viewport));
            if (zoomAll)
            {
                ProjectLoaderDirectorySerializer.UpdateDirectory(viewport);
                StreamSetDirectorySerializer.UpdateDirectory(viewport);
            }
            // StreamSet runs once more whatever zoomAll is, so with zoomAll set it runs twice.
            StreamSetDirectorySerializer.UpdateDirectory(viewport);
        }

        /// <summary>
        /// Returns a name taken from element 0 of the first change whose type matches DrawingSetup,
        /// or an empty string when no change matches. A null list makes FirstOrDefault throw
        /// ArgumentNullException.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private string GetChangedPropertyName(IList<ObjectDiff> changes)
        {
            ObjectDiff diff = changes.FirstOrDefault(item => PathSiteXmlFileInvoker.UpdateDirectory(FileManager.UpdateDirectory(item), Condition.UpdateDirectory(typeof(DrawingSetup).TypeHandle)));
            if (diff != null)
            {
                return DatabaseTypeDirectorySerializer.UpdateDirectory(PathCollectionDirectorySerializer.UpdateDirectory(FormServiceXmlFileInvoker.UpdateDirectory(diff), 0));
            }
            return string.Empty;
        }

        /// <summary>
        /// Makes the same two viewport calls as the zoomAll option of the draw methods, without
        /// redrawing.
        /// </summary>
        public void ZoomAll()
        {
            ProjectLoaderDirectorySerializer.UpdateDirectory(viewport);
            StreamSetDirectorySerializer.UpdateDirectory(viewport);
        }

        /// <summary>
        /// Refreshes presentationSetup for a draw in four parts: transparency, values copied from
        /// the connection setup, a load scale, and two size values derived from the model geometry.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private void UpdatePresentationSetup(ConnectionDrawingSetup drawSetup, ResultsDrawingSetup resultsSetup, IPresentationData source)
        {
            // Restores the inner object when it reads back null, since the calls below write to
            // it.
            if (NetworkInvokerDirectorySerializer.UpdateDirectory(presentationSetup) == null)
            {
                InitializePresentationSetup();
            }
            // Transparent and Wireframe always give full transparency, Auto gives it only for the
            // Results presentation on a 3D model, and every other case gives none. Example: Opaque
            // on a 3D model in Results gives None.
            if (TextFileHelperDirectorySerializer.UpdateDirectory(drawSetup) == eConnectionTransparency.Transparent || TextFileHelperDirectorySerializer.UpdateDirectory(drawSetup) == eConnectionTransparency.Wireframe)
            {
                ContextServiceDirectorySerializer.UpdateDirectory(NetworkInvokerDirectorySerializer.UpdateDirectory(presentationSetup), Transparency.Full);
            }
            else
            {
                bool transparent = false;
                if (TextFileHelperDirectorySerializer.UpdateDirectory(drawSetup) == eConnectionTransparency.Auto && LineTokenDirectorySerializer.UpdateDirectory(drawSetup) == eSelectedPresentation.Results)
                {
                    SetupAnalysisType setupAnalysisType = PartitionTreeDirectorySerializer.UpdateDirectory(drawSetup);
                    transparent = Function.UpdateDirectory(ref setupAnalysisType) == StructureModelType.Model3D;
                }
                ContextServiceDirectorySerializer.UpdateDirectory(NetworkInvokerDirectorySerializer.UpdateDirectory(presentationSetup), transparent ? Transparency.Full : Transparency.None);
            }
            SymbolConverterDirectorySerializer.UpdateDirectory(presentationSetup, ToolbarStackDirectorySerializer.UpdateDirectory(drawSetup));
            StubOptionsDirectorySerializer.UpdateDirectory(presentationSetup, ActivityTypeDirectorySerializer.UpdateDirectory(drawSetup));
            ContextTableDirectorySerializer.UpdateDirectory(presentationSetup, MenuItemStreamDirectorySerializer.UpdateDirectory(drawSetup));
            TemplateLayoutDirectorySerializer.UpdateDirectory(presentationSetup, TextFileHelperDirectorySerializer.UpdateDirectory(drawSetup) == eConnectionTransparency.Wireframe);
            BitmapEditorDirectorySerializer.UpdateDirectory(presentationSetup, WindowSettingsDirectorySerializer.UpdateDirectory(drawSetup));
            EditorProviderDirectorySerializer.UpdateDirectory(presentationSetup, DriveTypeDirectorySerializer.UpdateDirectory(drawSetup));
            Scene3DSetup sceneSetup = SelectionProviderDirectorySerializer.UpdateDirectory();
            SelectionEditorDirectorySerializer.UpdateDirectory(presentationSetup, ContextTreeDirectorySerializer.UpdateDirectory(sceneSetup));
            // Only a steel structure model yields load and geometry data here; any other source
            // gets the default load scale of 30.
            ISteelStructureModel model = ViewAttributeXmlFileInvoker.UpdateDirectory(source) as ISteelStructureModel;
            bool loadScaleSet = false;
            if (model != null)
            {
                ILoadingModel loadingModel = MemoryEventArgsDirectorySerializer.UpdateDirectory(model);
                // loadCaseCount stays null when there is no loading model or no load-case list,
                // and the two checks below then decide on the null value.
                int? loadCaseCount = null;
                if (loadingModel != null)
                {
                    List<ILoadCase> loadCases = BuilderQueueXmlFileInvoker.UpdateDirectory(loadingModel);
                    if (loadCases != null)
                    {
                        loadCaseCount = RegistryInvokerDirectorySerializer.ExitAddin(loadCases);
                    }
                }
                if (DockingPaneDesigner.UpdateDirectory(ref loadCaseCount) > 0 && ProjectDictionary.UpdateDirectory(ref loadCaseCount))
                {
                    // The load case is chosen in order: the source's own item if it is a load
                    // case, otherwise the case whose ResourceLoader value equals the one taken
                    // from drawSetup, otherwise the first case.
                    ILoadCase loadCase = VectorXmlFileInvoker.UpdateDirectory(source) as ILoadCase;
                    if (loadCase == null)
                    {
                        loadCase = FormTreeXmlFileInvoker.UpdateDirectory(BuilderQueueXmlFileInvoker.UpdateDirectory(MemoryEventArgsDirectorySerializer.UpdateDirectory(model)), new Predicate<ILoadCase>(lc => ResourceLoader.UpdateDirectory(lc) == PartitionFactoryDirectorySerializer.UpdateDirectory(drawSetup)))
                            ?? BuilderQueueXmlFileInvoker.UpdateDirectory(MemoryEventArgsDirectorySerializer.UpdateDirectory(model)).FirstOrDefault();
                    }
                    // GetLoadScale returns 10 for a null case, so a failed lookup still sets a
                    // scale.
                    ActivityConverterXmlFileInvoker.UpdateDirectory(presentationSetup, GetLoadScale(loadCase));
                    loadScaleSet = true;
                }
            }
            if (!loadScaleSet)
            {
                ActivityConverterXmlFileInvoker.UpdateDirectory(presentationSetup, 30.0);
            }
            QueueDictionaryDirectorySerializer.UpdateDirectory(presentationSetup, MenuDesignerXmlFileInvoker.UpdateDirectory(resultsSetup));
            ISubStructure subStructure = model == null ? null : DirectoryStackXmlFileInvoker.UpdateDirectory(model);
            ISubStructureGeometry geometry = subStructure == null ? null : NodeService.UpdateDirectory(subStructure);
            // Starts at 1, so the value stays positive when no members are visited. Each member's
            // length is the sum over its one-dimensional items and is combined with the running
            // value through OutlineOptionsXmlFileInvoker.
            double maxMemberLength = 1.0;
            IList<IDesignMemberInSubStructure> members = geometry == null ? null : StubOptions.UpdateDirectory(geometry);
            IEnumerator<IDesignMemberInSubStructure> memberEnumerator = PathCollection.UpdateDirectory(members);
            try
            {
                while (ConditionStream.UpdateDirectory(memberEnumerator))
                {
                    IDesignMemberInSubStructure member = DatabaseSettings.UpdateDirectory(memberEnumerator);
                    double memberLength = 0.0;
                    IEnumerator<IModelItem> itemEnumerator = TextFileDictionaryXmlFileInvoker.UpdateDirectory(WindowList.UpdateDirectory(ControlStream.UpdateDirectory(member)));
                    try
                    {
                        while (ConditionStream.UpdateDirectory(itemEnumerator))
                        {
                            // The cast throws InvalidCastException if an item is not an IMember1D.
                            IMember1D member1D = (IMember1D)TreeNodeCollectionXmlFileInvoker.UpdateDirectory(itemEnumerator);
                            memberLength += NodeAttribute.UpdateDirectory(NetworkList.UpdateDirectory(member1D));
                        }
                    }
                    finally
                    {
                        if (itemEnumerator != null)
                        {
                            PageAttribute.UpdateDirectory(itemEnumerator);
                        }
                    }
                    maxMemberLength = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxMemberLength, memberLength);
                }
            }
            finally
            {
                if (memberEnumerator != null)
                {
                    PageAttribute.UpdateDirectory(memberEnumerator);
                }
            }
            DockingPaneAttributeDirectorySerializer.UpdateDirectory(presentationSetup, maxMemberLength);
            // The box is built from every connection point and then every support; member geometry
            // is not passed to it.
            BoundingBox3D boundingBox = AspectQueueDirectorySerializer.UpdateDirectory();
            IList<IConnectionPoint> connectionPoints = geometry == null ? null : GroupLoader.UpdateDirectory(geometry);
            IEnumerator<IConnectionPoint> pointEnumerator = ImageSet.UpdateDirectory(connectionPoints);
            try
            {
                while (ConditionStream.UpdateDirectory(pointEnumerator))
                {
                    IConnectionPoint connectionPoint = BitmapDesigner.UpdateDirectory(pointEnumerator);
                    CommandDirectorySerializer.UpdateDirectory(boundingBox, SelectionCollection.UpdateDirectory(connectionPoint));
                }
            }
            finally
            {
                if (pointEnumerator != null)
                {
                    PageAttribute.UpdateDirectory(pointEnumerator);
                }
            }
            IList<IStructurePointSupportNode> supports = geometry == null ? null : SolutionManager.UpdateDirectory(geometry);
            IEnumerator<IStructurePointSupportNode> supportEnumerator = MethodScope.UpdateDirectory(supports);
            try
            {
                while (ConditionStream.UpdateDirectory(supportEnumerator))
                {
                    IStructurePointSupportNode support = MenuItemProvider.UpdateDirectory(supportEnumerator);
                    CommandDirectorySerializer.UpdateDirectory(boundingBox, EmulatorTree.UpdateDirectory(support));
                }
            }
            finally
            {
                if (supportEnumerator != null)
                {
                    PageAttribute.UpdateDirectory(supportEnumerator);
                }
            }
            // The size comes from the box's three extents. Example: a size of 25 sets 2.5. A size
            // of 0 or less leaves that setup value as it was.
            Vector3D diagonal = new Vector3D(PageProviderDirectorySerializer.UpdateDirectory(boundingBox), ReferenceEventArgsDirectorySerializer.UpdateDirectory(boundingBox), DirectoryQueueDirectorySerializer.UpdateDirectory(boundingBox));
            double size = ContextStream.UpdateDirectory(ref diagonal);
            if (size > 0.0)
            {
                FormStreamDirectorySerializer.UpdateDirectory(presentationSetup, size / 10.0);
            }
        }

        /// <summary>
        /// Rebuilds the selection list from the source's selected item, trying three kinds in
        /// order: design member, connection point and reinforcement group. The first kind that
        /// matches returns. Any other item leaves the list as the opening call left it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private void SelectSourceItems(IPresentationData source)
        {
            DialogStackDirectorySerializer.UpdateDirectory(BookmarkStreamDirectorySerializer.UpdateDirectory(presentationSetup));
            IDesignMemberInSubStructure designMember = VectorXmlFileInvoker.UpdateDirectory(source) as IDesignMemberInSubStructure;
            if (designMember != null)
            {
                ISteelStructureModel model = ViewAttributeXmlFileInvoker.UpdateDirectory(source) as ISteelStructureModel;
                if (VectorOptions.UpdateDirectory(model) != null)
                {
                    // The member model is matched by comparing the ResourceLoader value of its
                    // member with that of the design member; with no match nothing more is
                    // selected.
                    IMemberInSubstructureModel memberModel = ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(model)).FirstOrDefault(item => ResourceLoader.UpdateDirectory(TemplateService.UpdateDirectory(item)) == ResourceLoader.UpdateDirectory(designMember));
                    if (memberModel != null)
                    {
                        // For the matched model, its member is handed to the list first. Then, for
                        // each connected beam, every plate is handed over, followed by the beam
                        // itself when its count is above zero.
                        ToolboxEditor.UpdateDirectory(BookmarkStreamDirectorySerializer.UpdateDirectory(presentationSetup), TemplateService.UpdateDirectory(memberModel));
                        IEnumerator<KeyValuePair<int, IConnectedBeam>> beamEnumerator = ProjectSerializerDirectorySerializer.UpdateDirectory(SelectionResolver.UpdateDirectory(memberModel));
                        try
                        {
                            while (ConditionStream.UpdateDirectory(beamEnumerator))
                            {
                                KeyValuePair<int, IConnectedBeam> beam = PaneAttributeDirectorySerializer.UpdateDirectory(beamEnumerator);
                                IEnumerator<KeyValuePair<int, IPlate>> plateEnumerator = ActionScopeDirectorySerializer.UpdateDirectory(DialogCollectionXmlFileInvoker.UpdateDirectory(ConfigXmlFileInvoker.UpdateDirectory(ref beam)));
                                try
                                {
                                    while (ConditionStream.UpdateDirectory(plateEnumerator))
                                    {
                                        KeyValuePair<int, IPlate> plate = CommandSiteDirectorySerializer.UpdateDirectory(plateEnumerator);
                                        ToolboxEditor.UpdateDirectory(BookmarkStreamDirectorySerializer.UpdateDirectory(presentationSetup), GroupHelperDirectorySerializer.UpdateDirectory(ref plate));
                                    }
                                }
                                finally
                                {
                                    if (plateEnumerator != null)
                                    {
                                        PageAttribute.UpdateDirectory(plateEnumerator);
                                    }
                                }
                                if (NetworkConverterDirectorySerializer.UpdateDirectory(PartitionInvokerXmlFileInvoker.UpdateDirectory(ConfigXmlFileInvoker.UpdateDirectory(ref beam))) > 0)
                                {
                                    ToolboxEditor.UpdateDirectory(BookmarkStreamDirectorySerializer.UpdateDirectory(presentationSetup), ConfigXmlFileInvoker.UpdateDirectory(ref beam));
                                }
                            }
                        }
                        finally
                        {
                            if (beamEnumerator != null)
                            {
                                PageAttribute.UpdateDirectory(beamEnumerator);
                            }
                        }
                    }
                }
                return;
            }
            IConnectionPoint connectionPoint = VectorXmlFileInvoker.UpdateDirectory(source) as IConnectionPoint;
            if (connectionPoint != null)
            {
                ToolboxEditor.UpdateDirectory(BookmarkStreamDirectorySerializer.UpdateDirectory(presentationSetup), connectionPoint);
                return;
            }
            // For a reinforcement group, every rebar whose value equals the group's is handed to
            // the list, and rebars from all members can match.
            IReinforcementGroup reinforcementGroup = VectorXmlFileInvoker.UpdateDirectory(source) as IReinforcementGroup;
            if (reinforcementGroup != null)
            {
                ISteelStructureModel model = ViewAttributeXmlFileInvoker.UpdateDirectory(source) as ISteelStructureModel;
                if (VectorOptions.UpdateDirectory(model) != null)
                {
                    IEnumerator<IMemberInSubstructureModel> memberEnumerator = ActivityTree.UpdateDirectory(ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(model)));
                    try
                    {
                        while (ConditionStream.UpdateDirectory(memberEnumerator))
                        {
                            // Only the first connected beam of each member is searched. When a
                            // member has none, it is skipped and the later members are still
                            // visited.
                            IConnectedBeam beam = XmlFileResolver.UpdateDirectory(SelectionResolver.UpdateDirectory(BitmapTable.UpdateDirectory(memberEnumerator))).FirstOrDefault();
                            if (beam == null)
                            {
                                continue;
                            }
                            IEnumerator<KeyValuePair<int, IRebar>> rebarEnumerator = StreamSettingsDirectorySerializer.UpdateDirectory(ProjectTreeDirectorySerializer.UpdateDirectory(beam));
                            try
                            {
                                while (ConditionStream.UpdateDirectory(rebarEnumerator))
                                {
                                    KeyValuePair<int, IRebar> rebar = DialogFactoryDirectorySerializer.UpdateDirectory(rebarEnumerator);
                                    if (ToolbarSerializerXmlFileInvoker.UpdateDirectory(reinforcementGroup) == ProjectStreamXmlFileInvoker.UpdateDirectory(ConditionOptionsDirectorySerializer.UpdateDirectory(ref rebar)))
                                    {
                                        ToolboxEditor.UpdateDirectory(BookmarkStreamDirectorySerializer.UpdateDirectory(presentationSetup), ConditionOptionsDirectorySerializer.UpdateDirectory(ref rebar));
                                    }
                                }
                            }
                            finally
                            {
                                if (rebarEnumerator != null)
                                {
                                    PageAttribute.UpdateDirectory(rebarEnumerator);
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (memberEnumerator != null)
                        {
                            PageAttribute.UpdateDirectory(memberEnumerator);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets the selection. Then, only for Concrete or ConcreteNonLinear analyses at the Full
        /// results level, it hands the list one new object built from two nulls, a value from the
        /// concrete settings and true. Steel and other analyses leave the list as reset.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private void UpdateCheckSelection(ResultsDrawingSetup resultsSetup)
        {
            DialogStackDirectorySerializer.UpdateDirectory(BookmarkStreamDirectorySerializer.UpdateDirectory(presentationSetup));
            SetupAnalysisType setupAnalysisType = SolutionFactory.UpdateDirectory(resultsSetup);
            if (DirectoryTable.UpdateDirectory(ref setupAnalysisType) != SolverAnalysisType.Concrete)
            {
                setupAnalysisType = SolutionFactory.UpdateDirectory(resultsSetup);
                if (DirectoryTable.UpdateDirectory(ref setupAnalysisType) != SolverAnalysisType.ConcreteNonLinear)
                {
                    return;
                }
            }
            ConcreteDrawingSettings concreteDrawingSettings = PluginOptions.UpdateDirectory(resultsSetup);
            if (AddinOptions.UpdateDirectory(ref concreteDrawingSettings) == ResultsLevel.Full)
            {
                List<object> selection = BookmarkStreamDirectorySerializer.UpdateDirectory(presentationSetup);
                concreteDrawingSettings = PluginOptions.UpdateDirectory(resultsSetup);
                ToolboxEditor.UpdateDirectory(selection, LineStackXmlFileInvoker.UpdateDirectory(null, null, ActionTreeXmlFileInvoker.UpdateDirectory(ref concreteDrawingSettings), true));
            }
        }

        /// <summary>
        /// Combines load values from the case into maxValue through OutlineOptionsXmlFileInvoker
        /// and returns it. Point loads enter as read, line loads are divided by a length, and
        /// surface loads are scaled by 0.2.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private double GetLoadScale(ILoadCase loadCase)
        {
            // minLength is the smallest line-load length accepted as a divisor. The starting
            // maxValue of 10 is the result for a null case and for a case with no loads.
            double minLength = 0.0001;
            double maxValue = 10.0;
            if (loadCase != null)
            {
                IEnumerator<IPointLoadOnLine> pointLoads = GroupXmlFileInvoker.UpdateDirectory(PathStack.UpdateDirectory(loadCase));
                try
                {
                    while (ConditionStream.UpdateDirectory(pointLoads))
                    {
                        IPointLoadOnLine pointLoadOnLine = DialogSerializerXmlFileInvoker.UpdateDirectory(pointLoads);
                        // Six values per point load go through MenuHelper before being combined
                        // with maxValue.
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(SolutionDictionary.UpdateDirectory(pointLoadOnLine)));
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(Builder.UpdateDirectory(pointLoadOnLine)));
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(DiskLayout.UpdateDirectory(pointLoadOnLine)));
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(StubLayout.UpdateDirectory(pointLoadOnLine)));
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(TextFileDesigner.UpdateDirectory(pointLoadOnLine)));
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(BitmapEventArgs.UpdateDirectory(pointLoadOnLine)));
                    }
                }
                finally
                {
                    if (pointLoads != null)
                    {
                        PageAttribute.UpdateDirectory(pointLoads);
                    }
                }
                IEnumerator<ILoadOnLine> lineLoads = GroupEditorXmlFileInvoker.UpdateDirectory(QueueDictionary.UpdateDirectory(loadCase));
                try
                {
                    while (ConditionStream.UpdateDirectory(lineLoads))
                    {
                        ILoadOnLine loadOnLine = ConditionScopeXmlFileInvoker.UpdateDirectory(lineLoads);
                        // The length stays 1 when the Border value is None, so the load values are
                        // used undivided. Otherwise the line's length is used if above 0.0001,
                        // else 1. Example: a length of 4 turns a component of 12 into 3, while a
                        // length of 0.00005 keeps 12.
                        double length = 1.0;
                        if (ConfigFactory.UpdateDirectory(loadOnLine) != Border.None)
                        {
                            length = ((ActivatorTable.UpdateDirectory(loadOnLine) > minLength) ? ActivatorTable.UpdateDirectory(loadOnLine) : 1.0);
                        }
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(PaneDesigner.UpdateDirectory(loadOnLine).X / length));
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(PaneDesigner.UpdateDirectory(loadOnLine).Y / length));
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(PaneDesigner.UpdateDirectory(loadOnLine).Z / length));
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(MenuTypeXmlFileInvoker.UpdateDirectory(loadOnLine).X / length));
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(MenuTypeXmlFileInvoker.UpdateDirectory(loadOnLine).Y / length));
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(MenuTypeXmlFileInvoker.UpdateDirectory(loadOnLine).Z / length));
                    }
                }
                finally
                {
                    if (lineLoads != null)
                    {
                        PageAttribute.UpdateDirectory(lineLoads);
                    }
                }
                IEnumerator<ILoadOnSurface> surfaceLoads = ToolboxTreeDirectorySerializer.UpdateDirectory(MemorySiteDirectorySerializer.UpdateDirectory(loadCase));
                try
                {
                    while (ConditionStream.UpdateDirectory(surfaceLoads))
                    {
                        ILoadOnSurface loadOnSurface = DatabaseTokenDirectorySerializer.UpdateDirectory(surfaceLoads);
                        // Surface values are scaled by 0.2 first, so a value of 15 enters as 3.
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(DomainOptionsDirectorySerializer.UpdateDirectory(loadOnSurface) * 0.2));
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(ConfigCollectionDirectorySerializer.UpdateDirectory(loadOnSurface) * 0.2));
                        maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, MenuHelper.UpdateDirectory(ResourceConverterDirectorySerializer.UpdateDirectory(loadOnSurface) * 0.2));
                    }
                }
                finally
                {
                    if (surfaceLoads != null)
                    {
                        PageAttribute.UpdateDirectory(surfaceLoads);
                    }
                }
            }
            return maxValue;
        }

        /// <summary>
        /// Sets the analysis type and the result name on the analysis model only when results and
        /// an analysis model exist, the type is Linear, Buckling or Dynamic, and resultIndex is a
        /// key in that type's name table. Any other type leaves the dictionary null and changes
        /// nothing.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private void ApplyResultName(SetupAnalysisType analysisSetup, int resultIndex, IPresentationData source)
        {
            if (ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)) != null && GroupScopeXmlFileInvoker.ExitAddin(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))) != null)
            {
                IDictionary<int, string> dictionary = null;
                switch (DirectoryTable.UpdateDirectory(ref analysisSetup))
                {
                    case SolverAnalysisType.Linear:
                        dictionary = OutlineTokenDirectorySerializer.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
                        break;
                    case SolverAnalysisType.Buckling:
                        dictionary = BuilderConverterDirectorySerializer.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
                        break;
                    case SolverAnalysisType.Dynamic:
                        dictionary = ToolboxResolverDirectorySerializer.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
                        break;
                }
                string resultName = null;
                if (dictionary != null && AddinFactoryXmlFileInvoker.UpdateDirectory(dictionary, resultIndex, ref resultName))
                {
                    BookmarkLoaderDirectorySerializer.UpdateDirectory(GroupScopeXmlFileInvoker.ExitAddin(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))), DirectoryTable.UpdateDirectory(ref analysisSetup));
                    ContextXmlFileInvoker.UpdateDirectory(GroupScopeXmlFileInvoker.ExitAddin(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))), resultName);
                }
            }
        }

        /// <summary>
        /// Shows results. It runs an optional reset first, then shows a new results presenter in
        /// place of the structure presenter and applies connection-setup values to the results
        /// data. Buckling gets its own deformation scale, and further codes are passed for
        /// firstTypes.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private void DrawResults(IPresentationData source, ConnectionDrawingSetup drawSetup, IConnectionSetup connectionSetup, CheckSetupData checkSetup, ResultsDrawingSetup resultsSetup, IList<int> firstTypes, IList<int> secondTypes, IList<int> thirdTypes)
        {
            // Runs for Opaque, Transparent and Wireframe, so after a geometry draw, which sets
            // Opaque, this block always runs.
            if (currentTransparency == eConnectionTransparency.Opaque || currentTransparency == eConnectionTransparency.Transparent || currentTransparency == eConnectionTransparency.Wireframe)
            {
                ProjectHelperDirectorySerializer.UpdateDirectory(this);
                SymbolSetDirectorySerializer.UpdateDirectory(ProcessStreamDirectorySerializer.UpdateDirectory(this), false);
            }
            if (ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)) == null)
            {
                return;
            }
            EditorProviderDirectorySerializer.UpdateDirectory(presentationSetup, DriveTypeDirectorySerializer.UpdateDirectory(drawSetup));
            // The transparency is stored before the presenter is built, so it is recorded even
            // when the presenter cannot be created and the method returns.
            currentTransparency = TextFileHelperDirectorySerializer.UpdateDirectory(drawSetup);
            ResultsModelPresenter3D presenter = CreateResultsPresenter(GroupScopeXmlFileInvoker.ExitAddin(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))), ResourceSetXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))));
            if (presenter == null)
            {
                return;
            }
            // The results presenter is shown and the structure presenter hidden; HideResultScene
            // reverses this.
            BitmapConverterDirectorySerializer.UpdateDirectory(presenter, true);
            BitmapConverterDirectorySerializer.UpdateDirectory(StructurePresenter, false);
            TemplateProviderDirectorySerializer.UpdateDirectory(ControlStreamDirectorySerializer.UpdateDirectory(PathLayoutDirectorySerializer.UpdateDirectory(ResourceSetXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))))), DriveTypeDirectorySerializer.UpdateDirectory(drawSetup));
            DomainQueueDirectorySerializer.UpdateDirectory(ControlStreamDirectorySerializer.UpdateDirectory(PathLayoutDirectorySerializer.UpdateDirectory(ResourceSetXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))))), WindowListDirectorySerializer.UpdateDirectory(drawSetup));
            PluginTokenDirectorySerializer.UpdateDirectory(ControlStreamDirectorySerializer.UpdateDirectory(PathLayoutDirectorySerializer.UpdateDirectory(ResourceSetXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))))), OptionsStreamDirectorySerializer.UpdateDirectory(drawSetup));
            SelectionCollectionDirectorySerializer.UpdateDirectory(ProcessStreamDirectorySerializer.UpdateDirectory(this), source, drawSetup, checkSetup, connectionSetup);
            SetupAnalysisType setupAnalysisType = PartitionTreeDirectorySerializer.UpdateDirectory(drawSetup);
            // For buckling, the call from above is repeated with a computed deformation scale,
            // using the result points and the same drawSetup value as the model size.
            if (DirectoryTable.UpdateDirectory(ref setupAnalysisType) == SolverAnalysisType.Buckling)
            {
                PluginTokenDirectorySerializer.UpdateDirectory(ControlStreamDirectorySerializer.UpdateDirectory(PathLayoutDirectorySerializer.UpdateDirectory(ResourceSetXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))))), GetDeformationScale(ReferenceSiteDirectorySerializer.UpdateDirectory(ResourceSetXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)))), OptionsStreamDirectorySerializer.UpdateDirectory(drawSetup)));
            }
            // 22, 23 and 24 are always passed, before any test below.
            ReferenceStreamDirectorySerializer.UpdateDirectory(firstTypes, 22);
            ReferenceStreamDirectorySerializer.UpdateDirectory(firstTypes, 23);
            ReferenceStreamDirectorySerializer.UpdateDirectory(firstTypes, 24);
            // Example: a non-3D model with both results flags set and check values present passes
            // 0, 29 and 26 here. It passes 26 again below, because non-3D models always get it.
            if (LineManagerXmlFileInvoker.UpdateDirectory(resultsSetup) || IconContextXmlFileInvoker.UpdateDirectory(resultsSetup))
            {
                if (ActionStackXmlFileInvoker.UpdateDirectory(source) == StructureModelType.Model3D)
                {
                    ReferenceStreamDirectorySerializer.UpdateDirectory(firstTypes, 26);
                }
                else
                {
                    ReferenceStreamDirectorySerializer.UpdateDirectory(firstTypes, 0);
                    if (LineManagerXmlFileInvoker.UpdateDirectory(resultsSetup))
                    {
                        if (HasCheckValues(source))
                        {
                            ReferenceStreamDirectorySerializer.UpdateDirectory(firstTypes, 29);
                        }
                        else
                        {
                            ReferenceStreamDirectorySerializer.UpdateDirectory(firstTypes, 27);
                        }
                    }
                    if (IconContextXmlFileInvoker.UpdateDirectory(resultsSetup))
                    {
                        ReferenceStreamDirectorySerializer.UpdateDirectory(firstTypes, 26);
                    }
                }
            }
            // On a 3D model, 26 follows only for a steel results analysis; on any other model type
            // it always follows.
            if (ActionStackXmlFileInvoker.UpdateDirectory(source) == StructureModelType.Model3D)
            {
                setupAnalysisType = SolutionFactory.UpdateDirectory(resultsSetup);
                if (DirectoryTable.UpdateDirectory(ref setupAnalysisType) == SolverAnalysisType.Steel)
                {
                    ReferenceStreamDirectorySerializer.UpdateDirectory(firstTypes, 26);
                }
            }
            else
            {
                ReferenceStreamDirectorySerializer.UpdateDirectory(firstTypes, 26);
            }
            if (VectorListXmlFileInvoker.UpdateDirectory(resultsSetup))
            {
                ReferenceStreamDirectorySerializer.UpdateDirectory(firstTypes, 28);
            }
        }

        /// <summary>
        /// Scales the largest point distance to 3% of modelSize. Example: a modelSize of 20 gives a
        /// target of 0.6, and a largest distance of 0.002 then gives 300. A distance of 0.0001 or
        /// less, including the case with no points, gives 10.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private double GetDeformationScale(IDictionary<int, IPoint3D> points, double modelSize)
        {
            double targetSize = modelSize * 0.03;
            double maxDistance = GetMaxDistance(points);
            if (maxDistance > 0.0001)
            {
                return targetSize / maxDistance;
            }
            return 10.0;
        }

        /// <summary>
        /// Returns the greatest length of the vectors built from each point's three values, or 0
        /// for a null or empty dictionary. One vector variable is refilled for each point.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        private double GetMaxDistance(IDictionary<int, IPoint3D> points)
        {
            double max = 0.0;
            Vector3D vector = default(Vector3D);
            if (points != null)
            {
                IEnumerator<KeyValuePair<int, IPoint3D>> enumerator = MethodServiceDirectorySerializer.UpdateDirectory(points);
                try
                {
                    while (ConditionStream.UpdateDirectory(enumerator))
                    {
                        KeyValuePair<int, IPoint3D> current = DiskConverterDirectorySerializer.UpdateDirectory(enumerator);
                        FormSiteXmlFileInvoker.UpdateDirectory(ref vector, FormOptions.UpdateDirectory(NodeServiceDirectorySerializer.UpdateDirectory(ref current)), VectorCollection.UpdateDirectory(NodeServiceDirectorySerializer.UpdateDirectory(ref current)), PartitionStack.UpdateDirectory(NodeServiceDirectorySerializer.UpdateDirectory(ref current)));
                        double length = ContextStream.UpdateDirectory(ref vector);
                        if (max < length)
                        {
                            max = length;
                        }
                    }
                }
                finally
                {
                    if (enumerator != null)
                    {
                        PageAttribute.UpdateDirectory(enumerator);
                    }
                }
            }
            return max;
        }

        /// <summary>
        /// Runs the disposing path first, then passes the controller to one more call.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            PageFactory.UpdateDirectory(this);
        }

        /// <summary>
        /// Releases the structure presenter and the results presenter, drops the viewport and marks
        /// the controller disposed. Nothing happens when the controller is already disposed or when
        /// disposing is false.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed && disposing)
            {
                // Any exception is swallowed. If one occurs before the flag is set, disposed stays
                // false and a later call tries again.
                try
                {
                    ProjectHelperDirectorySerializer.UpdateDirectory(this);
                    if (structurePresenter != null)
                    {
                        PageAttribute.UpdateDirectory(structurePresenter);
                        structurePresenter = null;
                    }
                    if (resultsPresenter != null)
                    {
                        PageAttribute.UpdateDirectory(resultsPresenter);
                        resultsPresenter = null;
                    }
                    // Once the viewport is null, DrawCheckView returns at its first guard.
                    viewport = null;
                    disposed = true;
                }
                catch
                {
                }
            }
        }
    }
}
