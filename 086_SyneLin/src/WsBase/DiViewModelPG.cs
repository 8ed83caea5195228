using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using Unity;

namespace SyneLin.WsBase
{
  /// <summary>
  /// The view model of one wrapped item that a property grid shows: the derived class adds the
  /// grid's rows (<see cref="InitializeProperty"/>) over its own properties and sets which of them
  /// show (<see cref="ChangeVisibility"/>) once the wrapper is given. A row reads its property
  /// anew when the view model tells that property changed.
  /// </summary>
  public abstract class DiViewModelPG<W> : DiViewModel<W>, IPGViewModel where W : class, IDiWrapper
  {
    protected readonly IUnityContainer container;
    protected PGItemCollection myPGCollection = new PGItemCollection();

    protected DiViewModelPG(IUnityContainer container) : base(container)
    {
      this.container = container;
    }

    /// <summary>The wrapped item (the same as <see cref="DiViewModel{W}.Wrapper"/>).</summary>
    public W Node => Wrapper;

    public IEnumerable<IPropertyGridItem> PropertyCollection => myPGCollection;

    public override void Initialize()
    {
      myPGCollection.Clear();
      InitializeProperty();
      ChangeVisibility();
    }

    protected abstract void InitializeProperty();

    protected abstract void ChangeVisibility();

    public virtual void Refresh()
    {
      RefreshPropertiesWatched();
    }

    /// <summary>The row of the property reads its value anew.</summary>
    protected void RefreshPropertyGrid(string propertyName)
    {
      OnPropertyChanged(propertyName);
    }

    /// <summary>Every row reads its value anew.</summary>
    protected void RefreshPropertiesWatched()
    {
      OnPropertyChanged(null);
    }
  }
}
