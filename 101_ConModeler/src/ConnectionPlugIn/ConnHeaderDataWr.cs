/*
 * Wrapper for the connection's single header record, exposing its settings for binding. Each
 * setter writes and raises ChangedOn with the property name only when the value differs, so
 * assigning the current value raises nothing. AnalysisCheck and DesignCode are read-only here.
 */
using SyneLin.Common;

using System.Linq;

namespace ConModeler.ConnectionPlugIn
{
  public class ConnHeaderDataWr : DiWrapper<ConnectionHeaderData>
  {
    [Unity.InjectionConstructorAttribute]
    public ConnHeaderDataWr(Unity.IUnityContainer unity) : base(unity)
    {
    }

    /// <summary>
    /// Always returns 1, and SetID ignores the id, so the header acts as a single record with a
    /// fixed id.
    /// </summary>
    public override int GetID(ConnectionHeaderData from)
    {
      return 1;
    }
    public override void SetID(ConnectionHeaderData to, int id)
    {
    }

    public override void Copy(ConnectionHeaderData from, ConnectionHeaderData to)
    {
      ConnectionHeaderData.Copy(from, to);
    }

    public string Name
    {
      get { return myValue.Name; }
      set { if (myValue.Name != value) { myValue.Name = value; ChangedOn("Name"); } }
    }

    public string Description
    {
      get { return myValue.Description; }
      set { if (myValue.Description != value) { myValue.Description = value; ChangedOn("Description"); } }
    }

    /// <summary>
    /// Nullable, so an unset state can be stored alongside true and false.
    /// </summary>
    public bool? IsChecked
    {
      get { return myValue.IsChecked; }
      set { if (myValue.IsChecked != value) { myValue.IsChecked = value; ChangedOn("IsChecked"); } }
    }

    public bool IsBolted
    {
      get { return myValue.IsBolted; }
      set { if (myValue.IsBolted != value) { myValue.IsBolted = value; ChangedOn("IsBolted"); } }
    }

    public double Weight
    {
      get { return myValue.Weight; }
      set { if (myValue.Weight != value) { myValue.Weight = value; ChangedOn("Weight"); } }
    }

    public bool CheckEquilibrium
    {
      get { return myValue.CheckEquilibrium; }
      set { if (myValue.CheckEquilibrium != value) { myValue.CheckEquilibrium = value; ChangedOn("CheckEquilibrium"); } }
    }

    public bool PercentageLoad
    {
      get { return myValue.PercentageLoad; }
      set { if (myValue.PercentageLoad != value) { myValue.PercentageLoad = value; ChangedOn("PercentageLoad"); } }
    }

    /// <summary>
    /// Read-only here; GeometryView, BeamVM and TaskGeometryVM branch on this value.
    /// </summary>
    public ConnectionHeaderData.AnalysisCheckType AnalysisCheck
    {
      get { return myValue.AnalysisCheck; }
    }

    public SyneLin.WsLibCssService.AmericanSubcode DesignSubcode
    {
      get { return myValue.DesignSubcode; }
      set { if (myValue.DesignSubcode != value) { myValue.DesignSubcode = value; ChangedOn("DesignSubcode"); } }
    }

    public SyneLin.WsLibCssService.CodeType DesignCode
    {
      get { return myValue.DesignCode; }
    }
  }
}
