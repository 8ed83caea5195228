/*
 * Edits the SIA-specific general attributes of a concrete member and sets which inputs are visible
 * or enabled. The member data comes from a ConcreteMemberDataBaseVM in the DataContext, but when
 * the Model property is set, the MemberData of that object is used instead in most lookups.
 * Changes of DataContext, Model or ContainerStorage all lead into UpdateControls. It re-evaluates
 * member-type editability, the reduction options, relative humidity and the creep inputs, then
 * refreshes the member-type combo bindings. Combo selections raise MemberTypeChanged or resize the
 * creep row, and exposure-class edits reported by child controls re-filter the concrete materials
 * applied to the member's sections.
 */
using GALVENO.UI.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.EC2;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.StructModel.Structure;
using GALVENO.UI.StructModel.Libraries.Material.Filter;


namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	/// <summary>
	/// Control for display and edit general attributes of concrete member
	/// </summary>
	public partial class ConcreteMemberDataSIAControl : ObjectPresentationControl
	{
		#region Constructor

		/// <summary>
		/// Wires the refresh triggers. AddHandler on the routed ModelItemChangedEvent catches the
		/// event as it is raised from elements inside this control, so exposure-class edits in
		/// nested inputs reach OnExposureClassesChanged.
		/// </summary>
		public ConcreteMemberDataSIAControl()
		{
			InitializeComponent();
			DataContextChanged    += OnDataContextChanged;
			comboCreep.SelectionChanged        += ItemChange;
			comboMemberType.SelectionChanged   += ItemMemberChange;
			AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(OnExposureClassesChanged));
		}
				
		#endregion

		#region Model

		/// <summary>
		/// Model Dependency property
		/// </summary>
		public static readonly DependencyProperty ModelProperty = DependencyProperty.Register
			(nameof(Model), typeof (object), typeof (ConcreteMemberDataSIAControl), new PropertyMetadata(null,OnModelChanged));

		/// <summary>
		/// Optional override of the DataContext. When non-null it is cast to
		/// ConcreteMemberDataBaseVM by every reader, and assigning a different reference triggers
		/// UpdateControls through OnModelChanged.
		/// </summary>
		public object Model
		{
			get { return GetValue(ModelProperty); }
			set { SetValue(ModelProperty, value); }
		}

		/// <summary>
		/// Recomputed on each read, so refreshing the ItemsSource binding in UpdateControls picks
		/// up the current list. The member data passed to the helper follows the
		/// Model-over-DataContext precedence and stays null when the DataContext is not a
		/// ConcreteMemberDataBaseVM.
		/// </summary>
		public System.Collections.IEnumerable MemberTypeItems
		{
			get
			{
				IConcreteMemberDataSIA memberData = null;
				ConcreteMemberDataBaseVM vm = DataContext as ConcreteMemberDataBaseVM;
				if (vm != null)
				{
					memberData = vm.MemberData as IConcreteMemberDataSIA;

					if (Model != null)
					{
						memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataSIA;
					}

				}

				return ConcreteMemberDataHelper.MemberTypeItems(ContainerStorage, memberData);
			}
		}

		#endregion
		//---------------------------
		protected override void OnContainerStorageChange()
		{
			// UpdateControls returns early while ContainerStorage is null, so a storage assigned
			// after the DataContext needs this second refresh.
			UpdateControls();

		}

		//---------------------------
		#region EventHandlers

		/// <summary>
		/// OnDataContextChanged data update
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			ConcreteMemberDataSIAControl member = (sender as ConcreteMemberDataSIAControl);
			member.UpdateControls();
		}
		
		/// <summary>
		/// UpdateControls instead of Value
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		static void OnModelChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			ConcreteMemberDataSIAControl member = (sender as ConcreteMemberDataSIAControl);
			// Compares references, so assigning the same object again does not refresh the
			// controls.
			if (e.NewValue != e.OldValue)
			{
				member.UpdateControls();
			}
		}

		#endregion

		private void UpdateControls()
		{
			// The steps below need both the storage and the view model; without either, no control
			// is changed.
			if (ContainerStorage == null || DataContext == null)
				return;

			var sections       = ContainerStorage.GetContainer<ISingleCheckSection>();
			var checkMembers   = ContainerStorage.GetContainer<ICheckMember>();
			var memberData     = (DataContext as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataSIA;
			if (Model != null)
			{
				memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataSIA;
			}
			// The helper decides editability from the storage and the member data, and the result
			// applies to both the member-type combo and the slab type input.
			bool editable      = ConcreteMemberDataHelper.EnableMemberType(ContainerStorage, memberData);
			comboMemberType.IsEnabled = editable;
			SlabType.IsEnabled        = editable;

			ReductionVisibility();

			RelativeHumiditySetting();

			

			//Visibility of controls Creep
			ConcreteMemberDataBaseVM vmm = DataContext as ConcreteMemberDataBaseVM;
			// The creep inputs are collapsed when the modeler reports SIA_EC2_Detailed; with no
			// modeler, or without that functionality, their visibility is left as it is.
			if (vmm.RcsModeler != null)
			{
				if (vmm.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.SIA_EC2_Detailed))
				{
					Prop3.Visibility = Visibility.Collapsed;
					CreepCoeffInfinityValue.Visibility = Visibility.Collapsed;
					comboCreep.Visibility = Visibility.Collapsed;
					Line3.Visibility = Visibility.Collapsed;
					Line2.Visibility = Visibility.Collapsed;
				}
			}

			

			object structModelInstance;

			// Reads the entry under key 1007 from the shared data dictionary. When it is present
			// and greater than zero, a member whose two-way slab type is SlabWithTransverseReinf
			// gets the slab type input disabled even if the helper allowed editing, because this
			// runs after the editable flag was applied.
			CI.Common.DE.Instance.Data.TryGetValue(1007, out structModelInstance);
			if (structModelInstance != null && (uint)structModelInstance > 0)
			{
				if (memberData.TwoWaySlabType==GALVENO.StructModel.Structure.TwoWaySlabType.SlabWithTransverseReinf)
				SlabType.IsEnabled = false;
			}

			// Refresh combo preview
			BindingExpression be = comboMemberType.GetBindingExpression(ItemsControl.ItemsSourceProperty);
			if (be != null)
				be.UpdateTarget();
			be = comboMemberType.GetBindingExpression(Selector.SelectedValueProperty);
			if (be != null)
				be.UpdateTarget();
		}

		/// <summary>
		/// The humidity input is enabled whenever there is no modeler or the modeler reports
		/// SIA_EC2. Otherwise it is disabled only if some staged section belongs to a check member
		/// whose concrete attribute equals this member data and the modeler reports
		/// Simplified_SIA_EC2_without_Nonlinear_creep. Every other case enables it.
		/// </summary>
		private void RelativeHumiditySetting()
		{
			var vm = DataContext as ConcreteMemberDataBaseVM;
			if (vm != null)
			{
				if (vm.RcsModeler == null || (vm.RcsModeler != null && vm.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.SIA_EC2)))
				{
					RelativeHumidityText.IsEnabled = true;
					return;
				}

				var memberData = vm.MemberData as IConcreteMemberDataSIA;

				if (Model != null)
				{
					memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataSIA;
				}

				// Matching calls Equals on the member data, so memberData must be non-null when
				// this query is enumerated.
				var checkMembers = ContainerStorage.GetContainer<ICheckMember>().Where(ch => memberData.Equals(ch.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataSIA));
				var sections = ContainerStorage.GetContainer<ISingleCheckSection>()
					.Where(sec => checkMembers.Contains(sec.CheckMember) && sec is StagedSection).FirstOrDefault();

				if (sections != null)
				{
					if (vm.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Simplified_SIA_EC2_without_Nonlinear_creep))
					{
						RelativeHumidityText.IsEnabled = false;
						return;
					}
				}

				RelativeHumidityText.IsEnabled = true;

			}
		}

		/// <summary>
		/// Returns a tooltip only when no staged section belongs to a check member sharing this
		/// member data. The text then depends on CreepCoeffInfinityValue of the DataContext's
		/// member data, not the Model's: Calculated gives the SIA calculated text, and any other
		/// value gives the user text. In every other case, including missing storage or view model,
		/// it is empty.
		/// </summary>
		public string CreepCoefficientToolTip
		{
			get
			{
				if (ContainerStorage != null && DataContext != null)
				{
					var vm = DataContext as ConcreteMemberDataBaseVM;
					if (vm != null)
					{
						var vmMemberData = vm.MemberData as IConcreteMemberDataSIA;
						var memberData = vmMemberData;

						if (Model != null)
						{
							memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataSIA;
						}

						var neighborMembers = ContainerStorage.GetContainer<ICheckMember>().Where(ch => memberData.Equals(ch.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataSIA));
						var sections = ContainerStorage.GetContainer<ISingleCheckSection>().Where(sec => neighborMembers.Contains(sec.CheckMember) && sec is StagedSection).FirstOrDefault();
						if (sections == null)
						{
							if (vmMemberData.CreepCoeffInfinityValue == InputValue.Calculated)
							{
								return Properties.Resources.CreepCoefficientSIACalculatedToolTip;
							}
							return Properties.Resources.CreepCoefficientUserToolTip;
						}
					}
				}

				return string.Empty;
			}
		}
		/// <summary>
		/// Shows or hides the four reduction option groups together, each made of a label, a
		/// checkbox and a separator line. The decision reads only the DataContext's member data.
		/// </summary>
		private void ReductionVisibility()
		{
			var vm = DataContext as ConcreteMemberDataBaseVM;
			if (vm != null)
			{
				var reductionVisibility = Visibility.Collapsed;

				var member = vm.MemberData;


				if (vm.MemberData != null)
				{
					if (vm.MemberData.MemberType == GALVENO.StructModel.Structure.MemberType.Beam || vm.MemberData.MemberType == GALVENO.StructModel.Structure.MemberType.Slab)
					{
						//check - serviceability checks enabled  Crack width check disabled
						object structModelInstance;
						// Each flag stays zero when its key is absent, which keeps the options
						// hidden. Example: keys 1019, 1033, 1037 and 1041 hold 1 but 1046 is
						// missing, so crackingInSlabOrWallsDisabled stays 0 and the condition
						// below fails.
						uint scsEnabled         = 0;
						uint crackWidthDisabled = 0;
						uint deformationEnabled = 0;
						uint deflectionEnabled = 0;
						uint crackingInSlabOrWallsDisabled = 0;

						CI.Common.DE.Instance.Data.TryGetValue(1019, out structModelInstance);
						if (structModelInstance != null)
						{
							scsEnabled = (uint)structModelInstance;
						}
						CI.Common.DE.Instance.Data.TryGetValue(1033, out structModelInstance);
						if (structModelInstance != null)
						{
							crackWidthDisabled = (uint)structModelInstance;
						}
						CI.Common.DE.Instance.Data.TryGetValue(1037, out structModelInstance);
						if (structModelInstance != null)
						{
							deformationEnabled = (uint)structModelInstance;
						}
						CI.Common.DE.Instance.Data.TryGetValue(1041, out structModelInstance);
						if (structModelInstance != null)
						{
							deflectionEnabled = (uint)structModelInstance;
						}
						CI.Common.DE.Instance.Data.TryGetValue(1046, out structModelInstance);
						if (structModelInstance != null)
						{
							crackingInSlabOrWallsDisabled = (uint)structModelInstance;
						}

						if (scsEnabled > 0 && crackWidthDisabled > 0 && deformationEnabled > 0 && deflectionEnabled > 0 && crackingInSlabOrWallsDisabled > 0)
						{
							// With all five flags above zero, the options show when there is no
							// modeler, when it reports SIA_EC2, or when it lacks SIA_EC2_Detailed.
							// Example: a modeler reporting only SIA_EC2_Detailed hides them, while
							// one reporting both SIA_EC2 and SIA_EC2_Detailed shows them.
							if (vm.RcsModeler == null || (vm.RcsModeler != null && (vm.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.SIA_EC2) || !vm.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.SIA_EC2_Detailed))))
							{
								reductionVisibility = Visibility.Visible;
							}
						}
					}
				}

				MomentRedistribution.Visibility = reductionVisibility;
				CheckBoxMomentRedistribution.Visibility = reductionVisibility;
				LineMomentRedistribution.Visibility = reductionVisibility;

				MomentReduction.Visibility = reductionVisibility;
				CheckBoxMomentReduction.Visibility = reductionVisibility;
				LineMomentReduction.Visibility = reductionVisibility;

				ShearForceReduction.Visibility = reductionVisibility;
				CheckBoxShearForceReduction.Visibility = reductionVisibility;
				LineShearForceReduction.Visibility = reductionVisibility;

				ShearCheckLimitation.Visibility = reductionVisibility;
				CheckBoxShearCheckLimitation.Visibility = reductionVisibility;
				LineShearCheckLimitation.Visibility = reductionVisibility;
			}
		}

		private void ItemMemberChange(object sender, SelectionChangedEventArgs e)
		{
			if (sender is ComboBox)
			{
				// Copying the event to a local keeps the null check and the invocation on the same
				// delegate even if a handler unsubscribes in between.
				var MemberTypeChange = MemberTypeChanged;
				// Beam is passed to listeners when the selection was cleared and no item was
				// added.
				MemberType newType = GALVENO.StructModel.Structure.MemberType.Beam;

				if (e.AddedItems.Count > 0)
				{
					newType = (GALVENO.StructModel.Structure.MemberType)(e.AddedItems[0] as ValueDescriptionPair).Key;

				}

				if (MemberTypeChange != null)
				{
					MemberTypeChange(sender, newType);
				}

				// The reduction options depend on Beam or Slab, so they are re-evaluated after the
				// listeners have run. This reads the view model's member data, not the newly
				// selected item.
				ReductionVisibility();
			}
		}


		public delegate void MemberTypeChangedEvent(object sender, MemberType newType);

		public event MemberTypeChangedEvent MemberTypeChanged;


		void OnExposureClassesChanged(object sender, ModelItemChangedEventArgs e)
		{
			// Only changes whose binding source is ExposureClassesDataSIA trigger the material
			// update; other model item changes are ignored.
			if (e.BindingExpression.DataItem is ExposureClassesDataSIA)
				UpdateSectionsMaterial((ExposureClassesDataSIA) e.BindingExpression.DataItem);
		}

		void UpdateSectionsMaterial(ExposureClassesDataSIA exposureData)
		{
			if (ContainerStorage == null || DataContext == null)
				return;

			var memberData = (DataContext as ConcreteMemberDataBaseVM).MemberData as ConcreteMemberDataSIA;

			if (Model != null)
			{
				memberData = (Model as ConcreteMemberDataBaseVM).MemberData as ConcreteMemberDataSIA;
			}

			// Raises a change notification for ExposureClasses so bindings on the member data
			// re-read it before the section materials are updated.
			memberData.NotifyPropertyChanged(nameof(ConcreteMemberDataSIA.ExposureClasses));

			var sections = new System.Collections.Generic.List<ISingleCheckSection>();
			MaterialSIAConcreteFilter matFilter = new MaterialSIAConcreteFilter();
			// The filter is given the value returned by MaxExposureClass. Calling its Convert
			// directly applies it to all materials in storage outside a binding, and the result is
			// cast to a list of IMatConcrete for the helper.
			matFilter.ExposureClass = exposureData.MaxExposureClass();

			var concretes = (System.Collections.Generic.List<GALVENO.StructModel.Libraries.Material.IMatConcrete>)matFilter.Convert(ContainerStorage.GetContainer<GALVENO.StructModel.Libraries.Material.IMaterial>().GetElements().Values, typeof(System.Collections.IEnumerable), null, null);
			ConcreteMemberDataHelper.UpdateSectionsMaterial(ContainerStorage, memberData, concretes);
		}

		private void comboMemberType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Acts only for a DataModelComboBox sender, and updates the calculation setup for the
			// member type currently stored in the DataContext's member data.
			if (sender is DataModelComboBox)
			{
				ConcreteMemberDataBaseVM vmm = DataContext as ConcreteMemberDataBaseVM;
				if (vmm != null)
				{
					var data = vmm.MemberData as IConcreteMemberDataSIA;
					if (data != null)
					{
						data.CalculationSetup.UpdateSettingAccMember(data.MemberType);
					}
				}
			}
		}

		

		private void ItemChange(object sender, SelectionChangedEventArgs e)
		{
			if (sender is ComboBox)
			{
				if (e.AddedItems.Count > 0)
				{
					// Choosing InputValue.User expands row4 to Auto height so the user-value row
					// shows; any other choice collapses it to zero height.
					if ((e.AddedItems[0] as ValueDescriptionPair).Key.Equals(InputValue.User))
					{
						GridLengthConverter gridLengthConverter = new GridLengthConverter();
						GridLength gl = (GridLength)gridLengthConverter.ConvertFromString("Auto");
						row4.Height = gl;
					}
					else
					{
						row4.Height = new GridLength(0);
					}
					// The tooltips are reassigned here because CreepCoefficientToolTip depends on
					// the creep coefficient input mode.
					Prop3.ToolTip = CreepCoefficientToolTip;
					Prop4.ToolTip = CreepCoefficientToolTip;

				}

			}
		}

		private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
		{
			var container = ContainerStorage;
		}
	}
}
