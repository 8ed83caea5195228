/*
 * Shows one design member of a sub-structure as an editable property grid and keeps it in step
 * with a Redux store of SMemberState. The subscription made in SubsribeStoreChangesInternal feeds
 * OnStateChanged, which reads the selected object from the state and copies its geometry and
 * section values straight into the private fields, so no setter callback fires. It then either
 * rebuilds the grid or only refreshes the combo sources and notifications. User edits go through
 * property setters whose SetProperty callbacks build actions and dispatch them, and the changed
 * state comes back through OnStateChanged. Grid rows, visibility toggles and setters all refer to
 * the same Page.UpdateDirectory keys, so one key ties a row to its property.
 */
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using Prism.Commands;
using Prism.Events;
using System.Windows;
using Prism.Services.Dialogs;
using Unity;

using GALVENO;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using SyneLin.Controls.PropertyGrid;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using CI.DataModel;
using CI.Geometry3D;
using CI.ProjectData;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Common.Mvvm;
using SyneLin;
using SyneLin.Common;
using CI.Common.UnitConverters;
using SyneLin.Common.PlugIn;
using SyneLin.WsLibCssService;
using Redux;
using CI.SceneDrw2D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace PrideZa.SMember.ViewModels.Structure
{
	/// <summary>
	/// Keeps the member being shown in model, which stays null until OnStateChanged first receives
	/// an IDesignMemberInSubStructure; most members read model without a null check.
	/// </summary>
	internal sealed class DesignMemberViewModel : ReduxPropertyGridViewModelBase
	{
		/// <summary>
		/// supportViewModels is created first so AddSupports and UpdateSupportViewModels always
		/// find a list. DeleteCommand observes Type, so CanDelete is re-evaluated whenever a change
		/// notification for Type is raised. CopyCommand observes nothing, so its CanExecute is
		/// re-queried only when raised some other way.
		/// </summary>
		public DesignMemberViewModel(IStore<SMemberState> store, IUnitsProvider units, IDialogService ds, IUnityContainer container, IEventAggregator eventAggregator) : base(store, units, eventAggregator, ds)
		{
			this.supportViewModels = new List<PointSupportNodeViewModel>();
			AspectFactory.UpdateDirectory(this);
			this.CopyCommand = new DelegateCommand(new Action(this.OnCopy), new Func<bool>(this.CanCopy));
			this.DeleteCommand = new DelegateCommand(new Action(this.OnDelete), new Func<bool>(this.CanDelete)).ObservesProperty<ConnectedMemberType>(() => this.Type);
		}

		/// <summary>
		/// Read from the store's current state on every get; it has no backing field and raises no
		/// change notification of its own.
		/// </summary>
		public MaterialType AppViewProfile
		{
			get
			{
				return ToolbarOptions.UpdateDirectory(DatabaseSite.UpdateDirectory(ViewDictionary.UpdateDirectory(this.store)));
			}
		}

		/// <summary>
		/// The setter only stores and notifies; no action is dispatched, unlike Direction or
		/// Length. UpdateVisibility shows this row only for Continuous members.
		/// </summary>
		public IPoint3D Begin
		{
			get
			{
				return this.begin;
			}
			set
			{
				base.SetProperty<IPoint3D>(ref this.begin, value, Page.UpdateDirectory(6040));
			}
		}

		/// <summary>
		/// No change callback is passed, so setting it dispatches nothing.
		/// </summary>
		public bool CadModel
		{
			get
			{
				return this.cadModel;
			}
			set
			{
				base.SetProperty<bool>(ref this.cadModel, value, Page.UpdateDirectory(23026));
			}
		}

		public ICommand CopyCommand { get; }

		/// <summary>
		/// A null value is ignored completely: the field keeps the old section and no notification
		/// is raised.
		/// </summary>
		public ICrossSection CrossSection
		{
			get
			{
				return this.crossSection;
			}
			set
			{
				if (value != null)
				{
					// The callback takes the design-member id from the store's current state and
					// looks up the reinforced design member with it. It then dispatches one action
					// built by DriveManager.UpdateDirectory from two parts: one made from model
					// and the new section, and one made from the reinforced member and the input
					// model's TemplateDictionary value.
					bool flag = base.SetProperty<ICrossSection>(ref this.crossSection, value, delegate()
					{
						SMemberState smemberState = ViewDictionary.UpdateDirectory(this.store);
						int designMemberId = TextFileConverter.UpdateDirectory(BuilderSite.UpdateDirectory(DatabaseSite.UpdateDirectory(smemberState)));
						IReinforcedDesignMember reinrdm = PartitionSite.UpdateDirectory(smemberState, designMemberId);
						this.store.Dispatch(DriveManager.UpdateDirectory(QueueType.UpdateDirectory(ImageContextDirectorySerializer.UpdateDirectory(this.model, value)), ViewInfoDirectorySerializer.UpdateDirectory(reinrdm, TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(ViewDictionary.UpdateDirectory(this.store))), new ProjectTree())));
					}, Page.UpdateDirectory(23043));
				}
			}
		}

		public ICommand DeleteCommand { get; }

		/// <summary>
		/// Direction, Length and Length2 all use OnDirectionOrLengthChanged as their callback, and
		/// that method reads the fields. The new value is stored first, then the end points are
		/// recomputed from it.
		/// </summary>
		public IPoint3D Direction
		{
			get
			{
				return this.direction;
			}
			set
			{
				base.SetProperty<IPoint3D>(ref this.direction, value, new Action(this.OnDirectionOrLengthChanged), Page.UpdateDirectory(23068));
			}
		}

		/// <summary>
		/// EccentricityY and EccentricityZ share OnElementPropChanged, which writes both fields to
		/// every element. Editing one of them therefore also sends the other's current value again.
		/// </summary>
		public double EccentricityY
		{
			get
			{
				return this.eccentricityY;
			}
			set
			{
				base.SetProperty<double>(ref this.eccentricityY, value, new Action(this.OnElementPropChanged), Page.UpdateDirectory(23087));
			}
		}

		public double EccentricityZ
		{
			get
			{
				return this.eccentricityZ;
			}
			set
			{
				bool flag = base.SetProperty<double>(ref this.eccentricityZ, value, new Action(this.OnElementPropChanged), Page.UpdateDirectory(23114));
			}
		}

		public IPoint3D End
		{
			get
			{
				return this.end;
			}
			set
			{
				base.SetProperty<IPoint3D>(ref this.end, value, Page.UpdateDirectory(6051));
			}
		}

		/// <summary>
		/// After OnStateChanged, this holds the summed member length. For a Single member attached
		/// to a continuous member, it holds the value derived from the anchor point and Begin
		/// instead.
		/// </summary>
		public double Length
		{
			get
			{
				return this.length;
			}
			set
			{
				base.SetProperty<double>(ref this.length, value, new Action(this.OnDirectionOrLengthChanged), Page.UpdateDirectory(8872));
			}
		}

		/// <summary>
		/// Shown only for Single members with isContinuous set. CreateValidationRules adds a rule
		/// for this key that tests the value against 0.5 and 1E-06.
		/// </summary>
		public double Length2
		{
			get
			{
				return this.length2;
			}
			set
			{
				base.SetProperty<double>(ref this.length2, value, new Action(this.OnDirectionOrLengthChanged), Page.UpdateDirectory(23141));
			}
		}

		/// <summary>
		/// Changing the member data goes through OnMemberDataChanged, which may also change the
		/// Member1DType of every member.
		/// </summary>
		public IMemberData MemberData
		{
			get
			{
				return this.memberData;
			}
			set
			{
				bool b = base.SetProperty<IMemberData>(ref this.memberData, value, new Action(this.OnMemberDataChanged), Page.UpdateDirectory(23156));
			}
		}

		/// <summary>
		/// The choices come from ModelTypes. UpdateVisibility shows the row only for a Single
		/// member in a Detached structure model.
		/// </summary>
		public BeamModelRestriction ModelType
		{
			get
			{
				return this.modelType;
			}
			set
			{
				bool b = base.SetProperty<BeamModelRestriction>(ref this.modelType, value, new Action(this.OnChanged), Page.UpdateDirectory(23177));
			}
		}

		/// <summary>
		/// Setting it only stores and notifies the control.
		/// </summary>
		public Drawing2DControl MyDetailDrawing
		{
			get
			{
				return this.myDetailDrawing;
			}
			set
			{
				base.SetProperty<Drawing2DControl>(ref this.myDetailDrawing, value, Page.UpdateDirectory(23196));
			}
		}

		/// <summary>
		/// Recomputed from model on every read; it has no backing field, so it only changes visibly
		/// when something raises a notification for it.
		/// </summary>
		public string Name
		{
			get
			{
				return PathConverter.UpdateDirectory(ControlStream.UpdateDirectory(this.model));
			}
		}

		/// <summary>
		/// The callback fills a SetDesignMemberRotationXParams with the new angle and model. Both
		/// support lists go in only for Single members; a Continuous member sends null for
		/// substrSupports and for supports.
		/// </summary>
		public double RotationRx
		{
			get
			{
				return this.rotationRx;
			}
			set
			{
				bool b = base.SetProperty<double>(ref this.rotationRx, value, delegate()
				{
					SetDesignMemberRotationXParams @params = TextFileList.UpdateDirectory();
					ConfigContext.UpdateDirectory(@params, this.rotationRx);
					StreamSite.UpdateDirectory(@params, this.model);
					SetDesignMemberRotationXParams params2 = @params;
					IList<IStructurePointSupportNode> list;
					if (PluginDesigner.UpdateDirectory(this.model) != ConnectedMemberType.Single)
					{
						list = null;
					}
					else
					{
						list = this.substrSupports;
					}
					DeviceInfo.UpdateDirectory(params2, list);
					MethodType.UpdateDirectory(@params, (PluginDesigner.UpdateDirectory(this.model) == ConnectedMemberType.Single) ? this.supports : null);
					SetDesignMemberRotationXParams action = @params;
					this.store.Dispatch(ProjectFactory.UpdateDirectory(action, TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(ViewDictionary.UpdateDirectory(this.store))), new ProjectTree()));
				}, Page.UpdateDirectory(23227));
			}
		}

		/// <summary>
		/// OnStateChanged sets the initial value through the field, to Yw or Zw from the first
		/// support's coordinate system. Only edits made through this setter reach
		/// OnSupportDirectionChanged.
		/// </summary>
		public LoadDirection SupportDirection
		{
			get
			{
				return this.supportDirection;
			}
			set
			{
				bool b = base.SetProperty<LoadDirection>(ref this.supportDirection, value, new Action(this.OnSupportDirectionChanged), Page.UpdateDirectory(22605));
			}
		}

		/// <summary>
		/// Read from model on every get. DeleteCommand observes this name to refresh CanDelete.
		/// </summary>
		public ConnectedMemberType Type
		{
			get
			{
				return PluginDesigner.UpdateDirectory(this.model);
			}
		}

		/// <summary>
		/// Static, so it takes the store and member explicitly and reads everything from the
		/// store's current state. The connection-point parameters get false, 0.5, the member's
		/// ResourceLoader id, the sub-structure geometry and the project. The resulting
		/// AddConnectionPointAction is then combined with a selection of that connection point
		/// (SelectedItemType.ConnectionPoint, index -1) and handed to ReferenceProvider together
		/// with the store.
		/// </summary>
		internal static void AddRelativeConnectionPoint(IStore<SMemberState> store, IDesignMemberInSubStructure dm)
		{
			SMemberState state = ViewDictionary.UpdateDirectory(store);
			ISubStructureGeometry substr = NodeService.UpdateDirectory(MethodService.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)));
			IIdeaProject ideaProject = OutlineType.UpdateDirectory(state);
			IStructuralModel model = BitmapManager.UpdateDirectory(AssemblyDictionary.UpdateDirectory(ideaProject));
			CreateConnectionPointParameters cpParams = Solution.UpdateDirectory();
			ClientInfo.UpdateDirectory(cpParams, false);
			IconType.UpdateDirectory(cpParams, 0.5);
			CommandSet.UpdateDirectory(cpParams, ResourceLoader.UpdateDirectory(dm));
			SymbolTable.UpdateDirectory(cpParams, substr);
			PaneSite.UpdateDirectory(cpParams, ideaProject);
			AddConnectionPointAction action = ProjectProvider.UpdateDirectory(cpParams, TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)), new ProjectTree());
			IAction action2 = ReferenceProvider.UpdateDirectory(store, DriveManager.UpdateDirectory(QueueType.UpdateDirectory(action), SelectionAttribute.UpdateDirectory(NetworkQueue.UpdateDirectory(Vector.UpdateDirectory(action), SelectedItemType.ConnectionPoint, -1))));
		}

		/// <summary>
		/// Reads the state once and sets one visibility flag per key. The ModelType row needs
		/// Single plus Detached. Begin and End rows need Continuous. Direction needs Single.
		/// Length2 needs Single and isContinuous. MemberData needs Continuous and steel material.
		/// Example: a Single member with isContinuous false in an Integral model shows only
		/// Direction among these.
		/// </summary>
		internal override void UpdateVisibility()
		{
			SMemberState state = ViewDictionary.UpdateDirectory(this.store);
			ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(23177), PluginDesigner.UpdateDirectory(this.model) == ConnectedMemberType.Single && AssistantInvoker.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)) == StructureModelType.Detached);
			ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(6040), PluginDesigner.UpdateDirectory(this.model) == ConnectedMemberType.Continuous);
			ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(6051), PluginDesigner.UpdateDirectory(this.model) == ConnectedMemberType.Continuous);
			ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(23068), PluginDesigner.UpdateDirectory(this.model) == ConnectedMemberType.Single);
			ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(23141), PluginDesigner.UpdateDirectory(this.model) == ConnectedMemberType.Single && this.isContinuous);
			DesignMemberViewModel designMemberViewModel = this;
			string propertyName = Page.UpdateDirectory(23156);
			bool isVisible;
			if (PluginDesigner.UpdateDirectory(this.model) == ConnectedMemberType.Continuous)
			{
				// Only Continuous members get here; a Single member always hides the MemberData
				// row.
				isVisible = (ToolbarOptions.UpdateDirectory(DatabaseSite.UpdateDirectory(state)) == MaterialType.M_Steel);
			}
			else
			{
				isVisible = false;
			}
			ActivatorOptions.UpdateDirectory(designMemberViewModel, propertyName, isVisible);
		}

		/// <summary>
		/// Does nothing when AssemblyScope.UpdateDirectory(this) returns false. Otherwise every row
		/// goes into the category keyed 22672.
		/// </summary>
		protected override void BuildProperties()
		{
			if (!AssemblyScope.UpdateDirectory(this))
			{
				return;
			}
			// The three units are fetched with TypeUnit 1, 10 and 2. The positions and lengths use
			// lengthUnit, the two eccentricities use distanceUnit and the rotation uses angleUnit.
			IUnitData lengthUnit = SymbolEditor.UpdateDirectory(SolutionList.UpdateDirectory(ProcessConverter.UpdateDirectory(this)), (TypeUnit)1);
			IUnitData distanceUnit = SymbolEditor.UpdateDirectory(SolutionList.UpdateDirectory(ProcessConverter.UpdateDirectory(this)), (TypeUnit)10);
			IUnitData angleUnit = SymbolEditor.UpdateDirectory(SolutionList.UpdateDirectory(ProcessConverter.UpdateDirectory(this)), (TypeUnit)2);
			PGCategory propertiesGroup = ComponentSet.UpdateDirectory(this, Page.UpdateDirectory(22672), DriveTree.UpdateDirectory(), null);
			PGItem headerItem = DialogDictionary.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(4134), IconTree.UpdateDirectory(), null, null, true, null);
			// cssItem and memberDataItem are kept in fields because UpdateCssItemsSource and
			// UpdateMemberTypeItemsSource later replace their item sources; the other rows are
			// only locals.
			this.cssItem = CommandLoader.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(23043), BitmapTree.UpdateDirectory(), new Action(this.OnEditCss), new Action(this.OnAddCss), null, false, null);
			PGItem eccYItem = PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(23087), ReferenceTable.UpdateDirectory(), null, distanceUnit, null, false, null);
			PGItem eccZItem = PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(23114), StoreResolver.UpdateDirectory(), null, distanceUnit, null, false, null);
			PGItem rotationRxItem = PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(23227), AssistantContext.UpdateDirectory(), null, angleUnit, null, false, null);
			// The combo's items are the static ModelTypes array, so every instance offers the same
			// four choices in the same order.
			PGCombo modelTypeItem = PartitionManager.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(23177), ToolboxProvider.UpdateDirectory(), null, DesignMemberViewModel.ModelTypes, null, Page.UpdateDirectory(23248), Page.UpdateDirectory(23273), false, null);
			PGItem posBeginItem = MethodEditor.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(6040), Symbol.UpdateDirectory(), null, lengthUnit, null, true, null);
			PGItem posEndItem = MethodEditor.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(6051), FunctionSite.UpdateDirectory(), null, lengthUnit, null, true, null);
			PGItem directionItem = MethodEditor.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(23068), LineContext.UpdateDirectory(), null, lengthUnit, null, false, null);
			PGItem lengthItem = PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(8872), ActivatorAttribute.UpdateDirectory(), null, lengthUnit, null, true, null);
			PGItem length2Item = PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(23141), ControlSerializer.UpdateDirectory(ActivatorAttribute.UpdateDirectory(), Page.UpdateDirectory(23284)), null, lengthUnit, null, false, null);
			this.memberDataItem = VectorTable.UpdateDirectory(this, Page.UpdateDirectory(22672), Page.UpdateDirectory(23156), SymbolContext.UpdateDirectory(), new Action(this.OnEditMemberData), new Action(this.OnAddMemberData), null, false, null);
			BookmarkScope.UpdateDirectory(this);
		}

		/// <summary>
		/// Registers two rules, one on the Length2 key and one on the Direction key. Both report a
		/// failure through DeploymentManager with a "greater than 0.5" message in the unit from
		/// DatabaseService. That unit is fetched once here and captured by both local functions.
		/// </summary>
		protected override void CreateValidationRules()
		{
			MemoryDictionary.UpdateDirectory(this);
			GLConverter unit = DatabaseService.UpdateDirectory();
			Validator validator = ComponentSerializer.UpdateDirectory(this).AddRule<double>(Page.UpdateDirectory(23141), (double v) => OptionsSettingsDirectorySerializer.UpdateDirectory(v, 0.5, 1E-06), new Action<double>(showValueErrorLength));
			string propertyName = Page.UpdateDirectory(23068);
			// Direction is converted to a Vector3D, and the value
			// DirectoryDesignerDirectorySerializer computes from it is checked against 0.5 and
			// 1E-06, the same way Length2 is checked.
			Predicate<IPoint3D> predicate = (IPoint3D v) =>
			{
				Vector3D vector = ControlToken.UpdateDirectory(OptionsStack.UpdateDirectory(v));
				return OptionsSettingsDirectorySerializer.UpdateDirectory(DirectoryDesignerDirectorySerializer.UpdateDirectory(ref vector), 0.5, 1E-06);
			};
			Validator validator2 = validator.AddRule<IPoint3D>(propertyName, predicate, new Action<IPoint3D>(showValueErrorPoint));

			void showValueErrorLength(double value)
			{
				DeploymentManager.UpdateDirectory(this, ValidationMessageHelper.ValueMustBeGreaterThan<double>(0.5, unit), null);
			}

			void showValueErrorPoint(IPoint3D value)
			{
				DeploymentManager.UpdateDirectory(this, ValidationMessageHelper.ValueMustBeGreaterThan<double>(0.5, unit), null);
			}
		}

		/// <summary>
		/// DistinctUntilChanged lets a state through only when the key built from the selected item
		/// differs from the previous one; the first state always passes. Dispatched edits that
		/// leave this key unchanged do not reach OnStateChanged. Disposing the returned
		/// subscription stops all updates.
		/// </summary>
		protected override IDisposable SubsribeStoreChangesInternal(IStore<SMemberState> store)
		{
			return store.DistinctUntilChanged((SMemberState state) =>
			{
				AppStateNotPersistent appStateNotPersistent = DatabaseSite.UpdateDirectory(state);
				SelectedItem selectedItem;
				// A missing non-persistent app state yields a null selected item instead of an
				// exception, and the key is built from that null.
				if (appStateNotPersistent == null)
				{
					selectedItem = null;
				}
				else
				{
					selectedItem = BuilderSite.ExitAddin(appStateNotPersistent);
				}
				return ComponentLoaderDirectorySerializer.UpdateDirectory(selectedItem);
			}).Subscribe(new Action<SMemberState>(this.OnStateChanged));
		}

		/// <summary>
		/// Returns the supports matched to the points that SelectionSite yields for the members, in
		/// point order. Each point takes the first support whose EmulatorTree point compares equal
		/// with ==. A null supports sequence gives an empty list, and two equal points add the same
		/// support twice.
		/// </summary>
		private static IList<IStructurePointSupportNode> GetSubstructSupports(IList<IMember1D> members, IEnumerable<IStructurePointSupportNode> supports)
		{
			List<IStructurePointSupportNode> list = ActionFactory.UpdateDirectory();
			if (supports != null)
			{
				foreach (IPoint3D pt in SelectionSite.UpdateDirectory(members))
				{
					IStructurePointSupportNode structurePointSupportNode = supports.FirstOrDefault((IStructurePointSupportNode s) => EmulatorTree.UpdateDirectory(s) == pt);
					if (structurePointSupportNode != null)
					{
						FormService.UpdateDirectory(list, structurePointSupportNode);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Same matching as GetSubstructSupports, but for IPointSupportNode and with different list
		/// helpers.
		/// </summary>
		private static IList<IPointSupportNode> GetSupports(IList<IMember1D> members, IEnumerable<IPointSupportNode> supports)
		{
			List<IPointSupportNode> list = TreeNodeResolver.UpdateDirectory();
			if (supports != null)
			{
				foreach (IPoint3D pt in SelectionSite.UpdateDirectory(members))
				{
					IPointSupportNode pointSupportNode = supports.FirstOrDefault((IPointSupportNode s) => EmulatorTree.UpdateDirectory(s) == pt);
					if (pointSupportNode != null)
					{
						FileEventArgs.UpdateDirectory(list, pointSupportNode);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Adds per-element rows only for Continuous members whose IMember1D members hold two or
		/// more elements in total. The first element serves as the reference and gets no rows.
		/// Example: three elements give rows for indexes 1 and 2, four rows each, eight in all.
		/// </summary>
		private void AddElements()
		{
			if (PluginDesigner.UpdateDirectory(this.model) != ConnectedMemberType.Continuous)
			{
				return;
			}
			IElement1D[] elements = WindowList.UpdateDirectory(ControlStream.UpdateDirectory(this.model)).OfType<IMember1D>().SelectMany((IMember1D member) => ServerType.UpdateDirectory(member)).ToArray();
			if (elements.Length <= 1)
			{
				return;
			}
			PGCategory propertiesGroup = ComponentSet.UpdateDirectory(this, Page.UpdateDirectory(23289), Page.UpdateDirectory(23294), null);
			// The state is read once here, so each element's "add section" action later uses this
			// snapshot rather than the state at the time of the click.
			SMemberState state = ViewDictionary.UpdateDirectory(this.store);
			IUnitData lengthUnit = SymbolEditor.UpdateDirectory(SolutionList.UpdateDirectory(ProcessConverter.UpdateDirectory(this)), (TypeUnit)1);
			IUnitData angleUnit = SymbolEditor.UpdateDirectory(SolutionList.UpdateDirectory(ProcessConverter.UpdateDirectory(this)), (TypeUnit)2);
			IPoint3D beginMain = XmlFileLoader.UpdateDirectory(PaneStream.UpdateDirectory(elements[0]));
			for (int i = 1; i < elements.Length; i++)
			{
				IElement1D elem = elements[i];
				IPoint3D begin = XmlFileLoader.UpdateDirectory(PaneStream.UpdateDirectory(elem));
				IPoint3D end = LineService.UpdateDirectory(PaneStream.UpdateDirectory(elem));
				ElementViewModel elementVM = Template.UpdateDirectory();
				// Both the begin and the end offset are measured from the first element's begin
				// point, not from the element's own begin.
				CI.Geometry3D.Vector3D offset = DeviceConverter.UpdateDirectory(begin, beginMain);
				DriveHelper.UpdateDirectory(elementVM, ContextStream.UpdateDirectory(ref offset));
				offset = DeviceConverter.UpdateDirectory(end, beginMain);
				ImageCollection.UpdateDirectory(elementVM, ContextStream.UpdateDirectory(ref offset));
				FormManager.UpdateDirectory(elementVM, FileTree.UpdateDirectory(elem));
				// Each row gets its own layout key from ComponentLayout with the element index i,
				// so rows for different elements don't collide.
				PGItem eccentricityItem = PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(23289), Page.UpdateDirectory(23311), Page.UpdateDirectory(23320), null, lengthUnit, elementVM, true, ComponentLayout.UpdateDirectory(Page.UpdateDirectory(23337), Page.UpdateDirectory(23311), i));
				PGItem lengthItem = PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(23289), Page.UpdateDirectory(8872), Page.UpdateDirectory(8872), null, lengthUnit, elementVM, true, ComponentLayout.UpdateDirectory(Page.UpdateDirectory(23337), Page.UpdateDirectory(8872), i));
				PGItem RotationRxItem = PackageAttribute.UpdateDirectory(this, Page.UpdateDirectory(23289), Page.UpdateDirectory(23227), Page.UpdateDirectory(23350), null, angleUnit, elementVM, true, ComponentLayout.UpdateDirectory(Page.UpdateDirectory(23337), Page.UpdateDirectory(23227), i));
				PGItem CSSItem = CommandLoader.UpdateDirectory(this, Page.UpdateDirectory(23289), Page.UpdateDirectory(23043), Page.UpdateDirectory(23353), new Action(this.OnEditCss), new Action(onAddElementCss), elementVM, false, ComponentLayout.UpdateDirectory(Page.UpdateDirectory(23337), Page.UpdateDirectory(23043), i));

				// elem is declared inside the loop body, so each iteration's local functions
				// capture their own element.
				void onAddElementCss()
				{
					// The new id is one more than the value DomainLoader returns for the snapshot
					// state's data.
					int plateId = DomainLoader.UpdateDirectory(ComponentType.UpdateDirectory(RegistryHelper.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state))))) + 1;
					AspectSet.UpdateDirectory(state, plateId, new Action<ICrossSection, IList<IMaterial>, IList<IMaterial>>(addElementCssCallback));
				}

				void addElementCssCallback(ICrossSection newCss, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials)
				{
					// Unlike OnAddCss, this dispatches the section change for the single element
					// alone, without the reinforced-member part.
					this.store.Dispatch(MemoryCollectionDirectorySerializer.UpdateDirectory(elem, newCss, newMaterials, updatedMaterials));
				}
			}
		}

		/// <summary>
		/// Clears supportViewModels first so repeated calls don't pile up view models. Nothing is
		/// added when substrSupports is null or empty.
		/// </summary>
		private void AddSupports()
		{
			MethodList.UpdateDirectory(this.supportViewModels);
			IList<IStructurePointSupportNode> list = this.substrSupports;
			bool @checked;
			if (list == null)
			{
				@checked = false;
			}
			else
			{
				@checked = (ServerDictionary.UpdateDirectory(list) > 0);
			}
			if (@checked)
			{
				// Creates the supports category and adds the row for the SupportDirection key
				// before any support rows.
				ComponentSet.UpdateDirectory(this, Page.UpdateDirectory(22638), BitmapDictionary.UpdateDirectory(), null);
				StoreInvoker.UpdateDirectory(this, Page.UpdateDirectory(22638), Page.UpdateDirectory(22605));
				// One support gets the fixed key 22655, and two supports get 22655 and 23380 with
				// different icons.
				if (ServerDictionary.UpdateDirectory(this.substrSupports) == 1)
				{
					PointSupportNodeViewModel supportViewModel = TextFileToken.UpdateDirectory(WindowEventArgs.UpdateDirectory(this.substrSupports, 0), this.store);
					PGItem generalSupport = SymbolResolver.UpdateDirectory(Page.UpdateDirectory(22655), Page.UpdateDirectory(22638), Page.UpdateDirectory(22710), AspectEventArgs.UpdateDirectory(), null, supportViewModel, false);
					MemoryInfo.UpdateDirectory(this, generalSupport, Page.UpdateDirectory(22655));
					EditorStack.UpdateDirectory(this.supportViewModels, supportViewModel);
					return;
				}
				if (ServerDictionary.UpdateDirectory(this.substrSupports) == 2)
				{
					PointSupportNodeViewModel supportXViewModel = TextFileToken.UpdateDirectory(WindowEventArgs.UpdateDirectory(this.substrSupports, 0), this.store);
					PGItem generalSupportX = SymbolResolver.UpdateDirectory(Page.UpdateDirectory(22655), Page.UpdateDirectory(22638), Page.UpdateDirectory(22710), Symbol.UpdateDirectory(), null, supportXViewModel, false);
					MemoryInfo.UpdateDirectory(this, generalSupportX, Page.UpdateDirectory(22655));
					EditorStack.UpdateDirectory(this.supportViewModels, supportXViewModel);
					PointSupportNodeViewModel supportYViewModel = TextFileToken.UpdateDirectory(WindowEventArgs.UpdateDirectory(this.substrSupports, 1), this.store);
					PGItem generalSupportY = SymbolResolver.UpdateDirectory(Page.UpdateDirectory(23380), Page.UpdateDirectory(22638), Page.UpdateDirectory(22710), FunctionSite.UpdateDirectory(), null, supportYViewModel, false);
					MemoryInfo.UpdateDirectory(this, generalSupportY, Page.UpdateDirectory(23380));
					EditorStack.UpdateDirectory(this.supportViewModels, supportYViewModel);
					return;
				}
				// Three or more supports get keys formatted from 23397 with the zero-based index,
				// but labels numbered from one. Example: four supports give indexes 0 to 3 in the
				// keys and labels 1 to 4.
				for (int i = 0; i < ServerDictionary.UpdateDirectory(this.substrSupports); i++)
				{
					string sid = OptionsOptions.UpdateDirectory(Page.UpdateDirectory(23397), i);
					PointSupportNodeViewModel supportViewModel2 = TextFileToken.UpdateDirectory(WindowEventArgs.UpdateDirectory(this.substrSupports, i), this.store);
					int number = i + 1;
					PGItem generalSupport2 = SymbolResolver.UpdateDirectory(sid, Page.UpdateDirectory(22638), Page.UpdateDirectory(22710), PackageTable.UpdateDirectory(ref number), null, supportViewModel2, false);
					MemoryInfo.UpdateDirectory(this, generalSupport2, sid);
					EditorStack.UpdateDirectory(this.supportViewModels, supportViewModel2);
				}
			}
		}

		/// <summary>
		/// Copy and delete are offered only for Single members.
		/// </summary>
		private bool CanCopy()
		{
			return PluginDesigner.UpdateDirectory(this.model) == ConnectedMemberType.Single;
		}

		private bool CanDelete()
		{
			return PluginDesigner.UpdateDirectory(this.model) == ConnectedMemberType.Single;
		}

		/// <summary>
		/// Builds a new drawing control each call. The Scene2D is created once, from the member's
		/// ResourceLoader id, and the registered callback always hands that same scene back, so the
		/// drawing shows the state at the time of this call.
		/// </summary>
		private Drawing2DControl GetDrawingControl()
		{
			Drawing2DControl drawing2DControl = PluginConverter.UpdateDirectory();
			AssemblyStream.UpdateDirectory(LineFactory.UpdateDirectory(drawing2DControl), StatusCoordShape.DirectionArrow);
			NodeContext.UpdateDirectory(LineFactory.UpdateDirectory(drawing2DControl), CI.ControlLibraryWpf.SceneControl2D.ToolbarAction.None);
			Scene2D scene = TemplateSet.UpdateDirectory(this.store, ResourceLoader.UpdateDirectory(ControlStream.UpdateDirectory(this.model)), -1, false, -1);
			AddinService.UpdateDirectory(drawing2DControl, new Action<Action<Scene2D>>((Action<Scene2D> updatePresentationScene) => CommandEditorDirectorySerializer.UpdateDirectory(updatePresentationScene, scene)), default(GALVENO.ControlLibraryWpf.Controls.FlagAlignment));
			return drawing2DControl;
		}

		/// <summary>
		/// Picks what to select after the current member is removed. With exactly one design member
		/// it selects element 0 of the StubOptions list as a Member. Otherwise it selects the next
		/// design member, or the previous one when the current one is last. Example: with three
		/// members, removing index 2 selects index 1, and removing index 0 selects index 1.
		/// </summary>
		private SelectedItem GetNextSelectedItem(ISubStructureGeometry geometry)
		{
			IList<IDesignMemberInSubStructure> designMi = FormStream.UpdateDirectory(geometry);
			if (QueueSet.UpdateDirectory(designMi) == 1)
			{
				return NetworkQueue.UpdateDirectory(ResourceLoader.UpdateDirectory(MenuItemLoader.UpdateDirectory(StubOptions.UpdateDirectory(geometry), 0)), SelectedItemType.Member, -1);
			}
			// The current member is found by ResourceLoader id, not by reference, because model
			// may be a different object from the one in the geometry list.
			int index = designMi.FirstIndexOf((IDesignMemberInSubStructure item) => ResourceLoader.UpdateDirectory(item) == ResourceLoader.UpdateDirectory(this.model));
			return NetworkQueue.UpdateDirectory((index + 1 < QueueSet.UpdateDirectory(designMi)) ? ResourceLoader.UpdateDirectory(MenuItemLoader.UpdateDirectory(designMi, index + 1)) : ResourceLoader.UpdateDirectory(MenuItemLoader.UpdateDirectory(designMi, index - 1)), SelectedItemType.DesignMemberInSubstructure, -1);
		}

		/// <summary>
		/// Cases traced: a non-steel material gives false; steel with a Single member in an
		/// Integral model gives false; every other steel case, such as Single in Detached, gives
		/// true.
		/// </summary>
		private bool IsCadModelEnabled()
		{
			SMemberState state = ViewDictionary.UpdateDirectory(this.store);
			if (StubInvoker.UpdateDirectory(this) != MaterialType.M_Steel)
			{
				return false;
			}
			if (AssistantInvoker.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)) == StructureModelType.Integral)
			{
				if (PluginDesigner.UpdateDirectory(this.model) == ConnectedMemberType.Single)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Any exception while preparing or opening the section dialog is logged with ideaLogger
		/// and not rethrown.
		/// </summary>
		private void OnAddCss()
		{
			try
			{
				SMemberState state = ViewDictionary.UpdateDirectory(this.store);
				int plateId = DomainLoader.UpdateDirectory(ComponentType.UpdateDirectory(RegistryHelper.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state))))) + 1;
				// The catch below also covers addNewCssCallback only if AspectSet invokes it
				// before returning.
				AspectSet.UpdateDirectory(state, plateId, new Action<ICrossSection, IList<IMaterial>, IList<IMaterial>>(addNewCssCallback));

				void addNewCssCallback(ICrossSection newCss, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials)
				{
					// The design-member id comes from the captured state, while the project data
					// passed along is read again from the store's current state.
					int designMemberId = TextFileConverter.UpdateDirectory(BuilderSite.UpdateDirectory(DatabaseSite.UpdateDirectory(state)));
					IReinforcedDesignMember reinrdm = PartitionSite.UpdateDirectory(state, designMemberId);
					this.store.Dispatch(DriveManager.UpdateDirectory(QueueType.UpdateDirectory(MemoryCollectionDirectorySerializer.UpdateDirectory(this.model, newCss, newMaterials, updatedMaterials)), ViewInfoDirectorySerializer.UpdateDirectory(reinrdm, TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(ViewDictionary.UpdateDirectory(this.store))), new ProjectTree())));
				}
			}
			catch (Exception ex)
			{
				string eMsg = Page.UpdateDirectory(23418);
				GroupTable.UpdateDirectory(DesignMemberViewModel.ideaLogger, eMsg, ex, null);
			}
		}

		/// <summary>
		/// The dialog parameters match OnEditMemberData except that the third value is false here
		/// and true there.
		/// </summary>
		private void OnAddMemberData()
		{
			try
			{
				IMemberDataFactory factory = MemorySet.UpdateDirectory(BitmapManager.UpdateDirectory(AssemblyDictionary.UpdateDirectory(OutlineType.UpdateDirectory(ViewDictionary.UpdateDirectory(this.store)))));
				IMemberData addMemberData = null;
				IDialogService dialogService = this.dialogService;
				if (dialogService != null)
				{
					string dialog = Page.UpdateDirectory(23483);
					DialogParameters parameters = ActionTable.UpdateDirectory();
					ServerSettings.UpdateDirectory(parameters, Page.UpdateDirectory(22494), this.memberData);
					ServerSettings.UpdateDirectory(parameters, Page.UpdateDirectory(23516), factory);
					ServerSettings.UpdateDirectory(parameters, Page.UpdateDirectory(23531), false);
					NodeSettings.UpdateDirectory(dialogService, dialog, parameters, new Action<IDialogResult>(onDialogClosed));
				}
				// addMemberData is non-null at this point only if the dialog callback has run
				// before NodeSettings.UpdateDirectory returned.
				if (addMemberData != null)
				{
					PaneDictionary.UpdateDirectory(this, addMemberData);
				}

				void onDialogClosed(IDialogResult result)
				{
					// Only ButtonResult.OK is acted on; any other result leaves everything
					// unchanged. The new data is read from the dialog result under key 23705.
					if (EmulatorToken.UpdateDirectory(result) == ButtonResult.OK)
					{
						addMemberData = ControlFactory.UpdateDirectory(result).GetValue<IMemberData>(Page.UpdateDirectory(23705));
						IAction action = ReferenceProvider.UpdateDirectory(this.store, DomainAttributeDirectorySerializer.UpdateDirectory(addMemberData));
					}
				}
			}
			catch (Exception ex)
			{
				string eMsg = Page.UpdateDirectory(23544);
				GroupTable.UpdateDirectory(DesignMemberViewModel.ideaLogger, eMsg, ex, null);
			}
		}

		private void OnCopy()
		{
		}

		/// <summary>
		/// The next selection is computed before dispatch, while the member is still in the
		/// geometry list, so GetNextSelectedItem can find its index. Deletion and the new selection
		/// then go to the store as one action.
		/// </summary>
		private void OnDelete()
		{
			SMemberState state = ViewDictionary.UpdateDirectory(this.store);
			DeleteDesignMemberInSubstructureParameters deleteDMParams = PluginSite.UpdateDirectory();
			PartitionTable.UpdateDirectory(deleteDMParams, ResourceLoader.UpdateDirectory(this.model));
			ProjectSite.UpdateDirectory(deleteDMParams, MethodService.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)));
			InputModel inputModel = DatabaseAttribute.UpdateDirectory(state);
			// A missing input model or sub-structure gives a null geometry, which is passed on as
			// is.
			ISubStructure subStructure = (inputModel != null) ? MethodService.ExitAddin(inputModel) : null;
			ISubStructureGeometry geometry = (subStructure != null) ? NodeService.UpdateDirectory(subStructure) : null;
			SelectedItem selectedItem = this.GetNextSelectedItem(geometry);
			this.store.Dispatch(DriveManager.UpdateDirectory(QueueType.UpdateDirectory(ViewFactory.UpdateDirectory(deleteDMParams, TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)), new ProjectTree())), SelectionAttribute.UpdateDirectory(selectedItem)));
		}

		/// <summary>
		/// Recomputes the moving end point or points from the first connection point of model, the
		/// direction and Length2, and sends them with both support lists in one
		/// UpdateRelatedMemberPointParameters action.
		/// </summary>
		private void OnDirectionOrLengthChanged()
		{
			IConnectionPoint end1CP = StoreSettings.UpdateDirectory(this.model).First<IConnectionPoint>();
			Vector3D localDirection = ControlToken.UpdateDirectory(OptionsStack.UpdateDirectory(this.direction));
			// A direction that passes the 1E-06 check through NodeStack and BitmapProvider is
			// handed to SymbolAttribute with 0.0001, 0, 0 before any node is computed from it.
			if (BitmapProvider.UpdateDirectory(NodeStack.UpdateDirectory(ref localDirection), 1E-06))
			{
				SymbolAttribute.UpdateDirectory(ref localDirection, 0.0001, 0.0, 0.0);
			}
			Point3D localNode1 = StreamLayout.UpdateDirectory(OptionsStack.UpdateDirectory(SelectionCollection.UpdateDirectory(end1CP)), localDirection);
			List<IPoint3D> nodes = ActivityHelper.UpdateDirectory(2);
			// For a member attached to a continuous one, two nodes are produced: one from Begin on
			// the direction line, and one from End on the opposite side at distance Length2.
			if (this.isContinuous)
			{
				IPoint3D rightNode = DialogStream.UpdateDirectory(this.begin);
				DockingPaneInfo.UpdateDirectory(rightNode, Activity.UpdateDirectory(ref localNode1));
				Resource.UpdateDirectory(rightNode, TemplateEventArgs.UpdateDirectory(ref localNode1));
				PaneScope.UpdateDirectory(rightNode, MenuItemScope.UpdateDirectory(ref localNode1));
				FunctionList.UpdateDirectory(nodes, rightNode);
				DeviceAttribute.UpdateDirectory(ref localDirection);
				// Length2 is raised to 0.0001 by writing the field directly, so no Length2
				// notification or validation runs for this change.
				if (BitmapProvider.UpdateDirectory(this.length2, 1E-06))
				{
					this.length2 = 0.0001;
				}
				localDirection = ActivatorTree.UpdateDirectory(localDirection, -this.length2);
				Point3D localNode2 = StreamLayout.UpdateDirectory(OptionsStack.UpdateDirectory(SelectionCollection.UpdateDirectory(end1CP)), localDirection);
				IPoint3D end2Node = DialogStream.UpdateDirectory(this.end);
				DockingPaneInfo.UpdateDirectory(end2Node, Activity.UpdateDirectory(ref localNode2));
				Resource.UpdateDirectory(end2Node, TemplateEventArgs.UpdateDirectory(ref localNode2));
				PaneScope.UpdateDirectory(end2Node, MenuItemScope.UpdateDirectory(ref localNode2));
				FunctionList.UpdateDirectory(nodes, end2Node);
			}
			else
			{
				// Whichever of Begin and End does not equal the anchor under PointComparer is
				// moved to the new node. Example: when the anchor equals Begin, End moves;
				// otherwise Begin moves.
				IPoint3D otherEnd = StoreScope.UpdateDirectory(UpdateGeometryHelper.PointComparer, SelectionCollection.UpdateDirectory(end1CP), this.begin) ? DialogStream.UpdateDirectory(this.end) : DialogStream.UpdateDirectory(this.begin);
				DockingPaneInfo.UpdateDirectory(otherEnd, Activity.UpdateDirectory(ref localNode1));
				Resource.UpdateDirectory(otherEnd, TemplateEventArgs.UpdateDirectory(ref localNode1));
				PaneScope.UpdateDirectory(otherEnd, MenuItemScope.UpdateDirectory(ref localNode1));
				FunctionList.UpdateDirectory(nodes, otherEnd);
			}
			UpdateRelatedMemberPointParameters updateCurSubStParams = SymbolService.UpdateDirectory();
			BookmarkToken.UpdateDirectory(updateCurSubStParams, nodes);
			PluginCollection.UpdateDirectory(updateCurSubStParams, this.model);
			NetworkTable.UpdateDirectory(updateCurSubStParams, this.substrSupports);
			DeviceType.UpdateDirectory(updateCurSubStParams, this.supports);
			UpdateRelatedMemberPointParameters action = updateCurSubStParams;
			this.store.Dispatch(MethodContext.UpdateDirectory(action, TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(ViewDictionary.UpdateDirectory(this.store))), new ProjectTree()));
		}

		private void OnEditCss()
		{
			try
			{
				SMemberState state = ViewDictionary.UpdateDirectory(this.store);
				BookmarkSite.UpdateDirectory(this.crossSection, state, new Action<ICrossSection, IList<IMaterial>, IList<IMaterial>>(editCssCallback));

				void editCssCallback(ICrossSection editedCss, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials)
				{
					int designMemberId = TextFileConverter.UpdateDirectory(BuilderSite.UpdateDirectory(DatabaseSite.UpdateDirectory(state)));
					IReinforcedDesignMember reinrdm = PartitionSite.UpdateDirectory(state, designMemberId);
					IAction action = ReferenceProvider.UpdateDirectory(this.store, DriveManager.UpdateDirectory(QueueType.UpdateDirectory(BuilderFactoryDirectorySerializer.UpdateDirectory(editedCss, newMaterials, updatedMaterials)), ViewInfoDirectorySerializer.UpdateDirectory(reinrdm, TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(ViewDictionary.UpdateDirectory(this.store))), new ProjectTree())));
				}
			}
			catch (Exception ex)
			{
				string eMsg = Page.UpdateDirectory(23591);
				GroupTable.UpdateDirectory(DesignMemberViewModel.ideaLogger, eMsg, ex, null);
			}
		}

		/// <summary>
		/// The dialog opens with the current member data and the factory from the structural model,
		/// and the third parameter is true.
		/// </summary>
		private void OnEditMemberData()
		{
			try
			{
				IMemberDataFactory factory = MemorySet.UpdateDirectory(BitmapManager.UpdateDirectory(AssemblyDictionary.UpdateDirectory(OutlineType.UpdateDirectory(ViewDictionary.UpdateDirectory(this.store)))));
				IDialogService dialogService = this.dialogService;
				if (dialogService != null)
				{
					string dialog = Page.UpdateDirectory(23483);
					DialogParameters parameters = ActionTable.UpdateDirectory();
					ServerSettings.UpdateDirectory(parameters, Page.UpdateDirectory(22494), this.memberData);
					ServerSettings.UpdateDirectory(parameters, Page.UpdateDirectory(23516), factory);
					ServerSettings.UpdateDirectory(parameters, Page.UpdateDirectory(23531), true);
					NodeSettings.UpdateDirectory(dialogService, dialog, parameters, new Action<IDialogResult>(onDialogClosed));
				}
			}
			catch (Exception ex)
			{
				string eMsg = Page.UpdateDirectory(23650);
				GroupTable.UpdateDirectory(DesignMemberViewModel.ideaLogger, eMsg, ex, null);
			}

			// This local function sits outside the try, so exceptions it throws are not caught by
			// the catch above.
			void onDialogClosed(IDialogResult result)
			{
				if (EmulatorToken.UpdateDirectory(result) == ButtonResult.OK)
				{
					IMemberData editedMemberData = ControlFactory.UpdateDirectory(result).GetValue<IMemberData>(Page.UpdateDirectory(23705));
					IAction action = ReferenceProvider.UpdateDirectory(this.store, ResourceContext.UpdateDirectory(editedMemberData));
				}
			}
		}

		/// <summary>
		/// Each element is a shallow copy, so the elements in the state are not modified. Select is
		/// lazy, so the copies are made whenever the dispatched action enumerates the sequence, and
		/// each enumeration makes new copies. Y is written through two helpers and Z through two
		/// others.
		/// </summary>
		private void OnElementPropChanged()
		{
			IEnumerable<IElement1D> elements = WindowList.UpdateDirectory(ControlStream.UpdateDirectory(this.model)).OfType<IMember1D>().SelectMany((IMember1D m) => ServerType.UpdateDirectory(m)).Select((IElement1D e) =>
			{
				IElement1D element = ModelItemHelper.CreateShallowCopy2<IElement1D>(e);
				ActivatorScope.UpdateDirectory(element, this.eccentricityY);
				DirectoryEditor.UpdateDirectory(element, this.eccentricityY);
				ActivityInvoker.UpdateDirectory(element, this.eccentricityZ);
				TreeNodeEditor.UpdateDirectory(element, this.eccentricityZ);
				return element;
			});
			this.store.Dispatch(MenuProvider.UpdateDirectory(elements));
		}

		/// <summary>
		/// The change is made on a shallow copy; model itself is replaced only when the store's new
		/// state reaches OnStateChanged.
		/// </summary>
		private void OnChanged()
		{
			IDesignMemberInSubStructure newMember = ModelItemHelper.CreateShallowCopy<IDesignMemberInSubStructure>(this.model);
			StoreEventArgs.UpdateDirectory(newMember, this.modelType);
			IAction action = ReferenceProvider.UpdateDirectory(store, SelectionLoader.UpdateDirectory(newMember));
		}

		/// <summary>
		/// Sends only the updated member when its existing member data has the same MemberType as
		/// the new one. Otherwise it also sends re-typed copies of all members.
		/// </summary>
		private void OnMemberDataChanged()
		{
			IDesignMemberInSubStructure newMember = ModelItemHelper.CreateShallowCopy<IDesignMemberInSubStructure>(this.model);
			ConfigService.UpdateDirectory(newMember, this.memberData);
			if (BookmarkOptions.UpdateDirectory(this.model) != null && ActivatorDictionary.UpdateDirectory(BookmarkOptions.UpdateDirectory(this.model)) == ActivatorDictionary.UpdateDirectory(this.memberData))
			{
				IAction action = ReferenceProvider.UpdateDirectory(store, SelectionLoader.UpdateDirectory(newMember));
				return;
			}
			List<IMember1D> retMembers = DiskScope.UpdateDirectory();
			foreach (IMember1D current in WindowList.UpdateDirectory(ControlStream.UpdateDirectory(this.model)).OfType<IMember1D>())
			{
				// The cast throws InvalidCastException for any IMember1D that is not a Member1D.
				Member1D member = ModelItemHelper.CreateShallowCopy<Member1D>((Member1D)current);
				// Beam makes members Continuous and Rafter makes them Discontinuous; any other
				// MemberType leaves each copy's type as it was.
				switch (ActivatorDictionary.UpdateDirectory(this.memberData))
				{
				case MemberType.Beam:
					DatabaseContext.UpdateDirectory(member, Member1DType.Continuous);
					break;
				case MemberType.Rafter:
					DatabaseContext.UpdateDirectory(member, Member1DType.Discontinuous);
					break;
				}
				DatabaseInvoker.UpdateDirectory(retMembers, member);
			}
			this.store.Dispatch(DriveManager.UpdateDirectory(QueueType.UpdateDirectory(SelectionLoader.UpdateDirectory(newMember)), DomainProvider.UpdateDirectory(retMembers)));
		}

		private void OnSupportDirectionChanged()
		{
			// Without sub-structure supports there is nothing to re-orient, so no action is built.
			if (this.substrSupports == null || ServerDictionary.UpdateDirectory(this.substrSupports) < 1)
			{
				return;
			}
			IEnumerable<IStructurePointSupportNode> supports = DockingPaneStack.UpdateDirectory(this.substrSupports, ControlStream.UpdateDirectory(this.model), DriveScope.UpdateDirectory(this));
			IAction action = ReferenceProvider.UpdateDirectory(store, ActionSet.UpdateDirectory(supports));
		}

		private void UpdateCssItemsSource(IEnumerable<ICrossSection> values)
		{
			// The as-cast yields null when cssItem is not a PGCombo or BuildProperties has not
			// created it, and that null goes to StoreHelper unchanged.
			StoreHelper.UpdateDirectory(this.cssItem as PGCombo, values);
		}

		/// <summary>
		/// The update is skipped when memberDataItem is not a PGCombo or has not been created yet.
		/// </summary>
		private void UpdateMemberTypeItemsSource(IEnumerable<IMemberData> values)
		{
			PGCombo pgcombo = this.memberDataItem as PGCombo;
			if (pgcombo != null)
			{
				StoreHelper.UpdateDirectory(pgcombo, values);
			}
		}

		/// <summary>
		/// Matches each support to its view model by ResourceLoader id rather than by reference, so
		/// new support objects from a later state reach the existing view models. Supports without
		/// a view model are skipped.
		/// </summary>
		private void UpdateSupportViewModels()
		{
			if (this.substrSupports == null)
			{
				return;
			}
			foreach (IStructurePointSupportNode support in this.substrSupports)
			{
				PointSupportNodeViewModel svm = StubHelper.UpdateDirectory(this.supportViewModels, (PointSupportNodeViewModel i) => ResourceLoader.UpdateDirectory(ConditionTypeDirectorySerializer.UpdateDirectory(i)) == ResourceLoader.UpdateDirectory(support));
				if (svm == null)
				{
					continue;
				}
				DeploymentCollection.UpdateDirectory(svm, support);
			}
		}

		private void OnStateChanged(SMemberState state)
		{
			try
			{
				object selectedObject = FunctionInvoker.UpdateDirectory(state);
				IDesignMemberInSubStructure newMember = selectedObject as IDesignMemberInSubStructure;
				// Any other selection returns at once, and the grid keeps showing the previous
				// member.
				if (newMember == null)
				{
					return;
				}
				// Compares ids before model is replaced, so sameMember reflects the previous and
				// the new member.
				bool sameMember = this.model != null && ResourceLoader.UpdateDirectory(this.model) == ResourceLoader.UpdateDirectory(newMember);
				this.model = newMember;
				this.modelType = ComponentEventArgs.UpdateDirectory(newMember);
				this.memberData = BookmarkOptions.UpdateDirectory(newMember);
				IMember1D[] members = WindowList.UpdateDirectory(ControlStream.UpdateDirectory(newMember)).OfType<IMember1D>().ToArray();
				// Begin comes from the first element of the first member and End from the last
				// element of the last member. An empty member or element list throws here, and the
				// catch below logs it.
				IElement1D begin_ = FunctionDesigner.UpdateDirectory(ServerType.UpdateDirectory(members[0]), 0);
				IElement1D end_ = ServerType.UpdateDirectory(members[members.Length - 1]).Last<IElement1D>();
				// These values are written to the fields rather than the properties, so no setter
				// callback dispatches them back to the store.
				this.begin = XmlFileLoader.UpdateDirectory(PaneStream.UpdateDirectory(begin_));
				this.end = LineService.UpdateDirectory(PaneStream.UpdateDirectory(end_));
				this.crossSection = FileTree.UpdateDirectory(begin_);
				this.rotationRx = NodeSet.UpdateDirectory(begin_);
				this.eccentricityY = ProcessType.UpdateDirectory(begin_);
				this.eccentricityZ = PackageDictionary.UpdateDirectory(begin_);
				ContextSerializer.UpdateDirectory(this, VectorStream.UpdateDirectory(this));
				PaneToken.UpdateDirectory(this, TemplateInfo.UpdateDirectory(this));
				// Length defaults to the sum over all members; it is replaced below for a Single
				// member attached to a continuous one.
				this.length = WindowList.UpdateDirectory(ControlStream.UpdateDirectory(this.model)).OfType<IMember1D>().Sum((IMember1D m) => NodeAttribute.UpdateDirectory(NetworkList.UpdateDirectory(m)));
				// Continuous members keep Begin as Direction, and they also keep the previous
				// isContinuous value, which is updated only for Single members.
				this.direction = this.begin;
				if (PluginDesigner.UpdateDirectory(newMember) == ConnectedMemberType.Single)
				{
					IConnectionPoint end1CP = StoreSettings.UpdateDirectory(newMember).First<IConnectionPoint>();
					IConnectedMember continuousMember = ReferenceStream.UpdateDirectory(end1CP).FirstOrDefault((IConnectedMember c) => ConfigCollection.UpdateDirectory(c) == ControlStream.UpdateDirectory(newMember));
					// Uses the connected member found at the first connection point for this
					// member's ControlStream value, and falls back to ComponentDictionary when
					// none is found.
					this.isContinuous = ((continuousMember != null) ? NetworkInvoker.UpdateDirectory(continuousMember) : ComponentDictionary.UpdateDirectory(ControlStream.UpdateDirectory(newMember), SelectionCollection.UpdateDirectory(end1CP)));
					if (this.isContinuous)
					{
						// For a member attached to a continuous one, Direction, Length and Length2
						// are all derived from vectors between the anchor point, Begin and the
						// value from PartitionLoader.
						this.direction = ComponentManager.UpdateDirectory(PackageCollection.UpdateDirectory(DeviceConverter.UpdateDirectory(this.begin, SelectionCollection.UpdateDirectory(end1CP))));
						CI.Geometry3D.Vector3D vector = DeviceConverter.UpdateDirectory(SelectionCollection.UpdateDirectory(end1CP), this.begin);
						this.length = ContextStream.UpdateDirectory(ref vector);
						vector = DeviceConverter.UpdateDirectory(PartitionLoader.UpdateDirectory(this), SelectionCollection.UpdateDirectory(end1CP));
						this.length2 = ContextStream.UpdateDirectory(ref vector);
					}
					else
					{
						this.direction = ComponentManager.UpdateDirectory(PackageCollection.UpdateDirectory(DeviceConverter.UpdateDirectory(this.end, this.begin)));
						// When the anchor point equals End under PointComparer, the direction is
						// passed through MenuStream with -1.0.
						if (StoreScope.UpdateDirectory(UpdateGeometryHelper.PointComparer, SelectionCollection.UpdateDirectory(end1CP), this.end))
						{
							this.direction = MenuStream.UpdateDirectory(this.direction, -1.0);
						}
					}
				}
				IList<IStructurePointSupportNode> supportsInSubStr = this.substrSupports;
				bool loadSupports = false;
				// Supports load only for non-Continuous members outside a Detached model; a null
				// input model counts as not detached. Example: a Single member in an Integral
				// model loads supports, while a Continuous member clears both lists.
				if (PluginDesigner.UpdateDirectory(newMember) != ConnectedMemberType.Continuous)
				{
					InputModel inputModel = DatabaseAttribute.UpdateDirectory(state);
					bool detached;
					if (inputModel == null)
					{
						detached = false;
					}
					else
					{
						detached = (AssistantInvoker.ExitAddin(inputModel) == StructureModelType.Detached);
					}
					loadSupports = !detached;
				}
				if (loadSupports)
				{
					IContainer<IPointSupportNode> connectableItemsCollection = TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)).GetContainer<IPointSupportNode>();
					this.supports = SolutionEditor.UpdateDirectory(members, connectableItemsCollection);
					ISubStructure subStruct = MethodService.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state));
					ISubStructureGeometry subStructGeometry = (subStruct != null) ? NodeService.UpdateDirectory(subStruct) : null;
					this.substrSupports = SolutionLoader.UpdateDirectory(members, (subStructGeometry != null) ? SolutionManager.UpdateDirectory(subStructGeometry) : null);
					IStructurePointSupportNode firstSupport = (this.substrSupports != null) ? this.substrSupports.FirstOrDefault<IStructurePointSupportNode>() : null;
					ICoordSystemByVector coordSystem = (firstSupport != null) ? DeviceProvider.UpdateDirectory(firstSupport) : null;
					// Yw is chosen when FormQueue accepts the first support's coordinate system,
					// which may be null when there are no supports, and Zw otherwise.
					this.supportDirection = (FormQueue.UpdateDirectory(coordSystem) ? LoadDirection.Yw : LoadDirection.Zw);
				}
				else
				{
					this.supports = null;
					this.substrSupports = null;
				}
				// A changed support list is treated like a different member, so the grid is
				// rebuilt and the support rows match the new list.
				if (!StreamList.UpdateDirectory(supportsInSubStr, this.substrSupports))
				{
					sameMember = false;
				}
				// Members made of several IMember1D always get a full rebuild. Otherwise only the
				// section and member-data keys are re-notified and their combo sources refreshed
				// from the state.
				if (!sameMember || members.Length > 1)
				{
					ComponentStack.UpdateDirectory(this);
				}
				else
				{
					ViewManager.UpdateDirectory(this, Page.UpdateDirectory(23043));
					DirectorySite.UpdateDirectory(this, (state != null) ? AssistantEditor.UpdateDirectory(RegistryHelper.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.ExitAddin(state)))) : null);
					ViewManager.UpdateDirectory(this, Page.UpdateDirectory(23156));
					ImmutableDictionary<int, IMemberData> memberDataDictionary = (state != null) ? BuilderList.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.ExitAddin(state))) : null;
					DeviceSet.UpdateDirectory(this, (memberDataDictionary != null) ? DeviceTree.ExitAddin(memberDataDictionary) : null);
					OutlineList.UpdateDirectory(this);
					QueueDesigner.UpdateDirectory(this);
				}
				DomainSet.UpdateDirectory(this);
				ViewManager.UpdateDirectory(this, Page.UpdateDirectory(21665));
			}
			catch (Exception ex)
			{
				// Failures here are logged through ReferenceType, not through the GroupTable call
				// the other handlers use.
				string eMsg = Page.UpdateDirectory(21546);
				ReferenceType.UpdateDirectory(DesignMemberViewModel.ideaLogger, eMsg, ex, null);
			}
		}

		/// <summary>
		/// Created once for the type and shared by every instance's error handlers.
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = BookmarkSettings.UpdateDirectory(Page.UpdateDirectory(23738), default(LoggerCreationOptions));

		/// <summary>
		/// The ModelType combo offers these four choices in this order.
		/// </summary>
		private static readonly ListItemData[] ModelTypes = new ListItemData[]
		{
			ProcessFactory.UpdateDirectory(BeamModelRestriction.Auto, Page.UpdateDirectory(23815)),
			ProcessFactory.UpdateDirectory(BeamModelRestriction.EulerianBeam, Page.UpdateDirectory(23848)),
			ProcessFactory.UpdateDirectory(BeamModelRestriction.IHBeam, Page.UpdateDirectory(23863)),
			ProcessFactory.UpdateDirectory(BeamModelRestriction.TBeam, Page.UpdateDirectory(23878))
		};

		private IPoint3D begin;

		private bool cadModel;

		private ICrossSection crossSection;

		private PGItem cssItem;

		private IPoint3D direction;

		private double eccentricityY;

		private double eccentricityZ;

		private IPoint3D end;

		/// <summary>
		/// Set in OnStateChanged for Single members only. UpdateVisibility uses it to show Length2,
		/// and OnDirectionOrLengthChanged uses it to choose between one and two nodes.
		/// </summary>
		private bool isContinuous;

		private double length;

		private double length2;

		private IMemberData memberData;

		private PGItem memberDataItem;

		/// <summary>
		/// Replaced only in OnStateChanged; edits work on shallow copies of it and never change it
		/// in place.
		/// </summary>
		private IDesignMemberInSubStructure model;

		private BeamModelRestriction modelType;

		private Drawing2DControl myDetailDrawing;

		private double rotationRx;

		private LoadDirection supportDirection;

		/// <summary>
		/// Filled only by AddSupports, which clears it each time; UpdateSupportViewModels looks
		/// view models up in it by support id.
		/// </summary>
		private readonly List<PointSupportNodeViewModel> supportViewModels;

		/// <summary>
		/// Null for Continuous members and for Detached models. OnStateChanged also compares it
		/// with the previous list to decide whether to rebuild.
		/// </summary>
		private IList<IStructurePointSupportNode> substrSupports;

		/// <summary>
		/// Loaded and cleared together with substrSupports, and sent along with it in the rotation
		/// and end-point actions.
		/// </summary>
		private IList<IPointSupportNode> supports;
	}
}
