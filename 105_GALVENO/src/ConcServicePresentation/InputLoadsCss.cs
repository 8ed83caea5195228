/*
 * View models that show the load inputs of a staged section's action stages as editable table
 * rows. Each row view model wraps one load and reads and writes straight through to its
 * LoadImpulse, cast to InternalForce, PlaneDeformation or InternalStress, so an edit changes the
 * project data in place. The control view models rebuild their row arrays from
 * InputLoadsActionStages on every read of Loads. Reinforcement forces and tendon stresses after
 * losses are grouped into one row per component id, with one column per distinct time; permanent
 * loads get one row per load. Edit, BeginMultiEdit and EndMultiEdit decide when
 * NotifyPropertyChanged(null) is raised on the action stages, so a batch of edits can end in a
 * single notification.
 */
namespace GALVENO.ConcServicePresentation
{
  using System.Collections.Generic;
  using System.Linq;
  using CI.Common;
  using GALVENO.Concrete;
  using GALVENO.Analysis;
  using GALVENO.UI.Concrete;
  using GALVENO.UI.Concrete.ServicePoint;
  using GALVENO.Concrete.SingleCheckProject;
  using System.Windows;
  using GALVENO.Concrete.ServicePoint;
  using CI.Math;
  using System;
  using CI.ProjectData;
  using CI.DataModel;
  using GALVENO.Services.Concrete.ServicePoint;
  using GALVENO.ServicePresentation;
  using Analysis.Distributions;

  /// <summary>
  /// One row of an internal-force load. When RecalcForcesToCss is set, the moments are shown
  /// shifted by the section's reference point, and typed values are shifted back before they are
  /// stored.
  /// </summary>
  public class InputLoadCssInternalForceVM
  {
    private int index;
    private InputLoadInComponent inputLoad;
    private SingleCheckProject project;
    /// <summary>
    /// Taken once in the constructor for the load's Time and never refreshed afterwards.
    /// </summary>
    private Point ReferencePoint;
    public InputLoadCssInternalForceVM(
      int index,
      InputLoadInComponent inputLoad,
      SingleCheckProject project,
      ISectionBase section)
    {
      this.index = index;
      this.inputLoad = inputLoad;
      this.project = project;
      // Time reads inputLoad, so inputLoad must be assigned before this line. The section must be
      // a StagedSection, because the as-cast otherwise yields null and this dereference throws.
      this.ReferencePoint = (section as StagedSection).ActionStages.GetReferencePoint(this.Time);
    }

    public string Component
    {
      get { return this.index.ToString(); }
      // The setter discards the value, so the row number stays read-only even if a binding writes
      // to it.
      set { }
    }

    public double Time
    {
      get { return this.inputLoad.Time; }
      set { }
    }

    public double N
    {
      // LoadImpulse must be an InternalForce; for any other type the as-cast gives null and this
      // line throws.
      get { return (this.inputLoad.LoadImpulse as InternalForce).N; }
      set { (this.inputLoad.LoadImpulse as InternalForce).N = value; }
    }

    public double Qy
    {
      get { return (this.inputLoad.LoadImpulse as InternalForce).Qy; }
      set { (this.inputLoad.LoadImpulse as InternalForce).Qy = value; }
    }

    public double Qz
    {
      get { return (this.inputLoad.LoadImpulse as InternalForce).Qz; }
      set { (this.inputLoad.LoadImpulse as InternalForce).Qz = value; }
    }

    public double Mx
    {
      get
      {
        // The shift is applied to a new InternalForce built from the stored one, and the result is
        // only returned, never written back.
        InternalForce res = new InternalForce((IInternalForce)(inputLoad.LoadImpulse as InternalForce));
        if (this.project.ResultPresentationSetting.RecalcForcesToCss)
        {
          res = res.Move(ReferencePoint.X, ReferencePoint.Y);
        }
        return res.Mx;
      }
      set
      {
        if (this.project.ResultPresentationSetting.RecalcForcesToCss)
        {
          // The typed Mx is put on a copy, which is then moved by the negated offsets to undo the
          // getter's shift. Only Mx is written back, so the other stored components keep their
          // values.
          InternalForce f = new InternalForce((IInternalForce)(inputLoad.LoadImpulse as InternalForce));
          f.Mx = value;
          f = f.Move(-ReferencePoint.X, -ReferencePoint.Y);
          (this.inputLoad.LoadImpulse as InternalForce).Mx = f.Mx;
        }
        else
        {
          (this.inputLoad.LoadImpulse as InternalForce).Mx = value;
        }
      }
    }

    public double My
    {
      get
      {
        InternalForce res = new InternalForce((IInternalForce)(inputLoad.LoadImpulse as InternalForce));
        if (project.ResultPresentationSetting.RecalcForcesToCss)
        {
          // My is moved by (X, -Y), while Mx and Mz use (X, Y). The My setter mirrors this with
          // (-X, Y).
          res = res.Move(ReferencePoint.X, -ReferencePoint.Y);
        }

        return res.My;
      }
      set
      {
        if (this.project.ResultPresentationSetting.RecalcForcesToCss)
        {
          InternalForce f = new InternalForce((IInternalForce)(inputLoad.LoadImpulse as InternalForce));
          f.My = value;
          // The negation of the getter's (X, -Y) offsets.
          f = f.Move(-ReferencePoint.X, ReferencePoint.Y);
          (this.inputLoad.LoadImpulse as InternalForce).My = f.My;
        }
        else
        {
          (this.inputLoad.LoadImpulse as InternalForce).My = value;
        }
      }
    }

    public double Mz
    {
      get
      {
        InternalForce res = new InternalForce((IInternalForce)(inputLoad.LoadImpulse as InternalForce));
        if (project.ResultPresentationSetting.RecalcForcesToCss)
        {
          res = res.Move(ReferencePoint.X, ReferencePoint.Y);
        }

        return res.Mz;
      }
      set
      {
        if (this.project.ResultPresentationSetting.RecalcForcesToCss)
        {

          InternalForce f = new InternalForce((IInternalForce)(inputLoad.LoadImpulse as InternalForce));
          f.Mz = value;
          f = f.Move(-ReferencePoint.X, -ReferencePoint.Y);
          (this.inputLoad.LoadImpulse as InternalForce).Mz = f.Mz;
        }
        else
        {
          (this.inputLoad.LoadImpulse as InternalForce).Mz = value;
        }
      }
    }
  }

  /// <summary>
  /// One row of a plane-deformation load. It reads and writes EpsX, EpsY and EpsZ directly, with no
  /// reference-point shift, and LoadImpulse must be a PlaneDeformation.
  /// </summary>
  public class InputLoadCssDeformationPlaneVM
  {
    private int index;
    private InputLoadInComponent inputLoad;

    public InputLoadCssDeformationPlaneVM(int index, InputLoadInComponent inputLoad)
    {
      this.index = index;
      this.inputLoad = inputLoad;
    }

    public string Component
    {
      get { return this.index.ToString(); }
      set { }
    }

    public double Time
    {
      get { return this.inputLoad.Time; }
      set { }
    }

    public double EpsX
    {
      get { return (this.inputLoad.LoadImpulse as PlaneDeformation).EpsX; }
      set { (this.inputLoad.LoadImpulse as PlaneDeformation).EpsX = value; }
    }

    public double EpsY
    {
      get { return (this.inputLoad.LoadImpulse as PlaneDeformation).EpsY; }
      set { (this.inputLoad.LoadImpulse as PlaneDeformation).EpsY = value; }
    }

    public double EpsZ
    {
      get { return (this.inputLoad.LoadImpulse as PlaneDeformation).EpsZ; }
      set { (this.inputLoad.LoadImpulse as PlaneDeformation).EpsZ = value; }
    }
  }

  /// <summary>
  /// Builds the reinforcement-force table: one InputLoadPrestressLongTermVM per component id, with
  /// one column per distinct load time.
  /// </summary>
  public class ReinfInitialsControlVM
  {
    #region Fields

    private InputLoadsActionStages inputLoadsActionStages;
    private SingleCheckViewModel viewModel;

    #endregion

    #region Constructors and destructors

    public ReinfInitialsControlVM(
      ISingleCheckSection selectedSingleCheckSection, SingleCheckViewModel viewModel)
    {
      // With a section of any other type, inputLoadsActionStages stays null.
      StagedSection s = selectedSingleCheckSection as StagedSection;
      if (s != null)
      {
        this.inputLoadsActionStages = s.ActionStages;
      }

      this.viewModel = viewModel;
    }

    #endregion
    #region Properties
    public bool EnableForceTable { get { return this.viewModel.IsStandAloneRCS; } }

    public object[] Loads
    {
      get
      {
        // Sorts by time, then by the first component's id, or by the load's own id when it has no
        // components. Each row later filters this sorted list, so it sees its loads in time order.
        var loads = this.inputLoadsActionStages.ReinforcementForces
          .OrderBy(c => c.Time).ThenBy(c => c.Components.Any() ? c.Components.First().Id : c.Id).ToList();
        // All components that have defined any load case.
        List<int> components = new List<int>();
        // A load can list several component ids, and it then appears in the row of each one.
        loads.ForEach(c => components.AddRange(c.ComponentId));
        // Distinct table rows.
        components = components.Distinct().ToList();
        int componentsCount = components.Count;
        object[] vms = new object[componentsCount];
        for (int i = 0; i < componentsCount; i++)
        {
          // Example: load A (time 0, components 1 and 2) and load B (time 10, component 1) give
          // rows [1, 2] and Times [0, 10]. Row 1 holds A and B, while row 2 holds only A, so its
          // time-10 cell wraps null.
          IEnumerable<InputLoadInComponent> componentLoads = loads.Where(c => c.ComponentId.Contains(components[i]));
          // Times is queried again for every row, and each query yields the same ordered list of
          // columns.
          vms[i] = new InputLoadPrestressLongTermVM(components[i], componentLoads, this.Times);
        }

        return vms;
      }
    }

    /// <summary>
    /// Every row shares this column order: all distinct reinforcement-force times, in ascending
    /// order.
    /// </summary>
    public IList<double> Times
    {
      get
      {
        return this.inputLoadsActionStages.ReinforcementForces.Select(c => c.Time)
          .Distinct().OrderBy(c => c).ToList();
      }
    }

    #endregion
  }

  public class InputLoadPermanentControlVM
  {
    private InputLoadsActionStages inputLoadsActionStages;
    private SingleCheckViewModel viewModel;
    /// <summary>
    /// False between BeginMultiEdit and EndMultiEdit; while false, Edit raises no notification.
    /// </summary>
    private bool canDeleteResults;

    public InputLoadPermanentControlVM(
      ISingleCheckSection selectedSingleCheckSection, SingleCheckViewModel viewModel)
    {
      // A hard cast, so a section that is not a StagedSection throws here instead of leaving the
      // field null.
      this.inputLoadsActionStages = ((StagedSection)selectedSingleCheckSection).ActionStages;
      this.viewModel = viewModel;
      this.canDeleteResults = true;
    }

    public bool EnableForceTable { get { return this.viewModel.IsStandAloneRCS; } }
    public bool CanDeleteResults => this.canDeleteResults;

    public object[] Loads
    {
      get
      {
        // New row objects are built on every read. OrderBy is stable, so loads with equal times
        // keep their source order.
        var loads = this.inputLoadsActionStages.PermanentLoad.OrderBy(c => c.Time).ToList();

        int loadCount = loads.Count;
        object[] vms = new object[loadCount];
        for (int i = 0; i < loadCount; i++)
        {
          vms[i] = new InputLoadPermanentVM(loads[i]);
        }

        return vms;
      }
    }

    internal void Edit()
    {
      if (this.canDeleteResults)
      {
        // Raises a change notification on the action stages with a null property name, once per
        // single edit.
        inputLoadsActionStages.NotifyPropertyChanged(null);
      }
    }

    internal void BeginMultiEdit()
    {
      // Suppresses the notifications from Edit until EndMultiEdit is called.
      this.canDeleteResults = false;
    }

    internal void EndMultiEdit()
    {
      this.canDeleteResults = true;
      // One notification for the whole batch, raised even if no Edit happened in between.
      inputLoadsActionStages.NotifyPropertyChanged(null);
    }
  }

  public class InputLoadPermanentVM
  {
    private InputLoad inputLoad;
    public InputLoadPermanentVM(InputLoad inputLoad)
    {
      this.inputLoad = inputLoad;
    }

    public double Time
    {
      get { return this.inputLoad.Time; }
      set { }
    }

    public double N
    {
      get { return (this.inputLoad.LoadImpulse as InternalForce).N; }
      set { (this.inputLoad.LoadImpulse as InternalForce).N = value; }
    }

    public double Qy
    {
      get { return (this.inputLoad.LoadImpulse as InternalForce).Qy; }
      set { (this.inputLoad.LoadImpulse as InternalForce).Qy = value; }
    }

    public double Qz
    {
      get { return (this.inputLoad.LoadImpulse as InternalForce).Qz; }
      set { (this.inputLoad.LoadImpulse as InternalForce).Qz = value; }
    }

    public double Mx
    {
      get { return (this.inputLoad.LoadImpulse as InternalForce).Mx; }
      set { (this.inputLoad.LoadImpulse as InternalForce).Mx = value; }
    }

    public double My
    {
      get { return (this.inputLoad.LoadImpulse as InternalForce).My; }
      set { (this.inputLoad.LoadImpulse as InternalForce).My = value; }
    }

    public double Mz
    {
      get { return (this.inputLoad.LoadImpulse as InternalForce).Mz; }
      set { (this.inputLoad.LoadImpulse as InternalForce).Mz = value; }
    }
  }

  /// <summary>
  /// Same row-and-column layout as ReinfInitialsControlVM, built from tendon stresses whose
  /// LoadType is DesignStressAfterLosses, with the same notification gating as
  /// InputLoadPermanentControlVM.
  /// </summary>
  public class InputLoadPrestressingAfterLongTermLossesControlVM
  {
    private InputLoadsActionStages inputLoadsActionStages;
    private SingleCheckViewModel viewModel;
    private bool canDeleteResults;

    public InputLoadPrestressingAfterLongTermLossesControlVM(
      ISingleCheckSection selectedSingleCheckSection, SingleCheckViewModel viewModel)
    {
      this.inputLoadsActionStages = ((StagedSection)selectedSingleCheckSection).ActionStages;
      this.viewModel = viewModel;
      this.canDeleteResults = true;
    }

    public bool EnableForceTable { get { return this.viewModel.IsStandAloneRCS; } }
    public bool CanDeleteResults => this.canDeleteResults;

    public object[] Loads
    {
      get
      {
        // The filter must match the one in Times so that the columns line up with each row's
        // cells.
        var loads = this.inputLoadsActionStages.TendonStress.Where(c => c.LoadType == LoadType.DesignStressAfterLosses).OrderBy(c => c.Time)
          .ThenBy(c => c.Components.Any() ? c.Components.First().Id : c.Id).ToList();
        // All components that have defined any load case.
        List<int> tendons = new List<int>();
        loads.ForEach(c => tendons.AddRange(c.ComponentId));
        // Distinct table rows.
        tendons = tendons.Distinct().ToList();
        int tendonCount = tendons.Count;
        object[] vms = new object[tendonCount];
        for (int i = 0; i < tendonCount; i++)
        {
          IEnumerable<InputLoadInComponent> componentLoads = loads.Where(c => c.ComponentId.Contains(tendons[i]));
          vms[i] = new InputLoadPrestressLongTermVM(tendons[i], componentLoads, this.Times);
        }

        return vms;
      }
    }

    public IList<double> Times
    {
      get
      {
        // Uses the same LoadType filter as Loads, so the number and order of columns match the
        // stresses built for each row.
        return
          this.inputLoadsActionStages.TendonStress.Where(c => c.LoadType == LoadType.DesignStressAfterLosses).Select(c => c.Time)
            .Distinct()
            .OrderBy(c => c)
            .ToList();
      }
    }

    internal void Edit()
    {
      if (this.canDeleteResults)
      {
        inputLoadsActionStages.NotifyPropertyChanged(null);
      }
    }

    internal void BeginMultiEdit()
    {
      this.canDeleteResults = false;
    }

    internal void EndMultiEdit()
    {
      this.canDeleteResults = true;
      inputLoadsActionStages.NotifyPropertyChanged(null);
    }
  }

  /// <summary>
  /// One table row for a component or tendon id. Stresses holds one entry per time column, in the
  /// order of the times passed in.
  /// </summary>
  public class InputLoadPrestressLongTermVM
  {
    private int component;
    private IList<InputLoadStress> stresses;

    public InputLoadPrestressLongTermVM(
      int component, IEnumerable<InputLoadInComponent> load, IEnumerable<double> times)
    {
      this.component = component;
      this.stresses = new List<InputLoadStress>();
      foreach (double time in times)
      {
        // Times are matched with a 1e-10 tolerance, and if several loads match, the first one is
        // used. When none matches, c is null and the cell wraps null.
        var c = load.Where(l => l.Time.IsEqual(time, 1e-10)).FirstOrDefault();
        // The stresses list therefore has exactly as many entries as there are times. No entry is
        // null, but an entry may wrap a null load.
        this.stresses.Add(new InputLoadStress(c));
      }
    }

    public string Component
    {
      get { return this.component.ToString(); }
      set { }
    }

    public IList<InputLoadStress> Stresses
    {
      get { return this.stresses; }
    }

    /// <summary>
    /// Index into Stresses; an index outside the list throws ArgumentOutOfRangeException.
    /// </summary>
    public InputLoadStress this[int index]
    {
      get { return this.Stresses[index]; }
    }

    /// <summary>
    /// Stress1 to Stress10 are fixed bindable columns for the first ten times. Any time after the
    /// tenth is reachable only through Stresses or the indexer, and a missing column reads as null
    /// while writes to it are ignored.
    /// </summary>
    public double? Stress1
    {
      get
      {
        if (this.stresses.Count > 0 && this.stresses[0] != null)
        {
          return this.stresses[0].Stress;
        }

        return null;
      }

      set
      {
        if (this.stresses.Count > 0 && this.stresses[0] != null)
        {
          this.stresses[0].Stress = value;
        }
      }
    }

    public double? Stress2
    {
      get
      {
        if (this.stresses.Count > 1 && this.stresses[1] != null)
        {
          return this.stresses[1].Stress;
        }

        return null;
      }

      set
      {
        if (this.stresses.Count > 1 && this.stresses[1] != null)
        {
          this.stresses[1].Stress = value;
        }
      }
    }

    public double? Stress3
    {
      get
      {
        if (this.stresses.Count > 2 && this.stresses[2] != null)
        {
          return this.stresses[2].Stress;
        }

        return null;
      }

      set
      {
        if (this.stresses.Count > 2 && this.stresses[2] != null)
        {
          this.stresses[2].Stress = value;
        }
      }
    }

    public double? Stress4
    {
      get
      {
        if (this.stresses.Count > 3 && this.stresses[3] != null)
        {
          return this.stresses[3].Stress;
        }

        return null;
      }

      set
      {
        if (this.stresses.Count > 3 && this.stresses[3] != null)
        {
          this.stresses[3].Stress = value;
        }
      }
    }

    public double? Stress5
    {
      get
      {
        if (this.stresses.Count > 4 && this.stresses[4] != null)
        {
          return this.stresses[4].Stress;
        }

        return null;
      }

      set
      {
        if (this.stresses.Count > 4 && this.stresses[4] != null)
        {
          this.stresses[4].Stress = value;
        }
      }
    }

    public double? Stress6
    {
      get
      {
        if (this.stresses.Count > 5 && this.stresses[5] != null)
        {
          return this.stresses[5].Stress;
        }

        return null;
      }

      set
      {
        if (this.stresses.Count > 5 && this.stresses[5] != null)
        {
          this.stresses[5].Stress = value;
        }
      }
    }

    public double? Stress7
    {
      get
      {
        if (this.stresses.Count > 6 && this.stresses[6] != null)
        {
          return this.stresses[6].Stress;
        }

        return null;
      }

      set
      {
        if (this.stresses.Count > 6 && this.stresses[6] != null)
        {
          this.stresses[6].Stress = value;
        }
      }
    }

    public double? Stress8
    {
      get
      {
        if (this.stresses.Count > 7 && this.stresses[7] != null)
        {
          return this.stresses[7].Stress;
        }

        return null;
      }

      set
      {
        if (this.stresses.Count > 7 && this.stresses[7] != null)
        {
          this.stresses[7].Stress = value;
        }
      }
    }

    public double? Stress9
    {
      get
      {
        if (this.stresses.Count > 8 && this.stresses[8] != null)
        {
          return this.stresses[8].Stress;
        }

        return null;
      }

      set
      {
        if (this.stresses.Count > 8 && this.stresses[8] != null)
        {
          this.stresses[8].Stress = value;
        }
      }
    }

    public double? Stress10
    {
      get
      {
        if (this.stresses.Count > 9 && this.stresses[9] != null)
        {
          return this.stresses[9].Stress;
        }

        return null;
      }

      set
      {
        if (this.stresses.Count > 9 && this.stresses[9] != null)
        {
          this.stresses[9].Stress = value;
        }
      }
    }
  }

  /// <summary>
  /// One table cell: the X value of a component load's InternalStress impulse, or null when there
  /// is no such load or impulse.
  /// </summary>
  public class InputLoadStress
  {
    private InputLoadInComponent compLoad;

    public InputLoadStress(InputLoadInComponent compLoad)
    {
      this.compLoad = compLoad;
    }

    public double? Stress
    {
      get
      {
        // The type test already fails on null, so the earlier null check on LoadImpulse adds no
        // further case.
        if (this.compLoad != null && this.compLoad.LoadImpulse != null && this.compLoad.LoadImpulse is InternalStress)
        {
          return (this.compLoad.LoadImpulse as InternalStress).X;
        }

        return null;
      }

      set
      {
        // Writing null, or writing to a cell with no InternalStress, is ignored, so clearing a
        // cell leaves the stored stress unchanged.
        if (value.HasValue && this.compLoad != null && this.compLoad.LoadImpulse != null && this.compLoad.LoadImpulse is InternalStress)
        {
          (this.compLoad.LoadImpulse as InternalStress).X = value.Value;
        }
      }
    }
  }
}
