using CssModeler.Data;
using CssModeler.Properties;
using SyneLin.WsBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using Unity;

namespace CssModeler.PlugIn
{
  /// <summary>
  /// View model for a matrix of internal forces with its design type, system and force rows.
  /// </summary>
  public class MatrixDataVM : DiViewModel<MatrixDataWr>
  {
    #region Constructor       

    [InjectionConstructor]
    public MatrixDataVM(IUnityContainer container):base(container)
    {

    }

    #endregion Constructor

    #region Properties

    /// <summary>
    /// Pairs of design type and display label, for example for a combo box. The sequence is rebuilt
    /// on every enumeration.
    /// </summary>
    public static IEnumerable TypeCollection
    {
      get
      {
        yield return Tuple.Create(TypeDesign.ULS, Resource.ULS);
        yield return Tuple.Create(TypeDesign.SLSchar, Resource.SLSChar);
        yield return Tuple.Create(TypeDesign.SLSfreq, Resource.SLSFreq);
        yield return Tuple.Create(TypeDesign.SLSquasi, Resource.SLSQuasi);
      }
    }
    #endregion Properties

    #region Data

    public string Name
    {
      get
      {
        return Wrapper.Name;
      }
      set
      {
        // Notification is raised only on a real change. Unlike the design record setters,
        // CanUpdate is not called here.
        if (Wrapper.Name != value)
        {
          Wrapper.Name = value;
          DiNotifyPropertyChanged(nameof(Name));
        }
      }
    }

    public TypeDesign Type
    {
      get
      {
        return Wrapper.Type;
      }
      set
      {
        if (Wrapper.Type != value)
        {
          Wrapper.Type = value;
          DiNotifyPropertyChanged(nameof(Type));
        }
      }
    }

    public TypeSystem System
    {
      get
      { 
        return Wrapper.System;
      }
      set
      {
        if(Wrapper.System != value)
        {
          Wrapper.System = value;
          DiNotifyPropertyChanged(nameof(System));
        }
      }
    }

    /// <summary>
    /// Stays null until Initialize runs.
    /// </summary>
    public DiViewModelList<InternalForcesVM> InternalForces { get; private set; }
    #endregion Data

    /// <summary>
    /// Builds the force list from the shared internal-forces collection. A null id list is treated
    /// as empty.
    /// </summary>
    public override void Initialize()
    {
      var ids = Wrapper.InternalForcesIds ?? Enumerable.Empty<int>();
      InternalForces = new DiViewModelList<InternalForcesVM>(Container, Wrapper.Context.Resolve<SyneLin.Common.IDiWrapperCollection>(DataType.InternalForces.ToString()), ids);
      // New entries are taken only when their MatrixId equals this matrix's Id, so rows of other
      // matrices stay out. The cast fails with a null reference if an entry is not an
      // InternalForcesWr.
      InternalForces.AddingFilter = (c, id) =>
      {
        return (((c[id] as InternalForcesWr).MatrixId == Id));
      };
    }
  }
}
