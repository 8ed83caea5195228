/*
 * Exposes one member-data record (MemberDataWr) to a property grid: the grid reads and writes the
 * public properties of MemberDataVM, and each of them forwards to Data. Every setter takes the
 * same path: skip if the value is unchanged, store it, call Data.PackAndWriteCommandData, then
 * call RefreshPropertyGrid with that item's resource key. Numeric values are first passed through
 * MARGIN_TOLERANCE.CheckResult(0, value). InitializeProperty builds the categories and grid items
 * under those same keys, and ChangeVisibility then hides some of them. Two choice lists are arrays
 * of small record classes whose ToString gives the display text, and the two end-type items use
 * custom editors built from FormFactory for the project's code type.
 */
using SyneLin.DRDesign;
using SyneLin.WsBase;
using System.Windows.Controls;
using Unity;
using SyneLin.Controls.PropertyGrid;
using DRDModeler.DRDPlugIn;
using System;
using SyneLin.WsLibCssService;

namespace DRDModeler.PlugIn
{
	/// <summary>
	/// ViewModel for member data PropertyGrid. Provides behavior for properies. 
	/// </summary>
	public class MemberDataVM : DiViewModelPG<MemberDataWr>
	{
		[InjectionConstructor]
		public MemberDataVM(IUnityContainer container) :   // constructor must have only this one parameter (container)
		   base(container)
		{
            // Both command-property objects are created once and reused for the life of the view
            // model; their getters rebind the command on every read, so the fields never need
            // replacing.
            longReinfEndTypeDataCmdProp = new LongReinfEndTypeDataCmdProp();
            stirrupEndTypeDataCmdProp = new StirrupEndTypeDataCmdProp();
		}

		#region Public properties for MemberDataVM

		/// <summary>
		/// The name is stored as given, with no CheckResult pass.
		/// </summary>
		public string Name
		{
			get
			{
                return Data.Name;
			}
			set
			{
				// This equality guard, repeated in every setter, keeps an unchanged value from
				// rewriting command data and refreshing the grid.
				if (Data.Name != value)
				{
					Data.Name = value;
					// Each accepted change is packed and written at once, so editing several
					// properties produces one write per edit.
					Data.PackAndWriteCommandData();
					RefreshPropertyGrid(DRDModelerResources.Memberdatapgname);
				}
			}
		}

        public double ConcreteCover
        {
            get
            {
                return Data.Cover;
            }
            set
            {
                if (Data.Cover != value)
                {
                    // The guard compares the raw input, but the value stored is CheckResult(0,
                    // value). If that call changes the value, a later set with the same raw input
                    // passes the guard again and rewrites.
                    Data.Cover = MARGIN_TOLERANCE.CheckResult(0, value);
                    Data.PackAndWriteCommandData();
                    RefreshPropertyGrid(DRDModelerResources.Memberdatapgconcretecover);
                }
            }
        }

        public bool VerticalBarsNearEdge
        {
            get
            {
                return Data.VerticalBarsNearEdge;
            }
            set
            {
                if (Data.VerticalBarsNearEdge != value)
                {
                    Data.VerticalBarsNearEdge = value;
                    Data.PackAndWriteCommandData();
                    RefreshPropertyGrid(DRDModelerResources.Memberdatapgverticalbarsnearedge);
                }
            }
        }

        public double MinBarLength
        {
            get
            {
                return Data.MinBarLength;
            }
            set
            {
                if (Data.MinBarLength != value)
                {
                    Data.MinBarLength = MARGIN_TOLERANCE.CheckResult(0, value);
                    Data.PackAndWriteCommandData();
                    RefreshPropertyGrid(DRDModelerResources.Memberdatapgminbarlength);
                }
            }
        }

        public double MinStirrupBranchLength
        {
            get
            {
                return Data.MinStirrupBranchLength;
            }
            set
            {
                if (Data.MinStirrupBranchLength != value)
                {
                    Data.MinStirrupBranchLength = MARGIN_TOLERANCE.CheckResult(0, value);
                    Data.PackAndWriteCommandData();
                    RefreshPropertyGrid(DRDModelerResources.Memberdatapgminstirrupbranchlength);
                }
            }
        }

        public double DefaultAnchorageLength
        {
            get
            {
                return Data.DefaultAnchorageLength;
            }
            set
            {
                if (Data.DefaultAnchorageLength != value)
                {
                    Data.DefaultAnchorageLength = MARGIN_TOLERANCE.CheckResult(0, value);
                    Data.PackAndWriteCommandData();
                    RefreshPropertyGrid(DRDModelerResources.Memberdatapgdefaultanchoragelength);
                }
            }
        }

        /// <summary>
        /// This value has its own unit resource in the grid item instead of LengthUnit.
        /// </summary>
        public double DefaultAnchorageLengthFromDiam
        {
            get
            {
                return Data.DefaultAnchorageLengthFromDiam;
            }
            set
            {
                if (Data.DefaultAnchorageLengthFromDiam != value)
                {
                    Data.DefaultAnchorageLengthFromDiam = MARGIN_TOLERANCE.CheckResult(0, value);
                    Data.PackAndWriteCommandData();
                    RefreshPropertyGrid(DRDModelerResources.Memberdatapgdefaultanchoragelengthfromdiam);
                }
            }
        }

        /// <summary>
        /// Enum values are stored without CheckResult. The grid does not bind this property through
        /// its resource key; InitializeProperty registers the custom end-type item under
        /// nameof(LongReinfEndTypeDataCmdProp) instead.
        /// </summary>
        public LongReinfEndType EndType
        {
            get
            {
                return Data.EndType;
            }
            set
            {
                if (Data.EndType != value)
                {
                    Data.EndType = value;
                    Data.PackAndWriteCommandData();
                    RefreshPropertyGrid(DRDModelerResources.Memberdatapgendtype);
                }
            }
        }

        public StirrupEndType EndTypeStirrup
        {
            get
            {
                return Data.EndTypeStirrup;
            }
            set
            {
                if (Data.EndTypeStirrup != value)
                {
                    Data.EndTypeStirrup = value;
                    Data.PackAndWriteCommandData();
                    RefreshPropertyGrid(DRDModelerResources.Memberdatapgendtypestirrup);
                }
            }
        }

        readonly LongReinfEndTypeDataCmdProp longReinfEndTypeDataCmdProp;

		/// <summary>
		/// The getter calls SetCmd with MainEditorVM on every read, so the object handed to the
		/// editor carries a current command. The setter does not store the value; it runs value.Cmd
		/// through ExecuteCmd, and assigning null does nothing.
		/// </summary>
		public DRDModeler.DRDPlugIn.LongReinfEndTypeDataCmdProp LongReinfEndTypeDataCmdProp
		{
			get
			{
				longReinfEndTypeDataCmdProp.SetCmd(MainEditorVM);
				return longReinfEndTypeDataCmdProp;
			}
			set
			{
				if (value != null)
				{
					ExecuteCmd(value.Cmd);
				}
			}
		}


		readonly StirrupEndTypeDataCmdProp stirrupEndTypeDataCmdProp;

		/// <summary>
		/// Same pattern as the long-reinforcement property, but SetCmd is given DrdFindItem.
		/// </summary>
		public DRDModeler.DRDPlugIn.StirrupEndTypeDataCmdProp StirrupEndTypeDataCmdProp
		{
			get
			{
				stirrupEndTypeDataCmdProp.SetCmd(DrdFindItem);
				return stirrupEndTypeDataCmdProp;
			}
			set
			{
				if (value != null)
				{
					ExecuteCmd(value.Cmd);
				}
			}
		}

        /// <summary>
        /// Built once per view model instance. The display strings are read from DRDOptions.Get at
        /// construction, so option text changed later is not seen by this instance.
        /// </summary>
        DefaultCutReinfEndTypeRec[] defaultCutReinfEndTypeArrray = new DefaultCutReinfEndTypeRec[4] {
            new DefaultCutReinfEndTypeRec(DefaultReinfEndType.DefByCFD, DRDOptions.Get.DefaultCutReinfEndTypeDefByCFD),
            new DefaultCutReinfEndTypeRec(DefaultReinfEndType.DefByDefDiagram, DRDOptions.Get.DefaultCutReinfEndTypeDefByDefDiagram),
            new DefaultCutReinfEndTypeRec(DefaultReinfEndType.Straight, DRDOptions.Get.DefaultCutReinfEndTypeStraight),
            new DefaultCutReinfEndTypeRec(DefaultReinfEndType.Cranked45, DRDOptions.Get.DefaultCutReinfEndTypeCranked45) };

        /// <summary>
        /// The getter returns the array element whose Id matches Data, for example the third record
        /// when Data holds DefaultReinfEndType.Straight. Array.Find returns null when Data holds an
        /// id not in the array. The setter reads value.Id, so value must not be null.
        /// </summary>
        public DefaultCutReinfEndTypeRec DefaultCutReinfEndType
        {
            get
            {
                return Array.Find(DefaultCutReinfEndTypeArrray, it => it.Id == Data.DefaultCutReinfEndType);
            }
            set
            {
                if (Data.DefaultCutReinfEndType != value.Id)
                {
                    Data.DefaultCutReinfEndType = value.Id;
                    Data.PackAndWriteCommandData();
                    RefreshPropertyGrid(DRDModelerResources.Memberdatapgdefaultcutreinfendtype);
                }
            }
        }

        /// <summary>
        /// PGCombo receives this same array, so the record the getter above returns as the current
        /// value is one of the objects shown in the combo.
        /// </summary>
        public  DefaultCutReinfEndTypeRec[] DefaultCutReinfEndTypeArrray
        {
            get
            {
                return defaultCutReinfEndTypeArrray;
            }
        }

        /// <summary>
        /// Built like the cut end-type array: four records, display text read from DRDOptions.Get
        /// when the instance is created.
        /// </summary>
        DirectionOfConcretingTypeRec[] directionOfConcretingTypeArray = new DirectionOfConcretingTypeRec[4] {
            new DirectionOfConcretingTypeRec(DirectionOfConcreting.TopDown, DRDOptions.Get.DirectionOfConcretingTypeTopDown),
            new DirectionOfConcretingTypeRec(DirectionOfConcreting.BottomUp, DRDOptions.Get.DirectionOfConcretingTypeBottomUp),
            new DirectionOfConcretingTypeRec(DirectionOfConcreting.Opposite_TopDown, DRDOptions.Get.DirectionOfConcretingTypeOpposite_TopDown),
            new DirectionOfConcretingTypeRec(DirectionOfConcreting.Opposite_BottomUp, DRDOptions.Get.DirectionOfConcretingTypeOpposite_BottomUp)
        };
        /// <summary>
        /// Same lookup and null behaviour as DefaultCutReinfEndType. Array.Find yields null for an
        /// id not in the array, and the setter requires a non-null value.
        /// </summary>
        public DirectionOfConcretingTypeRec DirectionOfConcretingType
        {
            get
            {
                return Array.Find(DirectionOfConcretingTypeArray, it => it.Id == Data.DirectionOfConcretingType);
            }
            set
            {
                if (Data.DirectionOfConcretingType != value.Id)
                {
                    Data.DirectionOfConcretingType = value.Id;
                    Data.PackAndWriteCommandData();
                    RefreshPropertyGrid(DRDModelerResources.Memberdatapgdirectiongofconcritingtype);
                }
            }
        }

        public DirectionOfConcretingTypeRec[] DirectionOfConcretingTypeArray
        {
            get
            {
                return directionOfConcretingTypeArray;
            }
        }

        /// <summary>
        /// The creep coefficient is stored and written like the other numbers, although
        /// ChangeVisibility hides its grid item.
        /// </summary>
        public double CreepCoefficient
        {
            get
            {
                return Data.CreepCoefficient;
            }
            set
            {
                if (Data.CreepCoefficient != value)
                {
                    Data.CreepCoefficient = MARGIN_TOLERANCE.CheckResult(0, value);
                    Data.PackAndWriteCommandData();
                    RefreshPropertyGrid(DRDModelerResources.Memberdatapgcreepcoeff);
                }
            }
        }


		#endregion
		
		#region public methods
		/// <summary>
		/// Initializes the categories and properties with class values.
		/// </summary>
		protected override void InitializeProperty()
		{
			//General

			PGCategory generalCategory = PGCategory.Get(DRDModelerResources.DataGeneralPGKey);
			// The general category has an empty description, unlike the bar category below.
			generalCategory.DisplayName = DRDModelerResources.DataGeneralPGName;
			generalCategory.Description = "";
			myPGCollection.Add(generalCategory);

			// The item key is the same resource passed to RefreshPropertyGrid in Name's setter and
			// looked up in SetNameEditable; all three must stay identical.
			myPGCollection.Add(new PGItem(DRDModelerResources.Memberdatapgname, this)
			{
				Category = DRDModelerResources.DataGeneralPGKey,
				DisplayName = DRDModelerResources.Memberdatapgnamedisplayname,
				Description = null
			});

            //bar

            PGCategory barCategory = PGCategory.Get(DRDModelerResources.BarCategory);
            // Every item after this is registered under the bar category key.
            barCategory.DisplayName = DRDModelerResources.BarCategoryName;
            barCategory.Description = DRDModelerResources.BarCategoryDescription;
            myPGCollection.Add(barCategory);

            myPGCollection.Add(new PGItem(DRDModelerResources.Memberdatapgconcretecover, this)
            {
                Category = DRDModelerResources.BarCategory,
                DisplayName = DRDModelerResources.Memberdatapgconcretecoverdisplayname,
                Description = DRDModelerResources.Memberdatapgconcretecoverdescription,
                Unit = DRDModelerResources.LengthUnit
            });

            myPGCollection.Add(new PGItem(DRDModelerResources.Memberdatapgverticalbarsnearedge, this)
            {
                Category = DRDModelerResources.BarCategory,
                DisplayName = DRDModelerResources.Memberdatapgverticalbarsnearedgedisplayname,
                Description = DRDModelerResources.Memberdatapgverticalbarsnearedgedescription
            });

            myPGCollection.Add(new PGItem(DRDModelerResources.Memberdatapgminbarlength, this)
            {
                Category = DRDModelerResources.BarCategory,
                DisplayName = DRDModelerResources.Memberdatapgminbarlengthdisplayname,
                Description = DRDModelerResources.Memberdatapgminbarlengthdescription,
                Unit = DRDModelerResources.LengthUnit
            });

            myPGCollection.Add(new PGItem(DRDModelerResources.Memberdatapgminstirrupbranchlength, this)
            {
                Category = DRDModelerResources.BarCategory,
                DisplayName = DRDModelerResources.Memberdatapgminstirrupbranchlengthdisplayname,
                Description = DRDModelerResources.Memberdatapgminstirrupbranchlengthdescription,
                Unit = DRDModelerResources.LengthUnit
            });

            myPGCollection.Add(new PGItem(DRDModelerResources.Memberdatapgdefaultanchoragelength, this)
            {
                Category = DRDModelerResources.BarCategory,
                DisplayName = DRDModelerResources.Memberdatapgdefaultanchoragelengthdisplayname,
                Description = DRDModelerResources.Memberdatapgdefaultanchoragelengthdescription,
                Unit = DRDModelerResources.LengthUnit
            });

            // Uses its own unit resource rather than LengthUnit, matching a value related to bar
            // diameter rather than a plain length.
            myPGCollection.Add(new PGItem(DRDModelerResources.Memberdatapgdefaultanchoragelengthfromdiam, this)
            {
                Category = DRDModelerResources.BarCategory,
                DisplayName = DRDModelerResources.Memberdatapgdefaultanchoragelengthfromdiamdisplayname,
                Description = DRDModelerResources.Memberdatapgdefaultanchoragelengthfromdiamdescription,
                Unit = DRDModelerResources.Memberdatapgdefaultanchoragelengthfromdiamunit
            });

            // The editor is resolved here rather than in the constructor. If the container yields
            // null, the code type falls back to CodeType.EC. A non-null editor is expected to have
            // Project and Settings available.
            IMainEditorVM mainEditorVM = Container.Resolve<IMainEditorVM>();
            CodeType codeType = mainEditorVM != null ? mainEditorVM.Project.Settings.CodeType : CodeType.EC;

            // Registered by nameof the command property, not by the Memberdatapgendtype key, so
            // the grid binds to LongReinfEndTypeDataCmdProp and its custom editor.
            myPGCollection.Add(new PGLongReinfEndTypeItem(nameof(LongReinfEndTypeDataCmdProp), this, codeType)
            {
                Category = DRDModelerResources.BarCategory,
                DisplayName = DRDModelerResources.Memberdatapgendtypedisplayname,
                Description = DRDModelerResources.Memberdatapgendtypedescription
            });

            // The stirrup item follows the same scheme, bound to StirrupEndTypeDataCmdProp.
            myPGCollection.Add(new PGStirrupEndTypeItem(nameof(StirrupEndTypeDataCmdProp), this, codeType)
            {
                Category = DRDModelerResources.BarCategory,
                DisplayName = DRDModelerResources.Memberdatapgendtypestirrupdisplayname,
                Description = DRDModelerResources.Memberdatapgendtypestirrupdescription
            });

            // PGCombo gets the record array as its option list. The bound property returns one
            // element of it.
            myPGCollection.Add(new PGCombo(DRDModelerResources.Memberdatapgdefaultcutreinfendtype, this, DefaultCutReinfEndTypeArrray)
            {
                Category = DRDModelerResources.BarCategory,
                DisplayName = DRDModelerResources.Memberdatapgdefaultcutreinfendtypedisplayname,
                Description = DRDModelerResources.Memberdatapgdefaultcutreinfendtypedescription
            });

            // The option list is the direction-of-concreting array, and the bound property returns
            // one of its records.
            myPGCollection.Add(new PGCombo(DRDModelerResources.Memberdatapgdirectiongofconcritingtype, this, DirectionOfConcretingTypeArray)
            {
                Category = DRDModelerResources.BarCategory,
                DisplayName = DRDModelerResources.Memberdatapgdirectiongofconcritingtypedescription,
                Description = DRDModelerResources.Memberdatapgdirectiongofconcritingtypedescription
            });

            // Added with no unit, and later hidden by ChangeVisibility.
            myPGCollection.Add(new PGItem(DRDModelerResources.Memberdatapgcreepcoeff, this)
            {
                Category = DRDModelerResources.BarCategory,
                DisplayName = DRDModelerResources.Memberdatapgcreepcoeffdisplayname,
                Description = DRDModelerResources.Memberdatapgcreepcoeffdescription
            });
        }

		protected override void ChangeVisibility()
		{
            // The local flag is always false, so the cut end-type item is hidden unconditionally.
            // It stays registered and bound.
            bool showExportCutReinfEndType = false;
            // GetPGItem looks the item up by the same key used in InitializeProperty, so a renamed
            // key must change in both places.
            PGProperties.GetPGItem(myPGCollection, DRDModelerResources.Memberdatapgdefaultcutreinfendtype).Visible = showExportCutReinfEndType;
            // The creep coefficient item is hidden as well; its property remains readable and
            // writable.
            PGProperties.GetPGItem(myPGCollection, DRDModelerResources.Memberdatapgcreepcoeff).Visible = false;
        }

		/// <summary>
		/// Passes canWrite unchanged to PGPropertySetReadOnly for the Name item. It relies on that
		/// item having been registered by InitializeProperty under the Memberdatapgname key.
		/// </summary>
		public void SetNameEditable(bool canWrite)
		{
			DRDModeler.DataProviderService.Utils.PGPropertySetReadOnly(PGProperties.GetPGItem(myPGCollection, DRDModelerResources.Memberdatapgname), canWrite);
		}
		#endregion

	}

    /// <summary>
    /// Pairs a DefaultReinfEndType id with its display text. ToString returns that text, so a list
    /// that renders items by ToString shows it.
    /// </summary>
    public class DefaultCutReinfEndTypeRec
    {
        /// <summary>
        /// The name is private and reachable only through ToString; Id is the public field the view
        /// model matches against Data.
        /// </summary>
        string Name;
        public DefaultReinfEndType Id;

        public DefaultCutReinfEndTypeRec(DefaultReinfEndType id, string name)  
        {
            Name = name;
            Id = id;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Same shape as DefaultCutReinfEndTypeRec, for DirectionOfConcreting ids.
    /// </summary>
    public class DirectionOfConcretingTypeRec
    {
        string Name;
        public DirectionOfConcreting Id;

        public DirectionOfConcretingTypeRec(DirectionOfConcreting id, string name)
        {
            Name = name;
            Id = id;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Represents the Editor for LongReinfEndType item.
    /// </summary>
    public class PGLongReinfEndTypeItem : PGItem, IPropertyGridEditorService
    {
        /// <summary>
        /// Replaced on each CreateEditor call, so it holds the most recently created control only.
        /// </summary>
        private Control myControl;

        /// <summary>
        /// Null when the parent passed in is not a MemberDataVM, because of the as-cast.
        /// </summary>
        private MemberDataVM myVM;

        /// <summary>
        /// Captured at construction, so a later change of the project's code type does not affect
        /// this item.
        /// </summary>
        private CodeType myCodeType;

        internal PGLongReinfEndTypeItem(string name, object parent, CodeType codeType) : base(name, parent)
        {
            this.myControl = null;
            this.myVM = (parent as MemberDataVM);
            this.myCodeType = codeType;
        }

        /// <summary>
        /// Builds a fresh control for the stored code type via FormFactory.Get and attaches the
        /// view model through DrdTableHelper.SetMainEditorVM. It then wraps the control with
        /// CreateUIEditor, passing two fixed 22.0 arguments. Each call produces a new control.
        /// </summary>
        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            this.myControl = FormFactory.Get(this.myCodeType);
            DrdTableHelper.SetMainEditorVM(this.myControl, this.myVM);
            return CreateUIEditor(label, pgItem, this.myControl, 22.0, 22.0);
        }
    }

    /// <summary>
    /// Represents the Editor for StirrupEndType item.
    /// </summary>
    public class PGStirrupEndTypeItem : PGItem, IPropertyGridEditorService
    {
        private Control myControl;

        private MemberDataVM myVM;

        private CodeType myCodeType;

        internal PGStirrupEndTypeItem(string name, object parent, CodeType codeType) : base(name, parent)
        {
            // Constructed the same way as the long-reinforcement item: no control until
            // CreateEditor runs, and the view model taken by as-cast from the parent.
            this.myControl = null;
            this.myVM = (parent as MemberDataVM);
            this.myCodeType = codeType;
        }

        /// <summary>
        /// Mirrors the long-reinforcement editor, but takes its control from FormFactory.GetStirrup
        /// for the same code type.
        /// </summary>
        ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            this.myControl = FormFactory.GetStirrup(this.myCodeType);
            DrdTableHelper.SetMainEditorVM(this.myControl, this.myVM);
            return CreateUIEditor(label, pgItem, this.myControl, 22.0, 22.0);
        }
    }
}
