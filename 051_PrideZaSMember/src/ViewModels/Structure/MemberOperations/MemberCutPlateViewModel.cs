/*
 * Edits a plate-cut operation on one design member through a property grid and pushes each edit to
 * a Redux store. The constructor loads the given MemberCutPlateData into backing fields, and
 * BuildProperties lays out four grid categories whose items bind to the public properties by name.
 * Every property setter hands OnChanged to SetProperty as its callback. OnChanged may reset the
 * weld size, copies the stored data object, passes the copy with this view model to the base
 * Update, and dispatches an UpdateMemberAction for the member. UpdateViewModel reloads the fields
 * when the base class supplies connection data of the matching type.
 */
using GALVENO.UI.Common.Controls;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionChecks.ViewModels;
using PrideZa.Diagnostics;
using PrideZa.SMember.ViewModels.ConnectionEditor;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using Prism.Events;
using Prism.Mvvm;
using Redux;
using System;
using System.Collections.Generic;
using SyneLin.Controls.PropertyGrid;
using SyneLin.OpenModel.Connection;
using CutMethod = SyneLin.Connections.Data.CutMethod;
using WeldData = SyneLin.Connections.Data.WeldData;
using Unity;

namespace PrideZa.SMember.ViewModels.Structure.MemberOperations
{
    internal class MemberCutPlateViewModel : MemberOperationViewModelBase
    {
        /// <summary>
        /// Used only to report a change made while no data object is held.
        /// </summary>
        static readonly IIdeaLogger ideaLogger = PrideZa.Diagnostics.Logger.CreateLogger(typeof(MemberCutPlateViewModel));

        /// <summary>
        /// Identifies the edited member to the part pickers and in every dispatched
        /// UpdateMemberAction.
        /// </summary>
        private readonly int designMemberId;

        /// <summary>
        /// Set once in the constructor and never replaced, so every change is copied from this same
        /// instance; when it is null, each change only logs an error.
        /// </summary>
        private readonly MemberCutPlateData mod;
        /// <summary>
        /// The backing fields are written directly by UpdateViewModel, which keeps loading data
        /// from firing OnChanged and dispatching.
        /// </summary>
        private string cuttingPlatePath;
        private PlateSideCode cuttingSurface;
        private CutMethod method;
        private string modifiedPlatePath;
        private double offset;
        private PlateAdjustmentType plateAdjustment;
        private PlateSideCode remainingPart;
        private WeldData weld;

        public MemberCutPlateViewModel(IStore<SMemberState> store, SyneLin.Common.IUnitsProvider units,
            MemberCutPlateData mod, int designMemberId, IUnityContainer container, IEventAggregator ea)
            : base(store, units, ea)
        {
            this.mod = mod;
            this.designMemberId = designMemberId;
            UpdateViewModel(mod);
        }

        /// <summary>
        /// Pairs each cut method with its description text for the enum item of Method.
        /// </summary>
        internal static readonly ListItemData[] CutMethodTypeDefine =
        {
            new ListItemData(CutMethod.PlateCutting,
                (string) CutMethod.PlateCutting.GetEnumDescription()),
            new ListItemData(CutMethod.PlateSplitting,
                (string) CutMethod.PlateSplitting.GetEnumDescription())
        };

        /// <summary>
        /// Shared by the RemainingPart and CuttingSurface items, so both offer exactly Plus and
        /// Minus.
        /// </summary>
        internal static readonly ListItemData[] PlateSidePlusMininusDefine =
        {
            new ListItemData(PlateSideCode.Plus, (string) PlateSideCode.Plus.GetEnumDescription()),
            new ListItemData(PlateSideCode.Minus, (string) PlateSideCode.Minus.GetEnumDescription())
        };

        public string CuttingPlatePath
        {
            get => cuttingPlatePath;
            // Each setter below follows this pattern, so any edit in the grid runs OnChanged.
            set => SetProperty(ref cuttingPlatePath, value, OnChanged);
        }

        public PlateSideCode CuttingSurface
        {
            get => cuttingSurface;
            set => SetProperty(ref cuttingSurface, value, OnChanged);
        }

        public CutMethod Method
        {
            get => method;
            set => SetProperty(ref method, value, OnChanged);
        }

        public string ModifiedPlatePath
        {
            get => modifiedPlatePath;
            set => SetProperty(ref modifiedPlatePath, value, OnChanged);
        }

        public double Offset
        {
            get => offset;
            set => SetProperty(ref offset, value, OnChanged);
        }

        public PlateAdjustmentType PlateAdjustment
        {
            get => plateAdjustment;
            set => SetProperty(ref plateAdjustment, value, OnChanged);
        }

        public PlateSideCode RemainingPart
        {
            get => remainingPart;
            set => SetProperty(ref remainingPart, value, OnChanged);
        }

        public WeldData Weld
        {
            get => weld;
            set => SetProperty(ref weld, value, OnChanged);
        }

        internal override void UpdateVisibility()
        {
        }

        protected override void BuildProperties()
        {

            #region define parts

            // The plate to modify may only be picked from plates.
            var partAPlatesType = new RequiredPartTypeDescritionArray();
            partAPlatesType.AddRange(new[]
            {
                new RequiredPartTypeDescrition(RequiredPartType.Plate,
                    SMemberResources.part_plate)
            });

            // The cutting part may be either a plate or a beam or column, unlike the plate to
            // modify.
            var partABcdTypes = new RequiredPartTypeDescritionArray();
            partABcdTypes.AddRange(new[]
            {
                new RequiredPartTypeDescrition(RequiredPartType.Plate, SMemberResources.part_plate),
                new RequiredPartTypeDescrition(RequiredPartType.Part, SMemberResources.part_beam_column)
            });

            #endregion


            // Each category is set up with the same key string that the items added after it use,
            // which groups those items under it.
            var propertyCategory = Update(SMemberResources.DESIGNROPERTIES_GRIDALIAS,
                GeneralSettings.DesignProperties_Category, null);

            PropertyItemBuilder.BuildDoubleItem(this, SMemberResources.DESIGNROPERTIES_GRIDALIAS,
                nameof(Offset), SMemberResources.mm_offset,
                GeneralSettings.DesignProperties_Offset, null, null, false, null);

            var connectionScopeCategory = Update(SMemberResources.DESIGNROPERTIES_CONSCOPE,
                GeneralSettings.ConScope_Category, null);

            // The plate to modify uses a browse item, while the cutting part below uses a
            // selectable item; both receive the member id and data object.
            PropertyItemBuilder.BuildBrowseProperties(this, SMemberResources.DESIGNROPERTIES_CONSCOPE,
                nameof(ModifiedPlatePath),
                GeneralSettings.ConScope_ModifiedPlate, partAPlatesType, designMemberId, mod,
                GeneralSettings.ConScope_AddPartMessage, null, false, null);

            PropertyItemBuilder.BuildEnumItem(this, SMemberResources.DESIGNROPERTIES_CONSCOPE,
                nameof(RemainingPart), SMemberResources.mm_remaining_part,
                GeneralSettings.ConScope_RemainingPart, PlateSidePlusMininusDefine, null, null, null, false, null);

            var cutPlatesCategory =
                Update(SMemberResources.mm_cutplate_properties, GeneralSettings.CutPlates_Category, null);

            PropertyItemBuilder.AddSelectableItem(this, SMemberResources.mm_cutplate_properties,
                nameof(CuttingPlatePath), GeneralSettings.CutPlates_CuttingPlate, partABcdTypes,
                designMemberId, mod, GeneralSettings.Cutplate_AddPartMessage, null, false, null);

            PropertyItemBuilder.BuildEnumItem(this, SMemberResources.mm_cutplate_properties,
                nameof(CuttingSurface), SMemberResources.mm_cutting_surface,
                GeneralSettings.CutPlates_CuttingSurface, PlateSidePlusMininusDefine, null, null, null, false, null);

            PropertyItemBuilder.BuildEnumItem(this, SMemberResources.mm_cutplate_properties,
                nameof(Method), SMemberResources.mm_cutting_method,
                GeneralSettings.CutPlates_CuttingMethod, CutMethodTypeDefine, null, null, null, false, null);

            var weldCategory = Update(SMemberResources.mm_weld_properties,
                GeneralSettings.Weld_Category, null);

            // Weld binds the whole WeldData object, so changes made inside it reach the store only
            // when the property itself is assigned.
            PropertyItemBuilder.BuildWeldItem(this, SMemberResources.mm_weld_properties,
                nameof(Weld), SMemberResources.mm_weld, GeneralSettings.Weld_Weld, null, false, null);
        }

        protected override void UpdateViewModel(ConnectionCmdData data)
        {
            // Data of any other type is ignored without a message.
            if (data is MemberCutPlateData model)
            {
                UpdateViewModel(model);
            }
        }


        private void UpdateViewModel(MemberCutPlateData model)
        {
            // The same data fields that feed the grid are copied here, one per backing field.
            modifiedPlatePath = model.PlateToModify;
            cuttingPlatePath = model.UsedPlate;
            remainingPart = model.RemainingPart;
            cuttingSurface = model.CuttingSurface;
            plateAdjustment = model.PlateAdjustment;
            method = model.Method;
            offset = model.Offset;
            weld = model.Weld;
        }

        private void OnChanged()
        {
            if (mod != null)
            {
                // The size is reset only when weld and its Type are both non-null and Type is not
                // "S": a null weld or Type gives null, which is not equal to false. For example,
                // Type "S" keeps the current size, while any other type takes the default for its
                // WeldType from the current state, on every change of any property.
                if (weld?.Type?.Equals("S") == false)
                {
                    var state = store.GetState();
                    weld.Size = WeldSizeHelper.GetDefaultWeldSize(weld.WeldType, state);
                }

                // The copy, not mod, is filled and dispatched, so mod is not handed to the store.
                var newModel = ModelItemHelper.CreateShallowCopy(mod);
                Update(this, newModel);
                // The store applies the new data to the member identified by designMemberId.
                store.Dispatch(new UpdateMemberAction(designMemberId, newModel));
            }
            else
            {
                // No update is dispatched in this case.
                ideaLogger.Error("Method modification failed.");
            }
        }
    }
}
