/*
 * Drives a WPF property-grid editor for Eurocode 2 concrete member data by showing, hiding and
 * enabling its rows from the project data, the member data and the functions the analysis modeler
 * reports. The member data comes from the DataContext view model, but when the Model property
 * holds a view model, that one's member data is used instead. UpdateControls is the central
 * refresh and runs when the container storage, the DataContext or the Model changes. Combo box
 * handlers toggle the creep value row, raise MemberTypeChanged and recompute fatigue rows. An
 * exposure class change re-filters the library concretes and passes them to the sections of the
 * member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.StructModel.Libraries.Material.Filter;
using GALVENO.Services.MemberData.Concrete;
using CI.Math;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Concrete.SingleCheckProject;
using CI.ProjectData;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using CI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	/// <summary>
	/// Interaction logic for ConcreteMemberDataEc2Control.xaml
	/// </summary>
	public partial class ConcreteMemberDataEc2Control : ObjectPresentationControl
	{
		/// <summary> 
		/// new member type value set as a callback paramater
		/// </summary> 
		public delegate void MemberTypeChangedEvent(object sender, MemberType newType, TwoWaySlabType newTwoWayType
			);

		/// <summary>
		///  Caused when member type value was changed
		/// </summary>
		public event MemberTypeChangedEvent MemberTypeChanged;

		/// <summary>
		/// Registered with OnModelChanged so that assigning a different object re-runs
		/// UpdateControls; the default is null, which leaves the DataContext member data in effect.
		/// </summary>
		public static readonly System.Windows.DependencyProperty ModelProperty =

			System.Windows.DependencyProperty.Register("Model", typeof(object), typeof(ConcreteMemberDataEc2Control),
					new PropertyMetadata(null, OnModelChanged));
		/// <summary>
		/// Typed as object, but every reader casts it to ConcreteMemberDataBaseVM and takes its
		/// MemberData in place of the DataContext's.
		/// </summary>
		public object Model
		{
			get { return this.GetValue(ModelProperty); }
			set { SetValue(ModelProperty, value); }
		}

		/// <summary>
		/// Gets available combobox member type items.
		/// </summary>
		public IEnumerable MemberTypeItems
		{
			get
			{
                // Stays null when the DataContext is not a ConcreteMemberDataBaseVM, and in that
                // case null is what the helper receives.
                IConcreteMemberDataEc2 memberEc2 = null;

                ConcreteMemberDataBaseVM vm = this.DataContext as ConcreteMemberDataBaseVM;
                if (vm != null)
                {
                    memberEc2 = vm.MemberData as IConcreteMemberDataEc2;
                    // Model takes precedence over the DataContext whenever it is set.
                    if (Model != null)
                        memberEc2 = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataEc2;
                }


                // The item list is built on every read; UpdateControls refreshes the member type
                // combo's bindings so they read it again.
                return ConcreteMemberDataHelper.MemberTypeItems(ContainerStorage, memberEc2);
			}
		}



		/// <summary>
		/// Picks one of four resource strings from two facts: whether any StagedSection belongs to
		/// a check member whose concrete member data equals the current member data, and whether
		/// the creep coefficient is Calculated. For example, staged and Calculated gives the
		/// calculated prestress tip, while not staged with a user value gives the plain user tip.
		/// It returns an empty string when the storage or DataContext is missing or the DataContext
		/// is not the expected view model.
		/// </summary>
		public string CreepCoefficientToolTip
		{
			get
			{
				if (this.ContainerStorage != null && this.DataContext != null)
				{
					ConcreteMemberDataBaseVM vm = this.DataContext as ConcreteMemberDataBaseVM;
					if (vm != null)
					{
						IConcreteMemberDataEc2 vmMemberData = vm.MemberData as IConcreteMemberDataEc2;
						IConcreteMemberDataEc2 memberData = vmMemberData;
                        if (Model != null)
                            memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataEc2;

                        // Deferred query: it is enumerated again inside the Contains test for each
                        // section below, so member matching happens per section.
                        var members =
                        from ch in this.ContainerStorage.GetContainer<ICheckMember>()
                        where memberData.Equals(ch.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2)
                        select ch;
						var stagedSec = (from sec in this.ContainerStorage.GetContainer<ISingleCheckSection>()
														 where members.Contains(sec.CheckMember) && sec is GALVENO.Concrete.SingleCheckProject.StagedSection
														 select sec).FirstOrDefault();
						if (stagedSec != null)
						{
							// The Calculated test reads the DataContext member data, while the
							// section match above may use the Model member data.
							if (vmMemberData.CreepCoeffInfinityValue == InputValue.Calculated)
							{
								return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CreepCoefficientCalculatedPrestressToolTip;
							}
							return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CreepCoefficientUserPrestressToolTip;
						}
						if (vmMemberData.CreepCoeffInfinityValue == InputValue.Calculated)
						{
							//calculate
							return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CreepCoefficientCalculatedToolTip;
						}
						return GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CreepCoefficientUserToolTip;
					}

				}
				return string.Empty;
			}
		}

		public ConcreteMemberDataEc2Control()
		{
			InitializeComponent();
			// The DataContext can change after construction, so the grid state is recomputed each
			// time.
			this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
			// Add some event handlers.

			ComboBoxCreepCoefficient.SelectionChanged += new SelectionChangedEventHandler(ComboBoxItemChange);
			// Creep and member type combos get handlers in code; other handlers in this class have
			// no wiring here.
			ComboBoxMemberType.SelectionChanged += new SelectionChangedEventHandler(ComboBoxItemMemberChange);
			// Добавляем обработчик на изменение значений.
			this.AddHandler(
				WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(OnExposureClassesChanged));

		}

		/// <summary>
		/// Most visibility rules read containers from the storage, so a new storage needs a full
		/// refresh.
		/// </summary>
		protected override void OnContainerStorageChange()
		{
			UpdateControls();
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			ConcreteMemberDataEc2Control control = sender as ConcreteMemberDataEc2Control;
			// The cast is assumed to succeed because the handler is only attached to this
			// control's own DataContextChanged.
			control.UpdateControls();
		}
		/// <summary>
		/// Raised when model value changed.
		/// </summary>
		private static void OnModelChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			ConcreteMemberDataEc2Control control = sender as ConcreteMemberDataEc2Control;
			// Reference comparison, so assigning an equal but distinct object still triggers a
			// refresh.
			if (e.NewValue != e.OldValue)
			{
				control.UpdateControls();
			}
		}

		/// <summary>
		/// Recomputes every row's visibility and enablement in a fixed order; later steps may
		/// override earlier ones, such as the slab combo enable flag.
		/// </summary>
		private void UpdateControls()
		{
			// Without storage or DataContext, nothing is changed and the grid keeps its previous
			// state.
			if (this.ContainerStorage == null || this.DataContext == null)
				return;

			var storage = this.ContainerStorage.GetContainer<ISingleCheckSection>();
			var members =
				from ch in this.ContainerStorage.GetContainer<ICheckMember>()
				select ch;

			ConcreteMemberDataBaseVM vm = this.DataContext as ConcreteMemberDataBaseVM;
			if (vm == null)
				return;
			IConcreteMemberDataEc2 memberData = vm.MemberData as IConcreteMemberDataEc2;
            if (Model != null)
                memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataEc2;

            // One flag governs both the member type and the slab type combos.
            bool isEnableMemberType = ConcreteMemberDataHelper.EnableMemberType(this.ContainerStorage, memberData);
			ComboBoxMemberType.IsEnabled = isEnableMemberType;
			ComboBoxSlabType.IsEnabled = isEnableMemberType;

			// Slab type row shows only for two-way slab member types, and the member type row only
			// for beam types.
			SlabTypeRow.IsVisible = MemberTypeAttributeHelper.IsSubset(memberData.MemberType, GALVENO.StructModel.Structure.MemberType.AllTwoWaySlabTypes);
			MemberTypeRow.IsVisible = MemberTypeAttributeHelper.IsSubset(memberData.MemberType, GALVENO.StructModel.Structure.MemberType.AllBeamTypes);

			IProjectData projectData = this.ContainerStorage.GetContainer<IProjectData>().FirstOrDefault();
			IProjectDataEc projectDataEc = projectData != null ? projectData.CodeDependentData as IProjectDataEc : null;
			IProjectDataConcreteEc2 projectDataConcreteEc = this.ContainerStorage.GetContainer<IProjectDataConcrete>().OfType<IProjectDataConcreteEc2>().FirstOrDefault();
			// Fatigue rows are updated only when both the code-dependent project data and the EC2
			// concrete project data exist; otherwise they keep their earlier visibility.
			if(projectDataEc != null && projectDataConcreteEc != null)
            {
				bool fatigueCheck = projectDataEc.FatigueCheck;
				bool EN1992_2 = projectDataConcreteEc.CodeEN1992_2;
				bool NN = projectDataEc.FatigueAnnexNN;
				this.FatigueVisibility(fatigueCheck, EN1992_2, NN, memberData.TypeOfBridge);
			}

			// These three helpers each read the DataContext again and set their own rows
			// independently.
			ReductionVisibility();
			RelativeHumiditySetting();
			ProtectionLevelVisibility();

			ConcreteMemberDataBaseVM conMemVM = this.DataContext as ConcreteMemberDataBaseVM;
			if(conMemVM.RcsModeler != null)
            {
				// With post-processed results, the creep coefficient property, its combo and its
				// value are collapsed regardless of the input mode.
				if(conMemVM.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.PostProcessedResults))
                {
					Prop3.Visibility = Visibility.Collapsed;
					CreepCoeffInfinityValue.Visibility = Visibility.Collapsed;
					ComboBoxCreepCoefficient.Visibility = Visibility.Collapsed;
                }
			}

			//EN 1992-3 Table 105
			if (projectDataEc != null && projectDataConcreteEc != null)
			{
				// The EN 1992-3 Table 105 row follows the CodeEN1992_3 flag, but only when both
				// project data objects are present.
				EN1992_3_Table105Row.IsVisible = projectDataConcreteEc.CodeEN1992_3;
			}

			if (conMemVM.RcsModeler != null)
			{
				// With beam results the four reduction rows get zero height, on top of the
				// IsVisible values ReductionVisibility set earlier.
				if (conMemVM.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.BeamResults))
				{
					MomentRedistribution.Height = new GridLength(0);
					MomentReduction.Height = new GridLength(0);
					ShearForceReduction.Height = new GridLength(0);
					ShearCheckLimitation.Height = new GridLength(0);
				}
			}

			object value;
			// A missing key leaves value null and skips the block; a non-zero value combined with
			// an Undefined two-way slab type disables the slab combo even if the enable flag above
			// allowed it.
			CI.Common.DE.Instance.Data.TryGetValue(1007, out value);
			if (value != null && (uint)value > 0 && memberData.TwoWaySlabType == GALVENO.StructModel.Structure.TwoWaySlabType.Undefined)
			{
				ComboBoxSlabType.IsEnabled = false;
			}

			// The ItemsSource is refreshed before the SelectedValue so the selection is matched
			// against the rebuilt list.
			var exp = ComboBoxMemberType.GetBindingExpression(ItemsControl.ItemsSourceProperty);
			if (exp != null)
			{
				exp.UpdateTarget();
			}

			var exp2 = ComboBoxMemberType.GetBindingExpression(Selector.SelectedValueProperty);
			if (exp2 != null)
			{
				exp2.UpdateTarget();
			}
		}

		/// <summary>
		/// Enables the humidity input when there is no modeler or the modeler offers section
		/// results. It disables it only when a staged section belongs to this member and the
		/// modeler reports MaterialNotLinear; in all other cases it is enabled.
		/// </summary>
		private void RelativeHumiditySetting()
		{
			ConcreteMemberDataBaseVM vm = this.DataContext as ConcreteMemberDataBaseVM;
			if (vm != null)
			{
				if (vm.RcsModeler == null || (vm.RcsModeler != null && vm.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.SectionResults)))
				{
					RelativeHumidityText.IsEnabled = true;
					return;
				}

				IConcreteMemberDataEc2 memberData = vm.MemberData as IConcreteMemberDataEc2;
                if (Model != null)
                    memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataEc2;

                // Same member and staged section matching as CreepCoefficientToolTip, using Model
                // member data when set.
                var members =
                     from ch in this.ContainerStorage.GetContainer<ICheckMember>()
                     where memberData.Equals(ch.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2)
                     select ch;
				var stagedSec = (from sec in this.ContainerStorage.GetContainer<ISingleCheckSection>()
												 where members.Contains(sec.CheckMember) && sec is GALVENO.Concrete.SingleCheckProject.StagedSection
												 select sec).FirstOrDefault();
				if (stagedSec != null)
				{
					if (vm.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.MaterialNotLinear))
					{
						RelativeHumidityText.IsEnabled = false;
						return;
					}
				}

				RelativeHumidityText.IsEnabled = true;

			}
		}

		/// <summary>
		/// Uses the DataContext member data only, not Model. The four reduction rows show only for
		/// a Beam or Column when all five looked-up keys hold non-zero values, and either there is
		/// no modeler or it offers section results or lacks post-processed results. For example,
		/// all keys 1 and a modeler with only PostProcessedResults gives hidden; remove
		/// PostProcessedResults and they show.
		/// </summary>
		private void ReductionVisibility()
		{
			ConcreteMemberDataBaseVM vm = this.DataContext as ConcreteMemberDataBaseVM;
			if (vm != null)
			{

				bool isVisible = false;
				if (vm.MemberData != null)
				{
					if (vm.MemberData.MemberType == GALVENO.StructModel.Structure.MemberType.Beam || vm.MemberData.MemberType == GALVENO.StructModel.Structure.MemberType.Column)
					{
						object value;
						// A key that is absent yields null, which leaves the counter at zero and
						// so hides the rows.
						uint cheMoRed1 = 0;
						CI.Common.DE.Instance.Data.TryGetValue(1019, out value);
						if (value != null)
						{
							cheMoRed1 = (uint)value;
						}

						uint cheMoRed2 = 0;
						CI.Common.DE.Instance.Data.TryGetValue(1033, out value);
						if (value != null)
						{
							cheMoRed2 = (uint)value;
						}

						uint cheMoRed3 = 0;
						CI.Common.DE.Instance.Data.TryGetValue(1037, out value);
						if (value != null)
						{
							cheMoRed3 = (uint)value;
						}

						uint cheMoRed4 = 0;
						CI.Common.DE.Instance.Data.TryGetValue(1041, out value);
						if (value != null)
						{
							cheMoRed4 = (uint)value;
						}

						uint cheMoRed5 = 0;
						CI.Common.DE.Instance.Data.TryGetValue(1046, out value);
						if (value != null)
						{
							cheMoRed5 = (uint)value;
						}

						if (cheMoRed1 > 0 && cheMoRed2 > 0 && cheMoRed3 > 0 && cheMoRed4 > 0 && cheMoRed5 > 0)
                        {
							if (vm.RcsModeler == null || 
								(vm.RcsModeler != null && (vm.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.SectionResults) || !vm.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.PostProcessedResults))))
							{
								isVisible = true;
							}
						}
					}
				}

				// All four rows always share one visibility value.
				MomentRedistribution.IsVisible = isVisible;
				MomentReduction.IsVisible = isVisible;
				ShearForceReduction.IsVisible = isVisible;
				ShearCheckLimitation.IsVisible = isVisible;
			}
		}

		/// <summary>
		/// Shows the protection level row only when the national annex is ApNa, EN 1992-2 is active
		/// and at least one section of a matching check member has a tendon in its reinforcement
		/// section.
		/// </summary>
		private void ProtectionLevelVisibility()
		{
			ConcreteMemberDataBaseVM vm = this.DataContext as ConcreteMemberDataBaseVM;
			if (vm != null)
			{
				bool isVisible = false;
				IProjectData projectData = this.ContainerStorage.GetContainer<IProjectData>().FirstOrDefault();
				IProjectDataEc projectDataEc = projectData != null ? projectData.CodeDependentData as IProjectDataEc : null;
				IProjectDataConcreteEc2 projectDataConcreteEc = this.ContainerStorage.GetContainer<IProjectDataConcrete>().OfType<IProjectDataConcreteEc2>().FirstOrDefault();
				IConcreteMemberDataEc2 memberData = vm.MemberData as IConcreteMemberDataEc2;
                if (Model != null)
                    memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataEc2;

                var members =
				from ch in this.ContainerStorage.GetContainer<ICheckMember>()
				where memberData.Equals(ch.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2)
				select ch;

				// Despite its name, this holds a bool from Any, and it is true when any matching
				// section has a tendon, staged or not.
				var stagedSec = (from sec in this.ContainerStorage.GetContainer<ISingleCheckSection>()
												 where members.Contains(sec.CheckMember) && sec.ReinfSection.ExistTendon()
												 select sec).Any();

				// A missing project data object leaves the row hidden.
				if (projectDataEc != null && projectDataEc.AnnexCode == NationalAnnexCode.ApNa && projectDataConcreteEc != null &&
					projectDataConcreteEc.CodeEN1992_2 && stagedSec)
					isVisible = true;
				
				ProtectionLevel.IsVisible = isVisible;

			}
		}

		/// <summary>
		/// Derives two flags: Annex N needs fatigue and EN 1992-2, and Annex NN additionally needs
		/// annexNN. For example, fatigue on, EN 1992-2 on, annexNN off and Road shows only
		/// trafficCategories, with every dynamic factor and lambda row hidden. With annexNN on and
		/// Rail, the railway rows show and trafficCategories hides. The bridge type row depends on
		/// EN 1992-2 alone.
		/// </summary>
		private void FatigueVisibility(bool fatigue, bool codeEN1992_2, bool annexNN, TypeOfBridgeEc2 typeOfBridge)
		{
			bool fatigueAnnexN = fatigue && codeEN1992_2;
			bool fatigueAnnexNN = fatigue && codeEN1992_2 && annexNN;
			// BeginEdit and EndEdit bracket the batch of row visibility changes on the grid.
			grid.BeginEdit();
			this.typeOfBridge.IsVisible = codeEN1992_2;
			// Re-enabled on every call, so the bridge results check below is the only thing that
			// leaves it disabled.
			ComboBoxTypeOfBridge.IsEnabled = true;

			//if Analysis is PostProcessedResults.BridgeResults non editable typeOfBridge
			ConcreteMemberDataBaseVM vm = this.DataContext as ConcreteMemberDataBaseVM;
			if (vm != null && vm.RcsModeler != null)
            {
				if (vm.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.BridgeResults))
                {
					ComboBoxTypeOfBridge.IsEnabled = false;
				}
			}

			// Road and Rail select disjoint row sets; any other bridge type hides all of them.
			this.trafficCategories.IsVisible = fatigueAnnexN && typeOfBridge == TypeOfBridgeEc2.Road;
			this.dynamicFactor_Railway.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Rail;
			this.dynamicFactor_Roadway.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Road;

			this.lambdaSFatigue_Road.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Road;
			this.lambdaSFatigue_Railway.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Rail;

			this.lambdaCFatigue_Railway.IsVisible = fatigueAnnexNN &&  typeOfBridge == TypeOfBridgeEc2.Rail;
			this.lambdaCFatigue_Railway1.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Rail;
			this.lambdaCFatigue_Railway23.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Rail;
			this.lambdaCFatigue_Railway4.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Rail;

			this.lambdaSFatigue_Railway1.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Rail;
			this.lambdaSFatigue_Railway2.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Rail;
			this.lambdaSFatigue_Railway3.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Rail;
			this.lambdaSFatigue_Railway4.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Rail;

			this.lambdaSFatigue_Roadway1.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Road;
			this.lambdaSFatigue_Roadway2.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Road;
			this.lambdaSFatigue_Roadway3.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Road;
			this.lambdaSFatigue_Roadway4.IsVisible = fatigueAnnexNN && typeOfBridge == TypeOfBridgeEc2.Road;
			grid.EndEdit();
		}

		/// <summary>
		/// Shows the creep value row only when the chosen input mode is InputValue.Value; a cleared
		/// selection with no added items changes nothing.
		/// </summary>
		private void ComboBoxItemChange(object sender, SelectionChangedEventArgs e)
		{
			if (sender is ComboBox && e.AddedItems.Count > 0)
			{
				if ((e.AddedItems[0] as ValueDescriptionPair).Key.Equals(InputValue.Value))
				{
					CreepInfinityValue.IsVisible = true;
				}
				else
				{
					CreepInfinityValue.IsVisible = false;
				}

				// The tooltips are recomputed because the chosen text depends on the input mode
				// just selected.
				Prop3.ToolTip = CreepCoefficientToolTip;
				Prop4.ToolTip = CreepCoefficientToolTip;

			}
		}

		/// <summary>
		/// Reports a member type change to subscribers, passing the slab type of the DataContext
		/// member data, then reapplies the reduction row rule.
		/// </summary>
		private void ComboBoxItemMemberChange(object sender, SelectionChangedEventArgs e)
		{
			if (sender is ComboBox)
			{
				// Beam is the value reported when the selection is cleared and no item was added.
				MemberType mType = GALVENO.StructModel.Structure.MemberType.Beam;
				if (e.AddedItems.Count > 0)
				{
					mType = (MemberType)(((ValueDescriptionPair)e.AddedItems[0]).Key);
				}

				var memberData = (this.DataContext as ConcreteMemberDataBaseVM).MemberData as ConcreteMemberDataEc2;
				var handler = MemberTypeChanged;
				if (handler != null)
					handler(sender, mType, memberData.TwoWaySlabType);

				// The reduction rows depend on the member type, so they are re-evaluated after
				// each change.
				ReductionVisibility();
			}
		}

		/// <summary>
		/// Handles the routed model item change from any child editor, but acts only when the
		/// changed binding's data item is exposure class data.
		/// </summary>
		private void OnExposureClassesChanged(object sender, ModelItemChangedEventArgs e)
		{
			// Set the property.
			ExposureClassesDataEc2 exposureData = e.BindingExpression.DataItem as ExposureClassesDataEc2;
			if (exposureData != null)
			{
				UpdateSectionsMaterial(exposureData);
			}
		}

		/// <summary>
		/// Raises a change notice for ExposureClasses, then builds a concrete material filter from
		/// the EN 1992-2 flag, the national annex and the highest exposure class. It runs the
		/// filter over every library material, casts the result to a list of concretes and passes
		/// that list with the member data to the helper that updates the sections.
		/// </summary>
		private void UpdateSectionsMaterial(ExposureClassesDataEc2 exposureData)
		{
			if (this.ContainerStorage == null || this.DataContext == null)
				return;

			ConcreteMemberDataBaseVM vm = this.DataContext as ConcreteMemberDataBaseVM;
			ConcreteMemberDataEc2 memberData = vm.MemberData as ConcreteMemberDataEc2;
            if (Model != null)
                memberData = (Model as ConcreteMemberDataBaseVM).MemberData as ConcreteMemberDataEc2;

            // The notice goes out before the filter is built, so bindings on ExposureClasses
            // refresh even if the material update then fails.
            memberData.NotifyPropertyChanged("ExposureClasses");

			IProjectData projectData = this.ContainerStorage.GetContainer<IProjectData>().FirstOrDefault();
			IProjectDataEc projectDataEc = projectData != null ? projectData.CodeDependentData as IProjectDataEc : null;
			IProjectDataConcreteEc2 projectDataConcreteEc = this.ContainerStorage.GetContainer<IProjectDataConcrete>().OfType<IProjectDataConcreteEc2>().FirstOrDefault();

			MaterialENConcreteFilter filter = new MaterialENConcreteFilter();
			// Filter settings left unset when project data is missing keep the filter's own
			// defaults.
			if (projectDataConcreteEc != null)
			{
				filter.EN19922Code = projectDataConcreteEc.CodeEN1992_2;
			}
			if (projectDataEc != null)
			{
				filter.AnnexCode = projectDataEc.AnnexCode;
			}
			filter.ExposureClass = exposureData.MaxExposureClass(true, true);
			var materialsConc = filter.Convert(this.ContainerStorage.GetContainer<GALVENO.StructModel.Libraries.Material.IMaterial>().GetElements().Values, typeof(IEnumerable), null, null);
			ConcreteMemberDataHelper.UpdateSectionsMaterial(this.ContainerStorage, memberData, (List<GALVENO.StructModel.Libraries.Material.IMatConcrete>)materialsConc);

		}

		/// <summary>
		/// Reacts only to the project's DataModelComboBox, and updates the member's calculation
		/// setup for its current member type, using the DataContext member data only.
		/// </summary>
		private void ComboBoxMemberType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (sender is GALVENO.UI.Common.DataModelComboBox)
			{
				ConcreteMemberDataBaseVM vm = this.DataContext as ConcreteMemberDataBaseVM;
				if (vm != null)
				{
					IConcreteMemberDataEc2 memberData = vm.MemberData as IConcreteMemberDataEc2;
					if (memberData != null)
					{
						memberData.CalculationSetup.UpdateSettingAccMember(memberData.MemberType);
					}
				}
			}
		}

		/// <summary>
		/// Reports a two-way slab type choice as a TwoWaySlab member type with the new slab type; a
		/// cleared selection raises nothing.
		/// </summary>
		private void ComboBoxTwoWaySlabType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (sender is ComboBox)
			{
				if (e.AddedItems.Count > 0)
				{
					TwoWaySlabType newType = (TwoWaySlabType)(((ValueDescriptionPair)e.AddedItems[0]).Key);

					var handler = MemberTypeChanged;
					if (handler != null)
						handler(sender, GALVENO.StructModel.Structure.MemberType.TwoWaySlab, newType);
				}
			}
		}

		/// <summary>
		/// On load, shows the kx coefficient row only when the first calculation setup is an EC/EN
		/// concrete setup with the PrideZa annex, then sets the member type enable state, row
		/// visibility and creep value row from the current member data. Nothing happens when there
		/// is no storage.
		/// </summary>
		private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
		{

			if (this.ContainerStorage != null)
			{
				grid.BeginEdit();
				// On an empty container, FirstOrDefault gives a default pair whose Value is null,
				// so concSetup is null and the kx row keeps its state.
				var concSetup = this.ContainerStorage.GetContainer<GALVENO.Services.Setup.ICalculationSetup>().GetElements().FirstOrDefault().Value as IConcSetupECEN;
				if(concSetup != null)
                {
					kxCoeff.IsVisible =
				concSetup.AnnexCode == NationalAnnexCode.PrideZa;
				}
				
				ConcreteMemberDataBaseVM vm = this.DataContext as ConcreteMemberDataBaseVM;
				if (vm != null)
				{
					IConcreteMemberDataEc2 memberData = vm.MemberData as IConcreteMemberDataEc2;
                    if (Model != null)
                        memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataEc2;

                    bool isEnableMemberType = ConcreteMemberDataHelper.EnableMemberType(this.ContainerStorage, memberData);
					ComboBoxMemberType.IsEnabled = isEnableMemberType;

					SlabTypeRow.IsVisible = MemberTypeAttributeHelper.IsSubset(memberData.MemberType, GALVENO.StructModel.Structure.MemberType.AllTwoWaySlabTypes);
					MemberTypeRow.IsVisible = MemberTypeAttributeHelper.IsSubset(memberData.MemberType, GALVENO.StructModel.Structure.MemberType.AllBeamTypes);

					// Mirrors ComboBoxItemChange so the creep value row matches the stored input
					// mode before any selection event fires.
					CreepInfinityValue.IsVisible = memberData.CreepCoeffInfinityValue == InputValue.Value;

				}
				// EndEdit closes the edit scope opened by BeginEdit above.
				grid.EndEdit();
			}
		}

		/// <summary>
		/// Recomputes fatigue rows after a bridge type change, assuming Road when member data is
		/// missing. Without storage every fatigue row and the bridge type row are hidden; with
		/// storage but missing project data, nothing changes.
		/// </summary>
		private void ComboBoxTypeOfBridgesChanged(object sender, SelectionChangedEventArgs e)
        {
			if (this.ContainerStorage != null)
			{
				IProjectData projectData = this.ContainerStorage.GetContainer<IProjectData>().FirstOrDefault();
				IProjectDataEc projectDataEc = projectData != null ? projectData.CodeDependentData as IProjectDataEc : null;
				IProjectDataConcreteEc2 projectDataConcreteEc = this.ContainerStorage.GetContainer<IProjectDataConcrete>().OfType<IProjectDataConcreteEc2>().FirstOrDefault();
				if(projectDataEc != null && projectDataConcreteEc != null)
                {
					bool fatigueCheck = projectDataEc.FatigueCheck;
					bool EN1992_2 = projectDataConcreteEc.CodeEN1992_2;
					bool NN = projectDataEc.FatigueAnnexNN;
					ConcreteMemberDataBaseVM vm = this.DataContext as ConcreteMemberDataBaseVM;
					if (vm != null)
					{
						IConcreteMemberDataEc2 memberData = vm.MemberData as IConcreteMemberDataEc2;
                        if (Model != null)
                            memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataEc2;

                        this.FatigueVisibility(fatigueCheck, EN1992_2, NN, (memberData != null ? memberData.TypeOfBridge : TypeOfBridgeEc2.Road));
					}
				}
			}
            else
            {
				this.FatigueVisibility(false, false, false, TypeOfBridgeEc2.Road);
			}
        }
    }
}
