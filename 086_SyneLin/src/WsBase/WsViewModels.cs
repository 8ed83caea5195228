/*
 * DiDataChangedProvider listens for DataChangedEvent on the UI thread and calls its callback only
 * for records matching its DataID, until Dispose unsubscribes. DiViewModel<W> gets its wrapped
 * item from Unity by method injection of the "DataInput" dependency. It casts that item to W and
 * then runs the virtual Initialize hook. Id and the change notices go through that wrapper.
 */
using System;
using System.Windows.Media.Media3D;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

using GALVENO.UI.Common;
using CI.BasicTypes;
using SyneLin.WsBasicTypes;
using SyneLin.Common;
using SyneLin.Controls;
using Unity;
using Microsoft.Win32;

using CI.SceneDrw2D;

using System.Windows.Controls.Primitives;
using Prism.Events;

namespace SyneLin.WsBase
{
  public class DiDataChangedProvider : IDisposable
  {
    private Action<string, DataChangedEventArg.Rec> myAction;
    public DiDataChangedProvider(IEventAggregator eag, string dataID, Action<string, DataChangedEventArg.Rec> onAction)
    {
      EventAgg = eag;
      DataID = dataID;
      myAction = onAction;

      // With a null DataID nothing is subscribed and Dispose does nothing. The true argument makes
      // Prism hold a strong reference, so the handler lives until Dispose.
      if (dataID != null)
        EventAgg.GetEvent<DataChangedEvent>().Subscribe(OnDataChanged, ThreadOption.UIThread, true);
    }
    public IEventAggregator EventAgg
    {
      get;
      private set;
    }
    public string DataID
    {
      get;
      private set;
    }
    private void OnDataChanged(DataChangedEventArg arg)
    {
      DataChangedEventArg.Rec rec = arg.ContainsRec(DataID);
      // An empty record means this change did not touch DataID.
      if (!rec.IsEmpty)
        myAction(this.DataID, rec);

    }
    public void Dispose()
    {
      if (DataID != null && EventAgg != null)
      {

        EventAgg.GetEvent<DataChangedEvent>().Unsubscribe(OnDataChanged);
        // Clearing EventAgg makes a second Dispose a no-op.
        EventAgg = null;
      }
    }



  }




  public class DiViewModel<W> : DiViewModelBase, IDiViewModel where W : class, IDiWrapper
  {
    public DiViewModel(IUnityContainer container) :
      base(container)
    {
      // Until injection runs, Wrapper is null, so Id and DiNotifyPropertyChanged would throw.
      Wrapper = null;
    }
    public W Wrapper
    {
      get;
      private set;
    }

    /// <summary>The same as <see cref="Wrapper"/>: the wrapped item that the view model shows.</summary>
    public W Data
    {
      get { return Wrapper; }
    }

    [InjectionMethod]
    public void Initialize(
[Dependency("DataInput")] IDiWrapper dataInput)
    {

      // Throws InvalidCastException if the injected item is not a W.
      Wrapper = (W)dataInput;

      this.Initialize();

    }

    public virtual void Initialize()
    {

    }

    public int Id
    {
      get
      {
        return Wrapper.Id;
      }
    }
    public IDiWrapper IDiWrapper
    {
      get
      {
        return Wrapper;
      }
    }

    public virtual void AfterDelete()
    {


    }
    public virtual void AfterAdd()
    {





    }
    public virtual void AfterModify()
    {




    }

    protected void DiNotifyPropertyChanged(string propname)
    {
      Wrapper.CanUpdate();
      this.NotifyPropChangeThreadSafe(propname);
    }
    public void AllPropertyRefresh()
    {
      // DeclaredOnly limits this to properties declared on the runtime type itself; inherited ones
      // such as Wrapper or Id get no notice unless the runtime type is DiViewModel<W>.
      PropertyInfo[] props = GetType().GetProperties(BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.DeclaredOnly | BindingFlags.Instance);
      foreach (PropertyInfo prop in props)
      {
        this.OnPropertyChanged(prop.Name);
      }
    }
  }




}
