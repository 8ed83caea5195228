/*
 * Drives the editor's ribbon refresh for each task and answers per-item questions asked by the
 * editor's tasks. Each refresh method passes this editor, together with a fixed list of keys
 * resolved through OutlineTree.QuotePlugin, to ConditionManager.QuotePlugin. The query methods
 * share one pattern: find a GeomVM by id, check that its command guid matches, read a string
 * command parameter and map it onto an enum or bool, with a default when no matching item exists.
 * The rest checks module availability by numeric parameter ids, feeds the picture gallery and
 * section windows, imports a model with its required materials, and binds parameter view models to
 * the Result task.
 */
using System;
using System.Linq;
using System.Windows;
using DRDModeler.GeometryDesign;
using DRDModeler.LoadsPresentation;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignPresenter;
using SyneLin.IdeaBaseEventArgs;
using SyneLin.IdeaBaseValue;
using SyneLin.PictureGallery;
using SyneLin.Product;
using SyneLin.Result;
using SyneLin.ViewModel;
using SyneLin.WsBase;
using SyneLin.WsCommon;
using SyneLin.WsLib;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using DRDModeler.ReinforDesign;
using SyneLin.Common.Parameters;
using SyneLin.Common.UIServices;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// DRD editor - main view model
    /// </summary>
    public partial class DRDEditorVM : VMControllerMulti<DRDDataContract, DRDDrawingSetupWr, TaskIdent>, IDRDEditorVM
    {
        /// <summary>
        /// Refresh ribbons for Result task
        /// </summary>
        internal void RefreshRibbonResult()
        {

            // Each line hands this editor and one key resolved by OutlineTree.QuotePlugin to
            // ConditionManager.QuotePlugin, in this order. Several keys also occur in the other
            // refresh methods: 25896 in RefreshResultDispersedGroup, 31561 to 31700 in
            // RefreshRibbonDesign and 32920 in RefreshRibbonReinforcementGroupe. A key changed
            // here may need the same change there.
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(30467));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(30506));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(30551));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(30628));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(30705));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(30788));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(30875));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(25896));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(30962));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(26001));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31035));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31134));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31177));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31230));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31279));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31324));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31373));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31418));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31451));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31510));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31561));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31608));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31659));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31700));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31749));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(27792));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31788));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31841));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31916));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31975));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32032));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32081));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32142));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32179));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32226));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32273));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32306));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32373));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32450));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32503));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32542));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32601));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32670));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32731));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32798));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32851));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32920));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32947));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(32998));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(33049));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(33104));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(33147));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(25700));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(33198));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(33295));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(33382));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(33437));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(33516));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(33575));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(33620));
        }

        /// <summary>
        /// Refresh ribbons for Design task
        /// </summary>
        internal void RefreshRibbonDesign()
        {
            // The first four keys match four of the keys in RefreshRibbonResult, so refreshing the
            // Design ribbon also refreshes those entries.
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31561));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31608));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31659));
            ConditionManager.QuotePlugin(this,OutlineTree.QuotePlugin(31700));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(33673));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(33712));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(33781));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(33832));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(33905));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(27345));
            // Runs after all keyed ConditionManager calls, so it sees the ribbon state those calls
            // left behind.
            SolutionDesignerResourceContext.QuotePlugin(this);
        }

        /// <summary>
        /// Refresh ribbons for Reinforcement task
        /// </summary>
        internal void RefreshRibbonReinforcementGroupe()
        {
            // Key 32920 is also refreshed by RefreshRibbonResult. The remaining keys appear only
            // in this method.
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(33960));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(28786));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(32920));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(33989));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34018));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34069));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34124));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34171));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34210));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34253));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34288));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34311));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34342));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34391));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34428));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34499));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34564));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34621));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34692));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34765));
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34814));
        }

        /// <summary>
        /// Refresh ribbons for Load Presentation task
        /// </summary>
        internal void RefreshLoadPresentationGroup()
        {
            // The Load Presentation group refreshes a single key.
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(34845));
        }

        /// <summary>
        /// Refreshes only key 25896, which RefreshRibbonResult also passes, without rerunning the
        /// whole Result list.
        /// </summary>
        internal void RefreshResultDispersedGroup()
        {
            ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25896));
        }


        /// <summary>
        /// Raises a load change number
        /// </summary>
        private void RaiseLoadResultant()
        {
            // Acts only when the task read through PluginTree from NetworkSet.SelectDisk(this) is
            // TaskIdent.Loads. For any other task the call does nothing.
            if (PluginTree.QuotePlugin(NetworkSet.SelectDisk(this)) == TaskIdent.Loads)
            {
                // A direct cast is used, so a Loads child of another type throws
                // InvalidCastException, while a null child passes through as null.
                ResourceSettingsResourceContext.QuotePlugin((TaskLoadsVM)OptionsType.QuotePlugin(myChildVM, TaskIdent.Loads));
            }
        }

        /// <summary>
        /// Returns TrimMemberType.NoCut when no geometry item has this id or its command is not
        /// CreateMember1DCommandGuid. For a matching member, its string parameter must be one of
        /// four known values, and anything else throws.
        /// </summary>
        internal TrimMemberType GetMember1DTrimType(int id)
        {
            // The id is stored on a so that the predicate passed to FirstOrDefault below can read
            // it.
            var a =AddinHelperResourceContext.QuotePlugin();
            a.id = id;
            // FirstOrDefault yields null when nothing matches, which sends control to the NoCut
            // default at the end.
            GeomVM member = ServerCollection.QuotePlugin(NodeEventArgs.QuotePlugin(this)).FirstOrDefault(a.avd);
            // The member's command guid is read through BuilderList and DomainService and compared
            // against the 1D member creation command.
            if (member != null && DomainService.QuotePlugin(BuilderList.QuotePlugin(member)) == DRDesignCmdTypes.CreateMember1DCommandGuid)
            {
                // Reads the parameter for this command and this id. The key names which parameter
                // is read.
                string result = ProcessInfo.QuotePlugin(this, DRDesignCmdTypes.CreateMember1DCommandGuid, a.id, OutlineTree.QuotePlugin(34898));
                // A missing value is an error here, unlike GetEdgePositionType, where a missing
                // value falls back to Outer.
                if (result == null)
                    throw FileScope.QuotePlugin(OutlineTree.QuotePlugin(34951));
                // string.Equals is ordinal and case-sensitive, so the parameter must match a key's
                // text exactly. For example, a value matching key 34935 returns
                // DistributionByZone.
                if (result.Equals(OutlineTree.QuotePlugin(34919)))
                    return TrimMemberType.NoCut;
                else if (result.Equals(OutlineTree.QuotePlugin(34924)))
                    return TrimMemberType.DistributionByDividingLine;
                else if (result.Equals(OutlineTree.QuotePlugin(34935)))
                    return TrimMemberType.DistributionByZone;
                else if (result.Equals(OutlineTree.QuotePlugin(34942)))
                    return TrimMemberType.DistributionByZoneAndMember;
                // Any value outside the four recognised ones throws the same exception as a null
                // value.
                throw FileScope.QuotePlugin(OutlineTree.QuotePlugin(34951));

            }
            // This default is also the first mapped value, so callers cannot tell a missing member
            // from an explicit NoCut.
            return TrimMemberType.NoCut;
        }

        /// <summary>
        /// Follows the GetMember1DTrimType pattern for CreateHangingCommandGuid with five possible
        /// values. A null or unknown value throws an exception built from key 35268.
        /// </summary>
        internal LiftingAnchorType GetLiftingAnchorType(int id)
        {
            var a =SymbolManagerResourceContext.QuotePlugin();
            a.id = id;
            // The id copied onto a is what the predicate passed to FirstOrDefault uses to pick the
            // member.
            GeomVM member = ServerCollection.QuotePlugin(NodeEventArgs.QuotePlugin(this)).FirstOrDefault(a.ave);
            if (member != null && DomainService.QuotePlugin(BuilderList.QuotePlugin(member)) == DRDesignCmdTypes.CreateHangingCommandGuid)
            {
                string result = ProcessInfo.QuotePlugin(this, DRDesignCmdTypes.CreateHangingCommandGuid, a.id, OutlineTree.QuotePlugin(34990));
                if (result == null)
                    throw FileScope.QuotePlugin(OutlineTree.QuotePlugin(35268));
                // Each comparison is exact and ordinal. The order only matters if two keys resolve
                // to the same text, in which case the earlier branch wins.
                if (result.Equals(OutlineTree.QuotePlugin(35025)))
                    return LiftingAnchorType.RectangularClosedMultipleStrap;
                else if (result.Equals(OutlineTree.QuotePlugin(35078)))
                    return LiftingAnchorType.RectangularOpenedMultipleStrap;
                else if (result.Equals(OutlineTree.QuotePlugin(35129)))
                    return LiftingAnchorType.RoundClosedSingleLoop;
                else if (result.Equals(OutlineTree.QuotePlugin(35176)))
                    return LiftingAnchorType.RoundClosedMultiple;
                else if (result.Equals(OutlineTree.QuotePlugin(35221)))
                    return LiftingAnchorType.RoundOpenedMultiple;
                throw FileScope.QuotePlugin(OutlineTree.QuotePlugin(35268));
            }
            // With no hanging member for this id, the result is the same value the first branch
            // returns.
            return LiftingAnchorType.RectangularClosedMultipleStrap;
        }

        /// <summary>
        /// The caller chooses the required command guid, so one method serves every command that
        /// stores an edge orientation parameter.
        /// </summary>
        internal EdgeOrientationType GetEdgePositionType(int id, Guid guid)
        {
            var a =MenuStreamResourceContext.QuotePlugin();
            a.id = id;
            GeomVM member = ServerCollection.QuotePlugin(NodeEventArgs.QuotePlugin(this)).FirstOrDefault(a.avf);
            if (member != null && DomainService.QuotePlugin(BuilderList.QuotePlugin(member)) == guid)
            {
                // The parameter is read with the guid the caller passed, not a fixed command guid.
                string result = ProcessInfo.QuotePlugin(this, guid, a.id, OutlineTree.QuotePlugin(4182));
                
                    // A missing parameter counts as Outer, whereas a present but unrecognised
                    // value throws below.
                    if (result == null)
                        return EdgeOrientationType.Outer;
                    if (result.Equals(OutlineTree.QuotePlugin(5030)))
                        return EdgeOrientationType.Outer;
                    else if (result.Equals(OutlineTree.QuotePlugin(5049)))
                        return EdgeOrientationType.Inner;
                    // Only the two known texts are accepted. Any other text raises an exception
                    // built from key 35309.
                    throw FileScope.QuotePlugin(OutlineTree.QuotePlugin(35309));

            }
            // No matching member or a different command guid also gives Outer.
            return EdgeOrientationType.Outer;
        }

        /// <summary>
        /// Maps a member's string parameter to a bool: key 35367 gives false and key 35378 gives
        /// true. A null or other value throws, and no matching member or a different guid gives
        /// false.
        /// </summary>
        internal bool IsSupport(int id, Guid guid)
        {
            var a =ResourceResolverResourceContext.QuotePlugin();
            a.id = id;
            GeomVM member = ServerCollection.QuotePlugin(NodeEventArgs.QuotePlugin(this)).FirstOrDefault(a.avg);
            if (member != null && DomainService.QuotePlugin(BuilderList.QuotePlugin(member)) == guid)
            {
                // Reads the parameter for the caller's guid and the id held on a.
                string result = ProcessInfo.QuotePlugin(this, guid, a.id, OutlineTree.QuotePlugin(35348));
                if (result == null)
                    throw FileScope.QuotePlugin(OutlineTree.QuotePlugin(35387));
                if (result.Equals(OutlineTree.QuotePlugin(35367)))
                    return false;
                else if (result.Equals(OutlineTree.QuotePlugin(35378)))
                    return true;
                throw FileScope.QuotePlugin(OutlineTree.QuotePlugin(35387));
            }
            return false;
        }

        /// <summary>
        /// Passes the command guid, operation id and parameter name straight through, with the
        /// object returned by ServerSet.QuotePlugin(this) as the first argument. The query methods
        /// above read their parameters through ProcessInfo.QuotePlugin instead.
        /// </summary>
        public string GetCommandParameter(Guid commandGuid, int operationId, string param)
        {
            return ConnectionSiteResourceContext.QuotePlugin(ServerSet.QuotePlugin(this), commandGuid, operationId, param);
        }

        /// <summary>
        /// Add picture into a picture gallery
        /// </summary>
        private void AddPictureIntoGallery()
        {
            
            // Each task child is fetched by TaskIdent and cast with as, so a child of an
            // unexpected type reaches the setup-data call as null.
            GeometrySetupData geom = ConnectionEditorResourceContext.QuotePlugin(((ResourceOptionsResourceContext.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Geometry) as TaskGeometryVM))));
            LoadsSetupData loads = VectorSetResourceContext.QuotePlugin((SymbolResourceContext.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Loads) as TaskLoadsVM)));
            ReinforSetupData reinf = MethodSetResourceContext.QuotePlugin((ToolbarType.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Reinforcement) as TaskReinforcementVM)));
            // The four setup-data objects for Geometry, Loads, Reinforcement and Checking must all
            // be gathered before the gallery call below, which takes them together.
            CheckSetupData check = ConditionStream.QuotePlugin((DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Checking) as TaskCheckVM)));
            
            // The null argument and default(eGallerySceneType), the enum member with value 0, are
            // passed along with the setup data.
            MenuItemSet.QuotePlugin(myService, DriveLoader.QuotePlugin(FormLoader.SelectDisk(this)),ToolboxQueue.QuotePlugin(NetworkSet.SelectDisk(this)), geom, loads, reinf, check,null, default(eGallerySceneType));
            // Builds a change notification tagged with key 16594 and 0 and sends it to the
            // PictureGallery child, so the gallery view updates after the picture is added.
            DataChangedEventArg arg = DatabaseScopeResourceContext.QuotePlugin();
            BuilderTokenResourceContext.QuotePlugin(arg,OutlineTree.QuotePlugin(16594),0);
            ImageFactoryResourceContext.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.PictureGallery), arg);
        }

        /// <summary>
        /// Open picture gallery control 
        /// </summary>
        private void OpenPictureGallery()
        {
           
            // Differs from AddPictureIntoGallery only in this first step. The notification sent
            // afterwards is the same one.
            ComponentEventArgsResourceContext.QuotePlugin(myService);
            DataChangedEventArg arg = DatabaseScopeResourceContext.QuotePlugin();
            BuilderTokenResourceContext.QuotePlugin(arg,OutlineTree.QuotePlugin(16594),0);
            ImageFactoryResourceContext.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.PictureGallery), arg);
        }

        /// <summary>
        /// Check, if an functionality is available
        /// </summary>
        /// <returns>true, if functionalit is available</returns>
        internal bool ParticularFunctionalityAvailable()
        {
           // Result comes from a single call with no arguments. This editor's state is not
           // consulted.
           return ConfigSiteResourceContext.QuotePlugin();
        }

        internal bool AdvancedModuleAvailable()
        {
           // Like ParticularFunctionalityAvailable, this delegates to one argument-free call.
           return ControlSet.QuotePlugin();
        }
        /// <summary>
        /// Looks up parameter 1044. The module counts as available only when the lookup succeeds
        /// and returns a non-null value that is a nonzero int; a boxed value of another type throws
        /// on the int unboxing.
        /// </summary>
        protected bool EnhancedModuleAvailable()
        {
            object paramValue = null;
            // && short-circuits, so paramValue is only tested after the lookup reports success,
            // and is only unboxed once it is known to be non-null.
            if (ServerDictionary.QuotePlugin(DirectoryDesigner.QuotePlugin(DialogResolver.QuotePlugin()),
                1044, ref paramValue) && paramValue != null && ((int)paramValue) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test as EnhancedModuleAvailable with parameter 1042, written as nested ifs. A
        /// failed lookup, null or 0 all give false.
        /// </summary>
        internal bool WallModuleAvailable()
        {
            object paramValue = null;
            if (ServerDictionary.QuotePlugin(DirectoryDesigner.QuotePlugin(DialogResolver.QuotePlugin()), 
                1042, ref paramValue))
            {
                if (paramValue != null && ((int)paramValue) != 0)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Same test with parameter 1043. Only a successful lookup holding a nonzero int returns
        /// true.
        /// </summary>
        internal bool DetailModuleAvailable()
        {
            object paramValue = null;
            if (ServerDictionary.QuotePlugin(DirectoryDesigner.QuotePlugin(DialogResolver.QuotePlugin()), 
                1043, ref paramValue))
            {
                if (paramValue != null && ((int)paramValue) != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Create new edit section in drawing appearance
        /// </summary>
        private void NewEditSection()
        {
            // a carries this editor and the new view model, so the click handler attached below
            // can reach both.
            lf a =ToolboxTypeResourceContext.QuotePlugin();
            a.avh = this;
            a.vm = ContextFactoryResourceContext.QuotePlugin(myService);

            // When the settings source is null or empty, no rows are added, but the window is
            // still created and shown.
            if (AssistantOptionsResourceContext.QuotePlugin(ServerSet.QuotePlugin(this)) != null)
            {
                if (ServerInvokerResourceContext.QuotePlugin(AssistantOptionsResourceContext.QuotePlugin(ServerSet.QuotePlugin(this))).Any())
                {
                    // Adds one entry to the new view model for each result settings item, passing
                    // five values read from that item in this order.
                    foreach (SectionResultSettingsWr resultSet in ServerInvokerResourceContext.QuotePlugin(AssistantOptionsResourceContext.QuotePlugin(ServerSet.QuotePlugin(this))))
                    {
                        QueueSiteResourceContext.QuotePlugin(a.vm, ProcessQueueResourceContext.QuotePlugin(resultSet),
                            PackageSettingsResourceContext.QuotePlugin(resultSet),ImageSetResourceContext.QuotePlugin(resultSet),DriveLayoutResourceContext.QuotePlugin(resultSet),
                            ConnectionTypeResourceContext.QuotePlugin(resultSet));
                    }
                }
            }

            SectionResultWindow win = ViewInfoResourceContext.QuotePlugin(a.vm);
            // The click handler is attached before ViewTree.QuotePlugin(win) runs, so clicks made
            // once the window is shown reach a.avi.
            PageProvider.QuotePlugin(win, new System.EventHandler<SyneLin.Controls.ResultClickEventArgs>(a.avi));
            ViewTree.QuotePlugin(win);
        }

        /// <summary>
        /// Import model from bim plus 
        /// </summary>
        private void ImportModelBimPlus()
        {
            // Makes the same call for CONCRETE, REBAR_S and STEEL in turn before the import
            // starts.
            MemoryStreamResourceContext.QuotePlugin(this, MaterialType.CONCRETE);
            MemoryStreamResourceContext.QuotePlugin(this, MaterialType.REBAR_S);
            MemoryStreamResourceContext.QuotePlugin(this, MaterialType.STEEL);

            IWrDataRecorder drawingEntity = ControlSetResourceContext.QuotePlugin(this);
            // The address is resolved for the Reinforcement task from key 29415.
            string url = TextFileStack.QuotePlugin(TaskIdent.Reinforcement, OutlineTree.QuotePlugin(29415));
            StringParam param = SymbolManager.QuotePlugin();
            // The parameter is given string.Empty before being passed to SelfModification.
            AddinHelper.QuotePlugin(param, string.Empty);

            // Completion is reported through IdeaDrawingEntityCustomizeModifiedCallback, so any
            // follow-up work belongs there rather than after this line.
            drawingEntity.SelfModification(url, param, IdeaDrawingEntityCustomizeModifiedCallback);

        }


        /// <summary>
        /// Check and create new material
        /// </summary>
        /// <param name="matType"></param>
        private void CheckExistMaterial(SyneLin.WsLibCssService.MaterialType matType)
        {
            // The material type is stored on a so that the predicate used by FirstOrDefault can
            // compare against it.
            lg a =LineSetResourceContext.QuotePlugin();
            a.matType = matType;

            // When a material of this type already exists, the method does nothing.
            MaterialDiWrapper mat = FileEventArgs.QuotePlugin(DeploymentListResourceContext.QuotePlugin(ServerSet.QuotePlugin(this))).FirstOrDefault(a.avj);
            if (mat == null)
            {
                // When the material is missing, three steps run in order. This call, using a text
                // resolved for the Geometry task from key 35412, comes before the material is
                // added.
                DeviceConverter.QuotePlugin((GroupOptions.QuotePlugin(ServerSet.QuotePlugin(this))), TextFileStack.QuotePlugin(TaskIdent.Geometry, OutlineTree.QuotePlugin(35412)));
                // Adds the material built for a.matType. The false flag is passed as given.
                ToolboxResolverResourceContext.QuotePlugin(ServerSet.QuotePlugin(this), ReferenceConverterResourceContext.QuotePlugin(ServerSet.QuotePlugin(this), a.matType), false);
                // Completes the sequence begun on the same object returned by
                // GroupOptions.QuotePlugin two lines above.
                ConditionSerializer.QuotePlugin(GroupOptions.QuotePlugin(ServerSet.QuotePlugin(this)), false, null);
            }
        }

        internal bool UseEyeshot()
        {
            // When the first check is true, the second check is never evaluated.
            if(AssemblyCollection.QuotePlugin(NetworkSet.SelectDisk(this)))
                return true;

            // Otherwise the answer is whatever the second check on the same object returns.
            return SolutionSerializer.QuotePlugin(NetworkSet.SelectDisk(this));
        }

        private void SetParameterVM(ParameterVM paramVM)
        {
            // Binds the parameter view model to the recorder returned by
            // ControlSetResourceContext.QuotePlugin(this) and to the Result task.
            // SetParamModelLinkVM does the same for model-link view models.
            ActivatorProviderResourceContext.QuotePlugin(paramVM, ControlSetResourceContext.QuotePlugin(this));
            EditorTableResourceContext.QuotePlugin(paramVM, TaskIdent.Result);
        }

        private void SetParamModelLinkVM(ParameterModelLinkVM paramModelLinkVM)
        {
            // Uses the same recorder and TaskIdent.Result as SetParameterVM, so both kinds of view
            // model point at the same drawing entity.
            RegistryLayoutResourceContext.QuotePlugin(paramModelLinkVM, ControlSetResourceContext.QuotePlugin(this));
            XmlFileSettingsResourceContext.QuotePlugin(paramModelLinkVM, TaskIdent.Result);
        }

        private DiViewModelList<ParameterVM> GetParametersVM()
        {
            // Returns the list produced by ProjectLoader.QuotePlugin for this editor. No filtering
            // or copying happens here.
            return ProjectLoader.QuotePlugin(this);
        }

        private DiViewModelList<ParameterModelLinkVM> GetParamModelLinkVM()
        {
            // Returns the list produced by EditorTree.QuotePlugin for this editor unchanged.
            return EditorTree.QuotePlugin(this);
        }

        private void Parameters_OnChangedActualId(IDiWrapperCollection arg1, int arg2, int arg3)
        {
        }

        private void ParamModelLink_OnChangedActualId(IDiWrapperCollection arg1, int arg2, int arg3)
        {
        }

        
    }
}
