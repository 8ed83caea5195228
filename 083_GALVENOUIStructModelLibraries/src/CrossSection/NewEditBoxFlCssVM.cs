using CI.DataModel;
using CI.Common;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.Fibres;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Materials;
using GALVENO.UI.StructModel.Libraries.Properties;
using SyneLin.MPRL;
using SyneLin.MprlClient;
using SyneLin.MprlModel;
using SyneLin.MprlModel.PlateThickness;
using SyneLin.MprlServices;
using Prism.Commands;
using PrideZa.Translation.Translation;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// NewCssVm for box with flanges
  /// </summary>
  public class NewEditBoxFlCssVM : NewEditCssVMBase
	{
		#region Properties
		/// <summary>
		/// private member for UpperFlangeThickness property
		/// </summary>
		private double upperFlangeThickness;

		/// <summary>
		/// private member for BottomFlangeThickness property
		/// </summary>
		private double bottomFlangeThickness;

		/// <summary>
		/// private member for WebThickness property
		/// </summary>
		private double webThickness;

		/// <summary>
		/// private member for UpperFlangeWidth property
		/// </summary>
		private double upperFlangeWidth;

		/// <summary>
		/// private member for BottomFlangeWidth property
		/// </summary>
		private double bottomFlangeWidth;

		/// <summary>
		/// private member for WebHeight property
		/// </summary>
		private double webHeight;

		/// <summary>
		/// private member for WebDistance property
		/// </summary>
		private double webDistance;

    /// <summary>
    /// private member for UpperFlangeTable property
    /// </summary>
    private Guid upperFlangeTable;

    /// <summary>
    /// private member for BottomFlangeTable property
    /// </summary>
    private Guid bottomFlangeTable;

    /// <summary>
    /// private member for WebTable property
    /// </summary>
    private Guid webTable;

    /// <summary>
    /// private member for UpperFlangeMPRLName property
    /// </summary>
    private string upperFlangeMprlName;

    /// <summary>
    /// private member for BottomFlangeMPRLName property
    /// </summary>
    private string bottomFlangeMprlName;

    /// <summary>
    /// private member for WebMPRLName property
    /// </summary>
    private string webMprlName;

    /// <summary>
    /// private member for Height property
    /// </summary>
    private double height;

		/// <summary>
		/// Initializes a new instance of the <see cref="NewEditBoxFlCssVM"/> class
		/// </summary>
		/// <param name="mprl"></param>
		/// <param name="contStorage"></param>
		/// <param name="css"></param>
		/// <param name="projLibrary"></param>
		public NewEditBoxFlCssVM(IMprlManager mprl, IContainerStorage contStorage, ICrossSection css, ILibraryController projLibrary)
        : base(mprl, contStorage, css, projLibrary)
		{
		}

    [Unity.InjectionConstructor]
    public NewEditBoxFlCssVM(IMprlManager mprl)
        : base(mprl) { }

		/// <summary>
		/// Gets or sets the UpperFlangeWidth property value
		/// </summary>
		public double UpperFlangeWidth
    {
      get { return this.upperFlangeWidth; }
      set
      {
        this.upperFlangeWidth = value;
        // A flange may not be narrower than the two webs side by side; with a 12 web thickness the
        // width is raised to at least 24.
        if (this.upperFlangeWidth < this.webThickness * 2)
          this.upperFlangeWidth = this.webThickness * 2;

        // Webs must fit on the narrower flange, so the web distance shrinks to that flange width
        // minus two web thicknesses; e.g. flanges 300 and 250 with web 12 give a distance of 226.
        if (Math.Min(this.upperFlangeWidth, this.bottomFlangeWidth) < this.webThickness * 2 + this.webDistance)
        {
          // The field is set directly so the WebDistance setter does not run its own clamp again;
          // the change is still announced.
          this.webDistance = Math.Min(this.upperFlangeWidth, this.bottomFlangeWidth) - this.webThickness * 2;
          RaisePropertyChanged("WebDistance");
        }

        RaisePropertyChanged("UpperFlangeWidth");
      }
    }

    /// <summary>
    /// Gets or sets the upper flange table.
    /// </summary>
    /// <value>The upper flange table.</value>
    public Guid UpperFlangeTable
    {
      get { return this.upperFlangeTable; }
      set
      {
        this.upperFlangeTable = value;
        RaisePropertyChanged("UpperFlangeTable");
      }
    }

    /// <summary>
    /// Gets or sets the name of the upper flange MPRL.
    /// </summary>
    /// <value>The name of the upper flange MPRL.</value>
    public string UpperFlangeMprlName
    {
      get { return this.upperFlangeMprlName; }
      set
      {
        this.upperFlangeMprlName = value;
        RaisePropertyChanged("UpperFlangeMprlName");
      }
    }

    /// <summary>
    /// Gets or sets the bottom flange table.
    /// </summary>
    /// <value>The bottom flange table.</value>
    public Guid BottomFlangeTable
    {
      get { return this.bottomFlangeTable; }
      set
      {
        this.bottomFlangeTable = value;
        RaisePropertyChanged("BottomFlangeTable");
      }
    }

    /// <summary>
    /// Gets or sets the name of the bottom flange MPRL.
    /// </summary>
    /// <value>The name of the bottom flange MPRL.</value>
    public string BottomFlangeMprlName
    {
      get { return this.bottomFlangeMprlName; }
      set
      {
        this.bottomFlangeMprlName = value;
        RaisePropertyChanged("BottomFlangeMprlName");
      }
    }

		/// <summary>
		/// Gets or sets the BottomFlangeWidth property value
		/// </summary>
		public double BottomFlangeWidth
    {
      get { return this.bottomFlangeWidth; }
      set
      {
        // Same rules as UpperFlangeWidth, applied after a bottom flange change.
        this.bottomFlangeWidth = value;
        if (this.bottomFlangeWidth < this.webThickness * 2)
          this.bottomFlangeWidth = this.webThickness * 2;

        if (Math.Min(this.upperFlangeWidth, this.bottomFlangeWidth) < this.webThickness * 2 + this.webDistance)
        {
          this.webDistance = Math.Min(this.upperFlangeWidth, this.bottomFlangeWidth) - this.webThickness * 2;
          RaisePropertyChanged("WebDistance");
        }

        RaisePropertyChanged("BottomFlangeWidth");
      }
    }

    /// <summary>
    /// Gets or sets the web table.
    /// </summary>
    /// <value>The web table.</value>
    public Guid WebTable
    {
      get { return this.webTable; }
      set
      {
        this.webTable = value;
        RaisePropertyChanged("WebTable");
      }
    }

    /// <summary>
    /// Gets or sets the name of the web MPRL.
    /// </summary>
    /// <value>The name of the web MPRL.</value>
    public string WebMprlName
    {
      get { return this.webMprlName; }
      set
      {
        this.webMprlName = value;
        ISteelPlateThickness mat = null;
        MprlFilter product = new MprlFilter();
        product.ContainerType = TableContainerType.steelPlateThickness;
        // The web thickness is read from the plate library so the flange widths can be checked
        // against it.
        IMprlElementHeader header = mprl.GetMprlElementHeader(this.webMprlName, this.WebTable, product);
        mat = mprl.GetMprlElement(header) as ISteelPlateThickness;
        if (mat == null)
        {
          // When the library has no such plate, an equivalent is built from the name; the cast
          // throws if it does not yield a steel plate thickness.
          mat = CssFactory.CreateEquivalent(WebMprlName);
        }

        // If no plate is found, the previous web thickness stays in use.
        if (mat != null)
          this.webThickness = mat.Thickness;

        // Unlike the flange setters, a thicker web widens the flanges instead of reducing the web
        // distance; e.g. web 15 and distance 220 force both flanges to at least 250.
        if (this.bottomFlangeWidth < this.webThickness * 2 + this.webDistance)
        {
          this.bottomFlangeWidth = this.webThickness * 2 + this.webDistance;
          RaisePropertyChanged("BottomFlangeWidth");
        }

        if (this.upperFlangeWidth < this.webThickness * 2 + this.webDistance)
        {
          this.upperFlangeWidth = this.webThickness * 2 + this.webDistance;
          RaisePropertyChanged("UpperFlangeWidth");
        }

        RaisePropertyChanged("WebMprlName");
      }
    }

		/// <summary>
		/// Gets or sets the WebHeight property value
		/// </summary>
		public double WebHeight
    {
      get { return this.webHeight; }
      set
      {
        this.webHeight = value;
        RaisePropertyChanged("WebHeight");
      }
    }

		/// <summary>
		/// Gets or sets the Height property value
		/// </summary>
		public double Height
    {
      get { return this.height; }
      set
      {
        this.height = value;
        RaisePropertyChanged("Height");
      }
    }

		/// <summary>
		/// Gets or sets the WebDistance property value
		/// </summary>
		public double WebDistance
    {
      get { return this.webDistance; }
      set
      {
        this.webDistance = value;
        // Clamps the distance so both webs still fit on the narrower flange; an entry that is too
        // large ends up as min(flange widths) minus twice the web thickness.
        if (Math.Min(this.upperFlangeWidth, this.bottomFlangeWidth) < this.webThickness * 2 + this.webDistance)
          this.webDistance = Math.Min(this.upperFlangeWidth, this.bottomFlangeWidth) - this.webThickness * 2;

        RaisePropertyChanged("WebDistance");
      }
    }

    /// <summary>
    /// Gets the steel plates filter.
    /// </summary>
    /// <value>The steel plates filter.</value>
    public IMprlFilter SteelPlatesFilter
    {
      get
      {
        MprlFilter product = new MprlFilter();
        product.ContainerType = TableContainerType.steelPlateThickness;
        return product;
      }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Called when [original CSS changed].
    /// </summary>
    /// <param name="css">The CSS.</param>
    /// <exception cref="System.ArgumentException"></exception>
    protected override void OriginalCssChanged(ICrossSection css)
    {
      base.OriginalCssChanged(css);
      if (css == null)
        return;

      if (!(css is CrossSectionBoxFl))
        throw new ArgumentException();

      CrossSectionBoxFl real = (CrossSectionBoxFl)css;

      // Thicknesses go into fields first because the width setters clamp against webThickness and
      // Height uses the flange thicknesses.
      this.upperFlangeThickness = real.UpperFlangeThickness;
      this.bottomFlangeThickness = real.BottomFlangeThickness;
      this.webThickness = real.WebThickness;
      // Widths are set before WebDistance so its clamp is checked against the loaded flange widths
      // and not against zeros.
      this.UpperFlangeWidth = real.UpperFlangeWidth;
      this.BottomFlangeWidth = real.BottomFlangeWidth;

      // Height covers the whole section: web height plus both flange thicknesses; AplyChanges
      // subtracts them again.
      this.Height = real.WebHeight + this.upperFlangeThickness + this.bottomFlangeThickness;
      this.Material = real.Material;
      this.WebDistance = real.WebDistance;

      this.UpperFlangeTable = real.UpperFlangeMPRLTable;
      this.BottomFlangeTable = real.BottomFlangeMPRLTable;
      this.WebTable = real.WebMPRLTable;

      this.UpperFlangeMprlName = real.UpperFlangeMPRLName;
      this.BottomFlangeMprlName = real.BottomFlangeMPRLName;
      // WebMprlName is set last because its setter reloads the web thickness from the table and
      // may widen the flanges.
      this.WebMprlName = real.WebMPRLName;
    }

    /// <summary>
    /// Aplies the changes.
    /// </summary>
    /// <returns></returns>
    public override bool AplyChanges()
    {
      CrossSectionBoxFl real = (CrossSectionBoxFl)this.OriginalCss;
      if (Material == null || Material.Name == "###FictiveMaterial###")
      {
        System.Windows.MessageBox.Show(Resources.MaterialIsNotSet, Resources.Crosssection, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        return false;
      }

      // A section that is shared with another section along one element, at its begin or its end,
      // must keep the same material as that other section.
      var con = ContainerStorage.GetContainer<GALVENO.StructModel.Structure.IMember1D>();

      bool b = true;
      foreach (var mem1d in con)
      {
        foreach (var elm in mem1d.Elements1D)
        {
          // Only the first component of the other section is compared, and only when that section
          // has components.
          if (elm.CrossSectionBegin == OriginalCss && elm.CrossSectionEnd != OriginalCss)
          {
            if (elm.CrossSectionEnd.Components.Items.Count > 0 && elm.CrossSectionEnd.Components.Items[0].Material != Material)
              b = false;
          }
          else
          {
            if (elm.CrossSectionEnd == OriginalCss && elm.CrossSectionBegin != OriginalCss)
            {
              if (elm.CrossSectionBegin.Components.Items.Count > 0 && elm.CrossSectionBegin.Components.Items[0].Material != Material)
                b = false;
            }
          }
          if (!b)
          {
            System.Windows.MessageBox.Show(Resources.MaterialCanotBeSet, Resources.Crosssection, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            // On a conflict the material selection is reverted to the section's stored material
            // and nothing is written.
            this.Material = real.Material;

            return false;
          }
        }
      }

      real.Material = Material;

      ISteelPlateThickness upperSteelPlate = null;
      // Plates are looked up by name alone, with an empty table id, not by the table stored in the
      // view model.
      upperSteelPlate = mprl.GetMprlElement(UpperFlangeMprlName, Guid.Empty, SteelPlatesFilter) as ISteelPlateThickness;

      if (upperSteelPlate == null)
      {
        upperSteelPlate = CssFactory.CreateEquivalent(UpperFlangeMprlName);
      }

      ISteelPlateThickness bottomSteelPlate = null;
      bottomSteelPlate = mprl.GetMprlElement(BottomFlangeMprlName, Guid.Empty, SteelPlatesFilter) as ISteelPlateThickness;

      if (bottomSteelPlate == null)
      {
        bottomSteelPlate = CssFactory.CreateEquivalent(BottomFlangeMprlName);
      }

      ISteelPlateThickness webSteelPlate = null;
      webSteelPlate = mprl.GetMprlElement(WebMprlName, Guid.Empty, SteelPlatesFilter) as ISteelPlateThickness;

      if (webSteelPlate == null)
      {
        webSteelPlate = CssFactory.CreateEquivalent(WebMprlName);
      }

      // All three plates are dereferenced here, so a name that resolves to no plate throws at this
      // point.
      real.UpperFlangeThickness = upperSteelPlate.Thickness;
      real.BottomFlangeThickness = bottomSteelPlate.Thickness;
      real.WebThickness = webSteelPlate.Thickness;
      real.UpperFlangeWidth = this.UpperFlangeWidth;
      real.BottomFlangeWidth = this.BottomFlangeWidth;

      // The web height keeps the entered overall height with the flange plates just resolved.
      real.WebHeight = this.Height - real.UpperFlangeThickness - real.BottomFlangeThickness;
      real.WebDistance = WebDistance;

      real.UpperFlangeMPRLTable = this.UpperFlangeTable;
      real.BottomFlangeMPRLTable = this.BottomFlangeTable;
      real.WebMPRLTable = this.WebTable;

      real.UpperFlangeMPRLName = this.UpperFlangeMprlName;
      real.BottomFlangeMPRLName = this.BottomFlangeMprlName;
      real.WebMPRLName = this.WebMprlName;

      // Regeneration runs after all plate data is written so the geometry reflects the full set of
      // values.
      real.RegenerateCrossSection();

      string defName = real.DefaultName;

      // An empty name, or one left equal to the default, is replaced by the newly generated
      // default name so it follows the new dimensions.
      if (string.IsNullOrWhiteSpace(CrossSectionName) || CrossSectionName == DefaultCrossSectionName)
      {
        //set model item name
        OriginalCss.Name = defName;
      }
      else
      {
        //set model item name
        OriginalCss.Name = CrossSectionName;
      }

      // Every component is marked modified, followed by a notification on the whole section, so
      // listeners see the change.
      foreach (var component in OriginalCss.Components.Items)
      {
        var node = (CI.DataModel.ElementBase)component;
        if (node != null)
          node.Modify();
      }
      //notify about the custom object change
      (OriginalCss as CI.DataModel.ElementBase).NotifyAllChanges();

      return true;
    }

    #endregion Methods
  }
}
