using SyneLin.WsBase;
using Unity;

namespace CssModeler.PlugIn
{
  /// <summary>
  /// View model for one row of internal forces: normal force N, shears Vy and Vz, and moments Mx,
  /// My and Mz.
  /// </summary>
  public class InternalForcesVM : DiViewModel<InternalForcesWr>
  {
    #region Constructor

    [InjectionConstructor]
    public InternalForcesVM(IUnityContainer container) : base(container)
    {
    }

    #endregion Constructor

    #region Data

    /// <summary>
    /// All setters compare with the wrapper first and notify only on change, so writing the same
    /// value back raises no event.
    /// </summary>
    public string Name
    {
      get
      {
        return Wrapper.Name;
      }
      set
      {
        if (Wrapper.Name != value)
        {
          Wrapper.Name = value;
          DiNotifyPropertyChanged(nameof(Name));
        }
      }
    }

    /// <summary>
    /// Check is held in the wrapper like the force values.
    /// </summary>
    public bool Check
    {
      get
      {
        return Wrapper.Check;
      }
      set
      {
        if (Wrapper.Check != value)
        {
          Wrapper.Check = value;
          DiNotifyPropertyChanged(nameof(Check));
        }
      }
    }

    /// <summary>
    /// Uses exact double comparison: any difference, however small, counts as a change. Setting NaN
    /// notifies on every write, because NaN never equals itself.
    /// </summary>
    public double N
    {
      get
      {
        return Wrapper.N;
      }
      set
      {
        if (Wrapper.N != value)
        {
          Wrapper.N = value;
          DiNotifyPropertyChanged(nameof(N));
        }
      }
    }

    public double Vy
    {
      get
      {
        return Wrapper.Vy;
      }
      set
      {
        if (Wrapper.Vy != value)
        {
          Wrapper.Vy = value;
          DiNotifyPropertyChanged(nameof(Vy));
        }
      }
    }

    public double Vz
    {
      get
      {
        return Wrapper.Vz;
      }
      set
      {
        if (Wrapper.Vz != value)
        {
          Wrapper.Vz = value;
          DiNotifyPropertyChanged(nameof(Vz));
        }
      }
    }

    public double Mx
    {
      get
      {
        return Wrapper.Mx;
      }
      set
      {
        if (Wrapper.Mx != value)
        {
          Wrapper.Mx = value;
          DiNotifyPropertyChanged(nameof(Mx));
        }
      }
    }

    public double My
    {
      get
      {
        return Wrapper.My;
      }
      set
      {
        if (Wrapper.My != value)
        {
          Wrapper.My = value;
          DiNotifyPropertyChanged(nameof(My));
        }
      }
    }

    public double Mz
    {
      get
      {
        return Wrapper.Mz;
      }
      set
      {
        if (Wrapper.Mz != value)
        {
          Wrapper.Mz = value;
          DiNotifyPropertyChanged(nameof(Mz));
        }
      }
    }
    #endregion Data
  }
}
