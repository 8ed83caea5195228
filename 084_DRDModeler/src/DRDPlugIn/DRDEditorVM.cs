/*
 * Partial view-model class whose properties decide which drawing and result options are shown and
 * hold the settings behind them. The visibility getters branch on the task value read from the
 * object returned by NetworkSet.SelectDisk(this). Under TaskIdent.Results they also branch on the
 * check type of the Results child, which is fetched from myChildVM through OptionsType. Most
 * settings properties read and write a field of that same SelectDisk object, and many setters then
 * call ConditionManager.QuotePlugin(this, ...) with a number specific to the property. Some result
 * settings are stored on the Results child through DriveManager instead, so that child and the
 * SelectDisk object are the state these members share.
 */
namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Common.PlugIn;
    using SyneLin.DRDesign;
    using SyneLin.DRDesignPresenter;
    using System;
    using System.Linq;

    public partial class DRDEditorVM : VMControllerMulti<DRDDataContract, DRDDrawingSetupWr, TaskIdent>, IDRDEditorVM
    {
        /// <summary>
        /// Only the Results task can show it, and the check type then decides. CheckBasic shows
        /// unless the summary result is DesignResult. UlsConcreteStrain and SlsDeflection show only
        /// for the Stress auxiliary result. Every other task, StressStrainUlsDesign included, ends
        /// false.
        /// </summary>
        public bool DrawInputLoadVisible
        {
      get
      { 
                switch (PluginTree.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    case TaskIdent.StressStrainUlsDesign:
                        return false;
                    case TaskIdent.Results:
                        // The Results child is taken from myChildVM with an as cast, so an entry
                        // that is not a TaskCheckVM reaches ProcessProvider as null.
                        switch (ProcessProvider.QuotePlugin((OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM)))
                        {
                            case CheckSetupData.TypeTable.CheckBasic:
                                return NodeResolver.QuotePlugin(this) != SummaryResultType.DesignResult;
                            case CheckSetupData.TypeTable.UlsConcreteStrain:
                            case CheckSetupData.TypeTable.SlsDeflection:
                                return PageScope.QuotePlugin(this) == AuxiliaryResultType.Stress;
                        }
                        // Check types not listed in the inner switch, for example
                        // UlsConcreteStrength, fall out of it and return true.
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Plain pass-through to the SelectDisk object. The setter has no change check and makes no
        /// ConditionManager call, unlike most setters further down.
        /// </summary>
        public bool DrawReinfocement
        {
            get => PcitureResolver.QuotePlugin(NetworkSet.SelectDisk(this)); set => ClientInfo.QuotePlugin(NetworkSet.SelectDisk(this), value);
        }

        /// <summary>
        /// Shown for the Geometry and StressStrainUlsReinforcement tasks and hidden for
        /// StressStrainUlsDesign and any unlisted task. Under Results, the check type and the
        /// current result selections decide.
        /// </summary>
        public bool DrawReinfocementVisible
        {
      get
      {
                switch (PluginTree.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    case TaskIdent.Geometry:
                    case TaskIdent.StressStrainUlsReinforcement:
                        return true;
                    case TaskIdent.StressStrainUlsDesign:
                        return false;
                    case TaskIdent.Results:
                        switch (ProcessProvider.QuotePlugin((OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM)))
                        {
                            case CheckSetupData.TypeTable.CheckBasic:
                                switch (NodeResolver.QuotePlugin(this))
                                {
                                    // For StiffnessValues it shows only when the item table type,
                                    // read through DriveManager on the Results child, is Design.
                                    case SummaryResultType.StiffnessValues:
                                        return ClientToken.QuotePlugin(DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM)) == CheckSetupData.ItemTableType.Design;
                                    case SummaryResultType.OriginalResult:
                                        return false;
                                    case SummaryResultType.DesignResult:
                                        return true;
                                }
                                // A CheckBasic summary type other than the three listed breaks out
                                // of both switches and ends at the final false.
                                break;
                            case CheckSetupData.TypeTable.UlsConcreteStrength:
                                return true;
                            case CheckSetupData.TypeTable.UlsReinforcementStressFinal:
                            case CheckSetupData.TypeTable.SlsStressLimitationConcreteStrain:
                            case CheckSetupData.TypeTable.SlsStressLimitationStressSteel:
                            case CheckSetupData.TypeTable.SlsStressLimitationStrainSteel:
                                return true;
                            case CheckSetupData.TypeTable.SlsDeflection:
                                AuxiliaryResultType auxiliaryResultType = PageScope.QuotePlugin(this);
                                // Relies on the numeric order of AuxiliaryResultType: every value
                                // from Strain through QuasiPermanent inclusive returns true.
                                // Values outside that range break out to false.
                                if (auxiliaryResultType >= AuxiliaryResultType.Strain && auxiliaryResultType <= AuxiliaryResultType.QuasiPermanent)
                                    return true;
                                break;
                        }
                        // Check types with no case here, such as CheckBasic's sibling
                        // UlsConcreteStrain, also end at false.
                        break;
                }
                return false;
            }
        }

        /// <summary>
        /// There are two gates. The task must be Geometry or StressStrainUlsReinforcement, and the
        /// DRD type read through WindowQueue must be frame_computation or beam_continuous. For
        /// example, a beam_continuous model in the Results task fails the first gate and returns
        /// false.
        /// </summary>
        public bool DrawBeamLCSVisible
        {
      get
      {
                TaskIdent taskIdent = PluginTree.QuotePlugin(NetworkSet.SelectDisk(this));
                if (taskIdent != TaskIdent.Geometry && taskIdent != TaskIdent.StressStrainUlsReinforcement)
                    return false;

                return WindowQueue.QuotePlugin(this) == DRDType.frame_computation || WindowQueue.QuotePlugin(this) == DRDType.beam_continuous;
            }
        }

        public bool DrawBeamCssVisible
        {
      get
      {
                // Requires the Geometry task, false from both ToolboxFactory and View, and a
                // non-null object from the Geometry child through ControlList and
                // WindowSerializer. The direct (TaskGeometryVM) cast throws if that entry has
                // another type, unlike the as casts used for the Results child.
                if (PluginTree.QuotePlugin(NetworkSet.SelectDisk(this)) == TaskIdent.Geometry && !ToolboxFactory.QuotePlugin(this) && !View.QuotePlugin(this) && WindowSerializer.QuotePlugin(ControlList.QuotePlugin((TaskGeometryVM)OptionsType.QuotePlugin(myChildVM, TaskIdent.Geometry))) != null)
                {
                    if (WindowQueue.QuotePlugin(this) == DRDType.frame_computation)
                    {
                        // The Guid goes into a local because ActivitySettings.QuotePlugin takes it
                        // by ref. A return of 0 against CreateMember1DCommandGuid makes the
                        // property true.
                        Guid uID = DomainService.QuotePlugin(BuilderList.QuotePlugin(WindowSerializer.QuotePlugin(ControlList.QuotePlugin((TaskGeometryVM)OptionsType.QuotePlugin(myChildVM, TaskIdent.Geometry)))));
                        if (ActivitySettings.QuotePlugin(ref uID, DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)
                            return true;
                    }

                    // A frame_computation model whose comparison was non-zero also reaches this
                    // test. It cannot equal beam_continuous, so it returns false below.
                    if (WindowQueue.QuotePlugin(this) == DRDType.beam_continuous)
                    {
                        Guid uID = DomainService.QuotePlugin(BuilderList.QuotePlugin(WindowSerializer.QuotePlugin(ControlList.QuotePlugin((TaskGeometryVM)OptionsType.QuotePlugin(myChildVM, TaskIdent.Geometry)))));
                        // For beam_continuous the same Guid chain is compared against
                        // CreateFrameJointCommandGuid instead, and that result is returned
                        // directly.
                        return ActivitySettings.QuotePlugin(ref uID, DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0;
                    }

                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// The setter writes the value and makes the ConditionManager call even when the value is
        /// unchanged, unlike the guarded setters further down.
        /// </summary>
        public eDimensionLineType DimensionLinesType
        {
            get => IconList.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                ProjectToken.QuotePlugin(NetworkSet.SelectDisk(this), value);
                ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25015));
            }
        }

        /// <summary>
        /// Pass-through to the SelectDisk object, with no change check and no ConditionManager
        /// call.
        /// </summary>
        public bool DrawDimensionLines
        {
            get => BuilderStream.QuotePlugin(NetworkSet.SelectDisk(this));
            set => DatabaseLoader.QuotePlugin(NetworkSet.SelectDisk(this), value);
        }

        /// <summary>
        /// Shown for Geometry and both StressStrain tasks. Results and any other task hide it.
        /// </summary>
        public bool DrawDimensionLinesVisible
        {
            get
            {
                switch (PluginTree.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    case TaskIdent.Geometry:
                    case TaskIdent.StressStrainUlsReinforcement:
                    case TaskIdent.StressStrainUlsDesign:
                        return true;
                }

                return false;
            }
        }

        public NonCurrentLoadTypePresentation NonCurrentLoadTypePresentation
        {
            get => TreeNodeProvider.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                // This is the guarded-setter pattern most properties below follow: an assignment
                // equal to the stored value neither writes nor makes the ConditionManager call.
                if (value != TreeNodeProvider.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    TemplateEditor.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25052));
                }
            }
        }

        /// <summary>
        /// Unguarded like DimensionLinesType: every assignment writes and calls ConditionManager
        /// with its own number.
        /// </summary>
        public PaletteType PaletteType
        {
            get => ImageType.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                BookmarkScope.QuotePlugin(NetworkSet.SelectDisk(this), value);
                ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25113));
            }
        }

        /// <summary>
        /// Pass-through read and write, with no ConditionManager call.
        /// </summary>
        public bool AnalysisResultsReady
        {
            get => ActivatorScope.QuotePlugin(NetworkSet.SelectDisk(this));
            set => PathToken.QuotePlugin(NetworkSet.SelectDisk(this), value);
        }

        /// <summary>
        /// The four Ready flags make the same ImageInvoker call, differing only in the
        /// eDRDesignOptimization value, and each passes null as the last argument.
        /// </summary>
        public bool ReinforcementDesignReady => ImageInvoker.QuotePlugin(this, eDRDesignOptimization.eOptimum, null);

        public bool ReinforcementDesignTopologyReady => ImageInvoker.QuotePlugin(this, eDRDesignOptimization.eTopology, null);

        public bool ReinforcementDesignNonlinearTopologyReady => ImageInvoker.QuotePlugin(this, eDRDesignOptimization.eNonlinearTopology, null);

        public bool ReinforcementDesignAreaReady => ImageInvoker.QuotePlugin(this, eDRDesignOptimization.eAreaReinforcement, null);

        public bool ReinforcementDesignAreaCanCalculate => !FunctionStack.QuotePlugin(this);

        public SummaryResultType SummaryResultType
        {
            get => OutlineOptions.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                // When the value changes, the setter also passes the Results child to
                // ConditionService after the ConditionManager call.
                if (value != OutlineOptions.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    DatabaseLayout.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25136));
                    ConditionService.QuotePlugin((OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM));
                }
            }
        }

        public ConcreteUlsResultType ConcreteUlsResultType
        {
            get => DriveService.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                if (value != DriveService.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    AssemblyHelper.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25171));
                }
            }
        }

        /// <summary>
        /// Derived from the stored ConcreteUlsResultType: true only while it equals Average.
        /// Setting ConcreteUlsResultType makes one ConditionManager call, with that property's own
        /// number.
        /// </summary>
        public bool AveragingSettingVisible => DriveService.QuotePlugin(NetworkSet.SelectDisk(this)) == ConcreteUlsResultType.Average;

        public TypeValueCut ConcreteUlsResultCutType
        {
            get => DriveSettings.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                if (value != DriveSettings.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    StreamType.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25214));
                }
            }
        }

        public CrackWidthResultType CrackWidthResultType
        {
            get => DeploymentCollection.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                if (value != DeploymentCollection.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    MenuItemDesigner.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25263));
                }
            }
        }

        /// <summary>
        /// Guarded setter over a bool. Assigning the same value again does nothing.
        /// </summary>
        public bool CrackWidthUnrenforcedZone
        {
            get => ContextHelper.QuotePlugin(NetworkSet.SelectDisk(this)); set
            {
                if (value != ContextHelper.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    ToolboxSite.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25304));
                }
            }
        }

        public StressLimitationResultType StressLimitationResultType
        {
            get => FunctionTree.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                if (value != FunctionTree.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    WindowEditor.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25355));
                }
            }
        }

        /// <summary>
        /// Stored on the Results child through DriveManager rather than on the SelectDisk object.
        /// The setter has no change guard and calls DatabaseEventArgs.QuotePlugin(this, true) in
        /// place of ConditionManager.
        /// </summary>
        public SLSModelType SLSModelType
        {
            get => DialogList.QuotePlugin(DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM));
            set
            {
                OutlineDictionary.QuotePlugin(DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM), value);
                DatabaseEventArgs.QuotePlugin(this, true);
            }
        }

        public DeflectionCheckResultType DeflectionCheckResultType
        {
            get => StubSet.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                if (value != StubSet.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    XmlFileService.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25408));
                }
            }
        }

        public bool DeflectionCheckDeformedStructure
        {
            get => TextFileInfo.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                if (value != TextFileInfo.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    ConditionTable.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25459));
                }
            }
        }

        public SLSDeflectionType SLSDeflectionType
        {
            get => StoreProvider.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                if (value != StoreProvider.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    PartitionContext.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25524));
                }
            }
        }

        public AuxiliaryResultType AuxiliaryResultType
        {
            get => NodeCollection.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                if (value != NodeCollection.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    VectorEditor.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25559));
                }
            }
        }

        public ReinforcementRatioResultType ReinforcementRatioResultType
        {
            get => PageStream.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                if (value != PageStream.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    ControlEditor.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25598));
                }
            }
        }

        public ReinforcementModelType ReinforcementModelType
        {
            get => FileLayout.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                if (value != FileLayout.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    StubList.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25655));
                }
            }
        }

        /// <summary>
        /// Stored on the Results child. Like LineSupportResultant and ResultLabelExtreme below, it
        /// is a plain pass-through with no guard and no ConditionManager call.
        /// </summary>
        public double ConcreteDirectionsScale
        {
            get => ConnectionTable.QuotePlugin(DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM));
            set => Toolbar.QuotePlugin(DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM), value);
        }

        public bool LineSupportResultant
        {
            get => DialogCollection.QuotePlugin(DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM));
            set => PartitionStream.QuotePlugin(DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM), value);
        }

        /// <summary>
        /// True when any item in the sequence obtained through ServerSet, ComponentStack and
        /// NodeService has a Guid for which ActivitySettings returns 0 against
        /// CreateLineSupportCommandGuid. An empty sequence gives false, as Enumerable.Any does.
        /// </summary>
        public bool LineSupportResultantVisibility => NodeService.QuotePlugin(ComponentStack.QuotePlugin(ServerSet.QuotePlugin(this))).Any(c =>
        {
            // The Guid is copied to a local so it can be passed by ref.
            Guid uID = DomainService.QuotePlugin(c);
            return ActivitySettings.QuotePlugin(ref uID, DRDesignCmdTypes.CreateLineSupportCommandGuid) == 0;
        });

        public LabelValueType ResultLabelExtreme
        {
            get => StoreEventArgs.QuotePlugin(DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM));
            set => FileFactory.QuotePlugin(DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM), value);
        }

        /// <summary>
        /// Boolean view over ResultLabelExtreme: any stored value other than None reads as true.
        /// Setting true stores ValueAndObject, so a stored None becomes ValueAndObject, and any
        /// other non-None value is also overwritten with ValueAndObject. Setting false stores None.
        /// </summary>
        public bool ResultLabelExtremeBoolean
        {
            get => (StoreEventArgs.QuotePlugin(DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM)) != LabelValueType.None);
            set
            {
                LabelValueType labelValueType = value ? LabelValueType.ValueAndObject : LabelValueType.None;
                if (labelValueType != StoreEventArgs.QuotePlugin(DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM)))
                {
                    FileFactory.QuotePlugin(DriveManager.QuotePlugin(OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM), labelValueType);
                }

                // This ConditionManager call sits outside the if, so it runs even when nothing was
                // written.
                ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25700));
            }
        }

        /// <summary>
        /// Unguarded: each assignment writes the value and calls ConditionManager, as does
        /// AreaOptimizationScale below.
        /// </summary>
        public double ExceededScaleZ
        {
            get => ConditionTree.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                PageToken.QuotePlugin(NetworkSet.SelectDisk(this), value);
                ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25771));
            }
        }

        public double AreaOptimizationScale
        {
            get => FunctionProvider.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                ServerManager.QuotePlugin(NetworkSet.SelectDisk(this), value);
                ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25800));
            }
        }

        /// <summary>
        /// When FormList reports false the property is always true. Otherwise it is false for the
        /// DeflectionResultType values None and DeformedCurve and true for any other value.
        /// </summary>
        public bool ExceededScaleZVisible
        {
      get
      {
                if (FormList.QuotePlugin(this))
                    return IconManager.QuotePlugin(this) != DeflectionResultType.None && IconManager.QuotePlugin(this) != DeflectionResultType.DeformedCurve;

                return true;
            }
        }

        /// <summary>
        /// Here the check type is read through NodeTable on this instance, not from the Results
        /// child as in the other getters.
        /// </summary>
        public bool ResultLabelExtremeVisible
        {
      get
      {
                switch (NodeTable.QuotePlugin(this))
                {
                    case CheckSetupData.TypeTable.CheckBasic:
                        return NodeResolver.QuotePlugin(this) == SummaryResultType.StiffnessValues;
                    case CheckSetupData.TypeTable.UlsConcreteStrength:
                        // For UlsConcreteStrength it is true if WindowStack or StoreEditor reports
                        // true. Only when both are false does DiskTable decide.
                        if (!WindowStack.QuotePlugin(this) && !StoreEditor.QuotePlugin(this))
                            return DiskTable.QuotePlugin(this);
                        return true;
                    case CheckSetupData.TypeTable.SlsStressLimitationConcreteStrain:
                    case CheckSetupData.TypeTable.SlsStressLimitationStressSteel:
                    case CheckSetupData.TypeTable.SlsStressLimitationStrainSteel:
                        return true;
                    case CheckSetupData.TypeTable.UlsReinforcementStressFinal:
                        return true;
                    case CheckSetupData.TypeTable.SlsDeflection:
                        // For SlsDeflection, only the Stress and Strain auxiliary results show the
                        // label.
                        if (PageScope.QuotePlugin(this) != AuxiliaryResultType.Stress)
                            return PageScope.QuotePlugin(this) == AuxiliaryResultType.Strain;

                        return true;
                }
                // Check types without a case, such as UlsConcreteStrain or SlsStressLimitation
                // types not listed, return false.
                return false;
            }
        }

        /// <summary>
        /// Both StreamInfo and DriveResolver must be true. Then any one of PluginType, StoreEditor,
        /// DiskTable, ProjectService or StoreTree being true shows the label. If all five are
        /// false, ImageStream decides.
        /// </summary>
        public bool ReinforcementExtremeLabelVisibility
        {
      get
      {
                if (StreamInfo.QuotePlugin(this) && DriveResolver.QuotePlugin(this))
                {
                    if (!PluginType.QuotePlugin(this) && !StoreEditor.QuotePlugin(this) && !DiskTable.QuotePlugin(this) && !ProjectService.QuotePlugin(this) && !StoreTree.QuotePlugin(this))
                        return ImageStream.QuotePlugin(this);

                    return true;
                }

                return false;
            }
        }

        public ReinforcementUlsResultType ReinforcementUlsResultType
        {
            get => ServerScope.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                // This is the only setter here that makes three ConditionManager calls when the
                // value changes, each with a different number.
                if (value != ServerScope.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    DeploymentDictionary.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25843));
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(25896));
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(26001));
                }
            }
        }

        public NetReinforcementResult NetReinforcementResult
        {
            get => VectorHelper.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                if (value != VectorHelper.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    ActivatorService.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(26092));
                }
            }
        }

        /// <summary>
        /// Guarded setter over a bool, stored on the SelectDisk object.
        /// </summary>
        public bool ReinforcementExtremeLabelSingleBar
        {
            get => ActionConverter.QuotePlugin(NetworkSet.SelectDisk(this));
            set
            {
                if (value != ActionConverter.QuotePlugin(NetworkSet.SelectDisk(this)))
                {
                    BookmarkSite.QuotePlugin(NetworkSet.SelectDisk(this), value);
                    ConditionManager.QuotePlugin(this, OutlineTree.QuotePlugin(26137));
                }
            }
        }

        /// <summary>
        /// Requires WindowStack to report true. ControlSet.QuotePlugin(), which takes no instance
        /// argument, then decides.
        /// </summary>
        public bool RibbonResultUlsStrengthConcreteEthVisible
        {
      get
      {
                if (WindowStack.QuotePlugin(this))
                    return ControlSet.QuotePlugin();

                return false;
            }
        }

        /// <summary>
        /// Sets averagingOn on state to false before ViewResolver.QuotePlugin runs with myService
        /// and state.apk, then returns state.averagingOn as it stands after that call.
        /// </summary>
        public bool IsAveragingOn()
        {
            hv state = TextFileQueue.QuotePlugin();
            state.averagingOn = false;
            ViewResolver.QuotePlugin(myService, state.apk);
            return state.averagingOn;
        }

        public bool RibbonResultUlsStrengthConcreteVisible
        {
      get
      {
                TaskCheckVM taskCheckVm = (OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM);
                // Short-circuit order means ProcessResolver runs only on a non-null ConfigStack
                // result, and ConditionInfo only on a non-null ProcessResolver result. Any null or
                // other check type gives false.
                if (ProcessProvider.QuotePlugin(taskCheckVm) == CheckSetupData.TypeTable.UlsConcreteStrength && ConfigStack.QuotePlugin(taskCheckVm) != null && ProcessResolver.QuotePlugin(ConfigStack.QuotePlugin(taskCheckVm)) != null)
                    return ConditionInfo.QuotePlugin(ProcessResolver.QuotePlugin(ConfigStack.QuotePlugin(taskCheckVm))) != null;

                return false;
            }
        }

        /// <summary>
        /// Uses the same UlsConcreteStrength test as RibbonResultUlsStrengthConcreteVisible, and
        /// also shows for SlsDeflection with the Stress auxiliary result.
        /// </summary>
        public bool RibbonResultConcreteMeshSettingVisible
        {
      get
      {
                TaskCheckVM taskCheckVm = (OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM);
                if (ProcessProvider.QuotePlugin(taskCheckVm) == CheckSetupData.TypeTable.UlsConcreteStrength && ConfigStack.QuotePlugin(taskCheckVm) != null && ProcessResolver.QuotePlugin(ConfigStack.QuotePlugin(taskCheckVm)) != null)
                    return ConditionInfo.QuotePlugin(ProcessResolver.QuotePlugin(ConfigStack.QuotePlugin(taskCheckVm))) != null;

                // Reached whenever the first condition as a whole is false. A UlsConcreteStrength
                // check with a null ConfigStack result therefore lands here and, not being
                // SlsDeflection, returns false.
                if (ProcessProvider.QuotePlugin(taskCheckVm) == CheckSetupData.TypeTable.SlsDeflection)
                    return PageScope.QuotePlugin(this) == AuxiliaryResultType.Stress;

                return false;
            }
        }

        /// <summary>
        /// When WindowStack is true, it shows if MethodCollection.SelectDisk(this) is true, and
        /// otherwise ControlSet.QuotePlugin() decides. When WindowStack is false it is hidden.
        /// </summary>
        public bool RibbonResultUlsStrengthConcreteCheckStrainVisible
        {
      get
      {
                if (WindowStack.QuotePlugin(this)) {
            if (!MethodCollection.SelectDisk(this))
              return ControlSet.QuotePlugin();
            return true;
          }
          return false;
            }
        }

        public bool RibbonResultUlsStrengthConcreteScaleVisible
        {
      get
      {
                TaskCheckVM taskCheckVm = (OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM);
                if (ProcessProvider.QuotePlugin(taskCheckVm) == CheckSetupData.TypeTable.UlsConcreteStrength && ConfigStack.QuotePlugin(taskCheckVm) != null && ProcessResolver.QuotePlugin(ConfigStack.QuotePlugin(taskCheckVm)) != null)
                    return ConditionInfo.QuotePlugin(ProcessResolver.QuotePlugin(ConfigStack.QuotePlugin(taskCheckVm))) != null;

                // For SlsDeflection with Stress, it shows only when the stored
                // ConcreteUlsResultType is Mean, read from the same SelectDisk field as the
                // ConcreteUlsResultType property.
                if (ProcessProvider.QuotePlugin(taskCheckVm) == CheckSetupData.TypeTable.SlsDeflection && PageScope.QuotePlugin(this) == AuxiliaryResultType.Stress)
                    return DriveService.QuotePlugin(NetworkSet.SelectDisk(this)) == ConcreteUlsResultType.Mean;

                return false;
            }
        }

        /// <summary>
        /// Uses the same null-checked UlsConcreteStrength chain as the other ribbon getters, but
        /// the final test is LineLayout rather than ConditionInfo. No other check type shows it.
        /// </summary>
        public bool RibbonResultUlsStrengthReinforcementVisible
        {
      get
      {
                TaskCheckVM taskCheckVm = (OptionsType.QuotePlugin(myChildVM, TaskIdent.Results) as TaskCheckVM);
                if (ProcessProvider.QuotePlugin(taskCheckVm) == CheckSetupData.TypeTable.UlsConcreteStrength && ConfigStack.QuotePlugin(taskCheckVm) != null && ProcessResolver.QuotePlugin(ConfigStack.QuotePlugin(taskCheckVm)) != null)
                    return LineLayout.QuotePlugin(ProcessResolver.QuotePlugin(ConfigStack.QuotePlugin(taskCheckVm))) != null;

                return false;
            }
        }
    }
}
