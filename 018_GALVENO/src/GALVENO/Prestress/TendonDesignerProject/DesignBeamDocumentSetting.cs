/*
 * Holds the protocol print settings for one element. Ten flags switch whole chapters on or off.
 * Six IProtocolSettingsItem objects list the pictures and tables that each of those chapters may
 * print. The constructor turns every flag on and fills each item with its default pictures and
 * tables. OnLoad runs CheckData so that a loaded tendon-geometry item gets back any expected entry
 * it lacks. The query methods combine the chapter flags with one item's entries to answer whether
 * a picture, table, explanation or nonconformity block is to be included, or which name a picture
 * carries. Every setter calls Modify only when the stored value actually changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject.Properties;
using GALVENO.Services.Prestress;
using GALVENO.UI.Services.Prestress.Protocol;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Trieda predstavujuca nastavenia pre kazdy prvok
	/// </summary>
	[Obsolete]
	partial class DesignBeamDocumentSetting : ElementBase, IDesignBeamDocumentSetting
	{
		#region Fields

		private string settingDescription;

    /// <summary>
    /// Chapter-level include flags. Each one is changed only through its property, so that a change
    /// calls Modify.
    /// </summary>
    private bool geometryDesignBeamEx;
    private bool stagesEx;
    private bool tendonsSummaryEx;
    private bool positionsEx;
    private bool geometryTendonEx;
    private bool equivalentLoadEx;
    private bool lossesEx;
    private bool explanationsEx;
    private bool nonconformityEx;
    private bool picturesEx;

    /// <summary>
    /// Per-chapter picture and table settings. Stages, explanations, nonconformity and pictures
    /// have a flag but no item of their own here.
    /// </summary>
    private IProtocolSettingsItem geometryDesignBeamSet;
    private IProtocolSettingsItem tendonsSummarySet;
    private IProtocolSettingsItem positionsSet;
    private IProtocolSettingsItem geometryTendonSet;
    private IProtocolSettingsItem equivalentLoadSet;
    private IProtocolSettingsItem lossesSet;

		#endregion Fields

		#region Ctors

		/// <summary>
		/// Constructor
		/// </summary>
		public DesignBeamDocumentSetting()
		{
			// The fields start at false, so each assignment through a property really changes the
			// value, and every one of these lines calls Modify during construction.
			GeometryDesignBeamEx = true;
			StagesEx = true;
			TendonsSummaryEx = true;
			PositionsEx = true;
			GeometryTendonEx = true;
			EquivalentLoadEx = true;
			LossesEx = true;
      ExplanationsEx = true;
      NonconformityEx = true;
      PicturesEx = true;

      GeometryDesignBeamSet = new ProtocolSettingsItem(650, 450);
      GeometryDesignBeamSet.AddPicture(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.PictureDesignBeamGeometry, TendonDesignerScene2DPresenters.DesignBeamGeometry, true);

      // No pictures or tables are added to this item. If its TableList stays empty or null,
      // AddTable answers true for any table type asked of it.
      TendonsSummarySet = new ProtocolSettingsItem();
      // ResultExplanation is nullable. Giving it a value here makes AddExplanationTable return
      // true for this item while ExplanationsEx is on. GeometryDesignBeamSet and PositionsSet
      // leave it at whatever their item constructor provides.
      TendonsSummarySet.ResultExplanation = true;

      PositionsSet = new ProtocolSettingsItem();
      PositionsSet.AddPicture(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.PicturePositions, TendonDesignerScene2DPresenters.Positions, true);

      // The picture and table entries below, and their boolean arguments, match what CheckData
      // adds for the same presenter types, so new objects and repaired loaded objects end up with
      // the same layout.
      GeometryTendonSet = new ProtocolSettingsItem(650, 350);
      GeometryTendonSet.AddPicture(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.PictureTendonGeometry, TendonDesignerScene2DPresenters.TendonGeometry, true);
      GeometryTendonSet.AddPicture(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.TendonPointGridX, TendonDesignerScene2DPresenters.TendonGeometryWithGridX, true);
      GeometryTendonSet.AddPicture(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.TendonPointGridYZ, TendonDesignerScene2DPresenters.TendonGeometryWithGridYZ, false);
      GeometryTendonSet.AddTable(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.TendonDetailParameters, TendonDesignerTableTypes.TendonDetailParametersTable, true);
      GeometryTendonSet.AddTable(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.TendonPointGridX, TendonDesignerTableTypes.TendonPointGridXTable, true);
      GeometryTendonSet.AddTable(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.TendonPointGridYZ, TendonDesignerTableTypes.TendonPointGridYZTable, false);
      GeometryTendonSet.AddTable(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.TendonCoordinate3D, TendonDesignerTableTypes.TendonCoordinate3DTable, false); 
      GeometryTendonSet.ResultExplanation = true;

      EquivalentLoadSet = new ProtocolSettingsItem(650, 650);
      EquivalentLoadSet.AddPicture(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.PictureEquivalentLoad, TendonDesignerScene2DPresenters.EquivalentLoad, true);
      // These two lines write through the field instead of the property. The property was assigned
      // just above, so both refer to the same item.
      this.equivalentLoadSet.AddTable(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.PointLoad, TendonDesignerTableTypes.PointTable, true);
      this.equivalentLoadSet.AddTable(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.ContinuousLoad, TendonDesignerTableTypes.LineTable, true);
      EquivalentLoadSet.ResultExplanation = true;

      LossesSet = new ProtocolSettingsItem(650, 450);
      LossesSet.AddPicture(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.PictureLosses, TendonDesignerScene2DPresenters.Losses, true);
      LossesSet.ResultExplanation = true;
		}

		#endregion Ctors

		#region Properties

		/// <summary>
		/// Popis nastavenia
		/// </summary>
		public string SettingDescription
		{
			get { return settingDescription; }
			set
			{
				// Strings compare by content, so setting the same text again leaves the object
				// unmodified.
				if (settingDescription != value)
				{
					settingDescription = value;
					Modify();
				}
			}
		}

        /// <summary>
        /// Every flag property below follows the same compare-then-Modify pattern. Assigning a flag
        /// its current value does nothing.
        /// </summary>
        public bool GeometryDesignBeamEx
        {
            get { return geometryDesignBeamEx; }
            set
            {
                if (geometryDesignBeamEx != value)
                {
                    geometryDesignBeamEx = value;
                    Modify();
                }
            }
        }

        public bool StagesEx
        {
            get { return stagesEx; }
            set
            {
                if (stagesEx != value)
                {
                    stagesEx = value;
                    Modify();
                }
            }
        }

        public bool TendonsSummaryEx
        {
            get { return tendonsSummaryEx; }
            set
            {
                if (tendonsSummaryEx != value)
                {
                    tendonsSummaryEx = value;
                    Modify();
                }
            }
        }

        public bool PositionsEx
        {
            get { return positionsEx; }
            set
            {
                if (positionsEx != value)
                {
                    positionsEx = value;
                    Modify();
                }
            }
        }

        public bool GeometryTendonEx
        {
            get { return geometryTendonEx; }
            set
            {
                if (geometryTendonEx != value)
                {
                    geometryTendonEx = value;
                    Modify();
                }
            }
        }

        public bool EquivalentLoadEx
        {
            get { return equivalentLoadEx; }
            set
            {
                if (equivalentLoadEx != value)
                {
                    equivalentLoadEx = value;
                    Modify();
                }
            }
        }

        public bool LossesEx
        {
            get { return lossesEx; }
            set
            {
                if (lossesEx != value)
                {
                    lossesEx = value;
                    Modify();
                }
            }
        }

        public bool ExplanationsEx
        {
            get { return explanationsEx; }
            set
            {
                if (explanationsEx != value)
                {
                    explanationsEx = value;
                    Modify();
                }
            }
        }

        public bool NonconformityEx
        {
            get { return nonconformityEx; }
            set
            {
                if (nonconformityEx != value)
                {
                    nonconformityEx = value;
                    Modify();
                }
            }
        }

        public bool PicturesEx
        {
            get { return picturesEx; }
            set
            {
                if (picturesEx != value)
                {
                    picturesEx = value;
                    Modify();
                }
            }
        }

        /// <summary>
        /// Interface-typed values compare by reference. Assigning a different item with identical
        /// content still calls Modify, while assigning the same instance again does not.
        /// </summary>
        public IProtocolSettingsItem GeometryDesignBeamSet
        {
            get { return geometryDesignBeamSet; }
            set
            {
                if (geometryDesignBeamSet != value)
                {
                    geometryDesignBeamSet = value;
                    Modify();
                }
            }
        }

        public IProtocolSettingsItem TendonsSummarySet
        {
            get { return tendonsSummarySet; }
            set
            {
                if (tendonsSummarySet != value)
                {
                    tendonsSummarySet = value;
                    Modify();
                }
            }
        }

        public IProtocolSettingsItem PositionsSet
        {
            get { return positionsSet; }
            set
            {
                if (positionsSet != value)
                {
                    positionsSet = value;
                    Modify();
                }
            }
        }

        public IProtocolSettingsItem GeometryTendonSet
        {
            get { return geometryTendonSet; }
            set
            {
                if (geometryTendonSet != value)
                {
                    geometryTendonSet = value;
                    Modify();
                }
            }
        }

        public IProtocolSettingsItem EquivalentLoadSet
        {
            get { return equivalentLoadSet; }
            set
            {
                if (equivalentLoadSet != value)
                {
                    equivalentLoadSet = value;
                    Modify();
                }
            }
        }

    public IProtocolSettingsItem LossesSet
    {
      get { return lossesSet; }
      set
      {
        if (lossesSet != value)
        {
          lossesSet = value;
          Modify();
        }
      }
    }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Some of properties has changed, document will be modified
		/// </summary>
		public void SomePropertyChanged()
		{
      // The notification uses this object's ToString() text as the property name, not the name of
      // the property that changed.
      OnPropertyChanged(ToString());
		}

    public bool AddNonconfTable(IProtocolSettingsItem checkSetting)
    {
      // Gives the item's ResultNonconformity value only when NonconformityEx is on, the item is
      // not null and the value is set. Example: flag on, item present, ResultNonconformity null
      // gives false.
      return (this.NonconformityEx && checkSetting != null && checkSetting.ResultNonconformity.HasValue) ? checkSetting.ResultNonconformity.Value : false;
    }

    public bool AddExplanationTable(IProtocolSettingsItem checkSetting)
    {
      // Same rule as AddNonconfTable, applied to ExplanationsEx and ResultExplanation. Example:
      // ExplanationsEx off gives false even if the item says true.
      return (this.ExplanationsEx && checkSetting != null && checkSetting.ResultExplanation.HasValue) ? checkSetting.ResultExplanation.Value : false;
    }

    /// <summary>
    /// With PicturesEx off the answer is always false. With it on and a null item, the answer is
    /// true, so every picture is printed. With an item, the picture must be listed and have
    /// PrintPicture set. A presenter type missing from the list therefore gives false, the opposite
    /// of what AddTable does for a missing table.
    /// </summary>
    public bool AddPicture(object pictureType, IProtocolSettingsItem checkSetting)
    {
      if (this.PicturesEx)
      {
        // pictureType is unboxed to the presenter enum, so an argument of an unrelated type throws
        // InvalidCastException.
        TendonDesignerScene2DPresenters pictType = (TendonDesignerScene2DPresenters)pictureType;
        if (checkSetting != null)
        {
          IProtocolSettingsItemPicture picture = checkSetting.PictureList.FirstOrDefault(p => (TendonDesignerScene2DPresenters)p.PresenterType == pictType);
          return picture != null && picture.PrintPicture;
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Defaults to printing. A null item, a null or empty TableList, or a table type not found in
    /// the list all return true. Only a listed table with PrintTable false returns false. No
    /// chapter flag is consulted here.
    /// </summary>
    public bool AddTable(object tableType, IProtocolSettingsItem checkSetting)
    {
      if (checkSetting != null && checkSetting.TableList != null && checkSetting.TableList.Any())
      {
        IProtocolSettingsItemTable table = checkSetting.TableList.FirstOrDefault(p => (TendonDesignerTableTypes)p.PresenterType == (TendonDesignerTableTypes)tableType);
        return table == null || table.PrintTable;
      }
      return true;
    }

    public string GetPictureName(object pictureType, IProtocolSettingsItem checkSetting)
    {
      // Returns the name of the first picture of that presenter type, found by a second identical
      // lookup, when PicturesEx is on and the item lists it; otherwise it returns an empty string.
      // PrintPicture is not checked, so a picture that is switched off still yields its name.
      return (this.PicturesEx && checkSetting != null && 
              checkSetting.PictureList.FirstOrDefault(p => (TendonDesignerScene2DPresenters)p.PresenterType == (TendonDesignerScene2DPresenters)pictureType) != null
              ) ? checkSetting.PictureList.FirstOrDefault(p => (TendonDesignerScene2DPresenters)p.PresenterType == (TendonDesignerScene2DPresenters)pictureType).PictureName : string.Empty;
    }

    public override void OnLoad()
    {
      base.OnLoad();
      // Runs after the base load, so it sees the deserialized GeometryTendonSet. Objects built by
      // the constructor already hold every entry it checks.
      this.CheckData();
    }

    /// <summary>
    /// Brings a loaded tendon-geometry item up to the constructor's layout. Null lists are replaced
    /// by empty ones. Then each of two pictures and four tables is added, with the constructor's
    /// print default, only if no entry of that presenter type exists. Repeated calls therefore add
    /// nothing twice, and existing entries keep their print choice. A null GeometryTendonSet and
    /// all other items are left untouched.
    /// </summary>
    private void CheckData()
    {
      if (this.GeometryTendonSet != null)   // tendon geometry settings
      {
        if (this.GeometryTendonSet.PictureList == null)
        {
          this.GeometryTendonSet.PictureList = new List<IProtocolSettingsItemPicture>();
        }
        
        // The entry is added only when missing, so a stored grid picture keeps its own
        // PrintPicture value instead of being reset to the default.
        if (!this.GeometryTendonSet.PictureList.Any(p => (TendonDesignerScene2DPresenters)p.PresenterType == TendonDesignerScene2DPresenters.TendonGeometryWithGridX))
        {
          this.GeometryTendonSet.AddPicture(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.TendonPointGridX, TendonDesignerScene2DPresenters.TendonGeometryWithGridX, true);
        }

        if (!this.GeometryTendonSet.PictureList.Any(p => (TendonDesignerScene2DPresenters)p.PresenterType == TendonDesignerScene2DPresenters.TendonGeometryWithGridYZ))
        {
          this.GeometryTendonSet.AddPicture(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.TendonPointGridYZ, TendonDesignerScene2DPresenters.TendonGeometryWithGridYZ, false);
        }


        if (this.GeometryTendonSet.TableList == null)
        {
          this.GeometryTendonSet.TableList = new List<IProtocolSettingsItemTable>();
        }

        if (!this.GeometryTendonSet.TableList.Any(p => (TendonDesignerTableTypes)p.PresenterType == TendonDesignerTableTypes.TendonDetailParametersTable))
        {
          this.GeometryTendonSet.AddTable(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.TendonDetailParameters, TendonDesignerTableTypes.TendonDetailParametersTable, true);
        }

        if (!this.GeometryTendonSet.TableList.Any(p => (TendonDesignerTableTypes)p.PresenterType == TendonDesignerTableTypes.TendonPointGridXTable))
        {
          this.GeometryTendonSet.AddTable(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.TendonPointGridX, TendonDesignerTableTypes.TendonPointGridXTable, true);
        }

        if (!this.GeometryTendonSet.TableList.Any(p => (TendonDesignerTableTypes)p.PresenterType == TendonDesignerTableTypes.TendonPointGridYZTable))
        {
          this.GeometryTendonSet.AddTable(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.TendonPointGridYZ, TendonDesignerTableTypes.TendonPointGridYZTable, false);
        }

        if (!this.GeometryTendonSet.TableList.Any(p => (TendonDesignerTableTypes)p.PresenterType == TendonDesignerTableTypes.TendonCoordinate3DTable))
        {
          this.GeometryTendonSet.AddTable(GALVENO.Prestress.TendonDesignerProject.Properties.Resources.TendonCoordinate3D, TendonDesignerTableTypes.TendonCoordinate3DTable, false);
        }
      }
    }

    #endregion Methods

  }
}
