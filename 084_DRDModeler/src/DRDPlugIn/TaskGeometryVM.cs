/*
 * Runs the geometry task of an editor. It shares the owner's Geometry list, and when the selection
 * changes it activates the new item and deactivates the old one. Ribbon command names are mapped
 * to command ids and dispatched to add, copy or delete geometry, import DXF regions, or export and
 * apply templates. The detail picture and the explanation text are picked from the actual item's
 * command guid and from properties read through the owner. The field detailedViewPictureName
 * caches the picture; the selection handler and OnDataChanged set it to null so the next
 * DetailedView read recomputes it. The selection event is hooked in InitializeVM(true) and
 * unhooked in OnDispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Microsoft.Win32;

using CI.SceneDrw2D;
using DRDModeler.Properties;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.GeometricItems;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Unity;

namespace DRDModeler.DRDPlugIn
{
    public class TaskGeometryVM : VMControllerChild<DRDEditorVM, GeometrySetupDataWr, IDRDEditorDAL>
    {
        /// <summary>
        /// Filled once by the static constructor and read by OnAction with TryGetValue. Several
        /// names share one id: the three frame-joint names all map to CommandIds.FrameJoint,
        /// BearingPlateRight maps to BearingPlate, and SlabOpening maps to Slab. A name that is not
        /// a key leaves commandId null.
        /// </summary>
        static Dictionary<string, string> CommandNameVsId;
        /// <summary>
        /// Stops InitializeVM(true) from adding the selection handler twice when it is called more
        /// than once. OnDispose resets it so a later start can subscribe again.
        /// </summary>
        bool eventRegistered;
        /// <summary>
        /// Cached picture resource name for DetailedView. Null or empty means GetPictureName must
        /// run again. Because GetPictureName writes its result here, a computed name stays in use
        /// until a selection change or a data change clears it.
        /// </summary>
        string detailedViewPictureName;

        /// <summary>
        /// Builds the static command map once, before any instance uses OnAction.
        /// </summary>
        static TaskGeometryVM()
        {
            InitializeCommandMaps();
        }

        /// <summary>
        /// Subscription is deferred: the Geometry event is hooked only when InitializeVM is called
        /// with bStart true.
        /// </summary>
        public TaskGeometryVM(DRDEditorVM owner) : base(owner)
        {
            eventRegistered = false;
        }

        /// <summary>
        /// This is the owner's list instance, so Clear, ActualItem assignments and event hooks made
        /// here act on the owner's data.
        /// </summary>
        public DiViewModelList<GeomVM> Geometry { get { return myOwner.Geometry; } }


        /// <summary>
        /// Default panel layout: navigator, data and scene shown, detail hidden, first tab, plan
        /// drawing type. The setup is registered with urService before the change handler is
        /// attached, and OnDispose detaches that handler from Setup.
        /// </summary>
        protected override GeometrySetupDataWr CreateSetup(IUnityContainer unityContainer, IUrService urService)
        {
            var setup = new GeometrySetupDataWr()
            {
                ShowNavigator = true,
                ShowData = true,
                ShowScene = true,
                ShowDetail = false,
                SelectedTabIndex = 0,
                ItemDrawingType = ActualItemDrawingType.PLAN_TYPE,
            };

            urService.Register(setup);

            setup.OnComplexChanged += Setup_OnChanged;
            return setup;
        }

        /// <summary>
        /// Attached in CreateSetup and detached in OnDispose; a setup change runs no action here.
        /// </summary>
        private void Setup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
        {
        }

        /// <summary>
        /// arg1 is the previously selected item and arg2 the new one; either may be null. The new
        /// item is activated first. Then SelectedDomainId is set, or 0 when nothing is selected,
        /// and the picture may be reset. Command states are refreshed, and only after that is the
        /// old item deactivated.
        /// </summary>
        private void Geometry_OnChangedActualItem(GeomVM arg1, GeomVM arg2)
        {
            if (arg2 != null)
            {
                arg2.Activate();
            }
            myOwner.DrawingSetup.SelectedDomainId = arg2 == null ? 0 : arg2.DomainId;
            if (arg2 != null)
            {
                var commandGuid = arg2.BaseData.CommandId;
                // The cached picture is dropped when there was no previous item, when the command
                // type changes, or when the new item's type has a picture that depends on that
                // item's own data. Only types outside this list fall through to the command-only
                // picture in GetPictureName, so two items of such a type can share the cache.
                // Example: going from one wall to another wall resets the picture, because Wall is
                // listed.
                if (arg1 == null ||
                    arg1.BaseData.CommandId != commandGuid ||
                    commandGuid == DRDesignCmdTypes.CreateMember1DCommandGuid ||
                    commandGuid == DRDesignCmdTypes.CreatePointSupportCommandGuid ||
                    commandGuid == DRDesignCmdTypes.CreateLineSupportCommandGuid ||
                    commandGuid == DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid ||
                    commandGuid == DRDesignCmdTypes.CreateWallCommandGuid ||
                    commandGuid == DRDesignCmdTypes.CreateDiaphragmCommandGuid ||
                    commandGuid == DRDesignCmdTypes.CreateHangingCommandGuid ||
                    commandGuid == DRDesignCmdTypes.CreateRectBearingPlateCommandGuid ||
                    commandGuid == DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid ||
                    commandGuid == DRDesignCmdTypes.CreateFixingDeviceCommandGuid ||
                    commandGuid == DRDesignCmdTypes.CreateFrameJointCommandGuid)
                {
                    detailedViewPictureName = null;
                    NotifyPropertyChanged(nameof(DetailedView));
                    NotifyPropertyChanged(nameof(Explanation));
                }
            }
            
            // CanAction results for Copy, DeleteBeam and DeleteAllBeams depend on ActualItem, so
            // command activity must be re-evaluated after every selection change.
            Commands.UpdateActivity();

            // Skipped when the same instance is reselected, so an item that was just activated is
            // not deactivated again.
            if (!ReferenceEquals(arg1, arg2) && arg1 != null)
            {
                arg1.Deactivate();
            }
        }

        /// <summary>
        /// A false bStart does nothing here, and nothing is unhooked on stop; unhooking happens
        /// only in OnDispose.
        /// </summary>
        public override void InitializeVM(bool bStart)
        {
            if (bStart)
            {
                if (!eventRegistered)
                {
                    Geometry.OnChangedActualItem += Geometry_OnChangedActualItem;
                    eventRegistered = true;
                }
            }
        }

        public override void CleanVM()
        {
            // Clears the shared owner list, not a copy.
            Geometry.Clear();
        }

        #region Data

        /// <summary>
        /// A non-empty Model record refreshes command activity, because adding or removing geometry
        /// changes what CanAction allows. The picture and explanation are then reset unless the
        /// actual item's type is outside the listed set. This list leaves out Wall, FixingDevice
        /// and FrameJoint, which the selection handler does include, so data changes keep the
        /// cached picture for those. With no actual item the reset always happens.
        /// </summary>
        public override void OnDataChanged(DataChangedEventArg arg)
        {
            var rec = arg.GetRec(Resources.Model);
            if (!rec.IsEmpty)
            {
                Commands.UpdateActivity();
            }

            if (Geometry.ActualItem != null)
            {
                var commandGuid = Geometry.ActualItem.BaseData.CommandId;
                if (commandGuid != DRDesignCmdTypes.CreateMember1DCommandGuid &&
                    commandGuid != DRDesignCmdTypes.CreateDiaphragmCommandGuid &&
                    commandGuid != DRDesignCmdTypes.CreateRectBearingPlateCommandGuid &&
                    commandGuid != DRDesignCmdTypes.CreatePointSupportCommandGuid &&
                    commandGuid != DRDesignCmdTypes.CreateLineSupportCommandGuid &&
                    commandGuid != DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid &&
                    commandGuid != DRDesignCmdTypes.CreateHangingCommandGuid &&
                    commandGuid != DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid)
                {
                    return;
                }
            }

            detailedViewPictureName = null;
            NotifyPropertyChanged(nameof(DetailedView));
            NotifyPropertyChanged(nameof(Explanation));
        }
        #endregion

        /// <summary>
        /// Most groups bind to the owner. TemplatesGroup binds to this view-model because the
        /// template commands are handled by OnAction here. The export group is added only for
        /// developers or when the QA internal tools are visible.
        /// </summary>
        public override void AddRibbonControls(List<Control> controls, TypeRibbon typeRibbon)
        {
            base.AddRibbonControls(controls, typeRibbon);
            controls.Add(new ViewSettingGroup() { DataContext = myOwner });
            controls.Add(new LabelSettingGroup() { DataContext = myOwner });
            controls.Add(new GalleryGroup() { DataContext = myOwner });
            controls.Add(new TemplatesGroup() { DataContext = this });

            if (myOwner.IsDeveloper || myOwner.IsQAInternalToolsVisible)
            {
                controls.Add(new ExportIOMGroup() { DataContext = myOwner });
            }
        }

        /// <summary>
        /// The value lives in the owner's Layout; this property only forwards it for binding.
        /// </summary>
        public GridLength HeightPicture
        {
            get { return myOwner.Layout.HeightPicture; }
            set { myOwner.Layout.HeightPicture = value; }
        }


        /// <summary>
        /// A new DataView is built on each call and receives this view-model.
        /// </summary>
        public override Control GetDataControl() { return new DataView(this); }

        /// <summary>
        /// Built fresh on every read, so callers get changes by raising PropertyChanged for
        /// Explanation. For Member1D the result depends on how many Member1D items the list holds.
        /// A distributed point support gets the area text only when its fixing type is GP, and a
        /// partially loaded area always gets it. Any other case, including no actual item, returns
        /// an empty string.
        /// </summary>
        public string Explanation
        {
            get
            {
                if (Geometry.ActualItem != null)
                {
                    Guid commandGuid = Geometry.ActualItem.BaseData.CommandId;
                    if (commandGuid == DRDesignCmdTypes.CreateMember1DCommandGuid)
                    {
                        // The count includes the actual item itself. Example: two Member1D items
                        // give a count of 2, which selects the multi-item warning; a single item
                        // gives the attention message with its hint.
                        if (Geometry.Items.Count(x => x.BaseData.CommandId == DRDesignCmdTypes.CreateMember1DCommandGuid) > 1)
                        {
                            return Resources.BC_MORE_THAN_ONE_ITEM_ADDED_ARE_BEING_UPDATED +
                                   Resources.BUT_ADDED_NEW_TO_MODEL +
                                   "\n" +
                                   Resources.BE_CAREFUL_NOT_TO_OVERWRITE_THEM;
                        }
                        else
                        {
                            return Resources.ATTENTION +
                                   Resources.TaskGeometryVM_1DMemberInformationMessage +
                                   "\n" +
                                   Resources.TaskGeometryVM_1DMemberHint +
                                   "\n" +
                                   Resources.BUT_ADDED_NEW_TO_MODEL +
                                   "\n" +
                                   Resources.BE_CAREFUL_NOT_TO_OVERWRITE_THEM;
                        }
                    }
                    else
                    {
                        // This reads the same CommandId again, so the guid value does not change
                        // here.
                        commandGuid = Geometry.ActualItem.BaseData.CommandId;
                        if (commandGuid == DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid && myOwner != null)
                        {
                            // Reads the SupportFixingType schema value for the selected item's id.
                            // The check below handles a null result.
                            string key = myOwner.SelectedSchemaInfo(DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid, Geometry.ActualItem.BaseData.Id, nameof(PointSupportData2D.SupportFixingType));

                            // The comparison ignores case against the enum member's name, so "gp"
                            // and "GP" both match.
                            if (key != null && string.Compare(key, nameof(SupportFixingEnum.GP), StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                return ToolUtilites.FormatText(Resources.TaskGeometryVM_AreaBC_Info);
                            }
                        }

                        // Reached when the distributed-support check did not return, whether
                        // because of a different command or a fixing type other than GP.
                        commandGuid = Geometry.ActualItem.BaseData.CommandId;
                        if (commandGuid == DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid)
                        {
                            return ToolUtilites.FormatText(Resources.TaskGeometryVM_AreaBC_Info);
                        }
                    }
                }
                return string.Empty;
            }
        }

        public Control DetailedView
        {
            get
            {
                // An empty cache triggers GetPictureName, which also stores its result in the
                // field.
                string dViewPictName = string.IsNullOrEmpty(detailedViewPictureName) ? GetPictureName() : detailedViewPictureName;
                if (string.IsNullOrEmpty(dViewPictName))
                {
                    // No control is shown when no picture name can be resolved, for example when
                    // SetPictureToFramejoint returns an empty string.
                    return null;
                }
                
                // Resource names are relative to ComponentImagesPath. UriKind.RelativeOrAbsolute
                // accepts the combined path whether or not that prefix is absolute.
                dViewPictName = Resources.ComponentImagesPath + dViewPictName;

                // A new ContentControl and image are created on every read, and the image scales
                // uniformly to fit.
                return new ContentControl
                {
                    Content = new System.Windows.Controls.Image
                    {
                        Stretch = Stretch.Uniform,
                        Source = new BitmapImage(new Uri(dViewPictName, UriKind.RelativeOrAbsolute))
                    }
                };
            }
        }
      
        /// <summary>
        /// Starts from a default resource and passes it to the helper for the actual item's command
        /// guid. Each helper returns it unchanged when no case matches. Types without a helper take
        /// the service's command picture. The result goes into detailedViewPictureName, so this
        /// method both computes the picture and fills the cache. With no actual item the default
        /// name is cached and returned.
        /// </summary>
        private string GetPictureName()
        {
            detailedViewPictureName = Resources.D_3PA_Node_60_L18;
            if (Geometry.ActualItem != null)
            {
                var commandGuid = Geometry.ActualItem.BaseData.CommandId;
                if (commandGuid == DRDesignCmdTypes.CreateMember1DCommandGuid)
                {
                    detailedViewPictureName = SetPictureToMember1D(detailedViewPictureName);
                }
                else
                {
                    commandGuid = Geometry.ActualItem.BaseData.CommandId;
                    if (commandGuid == DRDesignCmdTypes.CreateDiaphragmCommandGuid)
                    {
                        detailedViewPictureName = SetPictureToDiaphragm(detailedViewPictureName);
                    }
                    else
                    {
                        commandGuid = Geometry.ActualItem.BaseData.CommandId;
                        if (commandGuid == DRDesignCmdTypes.CreateWallCommandGuid)
                        {
                            detailedViewPictureName = SetPictureToWall(detailedViewPictureName);
                        }
                        else
                        {
                            commandGuid = Geometry.ActualItem.BaseData.CommandId;
                            if (commandGuid == DRDesignCmdTypes.CreateHangingCommandGuid)
                            {
                                detailedViewPictureName = SetPictureToHanging(detailedViewPictureName);
                            }
                            else
                            {
                                commandGuid = Geometry.ActualItem.BaseData.CommandId;
                                if (commandGuid == DRDesignCmdTypes.CreateRectBearingPlateCommandGuid)
                                {
                                    detailedViewPictureName = SetPictureToBearingPlate(detailedViewPictureName);
                                }
                                else
                                {
                                    commandGuid = Geometry.ActualItem.BaseData.CommandId;
                                    if (commandGuid == DRDesignCmdTypes.CreatePointSupportCommandGuid)
                                    {
                                        detailedViewPictureName = SetPictureToPointSupport(detailedViewPictureName);
                                    }
                                    else
                                    {
                                        commandGuid = Geometry.ActualItem.BaseData.CommandId;
                                        if (commandGuid == DRDesignCmdTypes.CreateLineSupportCommandGuid)
                                        {
                                            detailedViewPictureName = SetPictureToLineSupport(detailedViewPictureName);
                                        }
                                        else
                                        {
                                            commandGuid = Geometry.ActualItem.BaseData.CommandId;
                                            if (commandGuid == DRDesignCmdTypes.CreateFixingDeviceCommandGuid)
                                            {
                                                detailedViewPictureName = SetPictureToFixingDevice(detailedViewPictureName);
                                            }
                                            else
                                            {
                                                commandGuid = Geometry.ActualItem.BaseData.CommandId;
                                                if (commandGuid == DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid)
                                                {
                                                    detailedViewPictureName = SetPictureToDistributedLineSupport(detailedViewPictureName);
                                                }
                                                else
                                                {
                                                    commandGuid = Geometry.ActualItem.BaseData.CommandId;
                                                    if (commandGuid == DRDesignCmdTypes.CreateFrameJointCommandGuid)
                                                    {
                                                        detailedViewPictureName = SetPictureToFramejoint(detailedViewPictureName);
                                                    }
                                                    else
                                                    {
                                                        commandGuid = Geometry.ActualItem.BaseData.CommandId;
                                                        if (commandGuid == DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid)
                                                        {
                                                            detailedViewPictureName = SetPictureToPartiallyLoadedArea(detailedViewPictureName);
                                                        }
                                                        else
                                                        {
                                                            // Types without a helper get the picture registered
                                                            // for the command, passed through
                                                            // ToolUtilites.GetPictureName. This name depends
                                                            // only on the command guid.
                                                            detailedViewPictureName = ToolUtilites.GetPictureName(myOwner.Service.GetCommandPicture(Geometry.ActualItem.BaseData.CommandId, string.Empty));
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return detailedViewPictureName;
        }

        /// <summary>
        /// Reads the frame-joint type from the first frame-joint geometry in the service model, not
        /// from the Geometry list or the actual item. The pict argument is not used. The result is
        /// empty when no frame joint exists or the schema value does not parse, and DetailedView
        /// then returns null.
        /// </summary>
        private string SetPictureToFramejoint(string pict)
        {
            GeomWr instanceOfTypeFJ = myOwner.Service.Model.Geometries.FirstOrDefault(x => x.CommandId == DRDesignCmdTypes.CreateFrameJointCommandGuid);
            if (instanceOfTypeFJ != null)
            {
                FrameJointType fType;
                // The last argument true makes parsing ignore case. Enum.TryParse also accepts
                // numeric strings, so an undefined numeric value can succeed here and reach the
                // default case.
                if (Enum.TryParse(myOwner.SelectedSchemaInfo(DRDesignCmdTypes.CreateFrameJointCommandGuid, instanceOfTypeFJ.Id, Resources.FrameJointType), true, out fType))
                {
                    switch (fType)
                    {
                        case FrameJointType.Type2Bot1Haunch:
                            return Resources.D_3PA_Node_60_L19;
                        case FrameJointType.Type2Bot2Haunch:
                        case FrameJointType.Type2Top1Haunch:
                            return Resources.D_con_link1;
                        case FrameJointType.Type3Bot1Haunch:
                        case FrameJointType.Type3Bot2Haunch:
                            return Resources.NewImages_simple_link1_long_exz_first_column;
                        default:
                            // Any parsed value other than the five listed, including named members
                            // not covered, throws here. The exception leaves the DetailedView
                            // getter.
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The taken-over picture needs both more than one wall in the list and a master component
        /// id for the actual wall. Example: two walls where the selected one's MasterMemberId is
        /// "3" gives D_N_WALL_TAKEN_OVER. A single wall always gives D_N_WALL.
        /// </summary>
        private string SetPictureToWall(string pict)
        {
            if (Geometry.Items.Count(x => x.BaseData.CommandId == DRDesignCmdTypes.CreateWallCommandGuid) > 1)
            {
                if (GetWallMasterComponentId(Geometry.ActualItem.BaseData.Id) != -1)
                {
                    pict = Resources.D_N_WALL_TAKEN_OVER;
                }
                else
                {
                    pict = Resources.D_N_WALL;
                }
            }
            else
            {
                pict = Resources.D_N_WALL;
            }
            return pict;
        }
        
        /// <summary>
        /// GetDiaphragmShapeCode returns USER_CON when the schema value is empty and RECT when the
        /// actual item is not a diaphragm. Unlisted codes fall back to the rectangular picture as
        /// well.
        /// </summary>
        private string SetPictureToDiaphragm(string pict)
        {
            switch (GetDiaphragmShapeCode(Geometry.ActualItem.BaseData.Id))
            {
                case DiaphragmShapeCode.USER_CON:
                    pict = Resources.D_N_PLANE_CROSS_SECTION_USER;
                    break;
                case DiaphragmShapeCode.MULT_PLANE_CS:
                    pict = Resources.D_N_PLANE_MULT_PLANE;
                    break;
                case DiaphragmShapeCode.RECT:
                    pict = Resources.D_N_PLANE_CROSS_SECTION_RECT;
                    break;
                default:
                    pict = Resources.D_N_PLANE_CROSS_SECTION_RECT;
                    break;
            }
            return pict;
        }

        /// <summary>
        /// The variable trimType holds the master component id, -1 when there is none. The picture
        /// is first chosen from the trim member type. With more than one Member1D item that choice
        /// is overridden. Examples: two members with master id 5 and TYPE2 give
        /// D_N_3PA_NODE_PART_ANALYSIS_WITHOUT_TRIM. Two members with no master give D_N_3PA_NODE
        /// whatever the trim type. A single TYPE3 member gives IN_N_013_2.
        /// </summary>
        private string SetPictureToMember1D(string pict)
        {
            var trimType = GetMember1DMasterComponentId(Geometry.ActualItem.BaseData.Id);

            // Trim types outside TYPE1 to TYPE4 keep D_N_3PA_NODE through the default case.
            var trimMemberType = myOwner.GetTrimMemberType(Geometry.ActualItem.BaseData.Id);
            pict = Resources.D_N_3PA_NODE;
            switch (trimMemberType)
            {
                case TrimMemberType.TYPE1:
                    pict = Resources.D_N_3PA_NODE;
                    break;
                case TrimMemberType.TYPE2:
                    pict = Resources.D_N_3PA_NODE_TYPE2;
                    break;
                case TrimMemberType.TYPE3:
                    pict = Resources.IN_N_013_2;
                    break;
                case TrimMemberType.TYPE4:
                    pict = Resources.D_N_3PA_NODE_TYPE4;
                    break;
                default:
                    break;
            }
            if (Geometry.Items.Count(x => x.BaseData.CommandId == DRDesignCmdTypes.CreateMember1DCommandGuid) > 1)
            {
                if (trimType != -1)
                {
                    pict = Resources.D_N_3PA_NODE_PART_ANALYSIS;
                    if (trimMemberType != TrimMemberType.TYPE1)
                    {
                        pict = Resources.D_N_3PA_NODE_PART_ANALYSIS_WITHOUT_TRIM;
                    }
                }
                else
                {
                    pict = Resources.D_N_3PA_NODE;
                }
            }
            return pict;
        }

        /// <summary>
        /// The IsLeftSide result, stored as parentExists, picks the variant within each pair. PLATE
        /// and MULTIPLE_EDGES share one pair and SPACE and FEM share the other. Each case assigns
        /// pict and returns it in one expression.
        /// </summary>
        private string SetPictureToFixingDevice(string pict)
        {
            bool parentExists = myOwner.IsLeftSide(Geometry.ActualItem.BaseData.Id, DRDesignCmdTypes.CreateFixingDeviceCommandGuid);
            switch (myOwner.DRDType)
            {
                case DRDType.PLATE:
                case DRDType.MULTIPLE_EDGES:
                    if (parentExists)
                        return pict = Resources.D_N_FIXINGDEVICE_ANCHORINGTYPE_SINGLEEDGE_TYPE;
                    else
                        return pict = Resources.D_N_FIXINGDEVICE_ANCHORINGTYPE_SINGLEEDGE;
                case DRDType.SPACE:
                case DRDType.FEM:
                    if (parentExists)
                        return pict = Resources.D_N_FIXINGDEVICE_ANCHORINGTYPE_TYPE2;
                    else
                        return pict = Resources.D_N_FIXINGDEVICE_ANCHORINGTYPE;
                default:
                    // UNDEFINED and any other type throw, and the exception propagates out of
                    // GetPictureName and the DetailedView getter.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The picture is chosen by type and then by edge orientation. FEM, UNDEFINED and
        /// orientations other than X or Y keep the incoming fallback picture.
        /// </summary>
        private string SetPictureToPartiallyLoadedArea(string pict)
        {
            EdgeOrientationType edgeOrientation = myOwner.GetEdgeOrientationForCommand(Geometry.ActualItem.BaseData.Id, DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid);
            switch (myOwner.DRDType)
            {
                case DRDType.PLATE:
                case DRDType.MULTIPLE_EDGES:
                    switch (edgeOrientation)
                    {
                        case EdgeOrientationType.EDGEORIENTATION_X:
                            pict = Resources.D_N_LOADING_AREA_X;
                            break;
                        case EdgeOrientationType.EDGEORIENTATION_Y:
                            pict = Resources.D_N_LOADING_AREA_Y;
                            break;
                    }
                    break;
                case DRDType.SPACE:
                    switch (edgeOrientation)
                    {
                        case EdgeOrientationType.EDGEORIENTATION_X:
                            pict = Resources.D_N_AREA_FORCE_TO_PART_ANALYSIS_X;
                            break;
                        case EdgeOrientationType.EDGEORIENTATION_Y:
                            pict = Resources.D_N_AREA_FORCE_TO_PART_ANALYSIS_Y;
                            break;
                    }
                    break;
                case DRDType.UNDEFINED:
                    break;
                default:
                    break;
            }
            return pict;
        }
        
        /// <summary>
        /// Same type-then-orientation scheme as the other support helpers: PLATE and MULTIPLE_EDGES
        /// use the plain X/Y pictures, SPACE uses the _SPACE variants, and every other combination
        /// keeps the fallback.
        /// </summary>
        private string SetPictureToDistributedLineSupport(string pict)
        {
            EdgeOrientationType edgeOrientation = myOwner.GetEdgeOrientationForCommand(Geometry.ActualItem.BaseData.Id, DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid);
            switch (myOwner.DRDType)
            {
                case DRDType.PLATE:
                case DRDType.MULTIPLE_EDGES:
                    switch (edgeOrientation)
                    {
                        case EdgeOrientationType.EDGEORIENTATION_X:
                            pict = Resources.D_N_DISTRIBUTEDLINE_SUPPORT_X;
                            break;
                        case EdgeOrientationType.EDGEORIENTATION_Y:
                            pict = Resources.D_N_DISTRIBUTEDLINE_SUPPORT_Y;
                            break;
                    }
                    break;
                case DRDType.SPACE:
                    switch (edgeOrientation)
                    {
                        case EdgeOrientationType.EDGEORIENTATION_X:
                            pict = Resources.D_N_DISTRIBUTEDLINE_SUPPORT_X_SPACE;
                            break;
                        case EdgeOrientationType.EDGEORIENTATION_Y:
                            pict = Resources.D_N_DISTRIBUTEDLINE_SUPPORT_Y_SPACE;
                            break;
                    }
                    break;
                case DRDType.UNDEFINED:
                    break;
                default:
                    break;
            }
            return pict;
        }

        /// <summary>
        /// Orientation is read for the line-support command. FEM, UNDEFINED and other orientations
        /// return pict unchanged.
        /// </summary>
        private string SetPictureToLineSupport(string pict)
        {
            EdgeOrientationType edgeOrientation = myOwner.GetEdgeOrientationForCommand(Geometry.ActualItem.BaseData.Id, DRDesignCmdTypes.CreateLineSupportCommandGuid);
            switch (myOwner.DRDType)
            {
                case DRDType.PLATE:
                case DRDType.MULTIPLE_EDGES:
                    switch (edgeOrientation)
                    {
                        case EdgeOrientationType.EDGEORIENTATION_X:
                            pict = Resources.ImageN_FIXED_1LV_X;
                            break;
                        case EdgeOrientationType.EDGEORIENTATION_Y:
                            pict = Resources.ImageN_FIXED_1LV_Y;
                            break;                            
                    }
                    break;
                case DRDType.SPACE:
                    switch (edgeOrientation)
                    {
                        case EdgeOrientationType.EDGEORIENTATION_X:
                            pict = Resources.ImageN_FIXED_1LV_X_SPACE;
                            break;
                        case EdgeOrientationType.EDGEORIENTATION_Y:
                            // For SPACE with Y orientation this uses the same resource that
                            // SetPictureToDistributedLineSupport uses for that case.
                            pict = Resources.D_N_DISTRIBUTEDLINE_SUPPORT_Y_SPACE;
                            break;
                    }
                    break;
                case DRDType.UNDEFINED:
                    break;                
                default:
                    break;
            }
            return pict;
        }
        
        /// <summary>
        /// Point supports follow the same mapping: PLATE and MULTIPLE_EDGES use the plain X/Y
        /// pictures, SPACE uses the _SPACE ones, and every other case keeps the fallback.
        /// </summary>
        private string SetPictureToPointSupport(string pict)
        {
            EdgeOrientationType edgeOrientation = myOwner.GetEdgeOrientationForCommand(Geometry.ActualItem.BaseData.Id, DRDesignCmdTypes.CreatePointSupportCommandGuid);
            switch (myOwner.DRDType)
            {
                case DRDType.PLATE:
                case DRDType.MULTIPLE_EDGES:
                    switch (edgeOrientation)
                    {
                        case EdgeOrientationType.EDGEORIENTATION_X:
                            pict = Resources.D_N_POINT_SUPPORT_X;
                            break;
                        case EdgeOrientationType.EDGEORIENTATION_Y:
                            pict = Resources.D_N_POINT_SUPPORT_Y;
                            break;
                    }
                    break;
                case DRDType.SPACE:
                    switch (edgeOrientation)
                    {
                        case EdgeOrientationType.EDGEORIENTATION_X:
                            pict = Resources.D_N_POINT_SUPPORT_X_SPACE;
                            break;
                        case EdgeOrientationType.EDGEORIENTATION_Y:
                            pict = Resources.D_N_POINT_SUPPORT_Y_SPACE;
                            break;
                    }
                    break;
                case DRDType.UNDEFINED:
                    break;
                default:
                    break;
            }
            return pict;
        }

        /// <summary>
        /// Bearing plates are picked by type and then orientation. FEM and UNDEFINED leave the
        /// fallback picture in place.
        /// </summary>
        private string SetPictureToBearingPlate(string pict)
        {
            EdgeOrientationType edgeOrientation = myOwner.GetEdgeOrientationForCommand(Geometry.ActualItem.BaseData.Id, DRDesignCmdTypes.CreateRectBearingPlateCommandGuid);
            switch (myOwner.DRDType)
            {
                case DRDType.PLATE:
                case DRDType.MULTIPLE_EDGES:
                    switch (edgeOrientation)
                    {
                        case EdgeOrientationType.EDGEORIENTATION_X:
                            pict = Resources.D_N_PLATE_BEARING_X;
                            break;
                        case EdgeOrientationType.EDGEORIENTATION_Y:
                            pict = Resources.D_N_PLATE_BEARING_Y;
                            break;
                    }
                    break;
                case DRDType.SPACE:
                    switch (edgeOrientation)
                    {
                        case EdgeOrientationType.EDGEORIENTATION_X:
                            pict = Resources.D_N_PLATE_BEARING_X_SPACE;
                            break;
                        case EdgeOrientationType.EDGEORIENTATION_Y:
                            pict = Resources.D_N_PLATE_BEARING_Y_SPACE;
                            break;
                    }
                    break;                
                case DRDType.UNDEFINED:
                    break;
                default:
                    break;
            }
            return pict;
        }

        /// <summary>
        /// The picture is chosen by orientation, then by type, then by anchor type across five
        /// anchor kinds. In X orientation FEM shares the SPACE pictures. In Y orientation FEM falls
        /// to the default and keeps the fallback. Any anchor type not listed also keeps the
        /// fallback.
        /// </summary>
        private string SetPictureToHanging(string pict)
        {
            LiftingAnchorType anchorType = myOwner.GetHangingType(Geometry.ActualItem.BaseData.Id);
            EdgeOrientationType edgeOrientation = myOwner.GetEdgeOrientationForCommand(Geometry.ActualItem.BaseData.Id, DRDesignCmdTypes.CreateHangingCommandGuid);
            switch (edgeOrientation)
            {
                case EdgeOrientationType.EDGEORIENTATION_X:
                    switch (myOwner.DRDType)
                    {
                        case DRDType.UNDEFINED:
                            break;
                        case DRDType.PLATE:
                        case DRDType.MULTIPLE_EDGES:
                            switch (anchorType)
                            {
                                case LiftingAnchorType.WELDED_PROFILE_L:
                                    pict = Resources.D_N_HANGING_ANCHOR_X_1LV;
                                    break;
                                case LiftingAnchorType.WELDED_PROFILE_Z:
                                    pict = Resources.D_N_HANGING_ANCHOR_X_2LV;
                                    break;
                                case LiftingAnchorType.WELDED_PROFILE_ES:
                                    pict = Resources.D_N_HANGING_ANCHOR_X_ES;
                                    break;
                                case LiftingAnchorType.USER_SHAPE_WELDED_PROFILE:
                                    pict = Resources.D_N_HANGING_ANCHOR_X_USERDEFINED;
                                    break;
                                case LiftingAnchorType.THROUGH_BOLT:
                                    pict = Resources.D_N_HANGING_ANCHOR_X_BOLT;
                                    break;
                            }
                            break;
                        case DRDType.SPACE:
                        case DRDType.FEM:
                            switch (anchorType)
                            {
                                case LiftingAnchorType.WELDED_PROFILE_L:
                                    pict = Resources.D_N_HANGING_ANCHOR_SPACE_X_1LV;
                                    break;
                                case LiftingAnchorType.WELDED_PROFILE_Z:
                                    pict = Resources.D_N_HANGING_ANCHOR_SPACE_X_2LV;
                                    break;
                                case LiftingAnchorType.WELDED_PROFILE_ES:
                                    pict = Resources.D_N_HANGING_ANCHOR_SPACE_X_ES;
                                    break;
                                case LiftingAnchorType.USER_SHAPE_WELDED_PROFILE:
                                    pict = Resources.D_N_HANGING_ANCHOR_SPACE_X_USERDEFINED;
                                    break;
                                case LiftingAnchorType.THROUGH_BOLT:
                                    pict = Resources.IN_N_HANGING_ANCHOR_SPACE_X_BOLT;
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case EdgeOrientationType.EDGEORIENTATION_Y:
                    switch (myOwner.DRDType)
                    {
                        case DRDType.PLATE:
                        case DRDType.MULTIPLE_EDGES:
                            switch (anchorType)
                            {
                                case LiftingAnchorType.WELDED_PROFILE_L:
                                    pict = Resources.N_ANCHOR_RIGHT_LV12;
                                    break;
                                case LiftingAnchorType.WELDED_PROFILE_Z:
                                    pict = Resources.N_ANCHOR_RIGHT_LV22;
                                    break;
                                case LiftingAnchorType.WELDED_PROFILE_ES:
                                    pict = Resources.N_ANCHOR_RIGHT_UTEZEN;
                                    break;
                                case LiftingAnchorType.USER_SHAPE_WELDED_PROFILE:
                                    pict = Resources.N_ANCHOR_RIGHT_USER;
                                    break;
                                case LiftingAnchorType.THROUGH_BOLT:
                                    pict = Resources.N_ANCHOR_RIGHT_BOLT;
                                    break;
                            }
                            break;
                        case DRDType.SPACE:
                            switch (anchorType)
                            {
                                case LiftingAnchorType.WELDED_PROFILE_L:
                                    pict = Resources.D_N_HANGING_ANCHOR_SPACE_Y_1LV;
                                    break;
                                case LiftingAnchorType.WELDED_PROFILE_Z:
                                    pict = Resources.D_N_HANGING_ANCHOR_SPACE_Y_2LV;
                                    break;
                                case LiftingAnchorType.WELDED_PROFILE_ES:
                                    pict = Resources.D_N_HANGING_ANCHOR_SPACE_Y_ES;
                                    break;
                                case LiftingAnchorType.USER_SHAPE_WELDED_PROFILE:
                                    pict = Resources.D_N_HANGING_ANCHOR_SPACE_Y_USERDEFINED;
                                    break;
                                case LiftingAnchorType.THROUGH_BOLT:
                                    pict = Resources.D_N_HANGING_ANCHOR_SPACE_Y_BOLT;
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            return pict;
        }

        /// <summary>
        /// No legend control is ever provided; the getter always returns null.
        /// </summary>
        public Control LegendView
        {
            get { return null; }
        }

        public override Control GetMainControl()
        {
            // The owner's scene view is returned only when a scene is available; otherwise the
            // main area gets no control.
            if (!myOwner.IsSceneAvailable)
            {
                return null;
            }
            return myOwner.SceneView;
        }

        public override void SceneProvider(Action<Scene2D> callback)
        {
            // The scene type comes from this task's setup and the drawing settings from the owner.
            // The callback receives the created scene.
            myService.CreateScene(Setup.SceneType, myOwner.DrawingSetup.DrawingSettings, callback);
        }

        public override void OnSceneRegenerate()
        {
            // Regeneration draws into the owner's existing viewport with the same scene type and
            // drawing settings used at creation.
            myService.RegenerateScene(myOwner.SceneView.Viewport, Setup.SceneType, myOwner.DrawingSetup.DrawingSettings);
        }

        /// <summary>
        /// Runs only for UNDEFINED, SPACE or FEM. When no application is selected (UniqueId 0), the
        /// settings check runs and its callback retries with the same id and name if the returned
        /// index is nonzero, which gives a second pass once an application exists. The basic
        /// parameter is not read. The library-choice callback creates a node from the chosen item
        /// when there is no existing pattern, and otherwise goes through AddGeometryCommand.
        /// </summary>
        internal void AddMember1D(GeomVM basic, string idCommand, string commandName)
        {
            if (myOwner.DRDType == DRDType.UNDEFINED || myOwner.DRDType == DRDType.SPACE || myOwner.DRDType == DRDType.FEM)
            {
                if (myOwner.Service.SelectedApplication.UniqueId == 0)
                {
                    myOwner.Service.CheckSettingsForExistingApplication((index) => {
                        if (index != 0)
                        {
                            AddMember1D(null, idCommand, commandName);
                        }
                    });
                }
                else
                {
                    myService.CheckIconLibraryItemChoice(new Guid(idCommand), commandName, (d) =>
                    {
                        // Without an existing pattern the node is created from the library choice
                        // d. With a pattern, AddGeometryCommand is called and asks for the library
                        // choice again. The int result is not read.
                        int result = GetSourceDataFromExisting(idCommand, commandName) == null
                            ? myOwner.Service.NewTreeNode(null, idCommand, commandName, MaterialType.MATERIAL_TYPE_STEEL, d)
                            : AddGeometryCommand(idCommand, commandName, MaterialType.MATERIAL_TYPE_STEEL);
                    });
                }
            }
        }

        /// <summary>
        /// Same flow as AddMember1D, but allowed only for UNDEFINED or FEM, so SPACE projects
        /// cannot add frame joints here. A nonzero index from the settings check retries the call.
        /// </summary>
        internal void AddFrameJoint(GeomVM basic, string idCommand, string commandName)
        {
            if (myOwner.DRDType == DRDType.UNDEFINED || myOwner.DRDType == DRDType.FEM)
            {
                if (myOwner.Service.SelectedApplication.UniqueId == 0)
                {
                    myOwner.Service.CheckSettingsForExistingApplication((index) => {
                        if (index != 0)
                        {
                            AddFrameJoint(null, idCommand, commandName);
                        }
                    });
                }
                else
                {
                    myService.CheckIconLibraryItemChoice(new Guid(idCommand),
                        commandName, (d) =>
                        {
                            if (GetSourceDataFromExisting(idCommand, commandName) == null)
                            {
                                myOwner.Service.NewTreeNode(null, idCommand, commandName, MaterialType.MATERIAL_TYPE_STEEL, d);
                            }
                            else
                            {
                                AddGeometryCommand(idCommand, commandName, MaterialType.MATERIAL_TYPE_STEEL);
                            }
                        });
                }
            }
        }

        /// <summary>
        /// deleteSupportAlso starts true, and CanDeleteMember can change it through the ref
        /// parameter before DeleteMember uses it.
        /// </summary>
        internal void DeleteBeam(GeomVM sel)
        {
            bool deleteSupportAlso = true;
            if (myOwner.Service.CanDeleteMember(sel.DomainId, false, ref deleteSupportAlso))
            {
                myOwner.Service.DeleteMember(sel.BaseData, deleteSupportAlso);
            }
        }

        /// <summary>
        /// The map lookup runs first, but the fixed commands in the switch return before the mapped
        /// id is used. Unmapped names go to the base class. Mapped names add geometry with a
        /// material chosen by name. Every path that can change the geometry count raises change
        /// notifications for the wall and member visibility properties, which depend on the project
        /// type.
        /// </summary>
        protected override void OnAction(string arg)
        {
            string commandId;
            bool isCommand = CommandNameVsId.TryGetValue(arg, out commandId);
            switch (arg)
            {
                case CommandNames.NewMember:
                    // The dialog opens when any geometry exists, or when the scheme method is
                    // active with a scheme selected. Its callback re-enters OnAction with
                    // NewMemberPrefix plus the chosen part. Without the dialog, a scheme method
                    // adds a Member1D directly, or else a selected scheme adds a domain.
                    if (CanOpenNewItemCmdDialogu())
                    {
                        var dialog = new OpCmdSelectDialog((par) => OnAction(CommandNames.NewMemberPrefix + par)) { DataContext = this };
                        bool? dialogResult = dialog.ShowDialog();
                        return;
                    }
                    if (myOwner.IsSchemeMethod)
                    {
                        AddGeometryCommand(CommandIds.Member1D, CommandNames.Member1D, MaterialType.MATERIAL_TYPE_STEEL);
                        return;
                    }
                    if (myOwner.IsSchemeSelected)
                    {
                        AddMember1D(null, CommandIds.Domain, CommandNames.Domain);
                    }
                    return;
                case CommandNames.Copy:
                    // The selected item's BaseData is the source of the copy. CanAction enables
                    // Copy only when an item is selected and it is not a frame joint.
                    myOwner.Service.NewTreeNode(Geometry.ActualItem.BaseData, Geometry.ActualItem.BaseData.CommandId.ToString(), CommandNames.Copy, MaterialType.MATERIAL_TYPE_UNDEFINED, null);
                    return;
                case CommandNames.DeleteBeam:
                    DeleteBeam(Geometry.ActualItem);
                    NotifyPropertyChanged(nameof(NewWallCmdVisible));
                    NotifyPropertyChanged(nameof(NewMember1DCmdVisible));
                    return;
                case CommandNames.DeleteAllBeams:
                    // The local list and selection are cleared before the service deletes its
                    // members, so the selection handler deactivates the old item first.
                    Geometry.Clear();
                    Geometry.ActualItem = null;
                    DeleteAllBeams();
                    NotifyPropertyChanged(nameof(NewWallCmdVisible));
                    NotifyPropertyChanged(nameof(NewMember1DCmdVisible));
                    return;
                case CommandNames.ImportDxf:
                    ImportDxf();
                    NotifyPropertyChanged(nameof(NewWallCmdVisible));
                    NotifyPropertyChanged(nameof(NewMember1DCmdVisible));
                    return;
                case CommandNames.ExportTemplate:
                case CommandNames.SaveTemplate:
                    // ExportTemplate passes true so the template is also added to the template
                    // manager; SaveTemplate passes false.
                    ExportTemplateDRDCmd(arg != CommandNames.SaveTemplate);
                    return;
                case CommandNames.ApplyTemplate:
                case CommandNames.ApplyTemplateFromFile:
                    // ApplyTemplateFromFile asks for a file and the other variant passes no file
                    // name. The data control is hidden when the Geometry list already holds a
                    // frame joint after the call.
                    ApplyTemplateDRDCmd(arg == CommandNames.ApplyTemplateFromFile);
                    if (Geometry.Items.Any(c => c.BaseData.CommandId == DRDesignCmdTypes.CreateFrameJointCommandGuid))
                    {
                        ShowDataControl(false);
                    }
                    return;
                case CommandNames.ClosePreview:
                    myService.LiveInteractivePreview = false;
                    return;
            }

            // Names that are neither handled above nor keys of CommandNameVsId go to the base
            // implementation.
            if (string.IsNullOrEmpty(commandId))
            {
                base.OnAction(arg);
                return;
            }

            if (arg == CommandNames.Domain)
            {
                AddMember1D(null, commandId, arg);
            }
            else if (arg == CommandNames.FrameJoint)
            {
                AddFrameJoint(null, commandId, arg);
                // The three frame-joint names share one command id; only commandName tells them
                // apart. The selection is cleared after each frame-joint request.
                Geometry.ActualItem = null;
            }
            else if (arg == CommandNames.FrameJointHaunch)
            {
                AddFrameJoint(null, commandId, arg);
                Geometry.ActualItem = null;
            }
            else if (arg == CommandNames.FrameJointDoubleHaunch)
            {
                AddFrameJoint(null, commandId, arg);
                Geometry.ActualItem = null;
            }
            else
            {
                // Material follows the command name: Member1D names use steel; Wall, Diaphragm and
                // Slab use concrete; the bearing plates use soil. Every other mapped name, such as
                // Node, the supports, SlabOpening and PartiallyLoadedArea, is added with an
                // undefined material.
                MaterialType materialType = MaterialType.MATERIAL_TYPE_UNDEFINED;
                if (arg == CommandNames.Member1D || arg == CommandNames.Member1DBeam)
                {
                    materialType = MaterialType.MATERIAL_TYPE_STEEL;
                }
                else if (arg == CommandNames.Wall || arg == CommandNames.Diaphragm || arg == CommandNames.Slab)
                {
                    materialType = MaterialType.MATERIAL_TYPE_CONCRETE;
                }
                else if (arg == CommandNames.BearingPlate || arg == CommandNames.BearingPlateRight)
                {
                    materialType = MaterialType.MATERIAL_TYPE_SOIL;
                }
                AddGeometryCommand(commandId, arg, materialType);
            }
            NotifyPropertyChanged(nameof(NewWallCmdVisible));
            NotifyPropertyChanged(nameof(NewMember1DCmdVisible));
        }

        /// <summary>
        /// Always true when any geometry exists. With an empty list, only an active scheme method
        /// with a selected scheme allows the dialog.
        /// </summary>
        private bool CanOpenNewItemCmdDialogu()
        {
            if (!Geometry.Items.Any())
            {
                if (myOwner.IsSchemeMethod)
                {
                    return myOwner.IsSchemeSelected;
                }
                return false;
            }
            return true;
        }

        internal void DeleteAllBeams()
        {
            myOwner.Service.DeleteAllMembers();
        }

        /// <summary>
        /// Enabling depends on the project type, the selection, and whether any wall, diaphragm,
        /// Member1D or frame joint exists in the service model. The element-related groups and
        /// template export need at least one of those. Applying a template needs none.
        /// DeleteAllBeams is enabled only while an item is selected.
        /// </summary>
        protected override bool CanAction(string arg)
        {
            if (!IsOperationEnabled(arg))
            {
                return false;
            }

            switch (arg)
            {
                case CommandNames.NewMember:
                case CommandNames.Project:
                    return true;
                case CommandNames.ImportDxf:
                    return myOwner.DRDType == DRDType.UNDEFINED || myOwner.DRDType == DRDType.PLATE || myOwner.DRDType == DRDType.MULTIPLE_EDGES;
                case CommandNames.NewPlate:
                    return myOwner.DRDType == DRDType.UNDEFINED || myOwner.DRDType == DRDType.PLATE || myOwner.DRDType == DRDType.MULTIPLE_EDGES;
                case CommandNames.NewSurfaceMember:
                    return myOwner.DRDType == DRDType.UNDEFINED || myOwner.DRDType == DRDType.SPACE || myOwner.DRDType == DRDType.FEM;
                case CommandNames.EmptyProject:
                    return myOwner.DRDType == DRDType.UNDEFINED;
                case CommandNames.EmptyProjectWithFrameJoint:
                case CommandNames.NewMultipleEdges:
                case CommandNames.NewEdgesDomain:
                    return myOwner.DRDType == DRDType.UNDEFINED;
                case CommandNames.Supports:
                case CommandNames.Hangings:
                case CommandNames.Check:
                case CommandNames.BearingPlates:
                case CommandNames.PointSupports:
                case CommandNames.FixingDevices:
                case CommandNames.LineSupports:
                case CommandNames.Diaphragms:
                case CommandNames.DistributedSupports:
                case CommandNames.PartiallyLoadedAreas:
                case CommandNames.Reinforcement:
                    return ExistAnyWall();
                case CommandNames.NewSpaceDomain:
                case CommandNames.SpaceSettings:
                    return myOwner.DRDType == DRDType.SPACE;
                case CommandNames.NewBeam:
                case CommandNames.NewColumn:
                case CommandNames.NewOpening:
                    return false;
                case CommandNames.Copy:
                    if (Geometry.ActualItem != null && Geometry.ActualItem.BaseData.CommandId == DRDesignCmdTypes.CreateFrameJointCommandGuid)
                    {
                        return false;
                    }
                    return Geometry.ActualItem != null;
                case CommandNames.DeleteBeam:
                    return Geometry.ActualItem != null;
                case CommandNames.DeleteAllBeams:
                    return Geometry.ActualItem != null;
                case CommandNames.ExportTemplate:
                case CommandNames.SaveTemplate:
                    return ExistAnyWall();
                case CommandNames.ClosePreview:
                    return true;
                case CommandNames.ApplyTemplate:
                case CommandNames.ApplyTemplateFromFile:
                    return !ExistAnyWall();
            }

            // Every non-null name not listed in the switch throws ArgumentOutOfRangeException, and
            // a null name returns false.
            if (arg != null)
            {
                throw new ArgumentOutOfRangeException();
            }
            return false;
        }

        /// <summary>
        /// Every set raises the change notification, even when the same value is assigned again.
        /// </summary>
        public IEnumerable<DRModel2DNonConformity> GeomNonconformity
        {
            get { return _geomNonconformity; }
            set
            {
                _geomNonconformity = value;
                NotifyPropertyChanged(nameof(GeomNonconformity));
            }
        }

        private IEnumerable<DRModel2DNonConformity> _geomNonconformity;

        /// <summary>
        /// Replaces each item's issues with those whose DomainId matches the item. An item with
        /// none gets null. The project-wide list is recalculated once, after all items are handled.
        /// </summary>
        internal void SetNonconformityIssues(DRModel2DNonConformities nonconformities)
        {
            foreach (var geomVM in Geometry.Items)
            {
                // The Where query is deferred, so Any and the foreach below each run the filter
                // over all nonconformity items.
                var noncsForGeom = nonconformities.Items.Where(o => IsGeomNonconformity(o) && o.Item.DomainId == geomVM.DomainId);
                if (noncsForGeom != null && noncsForGeom.Any())
                {
                    // A fresh collection replaces the item's earlier issues before the matching
                    // ones are added through GetIssue.
                    geomVM.SetNonconformityIssues(new DRModel2DNonConformities());
                    foreach (var nonc in noncsForGeom)
                    {
                        geomVM.NonconformityIssues.Add(nonconformities.GetIssue(nonc));
                    }
                }
                else
                {
                    geomVM.SetNonconformityIssues(null);
                }
            }

            // The result is a deferred LINQ query over nonconformities.Items. Consumers of
            // GeomNonconformity run the filter again each time they enumerate it.
            IEnumerable<DRModel2DNonConformity> noncsForProject = nonconformities.Items.Where(o => IsGeomNonconformity(o));

            // Set even when Geometry has no items, so earlier issues do not remain.
            GeomNonconformity = noncsForProject != null && noncsForProject.Any() ? noncsForProject : null;
        }

        private bool IsGeomNonconformity(DRModel2DNonConformity nonc)
        {
            // Only these four item kinds count as geometry issues; nonconformities of other items
            // are left out of both the per-item and the project-wide lists.
            return nonc.Item is MemberPart || nonc.Item is Support2D || nonc.Item is FixingDevicePoint2D || nonc.Item is PartiallyLoadedArea2D;
        }

        #region Properties for bindings

        /// <summary>
        /// Depends only on the owner's project type; OnAction raises its change notification after
        /// adding, deleting or importing.
        /// </summary>
        public bool NewWallCmdVisible
        {
            get { return myOwner.DRDType == DRDType.PLATE || myOwner.DRDType == DRDType.MULTIPLE_EDGES; }
        }

        /// <summary>
        /// True for SPACE and FEM, the types that use 1D members instead of walls.
        /// </summary>
        public bool NewMember1DCmdVisible
        {
            get { return myOwner.DRDType == DRDType.SPACE || myOwner.DRDType == DRDType.FEM; }
        }

        public bool EmptyProjectCmdVisible
        {
            get { return myOwner.DRDType == DRDType.UNDEFINED; }
        }

        /// <summary>
        /// Mirrors CanAddNewDomainWithFrameJoint for binding.
        /// </summary>
        public bool EmptyProjectFrameJointCmdVisible => CanAddNewDomainWithFrameJoint;

        /// <summary>
        /// Shown for undefined and FEM projects only.
        /// </summary>
        public bool SupportsCmdVisible
        {
            get { return myOwner.DRDType == DRDType.UNDEFINED || myOwner.DRDType == DRDType.FEM; }
        }

        public DRDType DRDType
        {
            get { return myOwner.DRDType; }
        }

        public CodeType CheckDesignCodeType
        {
            get { return myOwner.GetMethod(); }
        }
        #endregion

        private static bool IsOperationEnabled(string command)
        {
            // Returns true for every command, so this check in CanAction never disables anything.
            return true;
        }


        private bool ExistAnyWall()
        {
            // Checks the service model's geometries, not the local Geometry list, so the result
            // does not depend on what the list currently holds.
            return myOwner.Service.Model.Geometries.Any(g => g.CommandId == DRDesignCmdTypes.CreateWallCommandGuid ||
                       g.CommandId == DRDesignCmdTypes.CreateDiaphragmCommandGuid ||
                       g.CommandId == DRDesignCmdTypes.CreateMember1DCommandGuid ||
                       g.CommandId == DRDesignCmdTypes.CreateFrameJointCommandGuid);
        }

        private static void InitializeCommandMaps()
        {
            // Dictionary.Add throws on a duplicate key, so each command name must appear only
            // once; different names may share an id.
            CommandNameVsId = new Dictionary<string, string>();

            CommandNameVsId.Add(CommandNames.Member1D, CommandIds.Member1D);
            CommandNameVsId.Add(CommandNames.Member1DBeam, CommandIds.Member1DBeam);
            CommandNameVsId.Add(CommandNames.Domain, CommandIds.Domain);
            CommandNameVsId.Add(CommandNames.FrameJoint, CommandIds.FrameJoint);
            CommandNameVsId.Add(CommandNames.FrameJointHaunch, CommandIds.FrameJoint);
            CommandNameVsId.Add(CommandNames.FrameJointDoubleHaunch, CommandIds.FrameJoint);
            CommandNameVsId.Add(CommandNames.Node, CommandIds.Node);
            CommandNameVsId.Add(CommandNames.Wall, CommandIds.Wall);
            CommandNameVsId.Add(CommandNames.Diaphragm, CommandIds.Diaphragm);
            CommandNameVsId.Add(CommandNames.PointSupport, CommandIds.PointSupport);
            CommandNameVsId.Add(CommandNames.LineSupport, CommandIds.LineSupport);
            CommandNameVsId.Add(CommandNames.DistributedSupport, CommandIds.DistributedSupport);
            CommandNameVsId.Add(CommandNames.BearingPlate, CommandIds.BearingPlate);
            CommandNameVsId.Add(CommandNames.Slab, CommandIds.Slab);
            CommandNameVsId.Add(CommandNames.BearingPlateRight, CommandIds.BearingPlate);
            CommandNameVsId.Add(CommandNames.SlabOpening, CommandIds.Slab);
            CommandNameVsId.Add(CommandNames.PartiallyLoadedArea, CommandIds.PartiallyLoadedArea);
        }

        private void ImportDxf()
        {
            // A null result means nothing was imported. Each region with a file type has its
            // material refreshed, and the callback receives the library items to create.
            DxfRegionImporter.Import(Resources.DxfFilter, false, (ret) =>
            {
                if (ret != null)
                {
                    foreach (var region in ret)
                    {
                        if (region.FileType != null)
                        {
                            myService.RefreshMaterial(region.FileType, (d) =>
                            {
                                if (d != null && d.Count > 0)
                                {
                                    // The first library item becomes a steel Member1D node and
                                    // every later one becomes a Node with undefined material.
                                    // Example: three items give one member and two nodes. An empty
                                    // or null list creates nothing.
                                    string iconType = CommandNames.Member1D;
                                    MaterialType checkMatType = MaterialType.MATERIAL_TYPE_STEEL;
                                    string cmdGuid = CommandIds.Member1D;
                                    foreach (var libItemData in d)
                                    {
                                        int newId = myOwner.Service.NewTreeNode(null, cmdGuid, iconType, checkMatType, libItemData);
                                        cmdGuid = CommandIds.Node;
                                        iconType = CommandNames.Node;
                                        checkMatType = MaterialType.MATERIAL_TYPE_UNDEFINED;
                                    }
                                }
                            });
                        }
                    }
                }
            });
        }


        public bool TemplatesVisible
        {
            // Always true, so the templates group is always visible.
            get { return true; }
        }


        private void ExportTemplateDRDCmd(bool addToTemplateMng)
        {
            // The service builds the template text. An empty result ends the export before any
            // dialog is shown.
            myService.DreamTemplate_Export(myOwner.SceneView.Viewport, addToTemplateMng, myOwner.IsSceneAvailable, (templateData) =>
            {
                if (String.IsNullOrEmpty(templateData))
                {
                    return;
                }

                // Dispatcher.Invoke runs the save dialog on the application's UI thread, because
                // the export callback is not tied to it.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog() { Filter = Resources.DRDesignTemplateFilter };

                    var dialogResult = saveFileDialog.ShowDialog();

                    if (dialogResult == true)
                    {
                        // FileMode.Create overwrites an existing file. The writer is flushed first
                        // so its buffered UTF-8 text reaches the stream before the stream is
                        // flushed and closed.
                        var fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                        var sw = new StreamWriter(fileStream, Encoding.UTF8);
                        try
                        {
                            sw.Write(templateData);
                            sw.Flush();
                        }
                        finally
                        {
                            if (fileStream != null)
                            {
                                fileStream.Flush();
                                fileStream.Close();
                            }
                        }
                    }
                }));
            });
        }

        /// <summary>
        /// Cancelling the file dialog returns before any material is touched. If steel, concrete or
        /// soil is missing from the material manager, the material entry of the global settings is
        /// deleted, the missing materials are added, and the children are rebuilt. The template is
        /// applied only in that rebuild's callback. When all three exist it is applied at once.
        /// </summary>
        private void ApplyTemplateDRDCmd(bool isTemplateFromFile)
        {
            string templateFileName = null;
            if (isTemplateFromFile)
            {
                OpenFileDialog customFileDialog = new OpenFileDialog()
                {
                    Filter = Resources.DRDesignTemplateFilter,
                    CheckFileExists = true,
                    Multiselect = false
                };

                var dialogResult = customFileDialog.ShowDialog();
                if (dialogResult == true)
                {
                    templateFileName = customFileDialog.FileName;
                }
                else
                {
                    return;
                }
            }
            // The apply step needs a steel, a concrete and a soil material to be present first.
            var csiMat = myOwner.Service.MaterialManager.Materials.FirstOrDefault(m => m.MaterialType == MaterialType.MATERIAL_TYPE_STEEL);
            var rcMat = myOwner.Service.MaterialManager.Materials.FirstOrDefault(m => m.MaterialType == MaterialType.MATERIAL_TYPE_CONCRETE);
            var gsMat = myOwner.Service.MaterialManager.Materials.FirstOrDefault(m => m.MaterialType == MaterialType.MATERIAL_TYPE_SOIL);
            if (csiMat == null || rcMat == null || gsMat == null)
            {
                myOwner.Service.ConditionGlobalSetting.DeleteChildItem(TextListItemSite.GetText(TaskIdent.Nothing, Resources.Material));
                if (csiMat == null)
                {
                    myOwner.Service.AddMaterialToGlobalConditions(myOwner.Service.ReferedMaterial(MaterialType.MATERIAL_TYPE_STEEL), false);
                }
                if (rcMat == null)
                {
                    var noMat = myOwner.Service.AddMaterialToGlobalConditions(myOwner.Service.ReferedMaterial(MaterialType.MATERIAL_TYPE_CONCRETE), false);
                }
                if (gsMat == null)
                {
                    var noMat = myOwner.Service.AddMaterialToGlobalConditions(myOwner.Service.ReferedMaterial(MaterialType.MATERIAL_TYPE_SOIL), false);
                }
                myOwner.Service.ConditionGlobalSetting.CreateChildrens(false, new Action<bool>(matRes =>
                {
                    DoApplyTemplate(templateFileName);
                }));
            }
            else
            {
                DoApplyTemplate(templateFileName);
            }
        }

        /// <summary>
        /// The template file name, null when no file was chosen, is sent as a StringParam through
        /// the owner's data recorder. A false result clears the selected template in the template
        /// manager. SPACE projects then have member types set for their geometric inputs.
        /// </summary>
        private void DoApplyTemplate(string drdesignTemplate)
        {
            IWrDataRecorder treeSetting = myOwner.DataRecorder;
            var commandName = TextListItemSite.GetText(TaskIdent.Nothing, Resources.LOADDRDESIGNTEMPLATE);
            var data = new StringParam()
            {
                String = drdesignTemplate,
            };

            treeSetting.SelfModification(commandName, data, (b) =>
            {
                if (!b)
                {
                    TemplatesManager.Instance.SelectedTemplate = null;
                }

                if (myOwner.DRDType == DRDType.SPACE)
                {
                    myOwner.Service.SetMemberTypeForGeometricInputs();
                }
            });
        }


        /// <summary>
        /// An existing item of the same command serves as the pattern. If the service returns a
        /// library item for that pattern, the node is created from it; otherwise the pattern itself
        /// is copied. With no pattern, the user's library choice supplies the data. newId is
        /// assigned inside the callbacks.
        /// </summary>
        int AddGeometryCommand(string commandId, string commandName, MaterialType checkMaterialType)
        {
            var newId = 0;
            GeomWr pattern = this.GetSourceDataFromExisting(commandId, commandName);

            if (pattern != null)
            {
                myService.GetPatternLibraryItem(new Guid(commandId), pattern.Id, (res) =>
                {
                    if (res != null)
                    {
                        newId = myOwner.Service.NewTreeNode(null, commandId, commandName, checkMaterialType, res);
                        return;
                    }
                    newId = myOwner.Service.NewTreeNode(pattern, commandId, commandName, checkMaterialType, null);
                });
            }
            else
            {
                myService.CheckIconLibraryItemChoice(new Guid(commandId), commandName, (d) =>
                {
                    newId = myOwner.Service.NewTreeNode(null, commandId, commandName, checkMaterialType, d);
                });
            }
            return newId;
        }

        /// <summary>
        /// new Guid throws a FormatException for an id that is not a valid guid string. Hangings
        /// are matched by side as well as command. Other commands prefer the actual item and then
        /// take the last matching item in the list, or null when none matches.
        /// </summary>
        GeomWr GetSourceDataFromExisting(string commandId, string commandName)
        {
            var commandGuid = new Guid(commandId);
            if (commandGuid == DRDesignCmdTypes.CreateHangingCommandGuid)
            {
                return GetSourceDataFromExistingHanging(commandGuid, commandName);
            }
            if (Geometry.ActualItem != null && Geometry.ActualItem.BaseData.CommandId == commandGuid)
            {
                return Geometry.ActualItem.BaseData;
            }
            if (Geometry.Items.Any(g => g.BaseData.CommandId == commandGuid))
            {
                return Geometry.Items.LastOrDefault(g => g.BaseData.CommandId == commandGuid).BaseData;
            }
            return null;
        }

        GeomWr GetSourceDataFromExistingHanging(Guid commandGuid, string commandName)
        {
            // The side comes from the command name: any name without the Hanging_Part_Right text
            // counts as left.
            bool isLeftHanging = !commandName.Contains(Resources.Hanging_Part_Right);
            if (Geometry.ActualItem != null && Geometry.ActualItem.BaseData.CommandId == commandGuid)
            {
                // The actual item is reused only when its side matches the requested one;
                // otherwise the first matching item of that side in the list is taken, unlike the
                // last-match rule for other commands.
                if (myOwner.IsLeftSide(Geometry.ActualItem.DomainId, commandGuid) == isLeftHanging)
                {
                    return Geometry.ActualItem.BaseData;
                }
            }
            if (Geometry.Items.Any(g => g.BaseData.CommandId == commandGuid))
            {
                foreach (GeomVM g in Geometry.Items.Where(g => g.BaseData.CommandId == commandGuid))
                {
                    if (myOwner.IsLeftSide(g.DomainId, commandGuid) == isLeftHanging)
                    {
                        return g.BaseData;
                    }
                }
            }
            return null;
        }
        

        protected override void OnDispose()
        {
            // Undoes both subscriptions made in InitializeVM and CreateSetup, and resets the flag
            // so a later start would subscribe again.
            Geometry.OnChangedActualItem -= Geometry_OnChangedActualItem;
            eventRegistered = false;

            Setup.OnComplexChanged -= Setup_OnChanged;
        }

        /// <summary>
        /// Returns -1 when no item has this domain id, the item is not a Member1D, or the
        /// MasterMemberId value is empty or not an integer. Example: "12" gives 12.
        /// </summary>
        int GetMember1DMasterComponentId(int id)
        {
            GeomVM member1D = Geometry.Items.FirstOrDefault(p => p.DomainId == id);
            if (member1D != null && member1D.BaseData.CommandId == DRDesignCmdTypes.CreateMember1DCommandGuid)
            {
                string supportId = myOwner.SelectedSchemaInfo(DRDesignCmdTypes.CreateMember1DCommandGuid, id, Resources.MasterMemberId);
                if (!string.IsNullOrEmpty(supportId) && int.TryParse(supportId, out var result))
                {
                    return result;
                }
            }
            return -1;
        }

        /// <summary>
        /// Same rule for walls: the parsed MasterMemberId value, or -1 when the item is missing,
        /// not a wall, or the value does not parse.
        /// </summary>
        int GetWallMasterComponentId(int id)
        {
            GeomVM wall = Geometry.Items.FirstOrDefault(p => p.DomainId == id);
            if (wall != null && wall.BaseData.CommandId == DRDesignCmdTypes.CreateWallCommandGuid)
            {
                string masterId = myOwner.SelectedSchemaInfo(DRDesignCmdTypes.CreateWallCommandGuid, id, Resources.MasterMemberId);
                if (!string.IsNullOrEmpty(masterId) && int.TryParse(masterId, out var result))
                {
                    return result;
                }
            }
            return -1;
        }

        /// <summary>
        /// Same rule for diaphragms, with -1 for a missing item, another command type, or a value
        /// that is empty or not an integer.
        /// </summary>
        int GetDiaphragmMasterComponentId(int id)
        {
            GeomVM diaphragm = Geometry.Items.FirstOrDefault(p => p.DomainId == id);
            if (diaphragm != null && diaphragm.BaseData.CommandId == DRDesignCmdTypes.CreateDiaphragmCommandGuid)
            {
                string supportId = myOwner.SelectedSchemaInfo(DRDesignCmdTypes.CreateDiaphragmCommandGuid, id, Resources.MasterMemberId);
                if (!string.IsNullOrEmpty(supportId) && int.TryParse(supportId, out var result))
                {
                    return result;
                }
            }
            return -1;
        }

        /// <summary>
        /// Reads the IsMultiPlane schema value into the variable named masterId. An empty value
        /// gives USER_CON and a non-diaphragm item gives RECT. Enum.Parse is case-sensitive here
        /// and throws on a string that names no DiaphragmShapeCode member.
        /// </summary>
        DiaphragmShapeCode GetDiaphragmShapeCode(int id)
        {
            GeomVM diaphragm = Geometry.Items.FirstOrDefault(p => p.DomainId == id);
            if (diaphragm != null && diaphragm.BaseData.CommandId == DRDesignCmdTypes.CreateDiaphragmCommandGuid)
            {
                string masterId = myOwner.SelectedSchemaInfo(DRDesignCmdTypes.CreateDiaphragmCommandGuid, id, Resources.IsMultiPlane);
                if (string.IsNullOrEmpty(masterId))
                {
                    return DiaphragmShapeCode.USER_CON;
                }
                return (DiaphragmShapeCode)Enum.Parse(typeof(DiaphragmShapeCode), masterId);
            }
            return DiaphragmShapeCode.RECT;
        }
    }
}
