/*
 * Edits one transverse stiffener of a design member through a property grid, and pushes every
 * change into a Redux-style store. The constructor copies the stiffener data into backing fields.
 * BuildProperties lays out the grid rows once the base reports it is initialized. After that, each
 * property setter runs OnChanged, which builds a new MemberTransversalStiffenerData from the
 * original, fills it through UpdateModel and dispatches it together with the design member id.
 * Adding a material opens a library dialog, gives the new material the next free id, dispatches
 * it, and rebuilds the material combobox from the updated store state.
 */
namespace PrideZa.SMember.ViewModels.Structure.MemberOperations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GALVENO;
    using CI.DataModel;
    using GALVENO.StructModel.Libraries.Material;
    using SyneLin.Common;
    using SyneLin.Connections.Data;
    using SyneLin.Controls.PropertyGrid;
    using SyneLin.WsLibCssService;
    using PrideZa.Diagnostics;
    using PrideZa.SMember.Controls;
    using PrideZa.SMember.Properties;
    using PrideZa.SMemberStore.AppAction;
    using PrideZa.SMemberStore.States;
    using Prism.Events;
    using Redux;

    /// <summary>
    /// View model for the transverse stiffener of a member.
    /// </summary>
    internal partial class MemberTranStifViewModel : MemberOperationViewModelBase
    {
        private bool chamferCorners;
        private double chamferSize;
        /// <summary>
        /// Id of the design member that owns the stiffener; it is sent with every update action so
        /// the store knows where the stiffener belongs.
        /// </summary>
        private readonly int designMemberId;
        private double delta;
        private double gap;
        private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger(typeof(MemberTranStifViewModel).FullName, default(LoggerCreationOptions));
        private PositionCode location;
        private string material;
        private string memberPath;
        /// <summary>
        /// Stiffener data passed in at construction. It is never replaced, and each update starts
        /// from a copy built from it rather than from the object itself.
        /// </summary>
        private readonly MemberTransversalStiffenerData mod;
        private int numberOfStiffeners;
        private double offsetBottom;
        private double offsetTop;
        private double posOnMember;
        /// <summary>
        /// Grid row for the plate material, kept so UpdateMaterialsCollection can swap its item
        /// list after a material is added. It stays null until BuildProperties has run past its
        /// initialization check.
        /// </summary>
        private PGItem materialsCombo;
        private double rotation;
        private double stiffenerWidth;
        private double thickness;
        private WeldData weld;

        /// <summary>
        /// Initializes a new instance of the <see cref="MemberTranStifViewModel"/> class.
        /// </summary>
        public MemberTranStifViewModel(IStore<SMemberState> store, IUnitsProvider units, MemberTransversalStiffenerData mod, int designMemberId, IEventAggregator ea)
            : base(store, units, ea)
        {
            this.mod = mod;
            this.designMemberId = designMemberId;
            // Fills the backing fields directly, so building the view model dispatches no update.
            this.UpdateViewModel(mod);
        }

        /// <summary>
        /// Gets or sets Delta
        /// </summary>
        public double Delta
        {
            get { return this.delta; }
            // Delta is only shown while more than one stiffener is set; see UpdateVisibility.
            set { this.SetProperty(ref this.delta, value, this.OnChanged, nameof(Delta)); }
        }

        /// <summary>
        /// Gets or sets Gap
        /// </summary>
        public double Gap
        {
            get { return this.gap; }
            set { this.SetProperty(ref this.gap, value, this.OnChanged, nameof(Gap)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether chamfer corners are enabled.
        /// </summary>
        public bool ChamferCorners
        {
            get { return this.chamferCorners; }
            set { this.SetProperty(ref this.chamferCorners, value, this.OnChanged, nameof(ChamferCorners)); }
        }

        /// <summary>
        /// Gets or sets the chamfer size.
        /// </summary>
        public double ChamferSize
        {
            get { return this.chamferSize; }
            set { this.SetProperty(ref this.chamferSize, value, this.OnChanged, nameof(ChamferSize)); }
        }

        /// <summary>
        /// Gets or sets Location
        /// </summary>
        public PositionCode Location
        {
            get { return this.location; }
            // Like every setter here, a changed value goes through SetProperty with OnChanged, so
            // each grid edit ends in a store dispatch.
            set { this.SetProperty(ref this.location, value, this.OnChanged); }
        }

        /// <summary>
        /// Gets or sets MemberPath
        /// </summary>
        public string MemberPath
        {
            get { return this.memberPath; }
            set { this.SetProperty(ref this.memberPath, value, this.OnChanged, nameof(MemberPath)); }
        }

        /// <summary>
        /// Gets or sets NumberOfStiffeners
        /// </summary>
        public int NumberOfStiffeners
        {
            get { return this.numberOfStiffeners; }
            // UpdateVisibility reads this count to decide whether the Delta row is shown.
            set { this.SetProperty(ref this.numberOfStiffeners, value, this.OnChanged, nameof(NumberOfStiffeners)); }
        }

        /// <summary>
        /// Gets or sets OffsetBottom
        /// </summary>
        public double OffsetBottom
        {
            get { return this.offsetBottom; }
            set { this.SetProperty(ref this.offsetBottom, value, this.OnChanged); }
        }

        /// <summary>
        /// Gets or sets OffsetTop
        /// </summary>
        public double OffsetTop
        {
            get { return this.offsetTop; }
            set { this.SetProperty(ref this.offsetTop, value, this.OnChanged, nameof(OffsetTop)); }
        }

        /// <summary>
        /// Gets or sets Material
        /// </summary>
        public string PlateMaterialName
        {
            get { return this.material; }
            // Holds the combobox key, which UpdateMaterialsCollection builds as "#" plus the
            // material id, not the material's display name.
            set { this.SetProperty(ref this.material, value, this.OnChanged); }
        }

        /// <summary>
        /// Gets or sets PosOnMember
        /// </summary>
        public double PosOnMember
        {
            get { return this.posOnMember; }
            set { this.SetProperty(ref this.posOnMember, value, this.OnChanged, nameof(PosOnMember)); }
        }

        /// <summary>
        /// Gets or sets Rotation
        /// </summary>
        public double Rotation
        {
            get { return this.rotation; }
            set { this.SetProperty(ref this.rotation, value, this.OnChanged, nameof(Rotation)); }
        }

        /// <summary>
        /// Gets or sets StiffenerWidth
        /// </summary>
        public double StiffenerWidth
        {
            get { return this.stiffenerWidth; }
            set { this.SetProperty(ref this.stiffenerWidth, value, this.OnChanged, nameof(StiffenerWidth)); }
        }

        /// <summary>
        /// Gets or sets Thickness
        /// </summary>
        public double Thickness
        {
            get { return this.thickness; }
            set { this.SetProperty(ref this.thickness, value, this.OnChanged, nameof(Thickness)); }
        }

        /// <summary>
        /// Gets or sets Weld
        /// </summary>
        public WeldData Weld
        {
            get { return this.weld; }
            // Replacing the weld object triggers OnChanged, which may rewrite its Material into
            // the "#id" form before dispatching.
            set { this.SetProperty(ref this.weld, value, this.OnChanged); }
        }

        /// <summary>
        /// Converts the weld material name to the identifier form used by the material combobox.
        /// </summary>
        /// <param name="comboName">Name of the weld material.</param>
        /// <param name="state">Current state.</param>
        /// <returns>The material name for the combobox.</returns>
        public static string SetNewWeldMaterialName(string comboName, SMemberState state)
        {
            // Stays empty for EC and RS when no steel in the library has a matching name, so an
            // unknown name turns into an empty string.
            string result = "";
            if (string.IsNullOrEmpty(comboName))
            {
                return result;
            }

            // Only EC and RS projects key materials by id. Every other country code keeps the
            // plain name.
            CountryCode countryCode = state.Project.ProjectData.Settings.CountryCode;
            if (countryCode == CountryCode.EC || countryCode == CountryCode.RS)
            {
                // Only steel materials are searched, and the first name match wins. For example, a
                // steel with id 4 and a matching name gives "#4".
                foreach (var item in state.Database.ProjectData.Libraries.Materials.OfType<IMatSteel>())
                {
                    if (item.Name == comboName)
                    {
                        result = string.Format("#{0}", item.Id);
                        break;
                    }
                }
            }
            else
            {
                // Outside EC and RS the input is returned unchanged, so repeated calls leave it
                // the same.
                result = comboName;
            }

            return result;
        }

        /// <summary>
        /// Conversion between country code and CodeType.
        /// </summary>
        /// <param name="countryCode">Country code.</param>
        /// <returns><see cref="CodeType"/>.</returns>
        public static CodeType CountryCodeToCodeType(CountryCode countryCode)
        {
            // Any country code without a case below falls through and yields UnknownCode.
            CodeType result = CodeType.UnknownCode;
            // Maps nine country codes to the code type of the same name, one to one.
            switch (countryCode)
            {
                case CountryCode.Bg:
                    result = CodeType.Bg;
                    break;
                case CountryCode.BS:
                    result = CodeType.BS;
                    break;
                case CountryCode.Fr:
                    result = CodeType.Fr;
                    break;
                case CountryCode.NL:
                    result = CodeType.NL;
                    break;
                case CountryCode.EC:
                    result = CodeType.EC;
                    break;
                case CountryCode.PL:
                    result = CodeType.PL;
                    break;
                case CountryCode.RS:
                    result = CodeType.RS;
                    break;
                case CountryCode.SP:
                    result = CodeType.SP;
                    break;
                case CountryCode.RO:
                    result = CodeType.RO;
                    break;
            }

            return result;
        }

        /// <inheritdoc/>
        internal override void UpdateVisibility()
        {
            // Delta, the spacing term, only matters when there are several stiffeners. With
            // NumberOfStiffeners 1 or 0 the row is hidden.
            this.SetVisibility(nameof(this.Delta), this.NumberOfStiffeners > 1);
            // The chamfer size row is shown only while chamfering is switched on.
            this.SetVisibility(nameof(this.ChamferSize), this.ChamferCorners);
        }

        /// <inheritdoc/>
        protected override void BuildProperties()
        {
            // Until the base marks the view model initialized, no rows are added.
            if (!this.IsInitialized)
            {
                return;
            }

            // Angle rows use the presentation angle unit and length rows use the presentation
            // length unit. NumberOfStiffeners gets no unit because it is a count.
            var angleUnit = this.Units.PresentationUnits.GetUnit(TypeUnit.Angle);
            var lengthPresentationUnit = this.Units.PresentationUnits.GetUnit(TypeUnit.Length);

            this.AddCategory("Material", Resources.MemberDesignMemberTranStifCategory, null);
            this.AddItem("Material", nameof(this.Thickness), Resources.MemberDesignMemberTranStifThickness, Resources.MemberDesignMemberTranStifThicknessTip, lengthPresentationUnit, null, false, null);

            // Reuses the left/right/both position list defined for the longitudinal stiffener, so
            // both editors offer the same choices.
            this.AddCombobox("Material", nameof(this.Location), Resources.MemberTranStifLocation, Resources.MemberTranStifLocationTip, MemberLongStifViewModel.PositionCodeTypesLeftRightBoth, null, "BorderThickness", "Profile AddToolTip", false, null);

            // The returned row is stored so the list of materials can be replaced later without
            // rebuilding the grid.
            this.materialsCombo = this.AddMaterialCombobox("Material", nameof(this.PlateMaterialName), Resources.MemberDesignMemberMaterial, this.OnAddMaterial, null, false, null);
            this.AddItem("Material", nameof(this.PosOnMember), Resources.MemberDesignMemberTranStifPosOnMember, Resources.MemberDesignMemberTranStifPosOnMemberTip, lengthPresentationUnit, null, false, null);
            this.AddItem("Material", nameof(this.Rotation), Resources.MemberDesignMemberTranStifRotation, Resources.MemberDesignMemberTranStifRotationTip, angleUnit, null, false, null);
            this.AddItem("Material", nameof(this.StiffenerWidth), Resources.MemberDesignMemberTranStifWidth, Resources.MemberDesignMemberTranStifWidthTip, lengthPresentationUnit, null, false, null);
            this.AddItem("Material", nameof(this.OffsetTop), Resources.MemberDesignMemberTranStifOffsetTop, Resources.MemberDesignMemberTranStifOffsetTopTip, lengthPresentationUnit, null, false, null);
            this.AddItem("Material", nameof(this.OffsetBottom), Resources.MemberDesignMemberTranStifOffsetBottom, Resources.MemberDesignMemberTranStifOffsetBottomTip, lengthPresentationUnit, null, false, null);
            this.AddItem("Material", nameof(this.NumberOfStiffeners), Resources.MemberDesignMemberTranStifNumOfStiffeners, Resources.MemberDesignMemberTranStifNumOfStiffenersTip, null, null, false, null);
            this.AddItem("Material", nameof(this.Delta), Resources.MemberDesignMemberTranStifDelta, Resources.MemberDesignMemberTranStifDeltaTip, lengthPresentationUnit, null, false, null);
            this.AddItem("Material", nameof(this.Gap), Resources.MemberDesignMemberTranStifGap, Resources.MemberDesignMemberTranStifGapTip, lengthPresentationUnit, null, false, null);

            // The checkbox comes directly before ChamferSize, whose row UpdateVisibility hides
            // while the box is clear.
            this.AddCheckbox("Material", nameof(this.ChamferCorners), Resources.MemberDesignMemberTranStifChamfer, Resources.MemberDesignMemberTranStifChamferTip, null, false, null);
            this.AddItem("Material", nameof(this.ChamferSize), Resources.MemberDesignMemberTranStifChamferSize, Resources.MemberDesignMemberTranStifChamferSizeTip, lengthPresentationUnit, null, false, null);

            // The weld gets its own category, separate from the plate rows that all sit under
            // "Material".
            this.AddCategory(nameof(this.Weld), Resources.MemberDesignMemberTranStifWeldCategory, null);
            this.AddWeldItem(nameof(this.Weld), nameof(this.Weld), Resources.MemberDesignMemberTranStifWeld, Resources.MemberDesignMemberTranStifWeldTip, null, false, null);
        }

        /// <inheritdoc/>
        protected override void UpdateViewModel(ConnectionCmdData data)
        {
            // Only transverse stiffener data is taken; other command data types are ignored.
            if (data is MemberTransversalStiffenerData memberTransversalStiffener)
            {
                this.UpdateViewModel(memberTransversalStiffener);
            }
        }

        /// <summary>
        /// Writes fields, not properties, so loading data neither raises OnChanged nor dispatches a
        /// store action.
        /// </summary>
        private void UpdateViewModel(MemberTransversalStiffenerData model)
        {
            // The plate id is shown and edited as MemberPath.
            this.memberPath = model.PlateId;
            this.thickness = model.Thickness;
            this.posOnMember = model.PosOnMember;
            this.location = model.Location;
            this.rotation = model.Rotation;
            this.stiffenerWidth = model.Width;
            this.material = model.MaterialName;
            this.offsetTop = model.OffsetTop;
            this.offsetBottom = model.OffsetBottom;
            this.numberOfStiffeners = model.NumberOfStiffeners;
            this.delta = model.Delta;
            this.gap = model.Gap;
            this.chamferCorners = model.ChamferCorners;
            this.chamferSize = model.ChamferSize;
            this.weld = model.Weld;
        }

        private void OnAddMaterial()
        {
            // This state snapshot is taken before the dialog opens, and the callback reuses it to
            // find the highest material id.
            var state = this.store.GetState();
            // The project's country code picks the code type that filters the material dialog.
            var codeType = CountryCodeToCodeType(state.Project.ProjectData.Settings.CountryCode);

            MaterialMprlDialog.Show(
                MaterialMprlDialog.CreateFilter(codeType),
                mat =>
                {
                    // When the callback gets null, nothing is added and no update is dispatched.
                    if (mat != null)
                    {
                        // The new id is the highest id of all library materials plus one. For example,
                        // with highest id 7 the added one gets id 8. The id must be set before
                        // conversion, because the combobox key below is built from it.
                        var newId = state.Database.ProjectData.Libraries.AllMaterials.Select(m => m.Id).DefaultIfEmpty(0).Max() + 1;
                        mat.Id = newId;

                        MaterialData materialData = new MaterialData();
                        materialData.MprlData = mat;
                        materialData.MaterialType = MaterialConverter.GetMaterialType(mat);

                        IMaterial material = MaterialConverter.CreateMaterial(materialData);

                        List<IMaterial> materialList = new List<IMaterial>();
                        materialList.Add(material);

                        // The material is dispatched first so the state that
                        // UpdateMaterialsCollection reads includes it when the list is rebuilt.
                        this.store.Dispatch(new AddMaterialsAction(materialList));
                        // The combobox key uses the same "#" plus id form that
                        // UpdateMaterialsCollection builds, so the new entry is selected.
                        this.UpdateMaterialsCollection("#" + material.Id.ToString());
                        // OnChanged is called explicitly, so the stiffener update is dispatched
                        // even if the PlateMaterialName setter found no change.
                        this.OnChanged();
                    }
                },
                false);
        }

        private void UpdateMaterialsCollection(string materialName)
        {
            // The state is read again here rather than reusing a caller's snapshot, so materials
            // dispatched just before are included.
            var state = this.store.GetState();
            var materials = new List<Tuple<string, string>>();
            // The first entry has an empty key and the "none" label, so the plate can be left
            // without a material.
            materials.Add(new Tuple<string, string>(string.Empty, Constants.cNonePropertyValue));

            foreach (var item in state.Database.ProjectData.Libraries.Materials)
            {
                // Each entry pairs the "#" plus id key with the material name as its display text.
                // For example, id 3 becomes key "#3".
                materials.Add(new Tuple<string, string>("#" + item.Id.ToString(), item.Name));
            }

            // Replaces the items of the existing row instead of adding a new row.
            PGComboboxHelper.ReplacePGItemComboItemsSource(this.materialsCombo as PGCombo, materials);

            // Going through the property setter means a changed selection also runs OnChanged.
            this.PlateMaterialName = materialName;
        }

        private void OnChanged()
        {
            // With no original data there is nothing to copy, so the change is only logged and
            // nothing is dispatched.
            if (this.mod != null)
            {
                // The weld material is converted only when it is set and not already in "#" form.
                // A null material makes the comparison false and is skipped. Once converted to
                // "#id" it is left alone on later calls.
                if (this.weld != null && this.weld.Material?.StartsWith("#") == false)
                {
                    var state = this.store.GetState();
                    // The weld object is changed in place before the copy is made, so the
                    // converted name is what UpdateModel sees.
                    this.weld.Material = SetNewWeldMaterialName(this.weld.Material, state);
                }

                // A new object is built from the original data, so mod keeps the values it was
                // constructed with.
                var model = ModelItemHelper.CreateShallowCopy<MemberTransversalStiffenerData>(this.mod);

                // UpdateModel, declared outside this part of the class, fills the new object from
                // the view model's current values.
                this.UpdateModel(model);

                // The action carries the design member id together with the filled object.
                this.store.Dispatch(new UpdateTransversalStiffenerAction(this.designMemberId, model));
            }
            else
            {
                this.ideaLogger.Error("No current model", null);
            }
        }
    }
}
