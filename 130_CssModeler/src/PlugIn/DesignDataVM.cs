using CssModeler.Properties;
using SyneLin.WsBase;
using System.Collections.Generic;
using System.Linq;
using Unity;
namespace CssModeler.PlugIn
{
  /// <summary>
  /// View model for one design record that links a cross-section to a force matrix, with one
  /// scaling coefficient for each internal-force component.
  /// </summary>
  public class DesignDataVM : DiViewModel<DesignDataWr>
  {
    #region Constructor

    public DesignDataVM(IUnityContainer container) : base(container)
    {
    }

    #endregion Constructor

    #region Properties

    /// <summary>
    /// Each setter writes to the wrapper, calls CanUpdate and then raises change notification. It
    /// does this even when the value is unchanged, unlike the setters in the matrix and force view
    /// models.
    /// </summary>
    public string Name { get { return Wrapper.Name; } set { Wrapper.Name = value; Wrapper.CanUpdate(); DiNotifyPropertyChanged(nameof(Name)); } }

    public int CrossSectionId { get { return Wrapper.CrossSectionId; } set { Wrapper.CrossSectionId = value; Wrapper.CanUpdate(); DiNotifyPropertyChanged(nameof(CrossSectionId)); } }

    public int MatrixId { get { return Wrapper.MatrixId; } set { Wrapper.MatrixId = value; Wrapper.CanUpdate(); DiNotifyPropertyChanged(nameof(MatrixId)); } }

    public double NCoeff { get { return Wrapper.NCoeff; } set { Wrapper.NCoeff = value; Wrapper.CanUpdate(); DiNotifyPropertyChanged(nameof(NCoeff)); } }

    public double VyCoeff { get { return Wrapper.VyCoeff; } set { Wrapper.VyCoeff = value; Wrapper.CanUpdate(); DiNotifyPropertyChanged(nameof(VyCoeff)); } }

    public double VzCoeff { get { return Wrapper.VzCoeff; } set { Wrapper.VzCoeff = value; Wrapper.CanUpdate(); DiNotifyPropertyChanged(nameof(VzCoeff)); } }

    public double MxCoeff { get { return Wrapper.MxCoeff; } set { Wrapper.MxCoeff = value; Wrapper.CanUpdate(); DiNotifyPropertyChanged(nameof(MxCoeff)); } }

    public double MyCoeff { get { return Wrapper.MyCoeff; } set { Wrapper.MyCoeff = value; Wrapper.CanUpdate(); DiNotifyPropertyChanged(nameof(MyCoeff)); } }

    public double MzCoeff { get { return Wrapper.MzCoeff; } set { Wrapper.MzCoeff = value; Wrapper.CanUpdate(); DiNotifyPropertyChanged(nameof(MzCoeff)); } }

    #endregion Properties

    #region Methods

    /// <summary>
    /// A fresh list is built on every get, so bindings see matrices added since the last read. If
    /// no editor view model resolves, the list is empty.
    /// </summary>
    public IList<KeyValuePair<int, string>> MatrixCollection
    {
      get
      {
        var provider = Container.Resolve<ICssEditorVM>();
        IList<KeyValuePair<int, string>> lst = new List<KeyValuePair<int, string>>();
        if (provider != null)
        {
          foreach (var item in provider.Wrapper.Matrixes.List)
          { 
            lst.Add(new KeyValuePair<int, string>(item.Id, item.Name));
          }
        }
        return lst;
      }
    }

    /// <summary>
    /// Id and name pairs of all cross-sections known to the editor, rebuilt on each read. If no
    /// editor resolves, the list is empty.
    /// </summary>
    public IList<KeyValuePair<int, string>> CssCollection
    {
      get
      {
        var provider = Container.Resolve<ICssEditorVM>();
        IList<KeyValuePair<int, string>> lst = new List<KeyValuePair<int, string>>();
        if (provider != null)
        {
          foreach (var item in provider.Wrapper.CrossSections.List)
          {
            // The item is cast to the cross-section wrapper type to read its Id.
            lst.Add(new KeyValuePair<int, string>(item.Id, item.Name));
          }
        }
        return lst;
      }
    }

    /// <summary>
    /// Sets all six coefficients to 1, so forces pass through unscaled, and links the first
    /// available cross-section and matrix.
    /// </summary>
    public void SetDefault()
    {
      NCoeff = 1;
      VyCoeff = 1;
      VzCoeff = 1;
      MyCoeff = 1;
      MxCoeff = 1;
      MzCoeff = 1;

      var provider = Container.Resolve<ICssEditorVM>();
      if (provider != null)
      {
        // With an empty list, CrossSectionId keeps its current value instead of being set.
        var cross = provider.Wrapper.CrossSections.List.FirstOrDefault();
        if(cross != null)
        {
          CrossSectionId = cross.Id;
        }
        // With an empty list, MatrixId likewise keeps its current value.
        var matrix = provider.Wrapper.Matrixes.List.FirstOrDefault();
        if(matrix != null)
        {
          MatrixId = matrix.Id;
        }
      }
      // The name comes from Id and not from any of the values set above. Each assignment above
      // triggers CanUpdate and a notification.
      Name = string.Format(Resource.DesData, Id);
    }

    #endregion Methods
  }
}
