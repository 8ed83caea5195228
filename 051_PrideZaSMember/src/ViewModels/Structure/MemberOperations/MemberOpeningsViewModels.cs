/*
 * Backs a property grid that edits one member-opening operation and pushes every edit into a Redux
 * store. The constructor loads the operation's values into private fields. Each property setter
 * goes through SetProperty with OnChanged. OnChanged shallow-copies the held data object, writes
 * the current field values into the copy, refreshes the grid through the base Update, and
 * dispatches an UpdateMemberOperationAction keyed by the design member id. The base Update reloads
 * the fields, recomputes visibility and rebuilds the rows. Row visibility depends on the shape
 * code, CountX and the stiffener flag, so changing any of these reshapes the grid on that refresh.
 */
using System;
using SyneLin.Connections.Data;
using SyneLin.Controls.PropertyGrid;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMember.Localization;
using GALVENO.UI.Common.Controls;
using Prism.Events;
using Redux;
using PrideZa.Diagnostics;

namespace PrideZa.SMember.ViewModels.Structure.MemberOperations
{
	/// <summary>
	/// Keeps the operation data it was created with in mod and never replaces it, so each edit
	/// starts from a new shallow copy of that same instance.
	/// </summary>
	internal class MemberOpeningViewModel : MemberOperationViewModelBase
    {
		/// <summary>
		/// The constructor itself calls neither UpdateVisibility nor BuildProperties.
		/// </summary>
		public MemberOpeningViewModel(IStore<SMemberState> store, SyneLin.Common.IUnitsProvider units, MemberOpeningData mod, int designMemberId, IEventAggregator ea ) : base(store, units, ea  )
		{
			this.mod = mod;
			this.designMemberId = designMemberId;			

			// With a MemberOpeningData argument this binds to the private overload, which writes
			// the backing fields directly, so construction raises no OnChanged and dispatches
			// nothing.
			UpdateViewModel(mod);
		}

		/// <summary>
		/// Every editable property below follows this pattern: SetProperty stores the value and
		/// passes OnChanged, so an edit leads to one store dispatch that carries the full set of
		/// values.
		/// </summary>
		public int CountX
		{
			get { return countX; }
			set { SetProperty(ref countX, value, OnChanged); }
		}

		public double DeltaX
		{
			get { return deltaX; }
			set { SetProperty(ref deltaX, value, OnChanged); }
		}

		public string MemberPath
		{
			get { return memberPath; }
			set { SetProperty(ref memberPath, value, OnChanged); }
		}

		public double OffsetX
		{
			get { return offsetX; }
			set { SetProperty(ref offsetX, value, OnChanged); }
		}

		public double OffsetY
		{
			get { return offsetY; }
			set { SetProperty(ref offsetY, value, OnChanged); }
		}

		public bool OpeningStiffener
		{
			get { return openingStiffener; }
			set { SetProperty(ref openingStiffener, value, OnChanged); }
		}

		public double OpeningStiffenerThickness
		{
			get { return openingStiffenerThickness; }
			set { SetProperty(ref openingStiffenerThickness, value, OnChanged); }
		}

		public double OpeningStiffenerWidth
		{
			get { return openingStiffenerWidth; }
			set { SetProperty(ref openingStiffenerWidth, value, OnChanged); }
		}

		public double Param1
		{
			get { return param1; }
			set { SetProperty(ref param1, value, OnChanged); }
		}

		public string Param11
		{
			get { return param11; }
			set { SetProperty(ref param11, value, OnChanged); }
		}

		public string Param12
		{
			get { return param12; }
			set { SetProperty(ref param12, value, OnChanged); }
		}

		public double Param2
		{
			get { return param2; }
			set { SetProperty(ref param2, value, OnChanged); }
		}

		public int Param21
		{
			get { return param21; }
			set { SetProperty(ref param21, value, OnChanged); }
		}

		public double Param3
		{
			get { return param3; }
			set { SetProperty(ref param3, value, OnChanged); }
		}

		public string PlatePath
		{
			get { return platePath; }
			set { SetProperty(ref platePath, value, OnChanged); }
		}

		public PositionCode PositionCode
		{
			get { return positionCode; }
			set { SetProperty(ref positionCode, value, OnChanged); }
		}

		public double Rotation
		{
			get { return rotation; }
			set { SetProperty(ref rotation, value, OnChanged); }
		}

		public PlateShapeCode ShapeCode
		{
			get { return shape; }
			set { SetProperty(ref shape, value, OnChanged);  }
		}

		public WeldData OpeningStiffenerWeld
		{
			get { return openingStiffenerWeld; }
			set { SetProperty(ref openingStiffenerWeld, value, OnChanged); }
		}

		internal override void UpdateVisibility()
		{
			// CountX applies to the three shapes the shape combo offers.
			this.ChangeVisibility(nameof(this.CountX), this.ShapeCode == PlateShapeCode.Rectangle | this.ShapeCode == PlateShapeCode.Round | this.ShapeCode == PlateShapeCode.Letter);
			// DeltaX also needs more than one opening: Rectangle with CountX 1 hides it, while
			// CountX 3 shows it; any other shape hides it regardless of count.
			this.ChangeVisibility(nameof(this.DeltaX), this.ShapeCode == PlateShapeCode.Rectangle | this.ShapeCode == PlateShapeCode.Round | this.ShapeCode == PlateShapeCode.Letter ? this.CountX > 1 : false);
			// Param21 is shown for Letter only.
			this.ChangeVisibility(nameof(this.Param21), this.ShapeCode == PlateShapeCode.Letter);
			// The position code and the two text parameters appear only for these three shape
			// codes. The shape combo lists Rectangle, Round and Letter, so these rows show only
			// when the loaded data already carries one of these codes.
			Boolean b = this.ShapeCode == PlateShapeCode.DifferentPositions | this.ShapeCode == PlateShapeCode.VariousPositions | this.ShapeCode == PlateShapeCode.GeneralPosition;
			this.ChangeVisibility(nameof(this.PositionCode), b);
			this.ChangeVisibility(nameof(this.Param11), b);
			this.ChangeVisibility(nameof(this.Param12), b);
			// Round and Letter get the Param1A caption for Param1 and hide Param2 and Param3;
			// every other shape gets Param1B plus Param2 and Param3. For Round, Param1A is shown
			// and the other three are hidden; for Rectangle it is the reverse.
			b = this.ShapeCode == PlateShapeCode.Round | this.ShapeCode == PlateShapeCode.Letter;
			this.ChangeVisibility(Param1FirstId, b);
			this.ChangeVisibility(Param1SecondId, !b);
			this.ChangeVisibility(nameof(this.Param2), !b);
			this.ChangeVisibility(nameof(this.Param3), !b);
			// Rotation is offered for Rectangle and Letter, not for Round.
			this.ChangeVisibility(nameof(this.Rotation), this.ShapeCode == PlateShapeCode.Rectangle | this.ShapeCode == PlateShapeCode.Letter);


			Boolean c = this.ShapeCode == PlateShapeCode.Rectangle | this.ShapeCode == PlateShapeCode.Round | this.ShapeCode == PlateShapeCode.Letter;
			this.ChangeVisibility(nameof(this.OpeningStiffener), c);

			// The stiffener size rows, the weld row and the whole weld category need both a
			// supported shape and the stiffener flag; a Round opening with OpeningStiffener false
			// hides all four.
			Boolean visibility = c == true ? this.OpeningStiffener : false;
			this.ChangeVisibility(nameof(this.OpeningStiffenerThickness), visibility);
			this.ChangeVisibility(nameof(this.OpeningStiffenerWidth), visibility);
			this.ChangeVisibility(WeldCategoryName, visibility);
			this.ChangeVisibility(nameof(this.OpeningStiffenerWeld), visibility);
		}

		/// <summary>
		/// Registers each grid row against the property name it edits, with captions and
		/// descriptions from the resource wrapper. UpdateVisibility later matches these names and
		/// ids when it shows or hides rows.
		/// </summary>
		protected override void BuildProperties()
		{
			// An inactive view model builds no rows, so Update on it only reloads fields and
			// recomputes visibility.
			if (!this.IsActive) return;
			String category;

			//required parts
			ConModeler.ConnectionPlugIn.RequiredPartTypeDescritionArray paramRequiredParts = new ConModeler.ConnectionPlugIn.RequiredPartTypeDescritionArray();
            // The plate path row chooses from connected members; this description array goes to
            // AddGrid together with the design member id and the held data.
            paramRequiredParts.Add(new ConModeler.ConnectionPlugIn.RequiredPartTypeDescrition[] {
				new ConModeler.ConnectionPlugIn.RequiredPartTypeDescrition(ConModeler.ConnectionPlugIn.RequiredPartType.ConnectedMembers, SMemberResourceWrapper.MemberOperation_MemberOpeningParam_ConnectedMembersDescription)
			});

			// Length rows and the rotation row take their units from the active unit set, which is
			// read again on every rebuild.
			SyneLin.Common.IUnitData unitAngle = this.UnitsProvider.ActiveUnits.GetUnit(SyneLin.Common.TypeUnit.Angle);
			SyneLin.Common.IUnitData unitLength = this.UnitsProvider.ActiveUnits.GetUnit(SyneLin.Common.TypeUnit.Length);

			category = MainCategoryName;
			this.AddCategory(category, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Connection, null);

			this.AddGrid(category, nameof(this.PlatePath), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_PlatePath,
				paramRequiredParts, this.designMemberId, this.mod, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_PlatePathDescription, null, false, null);

			// The choices come from ShapeTypes, which holds Rectangle, Round and Letter only.
			PGCombo combo = this.AddCombo(category, nameof(this.ShapeCode),
				SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Shape,
				SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_ShapeDescription,
				ShapeTypes, null,
				"ConnectionData.MemberOpeningData.ShapeCode.Description",
				"ConnectionData.MemberOpeningData.ShapeCode.Title", false, null);

			this.AddColumn(category, nameof(this.CountX), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_CountX, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_CountXDescription, null, null, false, null);
			this.AddColumn(category, nameof(this.DeltaX), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_DeltaX, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_DeltaXDescription, unitLength, null, false, null);

			this.AddColumn(category, nameof(this.Param21), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param21, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param21Description, null, null, false, null);

			// Position choices come from MemberLongStifViewModel's left/right/both list.
			this.AddCombo(category, nameof(this.PositionCode),
				SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_PositionCode,
				SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_PositionCodeDescription,
				MemberLongStifViewModel.PositionCodeTypesLeftRightBoth, null,
				"ConnectionData.MemberOpeningData.ShapeCode.Description",
				"ConnectionData.MemberOpeningData.ShapeCode.Title", false, null);
			this.AddText(category, nameof(this.Param11), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param11, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param11Description, null, false, null);
			this.AddText(category, nameof(this.Param12), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param12, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param12Description, null, false, null);

			// Both rows edit the same Param1 value; the last argument gives each row its own id,
			// so UpdateVisibility can show one caption and hide the other.
			this.AddColumn(category, nameof(this.Param1), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param1A, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param1ADescription, unitLength, null, false, Param1FirstId);
			this.AddColumn(category, nameof(this.Param1), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param1B, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param1BDescription, unitLength, null, false, Param1SecondId);
			this.AddColumn(category, nameof(this.Param2), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param2, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param2Description, unitLength, null, false, null);
			this.AddColumn(category, nameof(this.Param3), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param3, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Param3Description, unitLength, null, false, null);

			this.AddColumn(category, nameof(this.OffsetX), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OffsetX, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OffsetXDescription, unitLength, null, false, null);
			this.AddColumn(category, nameof(this.OffsetY), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OffsetY, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OffsetYDescription, unitLength, null, false, null);

			this.AddColumn(category, nameof(this.Rotation), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_Rotation, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_RotationDescription, unitAngle, null, false, null);

			// Opening stiffeners

			this.AddCheckBox(category,
				nameof(this.OpeningStiffener), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OpeningStiffener,
				SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OpeningStiffenerDescription, null, false, null);

			this.AddColumn(category,
				nameof(this.OpeningStiffenerThickness), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OpeningStiffenerThickness,
				SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OpeningStiffenerThicknessDescription, unitLength, null, false, null);
			this.AddColumn(category,
				nameof(this.OpeningStiffenerWidth), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OpeningStiffenerWidth,
				SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OpeningStiffenerWidthDescription, unitLength, null, false, null);

			// The weld sits in its own category, and UpdateVisibility toggles that category's id
			// together with the weld row.
			category = WeldCategoryName;
			this.AddCategory(category, SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OpeningStiffeners, null);

			this.AddWeld(category,
				nameof(this.OpeningStiffenerWeld), SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OpeningStiffenerWeld,
				SMemberResourceWrapper.MemberOperation_MemberOpeningViewModel_BuildProperties_OpeningStiffenerWeldDescription, null, false, null);
		}

		/// <summary>
		/// This is the base-class hook called by Update. A null argument or one of another type is
		/// ignored and leaves the fields as they were.
		/// </summary>
		protected override void UpdateViewModel(ConnectionCmdData data)
		{
			MemberOpeningData model = data as MemberOpeningData;
			if (model != null)
				this.UpdateViewModel(model);
		}

		/// <summary>
		/// Writes backing fields rather than properties, so reloading never triggers OnChanged and
		/// cannot loop into another dispatch.
		/// </summary>
		private void UpdateViewModel(MemberOpeningData model)
		{
			this.memberPath = model.MemberPath;
			this.shape = (PlateShapeCode)model.Shape;
			this.platePath = model.PlatePath;
			this.positionCode = model.PositionCode;
			this.countX = model.CountX;
			this.deltaX = model.DeltaX;
			this.param1 = model.Param1;
			this.param2 = model.Param2;
			this.param21 = model.Param21;
			this.param11 = model.Param11;
			this.param12 = model.Param12;
			this.param3 = model.Param3;
			this.offsetX = model.OffsetX;
			this.offsetY = model.OffsetY;
			this.rotation = model.Rotation;
			this.openingStiffener = model.OpeningStiffener;
			this.openingStiffenerThickness = model.OpeningStiffenerThickness;
			this.openingStiffenerWidth = model.OpeningStiffenerWidth;
			this.openingStiffenerWeld = model.OpeningStiffenerWeld;
		}

		/// <summary>
		/// Builds the payload from all fields, not only the changed one, so the dispatched copy
		/// reflects the whole grid.
		/// </summary>
		private void OnChanged()
		{
			// Without the held data there is nothing to copy, so the change is logged and the
			// store is left untouched.
			if (this.mod != null)
			{
                var weldData = this.openingStiffenerWeld;
                // A null weld or null material makes the comparison null rather than false, so the
                // material is left alone. Only a material name without the sample prefix is
                // resolved against the current store state.
                if (weldData?.Material?.StartsWith("IsSample") == false)
                {
                    var state = (PrideZa.SMemberStore.States.SMemberState)this.store.GetState();
                    // The weld object is changed in place, so the field and the copy built below
                    // share the resolved material.
                    weldData.Material = weldData.Material.GetMaterial(state);
                }

                // The dispatch carries a shallow copy so that the instance held in mod is not the
                // one handed to the store; the grid's values are written into it.
                MemberOpeningData modTmp = CI.DataModel.ModelItemHelper.CreateShallowCopy(this.mod);
                modTmp.MemberPath = this.memberPath;
                modTmp.Shape = this.shape;
                modTmp.PlatePath = this.platePath;
                modTmp.PositionCode = this.positionCode;
                modTmp.CountX = this.countX;
                modTmp.DeltaX = this.deltaX;
                modTmp.Param1 = this.param1;
                modTmp.Param2 = this.param2;
                modTmp.Param21 = this.param21;
                modTmp.Param11 = this.param11;
                modTmp.Param12 = this.param12;
                modTmp.Param3 = this.param3;
                modTmp.OffsetX = this.offsetX;
                modTmp.OffsetY = this.offsetY;
                modTmp.Rotation = this.rotation;
                modTmp.OpeningStiffener = this.openingStiffener;
                modTmp.OpeningStiffenerThickness = this.openingStiffenerThickness;
                modTmp.OpeningStiffenerWidth = this.openingStiffenerWidth;
                modTmp.OpeningStiffenerWeld = this.openingStiffenerWeld;

				// Reloads the fields from the copy, then recomputes visibility and rows, so a
				// shape or count change reshapes the grid before the store receives the update.
				this.Update(modTmp);

				// The action identifies the design member by the id given at construction and
				// carries the copy rather than mod.
				this.store.Dispatch(new UpdateMemberOperationAction(this.designMemberId, modTmp));
			}
			else 
			{
				// No exception is thrown, so the edited value remains only in this view model.
				ideaLogger.LogError("MemberOpeningViewModel.RemarkModel is null", null);
			}
		}

		/// <summary>
		/// ChangeVisibility matches these category and row ids against the ones given when the rows
		/// are built, so renaming one side alone breaks the toggle.
		/// </summary>
		private const string MainCategoryName = "MemberOpening";
		private const string WeldCategoryName = "OpeningStiffenerWeldCategory";
		private const string Param1FirstId = "Param1A";
		private const string Param1SecondId = "Param1B";

		private readonly int designMemberId;
		/// <summary>
		/// Set once at construction; it serves as the template for each shallow copy made in
		/// OnChanged.
		/// </summary>
		private readonly MemberOpeningData mod;
		private int countX;
		private double deltaX;
		private string memberPath;
		private double offsetX;
		private double offsetY;
		private Boolean openingStiffener;
		/// <summary>
		/// Source for the shape combo: three entries with localized captions.
		/// </summary>
		private static readonly ListItemData[] ShapeTypes = new ListItemData[]
		{
			new ListItemData(PlateShapeCode.Rectangle, SMemberResourceWrapper.ConnectionData_PlateShapeCode_Rectangle ),
			new ListItemData(PlateShapeCode.Round, SMemberResourceWrapper.ConnectionData_PlateShapeCode_Round ),
			new ListItemData(PlateShapeCode.Letter, SMemberResourceWrapper.ConnectionData_PlateShapeCode_Letter )
		};
		private double openingStiffenerThickness;
		private double openingStiffenerWidth;
		private double param1;
		private string param11;
		private string param12;
		private double param2;
		private int param21;
		private double param3;
		private string platePath;
		private PositionCode positionCode;
		private double rotation;
		private PlateShapeCode shape;
		private WeldData openingStiffenerWeld;
		/// <summary>
		/// Obtained by name when the field is initialized, and created if it does not exist yet.
		/// </summary>
		private PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.LoggerFactory.GetLogger("MemberOpeningViewModel", PrideZa.Diagnostics.LoggerCreationOptions.CreateIfNotExists);
	}

	/// <summary>
	/// Shared base for member-operation grids. Derived classes supply how data is loaded, while
	/// Update fixes the order of reload, visibility and rebuild.
	/// </summary>
	public abstract class MemberOperationViewModelBase : ReduxPropertyGridViewModelBase
	{
		protected MemberOperationViewModelBase(Redux.IStore<PrideZa.SMemberStore.States.SMemberState> store, SyneLin.Common.IUnitsProvider units, IEventAggregator ea ) : base(store, units, ea, null)
		{
		}

		/// <summary>
		/// The order matters: visibility and rows read the fields, so those must be reloaded first.
		/// OnChanged calls this with the edited copy.
		/// </summary>
		internal void Update( ConnectionCmdData data)
		{
			this.UpdateViewModel(data);
			this.UpdateVisibility();
			this.BuildProperties();
		}

		/// <summary>
		/// Implementations copy the given data into their own state and may ignore data they do not
		/// recognize, as MemberOpeningViewModel does.
		/// </summary>
		protected abstract void UpdateViewModel( ConnectionCmdData data);
	}
}
