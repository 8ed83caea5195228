namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Linq;
	using CI.Common;
    using CI.DataModel;
    using CI.ProjectData;
	using GALVENO.Services.Concrete;
	using GALVENO.StructModel.Libraries;
	using GALVENO.StructModel.Libraries.Material;

	/// <summary>View model of the concrete project data.</summary>
	public abstract class ProjectDataConcreteViewModel : NotifyPropertyChangedImpl, IPropertyDataChanged, System.ICloneable
	{
		/// <summary>Model.</summary>
		private IProjectDataConcrete projectDataConcrete;

		/// <summary>Model.</summary>
		private IProjectData projectData;

		/// <summary>Model.</summary>
		private IContainerStorage storage;

		/// <summary>
		/// Interface of the method used for cloning of the view model.
		/// </summary>
		/// <returns>View model.</returns>
		public abstract object Clone();

        /// <summary>
        /// Declared without a body; each design-code subclass decides what the flag means and where
        /// it is stored.
        /// </summary>
        public abstract void SetIsAllowedChangeNatCodeSetting(bool value);

		public abstract void SetNAButtonVisible(bool value);

		public abstract bool GetNAButtonVisible();

		/// <summary>
		/// Interface of the method used for getting list of the concrete material at the disposal.
		/// </summary>
		/// <returns>List of materials.</returns>
		public abstract List<IMatConcrete> GetConcreteMaterialSource();

		/// <summary>
		/// Interface of the method used for getting list of the reinforcement material at the disposal.
		/// </summary>
		/// <returns>List of materials.</returns>
		public abstract List<IMatReinforcement> GetReinforcementMaterialSource();

		/// <summary>
		/// Interface of the method used for getting list of the tendon material at the disposal.
		/// </summary>
		/// <returns>List of materials.</returns>
		public abstract List<IMatPrestressSteel> GetTendonMaterialSource();

		/// <summary>
		/// Releases the view model.
		/// </summary> 
		public abstract void Release();

		/// <summary>
		/// Interface of the method used for getting the design working life.
		/// </summary>
		/// <returns>Design working life.</returns>
		public abstract int GetDesignWorkingLife();

		/// <summary>
		/// Interface of the method used for getting the name of the code.
		/// </summary>
		/// <returns>Name of the code.</returns>
		public abstract string GetCodeName();

		/// <inheritdoc />
		public ProjectDataConcreteViewModel(IProjectDataConcrete projectDataConcrete, IProjectData projectData, IContainerStorage contStorage, IMprlItemToProjectControl mprlControler)
		{
			// The model objects are held by reference, so edits made through this view model reach
			// the caller's objects directly.
			this.projectDataConcrete = projectDataConcrete;
			this.projectData = projectData;
			this.Storage = contStorage;

			// PresentDesignWorkingLife is left false here, so a new view model hides the working
			// life until someone sets the flag.
			this.PresentEviromentalSet = true;
			this.PresentDefaultConcrete = true;
			this.PresentDefaultReinforcement = true;
			this.PresentDefaultTendon = true;
			this.MprlControler = mprlControler;
			this.StartFromRCS = false;
		}

		/// <inheritdoc />
		public ProjectDataConcreteViewModel(ProjectDataConcreteViewModel source)
		{
			// The copy constructor clones both models so that edits to the copy leave the source
			// untouched, while Storage and MprlControler stay shared with the source.
			this.projectDataConcrete = source.ProjectDataConcrete.Clone() as IProjectDataConcrete;
			// Uses source.projectData, so a clone of a clone still reads the source's current
			// model and not an outside override.
			this.projectData = source.projectData.Clone() as IProjectData;
			this.Storage = source.Storage;
			this.PresentDesignWorkingLife = source.PresentDesignWorkingLife;
			this.PresentEviromentalSet = source.PresentEviromentalSet;
			this.PresentDefaultConcrete = source.PresentDefaultConcrete;
			this.PresentDefaultReinforcement = source.PresentDefaultReinforcement;
			this.PresentDefaultTendon = source.PresentDefaultTendon;
			this.StartFromRCS = source.StartFromRCS;
			this.MprlControler = source.MprlControler;
		}

		/// <summary>Gets getter and setter of the model (projectDataConcrete).</summary>
		public IProjectDataConcrete ProjectDataConcrete
		{
			get { return this.projectDataConcrete; }
			internal set
			{
				// Reference comparison only; assigning an equal but distinct instance still
				// replaces the model.
				if (value != this.projectDataConcrete)
				{
					this.projectDataConcrete = value;
				}
			}
		}

		/// <summary>Gets getter and setter of the model (projectData).</summary>
		public IProjectData ProjectData
		{
			get { return this.projectData; }
			internal set
			{
				if (value != this.projectData)
				{
					this.projectData = value;
				}
			}
		}

		/// <summary>Gets getter and setter of the model (Storage).</summary>
		public IContainerStorage Storage
		{
			get { return this.storage; }

			private set
			{
				if (this.storage != value)
				{
					this.storage = value;
				}
			}
		}

		/// <summary>Gets getter and setter of the model (XMLSetupElement).</summary>
		public XElement XMLSetupElement
		{
			get
			{
				return this.ProjectDataConcrete.XMLSetupElement;
			}

			set
			{
				// Reference comparison on the XElement, so an element with the same content but a
				// different instance is still written.
				if (value != this.ProjectDataConcrete.XMLSetupElement)
				{
					this.ProjectDataConcrete.XMLSetupElement = value;
				}
			}
		}

		/// <summary>Gets getter and setter of the model (UserLoadedSetup).</summary>
		public bool UserLoadedSetup
		{
			get
			{
				return this.ProjectDataConcrete.UserLoadedSetup;
			}

			set
			{
				if (value != this.ProjectDataConcrete.UserLoadedSetup)
				{
					this.ProjectDataConcrete.UserLoadedSetup = value;
				}
			}
		}

		/// <summary>Gets or sets flag that controls visibility of this item.</summary>
		public bool PresentDesignWorkingLife { get; set; }

		/// <summary>Gets or sets a value indicating whether gets or sets flag that controls visibility of this item.</summary>
		public bool PresentEviromentalSet { get; set; }

		/// <summary>Gets or sets flag that controls visibility of this item.</summary>
		public bool PresentDefaultConcrete { get; set; }

		/// <summary>Gets or sets flag that controls visibility of this item.</summary>
		public bool PresentDefaultReinforcement { get; set; }

		/// <summary>Gets or sets flag that controls visibility of this item.</summary>
		public bool PresentDefaultTendon { get; set; }

		/// <summary>Gets column to display in.</summary>
		public int DefaultReinforcementColumn
		{
			get
			{
				// Reinforcement moves to column 1 whenever concrete or tendon is shown, otherwise
				// it takes column 0, for example concrete hidden and tendon shown gives 1.
				if (this.PresentDefaultConcrete || this.PresentDefaultTendon)
				{
					return 1;
				}

				return 0;
			}
		}

		/// <summary>Gets the concrete material source.</summary>
		public List<IMatConcrete> ConcreteMaterialSource
		{
			get
			{
				return this.GetConcreteMaterialSource();
			}
		}

		/// <summary>Gets or sets default concrete material item.</summary>
		public IMaterial DefaultMaterialConcrete
		{
			get
			{
				return this.ProjectDataConcrete.DefaultConcreteMaterial;
			}

			set
			{
                // A value of the wrong material type becomes null through the "as" cast and clears
                // the default rather than being rejected.
                this.ProjectDataConcrete.DefaultConcreteMaterial = value as IMatConcrete;
				// Modify is called on every set, even when the same material is assigned again.
				this.ProjectDataConcrete.Modify();
			}
		}

		/// <summary>Gets or sets name of selected default concrete material item.</summary>
		public string SelectedNameConcrete
		{
			get
			{
                // A default that is null or not a library item shows as an empty name, and for
                // concrete the filter below is then skipped.
                if (this.ProjectDataConcrete.DefaultConcreteMaterial is ILibraryItem)
                {
                    // changing norm country
                    IMatConcrete filtredMaterial = this.ApplyFilterForConcreteMaterial(((ILibraryItem)this.ProjectDataConcrete.DefaultConcreteMaterial).Name);
                    // This getter can write to the model: when the code or country changes and the
                    // stored name is no longer in the source, the default is swapped for the first
                    // source material and marked modified.
                    if (filtredMaterial != null && filtredMaterial.Name != this.ProjectDataConcrete.DefaultConcreteMaterial.Name)
                    {
                        // Only reached when the source is non-empty and the match differs by name,
                        // so an empty source never clears the default here.
                        this.ProjectDataConcrete.DefaultConcreteMaterial = filtredMaterial;
                        this.ProjectDataConcrete.Modify();
                    }

                    return ((ILibraryItem)this.ProjectDataConcrete.DefaultConcreteMaterial).Name;
                }

				return string.Empty;
			}

			set
			{
				// An unknown name falls back to the first source material, and an empty or null
				// source sets the default to null.
				this.ProjectDataConcrete.DefaultConcreteMaterial = this.ApplyFilterForConcreteMaterial(value);
				this.ProjectDataConcrete.Modify();
			}
		}

		/// <summary>Gets the reinforcement material source.</summary>
		public List<IMatReinforcement> ReinforcementMaterialSource
		{
			get
			{
				return this.GetReinforcementMaterialSource();
			}
		}

		/// <summary>Gets or sets default reinforcement material item.</summary>
		public IMaterial DefaultMaterialReinforcement
		{
			get
			{
				return this.ProjectDataConcrete.DefaultReinforcementMaterial;
			}

			set
			{
                this.ProjectDataConcrete.DefaultReinforcementMaterial = value as IMatReinforcement;
				this.ProjectDataConcrete.Modify();
			}
		}

		/// <summary>Gets or sets name of selected default reinforcement material item.</summary>
		public string SelectedNameReinforcement
		{
			get
			{
                // Unlike concrete, reinforcement and tendon names are not re-filtered on read, so
                // a stale default keeps showing its old name.
                if (this.ProjectDataConcrete.DefaultReinforcementMaterial is ILibraryItem)
				{
					return ((ILibraryItem)this.ProjectDataConcrete.DefaultReinforcementMaterial).Name;
				}

				return string.Empty;
			}

			set
			{
				this.ProjectDataConcrete.DefaultReinforcementMaterial = this.ApplyFilterForReinforcementMaterial(value);
				this.ProjectDataConcrete.Modify();
			}
		}

		/// <summary>Gets the tendon material source.</summary>
		public List<IMatPrestressSteel> TendonMaterialSource
		{
			get
			{
				return this.GetTendonMaterialSource();
			}
		}

		/// <summary>Gets or sets default tendon material item.</summary>
		public IMaterial DefaultMaterialPrestress
		{
			get
			{
				return this.ProjectDataConcrete.DefaultTendonMaterial;
			}

			set
			{
                this.ProjectDataConcrete.DefaultTendonMaterial = value as IMatPrestressSteel;
				this.ProjectDataConcrete.Modify();
			}
		}

		/// <summary>Gets or sets name of selected default tendon material item.</summary>
		public string SelectedNameTendon
		{
			get
			{
                if (this.ProjectDataConcrete.DefaultTendonMaterial is ILibraryItem)
				{
					return ((ILibraryItem)this.ProjectDataConcrete.DefaultTendonMaterial).Name;
				}

				return string.Empty;
			}

			set
			{
				this.ProjectDataConcrete.DefaultTendonMaterial = this.ApplyFilterForTendonMaterial(value);
				this.ProjectDataConcrete.Modify();
			}
		}

		/// <summary>
		/// Gets or sets interface for connection to a client that is asigned after creating the view model.
		/// </summary>
		/// <value>
		/// Interface for connection to a client.
		/// </value>
		public IMprlItemToProjectControl MprlControler { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether view model was not loaded from DB.
		/// </summary>
		/// <value>
		/// True view model created during start of the application.
		/// </value>
		public bool StartFromRCS { get; set; }

        /// <summary>
        /// Public wrapper so that code outside the class can raise PropertyChanged, for example
        /// after the code setting changes.
        /// </summary>
        public void NotifyPropertyChanged(string property)
        {
            this.OnPropertyChanged(property);
        }

        /// <summary>
		/// Finding the material in the source by its name, otherwise returning the first material of the source.
		/// </summary>
		/// <param name="materialName">Searching keywords.</param>
		private IMatConcrete ApplyFilterForConcreteMaterial(string materialName)
		{
            // Each call fetches the source again, so the result follows the current code or
            // country.
            List<IMatConcrete> materialsSource = this.GetConcreteMaterialSource();
			if (materialsSource != null && materialsSource.Count() != 0)
			{
                // Matching is an exact, case-sensitive name comparison, and the first duplicate
                // wins.
                IEnumerable<IMatConcrete> filteredMaterials = materialsSource.Where(c => c.Name == materialName);

				if (filteredMaterials.Any())
				{
					return filteredMaterials.First();
				}
				else
				{
                    return materialsSource.First();
				}
			}

			return null;
		}

		/// <summary>
		/// Finding the material in the source by its name, otherwise returning the first material of the source.
		/// </summary>
		/// <param name="materialName">Searching keywords.</param>
		private IMatReinforcement ApplyFilterForReinforcementMaterial(string materialName)
		{
            List<IMatReinforcement> materialsSource = this.GetReinforcementMaterialSource();
            if (materialsSource != null && materialsSource.Count() != 0)
			{
                IEnumerable<IMatReinforcement> filteredMaterials = materialsSource.Where(m => m.Name == materialName);

				if (filteredMaterials.Count() > 0)
				{
					return filteredMaterials.First();
				}
				else
				{
                    return materialsSource.First();
				}
			}

			return null;
		}

		/// <summary>
		/// Finding the material in the source by its name, otherwise returning the first material of the source.
		/// </summary>
		/// <param name="materialName">Searching keywords.</param>
		private IMatPrestressSteel ApplyFilterForTendonMaterial(string materialName)
		{
            List<IMatPrestressSteel> materialsSource = this.GetTendonMaterialSource();
			// There is no null check here, unlike the other two filters, so a subclass must return
			// a list for tendons.
			if (materialsSource.Count() != 0)
			{
                IEnumerable<IMatPrestressSteel> filteredMaterials = materialsSource.Where(m => m.Name == materialName);

				if (filteredMaterials.Count() > 0)
				{
					return filteredMaterials.First();
				}
				else
				{
                    return materialsSource.First();
				}
			}

			return null;
		}
	}
}
