namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter
{
    using System.Collections.Generic;
    using System.Windows;
    using CI.DataModel;
    using GALVENO.Services.Setup.Concrete.GFRP;
    using GALVENO.UI.Common;
    using GALVENO.UI.Services.CodeValuesPresenter;
    using Microsoft.Win32;
    using System.Xml;
    using System.IO;
    using System.Text;
    using System.Xml.Linq;
    using System;
    using GALVENO.UI.Concrete.ServicePoint.Properties;
    using GALVENO.Concrete.SingleCheckProject;
    using GALVENO.Services.Setup;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Interaction logic for ConcreteCodeValuesGFRPPresenter.xaml
    /// </summary>
    public partial class ConcreteCodeValuesGFRPPresenter : ObjectViewModelControlBase
    {
        /// <summary>
        /// Handle to the model.
        /// </summary>
        private ConcSetupGFRP model;

        /// <summary>
        /// Handle to the view model.
        /// </summary>
        private CodeValuesViewModel viewModel;

        /// <summary>
        /// Version of the XML-document.
        /// </summary>
        private const int Version = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConcreteCodeValuesGFRPPresenter"/> class.
        /// </summary>
        public ConcreteCodeValuesGFRPPresenter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Create the view model instance.
        /// </summary>
        /// <param name="setup">The observed model instance.</param>
        /// <param name="fe">A framework element to find descriptions at.</param>
        /// <returns>
        /// View model instance.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long", Justification = "Intentionaly, used for asiging description of checks.")]
        public static CodeValuesViewModel CreateViewModel(ConcSetupGFRP setup, FrameworkElement fe, IRcsModeler rcsModeler)
        {
            // Null entries and entries with no description resource are left out, so the list can
            // be shorter than setup.Values.
            var items = new CodeValueCollection();
            foreach (var value in setup.Values)
            {
                if (value != null)
                {
                    var i = CreateCodeValueViewModel(value, fe);
                    // A value shows only when a CodeValueDescription resource exists under its
                    // key; FindDescription marks missing ones as not present.
                    if (i.Value.Description.Present)
                    {
                        items.Add(i);
                    }
                }
            }

            // Opens on all check types and on beams; the member filter has no entry for the All
            // check value, it uses 255 for that.
            return new CodeValuesViewModel(items, default(NationalAnnexCode))
            {
                CheckTypeFilterItems = CreateCheckTypeFilter(),
                CheckType = (int)FGOCheckType.All,
                MemberTypeFilterItems = CreateMemberTypeFilter(),
                MemberType = (int)MemberType.Beam
            };
        }

        /// <summary>
        /// Writes the changed values from the presenter back to the model.
        /// </summary>
        /// <returns>
        /// Always true.
        /// </returns>
        public override bool Commit()
        {
			// Only items the view model records as changed are written back, so an unchanged panel
			// leaves the model untouched.
			this.UpdateModel();
            return true;
        }

        /// <summary>
        /// Value of property View paramter has been changed.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        protected override void OnModelChanged(object oldValue, object newValue)
        {
			// A null model leaves the previous model and view model in place.
			if (newValue == null)
			{
			    return;
			}

			// Reference equality; assigning the same instance again does not rebuild the view
			// model and so does not discard pending edits.
			if (oldValue == newValue)
			{
			    return;
			}

            // If newValue is neither type, model stays as it was and rcsModeler stays null when
            // the view model is rebuilt.
            IRcsModeler rcsModeler = null;
            if (newValue is CodeValuesPresenterGFRPVM)
            {
                var vm = newValue as CodeValuesPresenterGFRPVM;
                this.model = vm.Setup as ConcSetupGFRP;
                rcsModeler = vm.RcsModeler;
            }

            else if (newValue is ICalculationSetup)
            {
                // The as-cast yields null when the setup is not ConcSetupGFRP, and CreateViewModel
                // would then fail reading its values.
                this.model = newValue as ConcSetupGFRP;
                // A bare setup carries no modeler, so one limited to verification is built here.
                rcsModeler = new RcsModeler()
                {
                    Functionality = new List<RcsFuncion>() { RcsFuncion.Verification }
                };
            }
            
            this.viewModel = CreateViewModel(this.model, this, rcsModeler);
			this.DataContext = this.viewModel;
        }

		/// <summary>
		/// Update model from the view model.
		/// </summary>
		private void UpdateModel()
		{
			HashSet<CodeValueViewModel> changes = viewModel.Data.ChangedItems;

		    // The model is notified only when at least one value really changed.
		    if (changes.Count > 0)
		    {
			    foreach (CodeValueViewModel item in changes)			
			    {
					// Items are matched to the model by Key, the setup value id, which is also the
					// ValuesArray index.
					this.model.ValuesArray[item.Key].ValueObject = item.Value.ValueObject;				    
			    }

				this.model.NotifyPropertyChanged("Value");
		    }
		}

		/// <summary>
		/// Generate the view model form the model.
		/// </summary>
		/// <param name="value">A value in the model.</param>
		/// <param name="fe">A framework element to find descriptions at.</param>
		/// <returns>The view model of the code value.</returns>
		private static CodeValueViewModel CreateCodeValueViewModel(SetupValueBase value, FrameworkElement fe)
		{
            // The enum name of the id is the resource key for its description, so renaming an enum
            // member hides its row.
            var key = ((ConcSetupGFRP.SetupValue)value.Id).ToString();

		    object copey;
            // Copyable values are copied so edits in the grid do not reach the model before
            // Commit.
            if (value.ValueObject is ICopyable)
            {
			   copey = (value.ValueObject as ICopyable).GetShallowCopy();
            }
            else
            {
                copey = value.ValueObject;
            }

			var desription = FindDescription(key, fe);
			var i = new CodeValueViewModel(CreateInstance(copey, desription), null)
						{ 
							Key = value.Id, 
							Clause = value.Clause,
						};

		    if (value.Clause != null)
		    {
		        // The text before the first dot picks the chapter: "G.3" goes to the general
		        // chapter, "5.2.1" gives Chapter followed by " 5".
		        var p = i.Clause.Split('.');
		        var cl = p[0];
		        if (cl == "G")
		        {
		            i.Chapter = Resources.ChapterGeneral;
		        }
		        else
                {
		            i.Chapter = Resources.Chapter + (" " + cl);
		        }
		    }

            i.IsNadValue = false;			
			return i;
		}

		/// <summary>
		/// Find an element in the framenwork element as a code value description.
		/// </summary>
		/// <param name="name">Name of the key in the resources.</param>
		/// <param name="fe">A framework element to find descriptions at.</param>
		/// <returns>A code value description. </returns>
		private static CodeValueDescription FindDescription(string name, FrameworkElement fe) 
		{
			object r = fe.TryFindResource(name);
			// Any resource under the key that is not a CodeValueDescription is treated as missing.
			if (r != null && r is CodeValueDescription)
			{
				return r as CodeValueDescription;
			}
			else
			{
				// Present = false is what makes CreateViewModel drop the value.
				return new CodeValueDescription() { Name = name, Present = false };
			}		
		}

		/// <summary>
		/// Create a collection of a check type filters which are available.
		/// </summary>
		/// <returns>The filters.</returns>
		private static IEnumerable<ValueDescriptionPair> CreateCheckTypeFilter()
		{
			return new ValueDescriptionPair[]
			{
				new ValueDescriptionPair() { Key = (int)FGOCheckType.Response , Description = Resources.SetupFilterResponse },
				new ValueDescriptionPair() { Key = (int)FGOCheckType.TensionCapacity, Description = Resources.SetupFilterCapacity },
				new ValueDescriptionPair() { Key = (int)FGOCheckType.Shear, Description = Resources.SetupFilterShear},
				new ValueDescriptionPair() { Key = (int)FGOCheckType.Torsion, Description = Resources.SetupFilterTorsion },
				new ValueDescriptionPair() { Key = (int)FGOCheckType.CrackWidth, Description = Resources.SetupFilterCrackWidth},
				new ValueDescriptionPair() { Key = (int)FGOCheckType.StressLimitation, Description = Resources.SetupFilterStressLimitation },                			
				new ValueDescriptionPair() { Key = (int)FGOCheckType.Detailing, Description = Resources.SetupFilterDetailing },
				new ValueDescriptionPair() { Key = (int)FGOCheckType.All, Description = Resources.SetupFilterAll }
			};		
		}

		/// <summary>
		/// Create a collection of member type filters.
		/// </summary>
		/// <returns>The filters.</returns>
		private static IEnumerable<ValueDescriptionPair> CreateMemberTypeFilter()
		{
			// 255 stands for all member types here, where the check type filter uses
			// FGOCheckType.All instead.
			return new ValueDescriptionPair[]
			{
				new ValueDescriptionPair() { Key = (int)MemberType.Beam, Description = Resources.SetupFilterBeam },
				new ValueDescriptionPair() { Key = (int)MemberType.Column, Description = Resources.SetupFilterColumn },
				new ValueDescriptionPair() { Key = (int)MemberType.BeamSlab, Description = Resources.SetupFilterBeamSlab },
				new ValueDescriptionPair() { Key = (int)MemberType.TwoWaySlab, Description = Resources.SetupFilterTwoWaySlab },
				new ValueDescriptionPair() { Key = 255, Description = Resources.SetupFilterAll }
   			};
		}

		/// <summary>
		/// Create a instance of a view model of code values according to the main type.
		/// </summary>
		/// <param name="value">Value in the model.</param>
		/// <param name="description">Description of the value.</param>
		/// <returns>A view model for a code value.</returns>
		private static IValueViewModel CreateInstance(object value, CodeValueDescription description)
		{
            // Only a boxed int gets a typed view model; every other value, doubles included, is
            // held as object.
            if (value is int)
            {
                return new ValueViewModel<int>((int)value, description);
            }			
			else
			{
				return new ValueViewModel<object>(value, description);
			}			
		}

        /// <summary>
        /// Save actual setup represented by the GUI to a file.
        /// </summary>
        private void SaveActualSetup()
        {
            // Copy of the setup
            var setup = Activator.CreateInstance(this.model.GetType()) as ConcSetupGFRP;
            // Every listed value is copied, changed or not; values not listed keep the defaults of
            // the fresh instance.
            foreach (var cd in viewModel.Data)
            {
                setup.ValuesArray[cd.Key].ValueObject = cd.Value.ValueObject;
            }

            string path = FileDialogHelper.SaveFile(Resources.XmlFilter, Resources.SaveConcreteSetup, string.Empty);
            // A null path means the dialog was cancelled and nothing is written.
            if (path != null)
            {
                // FileMode.Create overwrites an existing file.
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    // With the declaration kept, the file states its UTF-16 encoding.
                    settings.Encoding = Encoding.Unicode;
                    settings.OmitXmlDeclaration = false;
                    settings.NewLineOnAttributes = false;

                    using (XmlWriter writer = XmlWriter.Create(fs, settings))
                    {
                        writer.WriteStartElement("ConcreteSetup");
                        // The version element comes before the setup so a reader can check the
                        // format before parsing values.
                        this.WriteProjectVersion(Version).WriteTo(writer);
                        setup.WriteXElement(null).WriteTo(writer);
                        writer.WriteEndElement();
                        writer.Close();
                    }                    
                }
            }
        }

        /// <summary>
        /// Write version.
        /// </summary>
        /// <param name="version">Project version.</param>
        /// <returns>>XML element of version.</returns>
        private XElement WriteProjectVersion(int version)
        {
            return new XElement("Ver", version);
        }

        /// <summary>
        /// Restore setup of buttom section.
        /// </summary>
        private void RestoreSetupValue()
        {
            // A fresh instance holds the default values, which replace what the grid shows.
            var setup = System.Activator.CreateInstance(this.model.GetType()) as ConcSetupGFRP;
            this.RewriteSetupValue(setup);            
        }

        /// <summary>
        /// Rewrite setup to original setup.
        /// </summary>
        /// <param name="setup">GFRP setup.</param>
        private void RewriteSetupValue(ConcSetupGFRP setup)
        {
            if (setup != null)
            {
                // Only the view model changes; the defaults reach the model on Commit, and only
                // for items counted as changed.
                foreach (var cd in viewModel.Data)
                {
                    object sVall;
                    if (setup.ValuesArray[cd.Key].ValueObject is ICopyable)
                    {
                       sVall = (setup.ValuesArray[cd.Key].ValueObject as ICopyable).GetShallowCopy();
                    }
                    else
                    {
                       sVall = setup.ValuesArray[cd.Key].ValueObject;
                    }
                    // The original description is kept so the row keeps its name and visibility.
                    cd.Value = CreateInstance(sVall, cd.Value.Description);
                }
            }
        }

        /// <summary>
        /// Get XML name.
        /// </summary>
        /// <returns>Returns XML name.</returns>
        public string GetXmlName()
        {
            return "SingleCheckProjectContainers";
        }

        /// <summary>
        /// Handles the Click event of the SaveButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            this.SaveActualSetup();
        }

        /// <summary>
        /// Load setup from the file.
        /// </summary>
        private void LoadActualSetup()
        {
        }

        /// <summary>
        /// Handles the Click event of the LoadButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void LoadButton_Click(object sender, RoutedEventArgs e)
        {
            this.LoadActualSetup();
        }

		/// <summary>
		/// Handles the Click event of the RestoreButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void RestoreButton_Click(object sender, RoutedEventArgs e)
		{
		    this.RestoreSetupValue();
		}
    }
}
