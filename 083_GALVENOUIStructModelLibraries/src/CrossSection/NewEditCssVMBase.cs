using CI.Common;
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.Fibres;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Models.EarthquakeResistiveSubModel;
using SyneLin.MPRL;
using SyneLin.MprlClient;
using SyneLin.MprlModel;
using SyneLin.MprlServices;
using Prism.Commands;
using System;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// Base ViewModel for new or edit CSS
  /// </summary>
  public class NewEditCssVMBase : NotifyPropertyChangedImpl
  {
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="NewEditCssVMBase"/> class
    /// </summary>
    public NewEditCssVMBase(IMprlManager mprl, IContainerStorage contStorage, ICrossSection css, ILibraryController projLibrary)
    {
      this.mprl = mprl;
      this.ContainerStorage = contStorage;
      this.library = projLibrary;
      // Both constructors create the commands; only this one sets storage, library and section,
      // and the section last because its setter loads values into the view model.
      this.SelectMaterialCommand = new DelegateCommand<object>(new Action<object>(this.SelectTheMaterial), new Func<object, bool>(this.CanSelectTheMaterial));
      this.AplyChangesCommand = new DelegateCommand<object>(new Action<object>(this.Aply), new Func<object, bool>(this.CanAply));
      this.OriginalCss = css;
    }

    /// <summary>
    /// This constructor leaves ContainerStorage, Library and OriginalCss unset, so they must be
    /// assigned before material selection or apply is used.
    /// </summary>
    [Unity.InjectionConstructorAttribute]
    public NewEditCssVMBase(IMprlManager mprl)
    {
      this.mprl = mprl;
      this.SelectMaterialCommand = new DelegateCommand<object>(new Action<object>(this.SelectTheMaterial), new Func<object, bool>(this.CanSelectTheMaterial));
      this.AplyChangesCommand = new DelegateCommand<object>(new Action<object>(this.Aply), new Func<object, bool>(this.CanAply));
    }
    #endregion

    #region Properties

    private ICrossSection originalCss;

    /// <summary>
    /// Gets or sets the OriginalCss property value
    /// </summary>
    public ICrossSection OriginalCss
    {
      get { return originalCss; }
      set
      {
        originalCss = value;
        // Each assignment, null included, reloads the editor state from the section through the
        // virtual hook.
        OriginalCssChanged(originalCss);
      }
    }

    private IContainerStorage contStorage;
    private ILibraryController library;

    /// <summary>
    /// Gets or sets the SelectMaterialCommand property value
    /// </summary>
    public DelegateCommand<object> SelectMaterialCommand { get; set; }

    /// <summary>
    /// Gets or sets the AplyChangesCommand property value
    /// </summary>
    public DelegateCommand<object> AplyChangesCommand { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Called when [original CSS changed].
    /// </summary>
    /// <param name="css">The CSS.</param>
    protected virtual void OriginalCssChanged(ICrossSection css)
    {
      if (css != null)
      {
        // Assumes the section has at least one component; the first component's material stands
        // for the whole section.
        Material = css.Components.Items[0].Material;
        this.CrossSectionName = css.ExtractUserName();
        // Remembers the default name so AplyChanges can tell whether the user kept it.
        defaultName = (css as ElementBase).DefaultName;
      }
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the Library property value
    /// </summary>
    public ILibraryController Library
    {
      get { return library; }
      set
      {
        library = value;
      }
    }

    /// <summary>
    /// Gets or sets the ContainerStorage property value
    /// </summary>
    public IContainerStorage ContainerStorage
    {
      get { return contStorage; }
      set
      {
        contStorage = value;
      }
    }

    private IMaterial material;

    /// <summary>
    /// Gets or sets the Material property value
    /// </summary>
    public IMaterial Material
    {
      get { return material; }
      set
      {
        if (value == null)
        {
          material = null;
        }
        else
        {
          // The placeholder material name is stored as null so later checks only need a null test.
          if (value.Name == "###FictiveMaterial###")
          {
            material = null;
          }
          else
          {
            material = value;
          }
        }

        if (material != null)
        {
          if (material is IMatConcrete)
          {
            MaterialType = typeof(IMatConcrete);
          }
          else if (material is IMatSteel)
          {
            MaterialType = typeof(IMatSteel);
          }
          else if (material is IMatPrestressSteel)
          {
            MaterialType = typeof(IMatPrestressSteel);
          }
        }
        else
        {
          // With no material the type filter falls back to concrete, the same value the field
          // starts with.
          MaterialType = typeof(IMatConcrete);
        }

        RaisePropertyChanged("Material");
      }
    }

    private Type materialType = typeof(IMatConcrete);

    /// <summary>
    /// Gets or sets the MaterialType property value
    /// </summary>
    public Type MaterialType
    {
      get { return materialType; }
      set
      {
        materialType = value;
        RaisePropertyChanged("MaterialType");
      }
    }

    /// <summary>
    /// Material Type filter if exists for this css
    /// </summary>
    public virtual IMprlFilter MaterialTypeFilter
    {
      get { return null; }
    }

    protected IMprlManager mprl;

    public IMprlManager Mprl
    {
      get { return mprl; }
    }

    private string crossSectionName;

    /// <summary>
    /// Gets or sets the CrossSectionName property value
    /// </summary>
    public string CrossSectionName
    {
      get { return this.crossSectionName; }
      set
      {
        crossSectionName = value;
        RaisePropertyChanged("CrossSectionName");
      }
    }

    private string defaultName;

    /// <summary>
    /// Gets the default name.
    /// </summary>
    /// <value>The default name.</value>
    protected string DefaultCrossSectionName
    {
      get
      {
        return defaultName;
      }
      set
      {
        defaultName = value;
      }
    }
    /// <summary>
    /// Apply's the changess.
    /// </summary>
    /// <returns></returns>
    public virtual bool AplyChanges()
    {
      if (Material == null || Material.Name == "###FictiveMaterial###")
      {
        System.Windows.MessageBox.Show("Material is not set!");
        return false;
      }
      // Every component gets the same material, and the fibres are cleared after the change.
      foreach (ICssComponent component in OriginalCss.Components.Items)
      {
        component.Material = Material;
      }
      OriginalCss.Fibres = null;
      return true;
    }

    /// <summary>
    /// event which is rised when apply action is called
    /// </summary>
    public event EventHandler OnAplyEvent;

    #endregion Methods

    /// <summary>
    /// select trhe material type
    /// </summary>
    /// <param name="arg"></param>
    private void SelectTheMaterial(object arg)
    {
      // The current material is passed to the library dialog, and its result replaces it,
      // including when that result is null.
      this.Material = (IMaterial)Library.ShowProjectLibraryDialog(typeof(IMaterial), contStorage, material);
    }

    /// <summary>
    /// returns whether the library controller is set
    /// </summary>
    /// <param name="arg">type object</param>
    /// <returns></returns>
    private bool CanSelectTheMaterial(object arg)
    {
      return Library != null;
    }

    /// <summary>
    /// call apply changes and if true then throw OnApply event
    /// </summary>
    /// <param name="arg"></param>
    private void Aply(object arg)
    {
      if (AplyChanges())
      {
        // The event is raised only after a successful apply; it throws if nobody has subscribed.
        OnAplyEvent.Invoke(this, null);
      }
    }

    /// <summary>
    /// return true
    /// </summary>
    /// <param name="arg">type object</param>
    /// <returns></returns>
    private bool CanAply(object arg)
    {
      return true;
    }
  }
}
