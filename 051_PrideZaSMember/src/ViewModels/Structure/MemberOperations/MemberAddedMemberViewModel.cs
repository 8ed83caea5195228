/*
 * Edits one MemberAddedMemberData record through a property grid and sends each edit to a Redux
 * store. The constructor stores the record and the design member id, then calls
 * DriveXmlFileInvoker with true. The UpdateViewModel override makes the same call with false. Most
 * setters pass OnChanged to SetProperty, and OnChanged writes the view model back into the record,
 * then dispatches a shallow copy. Cross sections are looked up in a library held in the store
 * state, and beams are found by walking the members of a steel structure model. The shared fields
 * addedBeam, nonCssAddedBeamPlates and the two combo items are filled by BuildProperties, the
 * CrossSection setter and the lookups, so their values depend on which of these ran last.
 */
using ConModeler.ConnectionPlugIn;
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Controls.PropertyGrid;
using Redux;
namespace PrideZa.SMember.ViewModels.Structure.MemberOperations;
/// <summary>
/// Keeps one backing field per editable value; the record is only changed when OnChanged runs.
/// </summary>
class MemberAddedMemberViewModel : MemberOperationViewModelBase
{
    /// <summary>
    /// Single-bit mask, 1 &lt;&lt; 11. GetSmPlatesCollection leaves out any plate whose flag value
    /// has this bit set.
    /// </summary>
    private const int CrossSectionPlateFlag = 2048;
    /// <summary>
    /// Included in every action OnChanged dispatches, and passed to the plate label item in
    /// BuildProperties.
    /// </summary>
    private readonly int designMemberId;
    /// <summary>
    /// The record that OnChanged writes into directly; if it is null, OnChanged only logs.
    /// </summary>
    private readonly MemberAddedMemberData mod;
    /// <summary>
    /// Set by the CrossSection setter and by GetAddedMemberPlateFromModel when it finds a beam with
    /// a matching mask id; whichever ran last wins.
    /// </summary>
    private IConnectedBeam addedBeam;
    private double addedMemberLen1;
    private double addedMemberLen2;
    /// <summary>
    /// Derived in UpdateViewModel by adding 1073741824 (bit 30) to the value read from the record.
    /// For example, a read value of 5 gives 1073741829.
    /// </summary>
    private int addedMemberMaskId;
    private IPlate addedMemberPlate;
    private int addedMemberPlateIndex;
    private GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection;
    private string crossSectionType;
    private double eccentricityBeginX;
    private double eccentricityBeginY;
    private double eccentricityBeginZ;
    private PositionCode locLocation;
    private double locPitch;
    private string locPlatePath;
    private double locRotation;
    private ConnectionPartType locType;
    private double locXposition;
    private bool mirrorY;
    private bool mirrorZ;
    /// <summary>
    /// Plates of addedBeam that lack CrossSectionPlateFlag. GetSmPlatesCollection reassigns it as a
    /// side effect, and it is null when that method got a null beam.
    /// </summary>
    private List<PlateViewModel> nonCssAddedBeamPlates;
    private int plateEdgeInx;
    /// <summary>
    /// Stored by BuildProperties so UpdateComboCssItemSource can refresh it later; it stays null
    /// until BuildProperties has passed its early return.
    /// </summary>
    private PGItem smCssCombo;
    /// <summary>
    /// Stored by BuildProperties so UpdateComboPlatesItemsSource can swap its items when the cross
    /// section changes.
    /// </summary>
    private PGItem smPlatesCombo;
    private WeldData weld;
    /// <summary>
    /// Held one above plateEdgeInx; a plateEdgeInx of 0 gives 1. The setter hands back value - 1.
    /// </summary>
    private int widenerIndex;
    /// <summary>
    /// Created with the object and used only by OnChanged, to report a change while mod is null.
    /// </summary>
    private PrideZa.Diagnostics.IIdeaLogger ideaLogger = BookmarkSettings.UpdateDirectory(Page.UpdateDirectory(27267), (PrideZa.Diagnostics.LoggerCreationOptions)0);
    public MemberAddedMemberViewModel(Redux.IStore<PrideZa.SMemberStore.States.SMemberState> store, IUnitsProvider units, MemberAddedMemberData mod, int designMemberId, Prism.Events.IEventAggregator ea) : base(store, units, ea)

    {
        // Both fields are assigned before the call below receives this and mod, so that call
        // already sees them.
        this.mod = mod;
        this.designMemberId = designMemberId;
        DriveXmlFileInvoker.UpdateDirectory(this, mod, true);
    }
    /// <summary>
    /// Like most properties below, the setter passes OnChanged to SetProperty, so a change is
    /// written to mod and dispatched to the store; the returned bool is discarded.
    /// </summary>
    public double AddedMemberLen1
    {
        get => addedMemberLen1;
        set
        {
            _ = SetProperty(ref addedMemberLen1, value, OnChanged, Page.UpdateDirectory(26505));
        }
    }
    public double AddedMemberLen2
    {
        get => addedMemberLen2;
        set
        {
            _ = SetProperty(ref addedMemberLen2, value, OnChanged, Page.UpdateDirectory(26536));
        }
    }
    /// <summary>
    /// No OnChanged here; the setter instead finds the new plate's position among the filtered
    /// plates and passes it on.
    /// </summary>
    public IPlate AddedMemberPlate
    {
        get => addedMemberPlate;
        set
        {
            _ = SetProperty(ref addedMemberPlate, value, Page.UpdateDirectory(26567));
            // The position is null when nonCssAddedBeamPlates has not been built yet; it is
            // otherwise whatever the helper returns for the predicate, which compares each view
            // model's plate with the new value.
            int? index = nonCssAddedBeamPlates == null ? null : ControlScopeXmlFileInvoker.UpdateDirectory(nonCssAddedBeamPlates, p => ActionOptionsXmlFileInvoker.ExitAddin(p) == value);
            BookmarkProviderXmlFileInvoker.UpdateDirectory(this, DockingPaneDesigner.UpdateDirectory(ref index));
        }
    }
    public int AddedMemberPlateIndex
    {
        get => addedMemberPlateIndex;
        set
        {
            _ = SetProperty(ref addedMemberPlateIndex, value, OnChanged, Page.UpdateDirectory(26600));
        }
    }
    /// <summary>
    /// No OnChanged; the setter instead reloads the beam and plate list that belong to the chosen
    /// section.
    /// </summary>
    public GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSection
    {
        get => crossSection;
        set
        {
            _ = SetProperty(ref crossSection, value, Page.UpdateDirectory(23043));
            // FirstOrDefault returns default(KeyValuePair), a key of 0 and a null value, when no
            // library entry holds this section, so cssId below is then 0.
            KeyValuePair<int, GALVENO.StructModel.Libraries.CrossSection.ICrossSection> keyValuePair = RegistryHelper.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(ViewDictionary.UpdateDirectory(store)))).FirstOrDefault(x => PackageTokenXmlFileInvoker.UpdateDirectory(ref x) == value);
            var prefix = Page.UpdateDirectory(21786);
            var cssId = ActionQueueXmlFileInvoker.UpdateDirectory(ref keyValuePair);
            // The name is built from the same prefix that GetCrossSectionFromModel uses when it
            // matches a name, so the two stay in step.
            LineTableXmlFileInvoker.UpdateDirectory(this, ControlSerializer.UpdateDirectory(prefix, PackageTable.UpdateDirectory(ref cssId)));
            addedBeam = ConnectionSettingsXmlFileInvoker.UpdateDirectory(this, PackageTokenXmlFileInvoker.UpdateDirectory(ref keyValuePair));
            // When no beam is found, nonCssAddedBeamPlates and the plates combo keep their
            // previous contents.
            if (addedBeam != null)
            {
                nonCssAddedBeamPlates = WindowResolverXmlFileInvoker.UpdateDirectory(this, addedBeam);
                FunctionEventArgsXmlFileInvoker.UpdateDirectory(this, nonCssAddedBeamPlates);
            }
        }
    }
    public string CrossSectionType
    {
        get => crossSectionType;
        set
        {
            _ = SetProperty(ref crossSectionType, value, OnChanged, Page.UpdateDirectory(26643));
        }
    }
    public double EccentricityBeginX
    {
        get => eccentricityBeginX;
        set
        {
            _ = SetProperty(ref eccentricityBeginX, value, OnChanged, Page.UpdateDirectory(26676));
        }
    }
    public double EccentricityBeginY
    {
        get => eccentricityBeginY;
        set
        {
            _ = SetProperty(ref eccentricityBeginY, value, OnChanged, Page.UpdateDirectory(26713));
        }
    }
    public double EccentricityBeginZ
    {
        get => eccentricityBeginZ;
        set
        {
            _ = SetProperty(ref eccentricityBeginZ, value, OnChanged, Page.UpdateDirectory(26750));
        }
    }
    public PositionCode LocLocation
    {
        get => locLocation;
        set
        {
            _ = SetProperty(ref locLocation, value, OnChanged, Page.UpdateDirectory(26787));
        }
    }
    public double LocPitch
    {
        get => locPitch;
        set
        {
            _ = SetProperty(ref locPitch, value, OnChanged, Page.UpdateDirectory(26810));
        }
    }
    public string LocPlatePath
    {
        get => locPlatePath;
        set
        {
            _ = SetProperty(ref locPlatePath, value, OnChanged, Page.UpdateDirectory(26827));
        }
    }
    public double LocRotation
    {
        get => locRotation;
        set
        {
            _ = SetProperty(ref locRotation, value, OnChanged, Page.UpdateDirectory(26852));
        }
    }
    public ConnectionPartType LocType
    {
        get => locType;
        set
        {
            _ = SetProperty(ref locType, value, OnChanged, Page.UpdateDirectory(26875));
        }
    }
    public double LocXposition
    {
        get => locXposition;
        set
        {
            _ = SetProperty(ref locXposition, value, OnChanged, Page.UpdateDirectory(26890));
        }
    }
    public bool MirrorY
    {
        get => mirrorY;
        set
        {
            _ = SetProperty(ref mirrorY, value, OnChanged, Page.UpdateDirectory(26915));
        }
    }
    public bool MirrorZ
    {
        get => mirrorZ;
        set
        {
            _ = SetProperty(ref mirrorZ, value, OnChanged, Page.UpdateDirectory(26930));
        }
    }
    /// <summary>
    /// A change here does not update widenerIndex; only UpdateViewModel derives it from
    /// plateEdgeInx.
    /// </summary>
    public int PlateEdgeInx
    {
        get => plateEdgeInx;
        set
        {
            _ = SetProperty(ref plateEdgeInx, value, OnChanged, Page.UpdateDirectory(26945));
        }
    }
    public WeldData Weld
    {
        get => weld;
        set
        {
            _ = SetProperty(ref weld, value, OnChanged, Page.UpdateDirectory(26970));
        }
    }
    /// <summary>
    /// No OnChanged; the value minus one is passed on, the reverse of widenerIndex = plateEdgeInx +
    /// 1. For example, 3 becomes 2.
    /// </summary>
    public int WidenerIndex

    {
        get => widenerIndex;
        set
        {
            _ = SetProperty(ref widenerIndex, value, Page.UpdateDirectory(26979));
            AspectStackXmlFileInvoker.UpdateDirectory(this, value - 1);
        }
    }
    /// <summary>
    /// Toggles three grid items by part type, using the same keys as the WidenerIndex, LocRotation
    /// and LocPitch setters. The widener item shows only for Bolt, rotation is hidden for Bolt, and
    /// pitch is hidden for Ring.
    /// </summary>
    internal override void UpdateVisibility()
    {
        ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(26979), PackageListXmlFileInvoker.UpdateDirectory(this) == ConnectionPartType.Bolt);
        ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(26852), PackageListXmlFileInvoker.UpdateDirectory(this) != ConnectionPartType.Bolt);
        ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(26810), PackageListXmlFileInvoker.UpdateDirectory(this) != ConnectionPartType.Ring);
    }
    protected override void BuildProperties()
    {
        // When this check fails, no items are created, and smCssCombo and smPlatesCombo keep their
        // previous values, null on a first build.
        if (!AssemblyScope.UpdateDirectory(this))
        {
            return;
        }
        // A plate requirement is added to the description array, and the array is given to the
        // plate label item.
        RequiredPartTypeDescritionArray requiredPartTypeDescritions = ConfigManagerXmlFileInvoker.UpdateDirectory();
        StoreSiteXmlFileInvoker.UpdateDirectory(requiredPartTypeDescritions, [PluginSetXmlFileInvoker.UpdateDirectory(RequiredPartType.Plate, AddinEventArgsXmlFileInvoker.UpdateDirectory())]);
        RequiredPartTypeDescritionArray plateReq = requiredPartTypeDescritions;
        // Length unit data is shared by the lengths, the x position and the eccentricities; angle
        // unit data is used for rotation and pitch.
        IUnitData unitDataLength = SymbolEditor.UpdateDirectory(SolutionList.UpdateDirectory(ProcessConverter.UpdateDirectory(this)), TypeUnit.Length);
        IUnitData unitDataAngle = SymbolEditor.UpdateDirectory(SolutionList.UpdateDirectory(ProcessConverter.UpdateDirectory(this)), TypeUnit.Angle);
        // Every item up to the weld category is added under this general category key.
        PGCategory general = ComponentSet.UpdateDirectory(this, Page.UpdateDirectory(22672), DirectoryLoaderXmlFileInvoker.UpdateDirectory(), null);
        PGItem plateLabel = PaneSerializerXmlFileInvoker.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26827), AssistantManagerXmlFileInvoker.UpdateDirectory(), plateReq, designMemberId, mod, AspectContextXmlFileInvoker.UpdateDirectory(), null, false, null);
        // The cross-section combo gets OnEditCss and OnAddCss as its edit and add actions; both
        // refresh this item afterwards.
        smCssCombo = CommandLoader.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(23043), VectorTreeXmlFileInvoker.UpdateDirectory(), new Action(OnEditCss), new Action(OnAddCss), null, false, null);
        // The initial plate list comes from the same call the CrossSection setter uses, applied to
        // addedBeam as it stands at build time.
        smPlatesCombo = PackageFactoryXmlFileInvoker.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26567), AssistantSiteXmlFileInvoker.UpdateDirectory(), WindowResolverXmlFileInvoker.UpdateDirectory(this, addedBeam), Page.UpdateDirectory(27004), Page.UpdateDirectory(27027), null, false, null);
        PGItem addedMemberLen1Property = PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26505), ActivityResolverXmlFileInvoker.UpdateDirectory(), ToolboxContextXmlFileInvoker.UpdateDirectory(), unitDataLength, null, false, null);
        PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26536), ViewHelperXmlFileInvoker.UpdateDirectory(), ToolboxContextXmlFileInvoker.UpdateDirectory(), unitDataLength, null, false, null);
        PGItem m_lockRoll = ConnectionResolver.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26915), ActionContextXmlFileInvoker.UpdateDirectory(), ActivatorSetXmlFileInvoker.UpdateDirectory(), null, false, null);
        ConnectionResolver.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26930), ResourceTypeXmlFileInvoker.UpdateDirectory(), StubXmlFileInvoker.UpdateDirectory(), null, false, null);
        PGItem locXposition = PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26890), FileProviderXmlFileInvoker.UpdateDirectory(), MemoryLoaderXmlFileInvoker.UpdateDirectory(), unitDataLength, null, false, null);
        PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26713), ReferenceTable.UpdateDirectory(), RegistryListXmlFileInvoker.UpdateDirectory(), unitDataLength, null, false, null);
        PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26750), StoreResolver.UpdateDirectory(), ClientTokenXmlFileInvoker.UpdateDirectory(), unitDataLength, null, false, null);
        // Part type and location use the option lists from MemberLongStifViewModel, with the same
        // pair of extra keys.
        PartitionManager.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26875), ContextScopeXmlFileInvoker.UpdateDirectory(), AssistantTokenXmlFileInvoker.UpdateDirectory(), MemberLongStifViewModel.StiffenerTypes, null, Page.UpdateDirectory(23248), Page.UpdateDirectory(23273), false, null);
        PartitionManager.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26787), ActionConverterXmlFileInvoker.UpdateDirectory(), ToolbarTypeXmlFileInvoker.UpdateDirectory(), MemberLongStifViewModel.PositionCodeTypesLeftRight, null, Page.UpdateDirectory(23248), Page.UpdateDirectory(23273), false, null);
        // The widener item gets no unit data, unlike the length and angle items around it.
        PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26979), EditorConverterXmlFileInvoker.UpdateDirectory(), AspectProviderXmlFileInvoker.UpdateDirectory(), null, null, false, null);
        PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26852), ControlStackXmlFileInvoker.UpdateDirectory(), SelectionLayoutXmlFileInvoker.UpdateDirectory(), unitDataAngle, null, false, null);
        PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(26810), QueueSettingsXmlFileInvoker.UpdateDirectory(), MethodQueueXmlFileInvoker.UpdateDirectory(), unitDataAngle, null, false, null);
        // Weld data sits in a separate category whose key differs from the general one.
        PGCategory weldProperty = ComponentSet.UpdateDirectory(this, Page.UpdateDirectory(27038), ComponentAttributeXmlFileInvoker.UpdateDirectory(), null);
        ViewStreamXmlFileInvoker.UpdateDirectory(this, Page.UpdateDirectory(27038), Page.UpdateDirectory(26970), NetworkSetXmlFileInvoker.UpdateDirectory(), TemplateScopeXmlFileInvoker.UpdateDirectory(), null, false, null);
    }
    protected override void UpdateViewModel(ConnectionCmdData data)
    {
        // Data of any other type is ignored. The false flag differs from the constructor's true.
        if (data is MemberAddedMemberData addedMemberData)
        {
            DriveXmlFileInvoker.UpdateDirectory(this, addedMemberData, false);
        }
    }
    /// <summary>
    /// Assigns backing fields directly, bypassing the setters, so SetProperty and OnChanged do not
    /// run while the record is being loaded.
    /// </summary>
    private void UpdateViewModel(MemberAddedMemberData mod, bool updateAll = true)
    {
        locPlatePath = XmlFileContextXmlFileInvoker.UpdateDirectory(mod);
        crossSectionType = DirectoryConverterXmlFileInvoker.UpdateDirectory(mod);
        addedMemberLen1 = DriveInvokerXmlFileInvoker.UpdateDirectory(mod);
        addedMemberLen2 = MenuXmlFileInvoker.UpdateDirectory(mod);
        mirrorY = ViewQueueXmlFileInvoker.UpdateDirectory(mod);
        mirrorZ = MemoryHelperXmlFileInvoker.UpdateDirectory(mod);
        locXposition = StoreAttributeXmlFileInvoker.UpdateDirectory(mod);
        eccentricityBeginX = WelleNex.UpdateDirectory(mod);
        eccentricityBeginY = ImageConverterXmlFileInvoker.UpdateDirectory(mod);
        eccentricityBeginZ = ImageLoaderXmlFileInvoker.UpdateDirectory(mod);
        locType = AssistantOptionsXmlFileInvoker.UpdateDirectory(mod);
        locLocation = StoreSetXmlFileInvoker.UpdateDirectory(mod);
        locRotation = MethodResolverXmlFileInvoker.UpdateDirectory(mod);
        locPitch = PageResolverXmlFileInvoker.UpdateDirectory(mod);
        addedMemberPlateIndex = ConnectionTableXmlFileInvoker.UpdateDirectory(mod);
        // Built from the record's value plus bit 30; GetAddedMemberPlateFromModel compares beam
        // ids against this kind of value.
        addedMemberMaskId = ProcessSet.UpdateDirectory(mod) + 1073741824;
        plateEdgeInx = MenuStackXmlFileInvoker.UpdateDirectory(mod);
        // Keeps the one-based widener index in step with the loaded edge index.
        widenerIndex = plateEdgeInx + 1;
        weld = StubServiceXmlFileInvoker.UpdateDirectory(mod);
        // With updateAll false, the cross section and plate keep their current objects, and only
        // the scalar fields are refreshed.
        if (updateAll)
        {
            crossSection = SymbolTokenXmlFileInvoker.UpdateDirectory(this, crossSectionType);
            addedMemberPlate = DomainDictionaryXmlFileInvoker.UpdateDirectory(this, addedMemberMaskId, addedMemberPlateIndex);
        }
    }
    /// <summary>
    /// Returns null if the state is missing, its model is not an ISteelStructureModel, or the model
    /// gives no substructure.
    /// </summary>
    private IPlate GetAddedMemberPlateFromModel(int addedBeamMaskId, int addedMemberPlateIndex)
    {
        PrideZa.SMemberStore.States.SMemberState state = ViewDictionary.UpdateDirectory(store);
        if (state != null && MenuItemManager.ExitAddin(state) is ISteelStructureModel model && VectorOptions.UpdateDirectory(model) != null)
        {
            using IEnumerator<IMemberInSubstructureModel> enumerator = ActivityTree.UpdateDirectory(ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(model)));
            while (ConditionStream.UpdateDirectory(enumerator))
            {
                using IEnumerator<IConnectedBeam> enumerator2 = PageXmlFileInvoker.UpdateDirectory(XmlFileResolver.UpdateDirectory(SelectionResolver.UpdateDirectory(BitmapTable.UpdateDirectory(enumerator))));
                while (ConditionStream.UpdateDirectory(enumerator2))
                {
                    IConnectedBeam beam = EditorQueueXmlFileInvoker.UpdateDirectory(enumerator2);
                    // The first beam with a matching mask id ends the search, even if it has no
                    // matching plate.
                    if (MenuQueue.UpdateDirectory(beam) == addedBeamMaskId)
                    {
                        // Stored as a side effect, so the later plate list and combo refresh work
                        // on this beam.
                        addedBeam = beam;
                        // Model plates count from 1 and the stored index from 0, so an
                        // addedMemberPlateIndex of 0 matches plate 1. Returns null when no plate
                        // has that number.
                        return ViewAttribute.UpdateDirectory(DialogCollectionXmlFileInvoker.UpdateDirectory(beam)).FirstOrDefault(plt => ProjectStreamXmlFileInvoker.UpdateDirectory(plt) == addedMemberPlateIndex + 1);
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Walks the same member and beam nesting as GetAddedMemberPlateFromModel, returns the first
    /// beam whose section equals css, and returns null if none does.
    /// </summary>
    private IConnectedBeam GetAnyBeamByItsCss(GALVENO.StructModel.Libraries.CrossSection.ICrossSection css)
    {
        PrideZa.SMemberStore.States.SMemberState state = ViewDictionary.UpdateDirectory(store);
        if (state != null && MenuItemManager.ExitAddin(state) is ISteelStructureModel model && VectorOptions.UpdateDirectory(model) != null)
        {
            using IEnumerator<IMemberInSubstructureModel> enumerator = ActivityTree.UpdateDirectory(ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(model)));
            while (ConditionStream.UpdateDirectory(enumerator))
            {
                using IEnumerator<IConnectedBeam> enumerator2 = PageXmlFileInvoker.UpdateDirectory(XmlFileResolver.UpdateDirectory(SelectionResolver.UpdateDirectory(BitmapTable.UpdateDirectory(enumerator))));
                while (ConditionStream.UpdateDirectory(enumerator2))
                {
                    IConnectedBeam beam = EditorQueueXmlFileInvoker.UpdateDirectory(enumerator2);
                    if (DatabaseDesignerXmlFileInvoker.UpdateDirectory(beam) == css)
                    {
                        return beam;
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Returns null when the store, the state or the section library is missing, or when no name
    /// matches.
    /// </summary>
    private GALVENO.StructModel.Libraries.CrossSection.ICrossSection GetCrossSectionFromModel(string crossSectionType)
    {
        PrideZa.SMemberStore.States.SMemberState state = store == null ? null : ViewDictionary.UpdateDirectory(store);
        IEnumerable<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> model = state == null ? null : AssistantEditor.UpdateDirectory(RegistryHelper.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.ExitAddin(state))));
        if (model == null)
        {
            return null;
        }
        using IEnumerator<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> csEnumerator = FormTypeXmlFileInvoker.UpdateDirectory(model);
        while (ConditionStream.UpdateDirectory(csEnumerator))
        {
            GALVENO.StructModel.Libraries.CrossSection.ICrossSection cs = ConnectionTreeXmlFileInvoker.UpdateDirectory(csEnumerator);
            var prefix = Page.UpdateDirectory(21786);
            var cssId = ResourceLoader.UpdateDirectory(cs);
            // Each candidate name is the shared prefix followed by the section id, compared with
            // the stored type string; the first match wins.
            if (ConditionInfo.UpdateDirectory(ControlSerializer.UpdateDirectory(prefix, PackageTable.UpdateDirectory(ref cssId)), crossSectionType))
            {
                return cs;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns null and clears nonCssAddedBeamPlates when addedBeam is null; otherwise it returns a
    /// new list, also kept in the field.
    /// </summary>
    private List<PlateViewModel> GetSmPlatesCollection(IConnectedBeam addedBeam)
    {
        nonCssAddedBeamPlates = addedBeam is null ? null : ViewAttribute.UpdateDirectory(DialogCollectionXmlFileInvoker.UpdateDirectory(addedBeam))
            .Where(plt => ((int)NodeAttributeXmlFileInvoker.UpdateDirectory(plt) & CrossSectionPlateFlag) == 0)
            .Select(p =>
            {
                // Each kept plate is wrapped in a new PlateViewModel that is given the plate and a
                // second value read from it.
                PlateViewModel pltVM = FunctionTypeDirectorySerializer.UpdateDirectory();
                StubManagerDirectorySerializer.UpdateDirectory(pltVM, p);
                FileSerializerDirectorySerializer.UpdateDirectory(pltVM, PackageContextDirectorySerializer.UpdateDirectory(p));
                return pltVM;
            })
            .ToList();
        return nonCssAddedBeamPlates;
    }
    private void OnAddCss()
    {
        GALVENO.StructModel.Libraries.CrossSection.ICrossSection newCss2 = null;
        IStore<PrideZa.SMemberStore.States.SMemberState> iSMemberStore = store;
        PrideZa.SMemberStore.States.SMemberState state = ViewDictionary.UpdateDirectory(iSMemberStore);

        // The new section's id is one more than a value read from the library in the current
        // state.
        int newCssOid = DomainLoader.UpdateDirectory(ComponentType.UpdateDirectory(RegistryHelper.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state))))) + 1;

        AspectSet.UpdateDirectory(state, newCssOid, (newCss, newMaterials, updatedMaterials) =>
        {
            // The callback dispatches an action built from the new section and the new and updated
            // materials before recording the section.
            ReferenceProvider.UpdateDirectory(store, OptionsSerializerXmlFileInvoker.UpdateDirectory(newCss, newMaterials, updatedMaterials));
            newCss2 = newCss;
        });
        // newCss2 is non-null only if the callback ran before AspectSet returned. In that case the
        // combo source is reloaded from fresh state and the new section is passed on.
        if (newCss2 != null)
        {
            IStore<PrideZa.SMemberStore.States.SMemberState> iSMemberStore2 = store;
            // The state is read again, since the dispatch in the callback may have replaced it.
            ContextSiteXmlFileInvoker.UpdateDirectory(this, ViewDictionary.UpdateDirectory(iSMemberStore2) is PrideZa.SMemberStore.States.SMemberState state2 ? AssistantEditor.UpdateDirectory(RegistryHelper.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.ExitAddin(state2)))) : null);
            AssemblyContextXmlFileInvoker.UpdateDirectory(this, newCss2);
        }
    }
    private void OnEditCss()
    {
        GALVENO.StructModel.Libraries.CrossSection.ICrossSection editedCss2 = null;

        IStore<PrideZa.SMemberStore.States.SMemberState> iSMemberStore = store;
        PrideZa.SMemberStore.States.SMemberState state = ViewDictionary.UpdateDirectory(iSMemberStore);
        // Works like OnAddCss, but starts from the current crossSection instead of a new id.
        BookmarkSite.UpdateDirectory(crossSection, state, (editedCss, newMaterials, updatedMaterials) =>
        {
            var _ = ReferenceProvider.UpdateDirectory(store, BuilderFactoryDirectorySerializer.UpdateDirectory(editedCss, newMaterials, updatedMaterials));
            editedCss2 = editedCss;
        });
        // As in OnAddCss, the combo is refreshed from state read after the dispatch, and the
        // edited section is passed on.
        if (editedCss2 != null)
        {
            IStore<PrideZa.SMemberStore.States.SMemberState> iSMemberStore2 = store;
            IEnumerable<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> availableCrossSections2 = ViewDictionary.UpdateDirectory(iSMemberStore2) is PrideZa.SMemberStore.States.SMemberState state2 ? AssistantEditor.UpdateDirectory(RegistryHelper.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.ExitAddin(state2)))) : null;
            ContextSiteXmlFileInvoker.UpdateDirectory(this, availableCrossSections2);
            AssemblyContextXmlFileInvoker.UpdateDirectory(this, editedCss2);
        }
    }
    private void OnChanged()
    {
        // Writes into mod itself, so the record the view model holds is changed even before
        // anything is dispatched.
        if (mod != null)
        {
            OutlineSite.UpdateDirectory(mod, ConfigDesignerXmlFileInvoker.UpdateDirectory(this));
            StubScopeXmlFileInvoker.UpdateDirectory(mod, BookmarkSettingsXmlFileInvoker.UpdateDirectory(this));
            IconStack.UpdateDirectory(mod, OptionsDesignerXmlFileInvoker.UpdateDirectory(this));
            if (weld != null)
            {
                // When the weld has no material, setOn2 is null. When the condition on setOn2
                // holds, a value resolved from the weld and the current state is given to the
                // weld.
                var weldMaterial = AddinEditorXmlFileInvoker.ExitAddin(weld);
                bool? setOn2 = weldMaterial is null ? new Nullable<bool>() : OutlineDesignerXmlFileInvoker.UpdateDirectory(weldMaterial, Page.UpdateDirectory(21786));
                if (OutlineScope.UpdateDirectory(ref setOn2) == false && FunctionTokenXmlFileInvoker.UpdateDirectory(ref setOn2))
                {
                    IStore<PrideZa.SMemberStore.States.SMemberState> iSMemberStore4 = store;
                    PrideZa.SMemberStore.States.SMemberState state4 = ViewDictionary.UpdateDirectory(iSMemberStore4);
                    StubLoaderXmlFileInvoker.UpdateDirectory(weld, IconScopeXmlFileInvoker.UpdateDirectory(AddinEditorXmlFileInvoker.UpdateDirectory(weld), state4));
                }
            }
            // A shallow copy of mod, updated from the view model, is what gets dispatched; the
            // store receives the copy rather than mod.
            MemberAddedMemberData imod = CI.DataModel.ModelItemHelper.CreateShallowCopy(mod);
            DeploymentDesignerXmlFileInvoker.UpdateDirectory(this, imod);
            IStore<PrideZa.SMemberStore.States.SMemberState> iSMemberStore5 = store;
            // The action combines the design member id with the copy, so the store knows which
            // member the change belongs to.
            ReferenceProvider.UpdateDirectory(iSMemberStore5, RegistryManager.UpdateDirectory(designMemberId, imod));
        }
        else
        {
            // With no record there is nothing to write or dispatch, so the change is only logged.
            FormToken.UpdateDirectory(ideaLogger, Page.UpdateDirectory(27043), null);
        }
    }
    private void UpdateComboCssItemSource(IEnumerable<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> values)
    {
        // The as cast yields null if smCssCombo is unset or not a PGCombo.
        StoreHelper.UpdateDirectory(smCssCombo as PGCombo, values);
    }
    private void UpdateComboPlatesItemsSource(IEnumerable<PlateViewModel> values)
    {
        StoreHelper.UpdateDirectory(smPlatesCombo as PGCombo, values);
        // After the items are replaced, the first plate is passed on; an empty sequence yields
        // null.
        PlateViewModel firstPlate = System.Linq.Enumerable.FirstOrDefault(values);
        ReferenceAttributeXmlFileInvoker.UpdateDirectory(this, firstPlate == null ? null : ActionOptionsXmlFileInvoker.UpdateDirectory(firstPlate));
    }
}
