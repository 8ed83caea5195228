/*
 * Shows and edits GFRP concrete member data, taking that data from the Model property when it is
 * set and otherwise from the view model in DataContext. A change of data context, Model or
 * container storage runs UpdateControls, which enables or disables the member-type combo,
 * refreshes its bindings and may hide the creep inputs. A creep selection shows or hides the
 * user-value row and refreshes the tooltips, and a member-type selection raises MemberTypeChanged.
 * Exposure-class edits reach this control as a routed event: the admissible concretes are
 * filtered, and the static helper offers to replace materials in the affected sections.
 */
namespace GALVENO.UI.Concrete.ServicePoint.AddData {
    using System.Collections.Generic;
    using System.Linq;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.Services.MemberData;
    using GALVENO.Services.MemberData.Concrete;
    using GALVENO.UI.Common;
    using CI.DataModel;
    using GALVENO.Services.MemberData.Concrete.GFRP;
    using GALVENO.Concrete.SingleCheckProject;
    using GALVENO.Services.Concrete.GFRP;
    using GALVENO.StructModel.Structure;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.UI.StructModel.Libraries.Material.Filter;

    public partial class ConcreteMemberDataGFRPControl : ObjectPresentationControl {
        
        /// <summary>
        /// Defaults to null; while it is non-null, the view model it holds replaces DataContext as
        /// the source of member data in every lookup below.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ModelProperty = System.Windows.DependencyProperty.Register("Model", typeof(object), typeof(ConcreteMemberDataGFRPControl), new System.Windows.PropertyMetadata(null, OnModelChanged));
        
        /// <summary>
        /// AddHandler receives the routed ModelItemChangedEvent as it passes through this control,
        /// so exposure-class edits in child elements reach OnExposureClassesChanged without a
        /// direct reference to them.
        /// </summary>
        public ConcreteMemberDataGFRPControl() {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            comboCreep.SelectionChanged += ItemChange;
            comboMemberType.SelectionChanged += ItemMemberChange;
            AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(OnExposureClassesChanged));
        }
        
        /// <summary>
        /// Carries the newly selected member type to subscribers of MemberTypeChanged.
        /// </summary>
        public delegate void MemberTypeChangedEvent(object sender, GALVENO.StructModel.Structure.MemberType newType);
        
        public event MemberTypeChangedEvent MemberTypeChanged;
        
        public object Model {
            get {
                return GetValue(ModelProperty);
            }
            set {
                SetValue(ModelProperty, value);
            }
        }
        
        /// <summary>
        /// Member data is looked up only when DataContext is a ConcreteMemberDataBaseVM, so a Model
        /// alone is not consulted; the helper currently returns the same Beam and BeamSlab pair
        /// whatever data it gets.
        /// </summary>
        public System.Collections.IEnumerable MemberTypeItems {
            get {
                IConcreteMemberDataGFRP memberData = null;
                ConcreteMemberDataBaseVM viewModel = DataContext as ConcreteMemberDataBaseVM;
                if (viewModel != null) {
                    memberData = viewModel.MemberData as IConcreteMemberDataGFRP;
                    if (Model != null) {
                        memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataGFRP;
                    }
                }
                return ConcreteMemberDataHelperGFRP.MemberTypeItems(ContainerStorage, memberData);
            }
        }
        
        /// <summary>
        /// Picks one of four resource texts on two questions: does any StagedSection belong to a
        /// member whose concrete member data equals the resolved data, and is the creep coefficient
        /// Calculated. For example, Calculated with no staged section gives
        /// CreepCoefficientCalculatedToolTip. Returns an empty string when storage or context is
        /// missing or the context is not the expected view model.
        /// </summary>
        public string CreepCoefficientToolTip {
            get {
                if (ContainerStorage != null && DataContext != null) {
                    ConcreteMemberDataBaseVM viewModel = DataContext as ConcreteMemberDataBaseVM;
                    if (viewModel != null) {
                        IConcreteMemberDataGFRP contextMemberData = viewModel.MemberData as IConcreteMemberDataGFRP;
                        IConcreteMemberDataGFRP memberData = contextMemberData;
                        if (Model != null) {
                            memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataGFRP;
                        }
                        // The query is lazy, so the members are filtered again each time Contains
                        // runs for a section on the next line.
                        IEnumerable<ICheckMember> members = ContainerStorage.GetContainer<ICheckMember>().Where(ch => memberData.Equals(ch.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataGFRP));
                        if (ContainerStorage.GetContainer<ISingleCheckSection>().Where(sec => members.Contains(sec.CheckMember) && sec is StagedSection).FirstOrDefault() == null) {
                            // The Calculated test reads the DataContext member data even when
                            // Model supplied the data used for the staged-section search.
                            if (contextMemberData.CreepCoeffInfinityValue == InputValue.Calculated) {
                                return Properties.Resources.CreepCoefficientCalculatedToolTip;
                            }
                            return Properties.Resources.CreepCoefficientUserToolTip;
                        }
                        if (contextMemberData.CreepCoeffInfinityValue == InputValue.Calculated) {
                            return Properties.Resources.CreepCoefficientCalculatedPrestressToolTip;
                        }
                        return Properties.Resources.CreepCoefficientUserPrestressToolTip;
                    }
                }
                return string.Empty;
            }
        }
        
        /// <summary>
        /// New container storage changes what the helper queries return, so the combo state is
        /// recomputed.
        /// </summary>
        protected override void OnContainerStorageChange() {
            UpdateControls();
        }
        
        private static void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e) {
            (sender as ConcreteMemberDataGFRPControl).UpdateControls();
        }
        
        /// <summary>
        /// The comparison is by reference on object, so assigning the same instance again does not
        /// trigger a refresh.
        /// </summary>
        private static void OnModelChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e) {
            ConcreteMemberDataGFRPControl control = sender as ConcreteMemberDataGFRPControl;
            if (e.NewValue != e.OldValue) {
                control.UpdateControls();
            }
        }
        
        /// <summary>
        /// Returns early until both container storage and DataContext exist, so it is safe to call
        /// from any of the three change callbacks in any order.
        /// </summary>
        private void UpdateControls() {
            if (ContainerStorage == null || DataContext == null) {
                return;
            }
            IConcreteMemberDataGFRP memberData = (DataContext as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataGFRP;
            if (Model != null) {
                memberData = (Model as ConcreteMemberDataBaseVM).MemberData as IConcreteMemberDataGFRP;
            }
            // The member type stays editable only while the helper finds no assigned cross-section
            // and no reinforced section shared with other member data.
            bool enableMemberType = ConcreteMemberDataHelperGFRP.EnableMemberType(ContainerStorage, memberData);
            comboMemberType.IsEnabled = enableMemberType;
            // MemberTypeItems is computed on every read, so the ItemsSource and SelectedValue
            // bindings are pushed again by hand to show the current values.
            System.Windows.Data.BindingExpression itemsSourceExpression = comboMemberType.GetBindingExpression(System.Windows.Controls.ItemsControl.ItemsSourceProperty);
            if (itemsSourceExpression != null) {
                itemsSourceExpression.UpdateTarget();
            }
            System.Windows.Data.BindingExpression selectedValueExpression = comboMemberType.GetBindingExpression(System.Windows.Controls.Primitives.Selector.SelectedValueProperty);
            if (selectedValueExpression != null) {
                selectedValueExpression.UpdateTarget();
            }
            ConcreteMemberDataBaseVM viewModel = DataContext as ConcreteMemberDataBaseVM;
            // When the modeler reports DisableCreep, the creep labels, inputs and separator lines
            // are collapsed; nothing in this method makes them visible again.
            if (viewModel.RcsModeler != null) {
                if (viewModel.RcsModeler.GetFunctionality().Any(f => f == RcsFuncion.DisableCreep)) {
                    Prop3.Visibility = System.Windows.Visibility.Collapsed;
                    CreepCoeffInfinityValue.Visibility = System.Windows.Visibility.Collapsed;
                    comboCreep.Visibility = System.Windows.Visibility.Collapsed;
                    Line3.Visibility = System.Windows.Visibility.Collapsed;
                    Line2.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }
        
        /// <summary>
        /// Only the first added item is read; when the selection is cleared, AddedItems is empty
        /// and the row height and tooltips stay as they were.
        /// </summary>
        private void ItemChange(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            if (sender is System.Windows.Controls.ComboBox && e.AddedItems.Count > 0) {
                if ((e.AddedItems[0] as ValueDescriptionPair).Key.Equals(InputValue.UserInput)) {
                    System.Windows.GridLengthConverter converter = new System.Windows.GridLengthConverter();
                    // Converting "Auto" yields an auto-sized GridLength, so the user-value row
                    // takes the height of its content; the else branch collapses it to zero.
                    System.Windows.GridLength height = (System.Windows.GridLength)converter.ConvertFromString("Auto");
                    row4.Height = height;
                } else {
                    row4.Height = new System.Windows.GridLength(0d);
                }
                // Both creep elements get the tooltip again because it depends on the selected
                // creep mode.
                Prop3.ToolTip = CreepCoefficientToolTip;
                Prop4.ToolTip = CreepCoefficientToolTip;
            }
        }
        
        private void ItemMemberChange(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            if (sender is System.Windows.Controls.ComboBox) {
                // Beam is the type reported when the selection is cleared and no item was added.
                GALVENO.StructModel.Structure.MemberType newType = GALVENO.StructModel.Structure.MemberType.Beam;
                if (e.AddedItems.Count > 0) {
                    // The pair's Key holds a MemberType value, as built by
                    // ConcreteMemberDataHelperGFRP.MemberTypeItems.
                    newType = (GALVENO.StructModel.Structure.MemberType)(e.AddedItems[0] as ValueDescriptionPair).Key;
                }
                MemberTypeChanged?.Invoke(sender, newType);
            }
        }
        
        /// <summary>
        /// Ignores model-item changes from bindings whose data item is not GFRP exposure-class
        /// data.
        /// </summary>
        private void OnExposureClassesChanged(object sender, ModelItemChangedEventArgs e) {
            if (e.BindingExpression.DataItem is ExposureClassesDataGFRP) {
                UpdateSectionsMaterial(e.BindingExpression.DataItem as ExposureClassesDataGFRP);
            }
        }
        
        /// <summary>
        /// Order matters: the member data first raises a change for ExposureClasses, then concretes
        /// allowed for the highest exposure class are filtered out of the material container, and
        /// only then does the helper check the sections against that list.
        /// </summary>
        private void UpdateSectionsMaterial(ExposureClassesDataGFRP exposureData) {
            if (ContainerStorage == null || DataContext == null) {
                return;
            }
            ConcreteMemberDataGFRP memberData = (DataContext as ConcreteMemberDataBaseVM).MemberData as ConcreteMemberDataGFRP;
            if (Model != null) {
                memberData = (Model as ConcreteMemberDataBaseVM).MemberData as ConcreteMemberDataGFRP;
            }
            memberData.NotifyPropertyChanged("ExposureClasses");
            MaterialGFRPConcreteFilter filter = new MaterialGFRPConcreteFilter() { ExposureClass = exposureData.MaxExposureClass() };
            // The filter is used as a value converter over every stored material, and its result
            // is cast directly to a list of concretes.
            System.Collections.Generic.List<IMatConcrete> filteredList = (System.Collections.Generic.List<IMatConcrete>)filter.Convert(ContainerStorage.GetContainer<IMaterial>().GetElements().Values, typeof(System.Collections.IEnumerable), null, null);
            ConcreteMemberDataHelperGFRP.UpdateSectionsMaterial(ContainerStorage, memberData, filteredList);
        }
        
        /// <summary>
        /// Applies the calculation-setup settings that match the current member type, using the
        /// DataContext member data only.
        /// </summary>
        private void comboMemberType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            if (sender is DataModelComboBox) {
                ConcreteMemberDataBaseVM viewModel = DataContext as ConcreteMemberDataBaseVM;
                if (viewModel != null) {
                    IConcreteMemberDataGFRP memberData = viewModel.MemberData as IConcreteMemberDataGFRP;
                    if (memberData != null) {
                        ((IMemberDataCalculationSetup)memberData.CalculationSetup).UpdateSettingAccMember(memberData.MemberType);
                    }
                }
            }
        }
        
        private void ObjectPresentationControl_Loaded(object sender, System.Windows.RoutedEventArgs e) {
        }
    }
    /// <summary>
    /// Container queries shared by the GFRP member-data control, all keyed on members whose
    /// IConcreteMemberData attribute equals the given member data.
    /// </summary>
    public static class ConcreteMemberDataHelperGFRP {
        
        public static System.Collections.IEnumerable MemberTypeItems(IContainerStorage containerStorage, IConcreteMemberData memberData) {
            System.Collections.Generic.List<ValueDescriptionPair> items = new System.Collections.Generic.List<ValueDescriptionPair>();
            items.Add(new ValueDescriptionPair(MemberType.Beam, Properties.Resources.BeamText));
            items.Add(new ValueDescriptionPair(MemberType.BeamSlab, Properties.Resources.BeamSlabText));
            return items;
        }
        
        /// <summary>
        /// Returns false as soon as a section of a matching member has a cross-section in its
        /// reinforced section, or shares its reinforced section with a section whose member carries
        /// other member data. It returns true when no such section exists, including when no member
        /// matches. Example: member A with data D owns section S whose reinforced section R has no
        /// cross-section; if a member with data E also has a section on R, the result is false.
        /// </summary>
        public static bool EnableMemberType(IContainerStorage containerStorage, IConcreteMemberData memberData) {
            IContainer<ISingleCheckSection> sections = containerStorage.GetContainer<ISingleCheckSection>();
            IEnumerable<ICheckMember> members = containerStorage.GetContainer<ICheckMember>().GetElements().Values.Where(rs => memberData.Equals(rs.GetAttribute<IConcreteMemberData>()));
            if (members != null) {
                foreach (ICheckMember member in members) {
                    IEnumerable<ISingleCheckSection> memberSections = sections.GetElements().Values.Where(rs => rs.CheckMember.Equals(member));
                    if (memberSections != null) {
                        foreach (ISingleCheckSection section in memberSections) {
                            if (section.ReinfSection != null && section.ReinfSection.CrossSection != null) {
                                return false;
                            }
                            // Reached only when the section has no cross-section; with a null
                            // reinforced section the filter matches nothing.
                            IEnumerable<ISingleCheckSection> sameReinfSections = sections.GetElements().Values.Where(rs => section.ReinfSection != null && section.ReinfSection.Equals(rs.ReinfSection));
                            if (sameReinfSections != null) {
                                foreach (ISingleCheckSection sameReinfSection in sameReinfSections) {
                                    if (!memberData.Equals(sameReinfSection.CheckMember.GetAttribute<IConcreteMemberData>())) {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// An empty admissible list returns at once, with no prompt and no change.
        /// </summary>
        public static void UpdateSectionsMaterial(IContainerStorage containerStorage, IConcreteMemberData memberData, System.Collections.Generic.List<IMatConcrete> filteredlist) {
            System.Collections.Generic.IList<ISingleCheckSection> changeSections = new System.Collections.Generic.List<ISingleCheckSection>();
            if (filteredlist.Count < 1) {
                return;
            }
            IContainer<ISingleCheckSection> sections = containerStorage.GetContainer<ISingleCheckSection>();
            // Sections are first collected, not changed, so the user sees every affected section
            // in one prompt before anything is written.
            IEnumerable<ICheckMember> members = containerStorage.GetContainer<ICheckMember>().GetElements().Values.Where(rs => memberData.Equals(rs.GetAttribute<IConcreteMemberData>()));
            if (members != null) {
                foreach (ICheckMember member in members) {
                    IEnumerable<ISingleCheckSection> memberSections = sections.GetElements().Values.Where(rs => rs.CheckMember.Equals(member));
                    if (memberSections != null) {
                        foreach (ISingleCheckSection section in memberSections) {
                            if (section.ReinfSection != null && section.ReinfSection.CrossSection != null) {
                                foreach (ICssComponent component in section.ReinfSection.CrossSection.Components.Items) {
                                    IMatConcrete material = component.Material as IMatConcrete;
                                    // A section is listed once even when several of its concrete
                                    // components use a material outside the admissible list.
                                    if (material != null && !filteredlist.Contains(material) && !changeSections.Contains(section)) {
                                        changeSections.Add(section);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (changeSections.Count > 0) {
                // No is passed as the default result, so the dialog's default button declines the
                // change.
                System.Windows.MessageBoxResult result = System.Windows.MessageBoxResult.No;
                result = System.Windows.MessageBox.Show(GetMessage(changeSections), Properties.Resources.ExposureClassChangeTitle, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, result);
                if (result == System.Windows.MessageBoxResult.Yes) {
                    foreach (ISingleCheckSection section in changeSections) {
                        if (section.ReinfSection != null && section.ReinfSection.CrossSection != null) {
                            foreach (ICssComponent component in section.ReinfSection.CrossSection.Components.Items) {
                                // Every concrete component of each section the user agreed to change
                                // gets the first allowed concrete, so the filter's order decides which
                                // concrete replaces the forbidden one.
                                if (component.Material is IMatConcrete) {
                                    component.Material = filteredlist[0];
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Joins section descriptions with ", " and no trailing separator, for example "S1, S2",
        /// then wraps them in the resource texts. Comparing with Last() by reference works because
        /// the caller never adds a section twice.
        /// </summary>
        private static string GetMessage(System.Collections.Generic.IList<ISingleCheckSection> changeSections) {
            string sectionNames = "";
            foreach (ISingleCheckSection section in changeSections) {
                sectionNames += section.Description;
                if (changeSections.Last() != section) {
                    sectionNames += ", ";
                }
            }
            return Properties.Resources.ExposureClassChanged + " " + Properties.Resources.AdmissibleMaterialPart1 + " " + sectionNames + " " + Properties.Resources.AdmissibleMaterialPart2;
        }
    }
}
