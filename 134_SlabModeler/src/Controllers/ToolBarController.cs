/*
 * Drives the slab modeler's toolbar. It keeps a bit set of visible toolbar groups (myFlagGroupe)
 * in step with the view model's status, and exposes bindable properties that read from and write
 * to the status wrapper taken from the view model. Most setters only write into the status. Change
 * notices and side effects come from OnStatusChanged, which, for each changed property name,
 * raises the matching notice, rebuilds the scene collection, zooms the scene or asks result tables
 * to regenerate. OnUIStatusChanged rebuilds the group flags on each mode change, while
 * OnCalculated and OnIsDataChanged adjust them after analysis or data edits. UpdateComboList
 * builds the result-class combo, whose selection is matched to the status ClassResults.
 */
using CI.ControlLibraryWPF;
using SyneLin.WsBase;
using Prism.Events;
using SlabModeler.DataProviderService;
using SlabModeler.DataProviderService.Data;
using SlabModeler.DataProviderService.Settings;
using SlabModeler.Events;
using SlabModeler.Models;
using SlabModeler.Properties;
using SlabModeler.Selection;
using SlabModeler.Service.Report;
using SlabModeler.ViewModels;
using SlabModeler.ViewsData;
using SlabModeler.WpfVisibility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Unity;
using WpfVisibility;

namespace SlabModeler.Controllers
{
  public class ToolBarController : WsToolBarController<SlabData, SlabViewModel,
    SlabPictureStatusData, FlagToolbarGr>
  {
    public ToolBarController(IUnityContainer container, IDalSlabModel dalSlab)
      : base(container, dalSlab)
    {
    }

    /// <summary>
    /// Display list for the intensity type combo, pairing each TypeIntenzity value with its
    /// resource text. It is static, so all controller instances share these three entries, and
    /// TypeIntenzityVal looks entries up in it by Id.
    /// </summary>
    static TypeRec<TypeIntenzity>[] myTypeArray = new TypeRec<TypeIntenzity>[]
    {
      new TypeRec<TypeIntenzity>(TypeIntenzity.MsMax,
        Resources.E100509_CtrlTblTypeIntenzity_01),
      new TypeRec<TypeIntenzity>(TypeIntenzity.MsMin,
        Resources.E100587_CtrlTblTypeIntenzity_02),
      new TypeRec<TypeIntenzity>(TypeIntenzity.Deciles,
        Resources.E100701_CtrlTblTypeIntenzity_03)
    };

    /// <summary>
    /// Items for the result-class combo. It stays null until UpdateComboList first runs, and each
    /// rebuild replaces the whole collection instead of editing it, so bindings need a
    /// ResultClassList change notice after every rebuild.
    /// </summary>
    ObservableCollection<ResultsClassItem> myComboList;

    // vybranej z combo
    ResultsClassItem myResClassSelectItem;

    // scaleFactor tendonů proti velikosti slabu
    double myTendonPresenterScale = 1;

    /// <summary>
    /// Result type saved by the RepResults branch of OnUIStatusChanged and written back when the
    /// TDResults mode is entered.
    /// </summary>
    TypeResults typeResults;

    /// <summary>
    /// Toggles value within bas. If any bit of value is already present the two are XORed,
    /// otherwise ORed in.
    /// </summary>
    public override FlagToolbarGr CheckFlagGroup(FlagToolbarGr bas,
      FlagToolbarGr value)
    {
      FlagToolbarGr result = bas;

      // Example: bas = Modeler|Report with value = Report gives Modeler. With a multi-bit value
      // and partial overlap, each bit flips: bas = Results with value = Results|Forces gives
      // Forces.
      if ((result & value) != 0) result = result ^ value;
      else result = result | value;

      return result;
    }

    /// <summary>
    /// An empty state shows no groups. Otherwise the modeler group is the base, and UserMode stands
    /// in for the status while no view model is attached.
    /// </summary>
    public override FlagToolbarGr InitialStatus(bool empty)
    {
      if (empty) return FlagToolbarGr.Nothing;

      // co se bude zobrazovat

      return ModelerStatus(FlagToolbarGr.Modeler,
        myViewModel == null ? UI_Status.UserMode : ((StatusWrapper)myViewModel).UI_Status,
        myViewModel == null ? UI_StatusGroupe.UserMode : ((StatusWrapper)myViewModel).UI_StatusGroupe);
    }

    /// <summary>
    /// Adds groups to src from the current view model. Example: ui = Tendons with no analysis model
    /// selected gives Modeler|Tendons. The Modeler bit is added even when there is no view model.
    /// </summary>
    private FlagToolbarGr ModelerStatus(FlagToolbarGr src,
      UI_Status ui, UI_StatusGroupe sg)
    {
      // v režimu modeleru
      if (myViewModel != null)
      {
        if (myViewModel.IsAnalysisModelSelected)
          src = src | FlagToolbarGr.AnalysisModel;

        // v tendon editoru má být vidět tendonPresenter.
        if (ui == UI_Status.Tendons ||
          ui == UI_Status.NonPrestressed)
          src = src | FlagToolbarGr.Tendons;
      }

      // modeler musí být vždy vidět
      src = src | FlagToolbarGr.Modeler;

      return src;
    }

    // calculated
    public override void OnCalculated()
    {
      // Sets the AnalysisModel group once results exist, and raises FlagFemDrawing only when the
      // bit was newly added.
      if ((myFlagGroupe & FlagToolbarGr.AnalysisModel) == 0)
      {
        myFlagGroupe = myFlagGroupe | FlagToolbarGr.AnalysisModel;
        DispatchPropertyChange("FlagFemDrawing");
      }

      if (myViewModel != null)
      {
        // The Report bit mirrors IsAnalysisModelSelected. The XOR in the else branch is guarded by
        // a presence test, because an XOR on an absent bit would set it instead of clearing it.
        if (myViewModel.IsAnalysisModelSelected)
        {
          myFlagGroupe = myFlagGroupe | FlagToolbarGr.Report;
        }
        else if ((myFlagGroupe & FlagToolbarGr.Report) != 0)
        {
          myFlagGroupe = myFlagGroupe ^ FlagToolbarGr.Report;
        }

        // Bindings for the group flags and all result type choices are refreshed, so the toolbar
        // rereads them after calculation.
        DispatchPropertyChange("FlagGroupe");
        DispatchPropertyChange("TypeResults");
        DispatchPropertyChange("TypeForces");
        DispatchPropertyChange("TypeDeformations");
        DispatchPropertyChange("TypeIntenzityReaction");
        DispatchPropertyChange("TypeIntenzity");
      }
    }

    /// <summary>
    /// The combo list is rebuilt before the change notices, so ResultClassList and
    /// ResultClassSelectedItem already hold the new collection and selection when the bindings read
    /// them.
    /// </summary>
    public override void OnIsDataChanged()
    {
      if (myViewModel == null)
        return;

      // podle režimů
      UpdateComboList();

      // Same Report bit rule as in OnCalculated, but no FlagGroupe notice is raised here.
      if (myViewModel.IsAnalysisModelSelected)
      {
        myFlagGroupe =
          myFlagGroupe | FlagToolbarGr.Report;
      }
      else if ((myFlagGroupe & FlagToolbarGr.Report) != 0)
      {
        myFlagGroupe = myFlagGroupe ^ FlagToolbarGr.Report;
      }

      DispatchPropertyChange("ResultClassList");
      DispatchPropertyChange("ResultClassSelectedItem");
    }

    public override void OnStatusChanged(string name,
      object oldValue, object newValue)
    {
      // name selects the handler below. Each cast of oldValue or newValue assumes the value boxed
      // for that property's own type.
      if (name == null)
        return;

      switch (name)
      {
        case nameof(SlabData.UI_Status):

          // The scene is zoomed to fit on entering a tendon or non-prestressed mode and again on
          // leaving one. A switch between these two modes passes both tests and publishes the
          // event twice.
          if ((UI_Status)newValue == UI_Status.NonPrestressed ||
            (UI_Status)newValue == UI_Status.Tendons)
          {
            myEventAggregator.GetEvent<SceneZoomAllEvent>().Publish(true);
          }

          if ((UI_Status)oldValue == UI_Status.NonPrestressed ||
            (UI_Status)oldValue == UI_Status.Tendons)
          {
            myEventAggregator.GetEvent<SceneZoomAllEvent>().Publish(true);
          }

          // Only the two modes where IsMinMaxVisible can return Visible need its binding
          // refreshed.
          if ((UI_Status)newValue == UI_Status.CSResults ||
            (UI_Status)newValue == UI_Status.TDResults)
          {
            DispatchPropertyChange("IsMinMaxVisible");
          }
          break;

        // Each drawing and result type change refreshes its own binding and then rebuilds the view
        // model's display collection, so the scene shows the new choice.
        case nameof(FlagFemDrawing):
          DispatchPropertyChange("FlagFemDrawing");
          myViewModel.InitCollection();
          break;

        case nameof(FlagModelDrawing):
          DispatchPropertyChange("FlagModelDrawing");
          // Zoom happens only when the Opening bit turns on. Example: old None, new Opening zooms.
          // Clearing Opening, or changing other bits while Opening stays set, does not.
          if (((FlagModelDrawing)newValue & FlagModelDrawing.Opening) != 0 &&
            ((FlagModelDrawing)oldValue & FlagModelDrawing.Opening) == 0)
          {
            myEventAggregator.GetEvent<SceneZoomAllEvent>().Publish(true);
          }

          myViewModel.InitCollection();
          break;

        // Result tables are regenerated only in the three result modes, and the current UI_Status
        // is published so the receiver knows which table to rebuild.
        case nameof(TypeResults):
        {
          DispatchPropertyChange("TypeResults");
          myViewModel.InitCollection();

          StatusWrapper sw = myViewModel;
          if (sw.UI_Status == UI_Status.CSResults ||
            sw.UI_Status == UI_Status.Reactions ||
            sw.UI_Status == UI_Status.TDResults)
          {
            myEventAggregator.GetEvent<TableResultsRegenerateEvent>()
              .Publish(sw.UI_Status);
          }
          break;
        }

        case nameof(TypeExtremeMinMax):
        {
          DispatchPropertyChange("TypeExtremeMinMax");
          myViewModel.InitCollection();

          StatusWrapper sw = myViewModel;
          if (sw.UI_Status == UI_Status.CSResults ||
            sw.UI_Status == UI_Status.Reactions ||
            sw.UI_Status == UI_Status.TDResults)
          {
            myEventAggregator.GetEvent<TableResultsRegenerateEvent>()
              .Publish(sw.UI_Status);
          }
          break;
        }

        // VisibilityTypeIntenzity depends on TypeIntenzityReaction, so both visibility bindings
        // are refreshed with it. Tables are regenerated only in the Reactions mode.
        case nameof(TypeIntenzityReaction):
        {
          DispatchPropertyChange("TypeIntenzityReaction");
          DispatchPropertyChange("VisibilityTypeIntenzity");
          DispatchPropertyChange("VisibilityExIntenzity");
          myViewModel.InitCollection();

          StatusWrapper sw = myViewModel;
          if (sw.UI_Status == UI_Status.Reactions)
          {
            myEventAggregator.GetEvent<TableResultsRegenerateEvent>()
              .Publish(sw.UI_Status);
          }
          break;
        }

        case nameof(TypeIntenzity):
        {
          DispatchPropertyChange("TypeIntenzity");
          myViewModel.InitCollection();

          StatusWrapper sw = myViewModel;
          if (sw.UI_Status == UI_Status.Reactions)
          {
            myEventAggregator.GetEvent<TableResultsRegenerateEvent>()
              .Publish(sw.UI_Status);
          }
          break;
        }

        case nameof(TypeForces):
          DispatchPropertyChange("TypeForces");
          myViewModel.InitCollection();
          break;

        case nameof(TypeDeformations):
          DispatchPropertyChange("TypeDeformations");
          myViewModel.InitCollection();
          break;

        // A fast-click status change zooms the scene to fit and rebuilds the display collection.
        case nameof(SlabData.UI_FastClick):
          myEventAggregator.GetEvent<SceneZoomAllEvent>().Publish(true);
          myViewModel.InitCollection();
          break;

        case nameof(TypeReactions):
          DispatchPropertyChange("TypeReactions");
          myViewModel.InitCollection();
          break;

        // The cached scale is stored before the change notice, so the TendonPresenterScale getter
        // already returns the new value when the binding reads it. The TendonPresenterScale setter
        // writes only into the status, so this case is the only place the cache changes.
        case nameof(TendonPresenterScale):
          myTendonPresenterScale = (double)newValue;
          myViewModel.InitCollection();
          DispatchPropertyChange("TendonPresenterScale");
          break;

        // ClassResults changes are applied to the combo only while an analysis model is selected.
        // The lookup relies on myComboList having been built by UpdateComboList.
        case nameof(SlabData.ClassResults):
          if (myViewModel.IsAnalysisModelSelected)
          {
            ClassResults cr = (ClassResults)newValue;
            // Load cases and combinations are told apart by Type, because their Ids can repeat.
            // With no match the selection becomes null, and IsMinMaxVisible then returns
            // Collapsed.
            myResClassSelectItem = myComboList.FirstOrDefault(
              o => o.Type == cr.Type && o.Id == cr.Id);

            DispatchPropertyChange("ResultClassSelectedItem");
            DispatchPropertyChange("IsMinMaxVisible");
            myViewModel.InitCollection();

            StatusWrapper sw = myViewModel;
            if (sw.UI_Status == UI_Status.CSResults
              || sw.UI_Status == UI_Status.Reactions
              || sw.UI_Status == UI_Status.TDResults)
            {
              myEventAggregator.GetEvent<TableResultsRegenerateEvent>()
              .Publish(sw.UI_Status);
            }
          }
          break;

        default:
          break;
      }
    }

    public override void OnUIStatusChanged(NavigatorEventArg<SlabData> newStatus)
    {
      if (myViewModel != null)
      {
        // Flags are rebuilt from Nothing on every mode change, so groups from the previous mode do
        // not carry over.
        myFlagGroupe = FlagToolbarGr.Nothing;

        if (myViewModel.IsAnalysisModelSelected)
        {
          myFlagGroupe = myFlagGroupe | FlagToolbarGr.Report;
        }

        StatusWrapper sw = myViewModel;

        switch (sw.UI_StatusGroupe)
        {
          case UI_StatusGroupe.ModelerNew:
          case UI_StatusGroupe.ModelerEdit:
          case UI_StatusGroupe.ModelerSelection:
            // co je viditelné v modeleru
            myFlagGroupe = myFlagGroupe | FlagToolbarGr.Modeler;

            if (myViewModel.IsAnalysisModelSelected)
              myFlagGroupe = myFlagGroupe | FlagToolbarGr.AnalysisModel;
            break;

          case UI_StatusGroupe.TendonsEdit:
            myFlagGroupe = myFlagGroupe | FlagToolbarGr.Tendons;
            break;

          case UI_StatusGroupe.AnalyseResults:
            myFlagGroupe = myFlagGroupe | FlagToolbarGr.AnalysisModel;

            // Within the analysis group, newStatus.Status picks the extra groups, and some result
            // type choices are forced to fit the target mode.
            switch ((UI_Status)newStatus.Status)
            {
              case UI_Status.Reactions:
                myFlagGroupe = myFlagGroupe | FlagToolbarGr.Reactions;
                // With no reaction intensity type chosen and no extreme values computed,
                // VisibilityTypeIntenzity returns Collapsed as well, so the status is set to All.
                if (sw.TypeIntenzityReaction == TypeIntenzityReaction.None &&
                  VisibilityExIntenzity == Visibility.Collapsed)
                {
                  sw.TypeIntenzityReaction = TypeIntenzityReaction.All;
                  DispatchPropertyChange("TypeIntenzityReaction");
                }
                break;

              case UI_Status.CSResults:
                myFlagGroupe = myFlagGroupe | FlagToolbarGr.Results | FlagToolbarGr.Forces;
                // The CS result type set for the report mode is reset to None when the
                // cross-section results mode is entered.
                if (TypeResults == TypeResults.CS)
                {
                  sw.TypeResults = TypeResults.None;
                  DispatchPropertyChange("TypeResults");
                }
                break;

              case UI_Status.TDResults:
                myFlagGroupe = myFlagGroupe | FlagToolbarGr.Results | FlagToolbarGr.Deformations;
                // Writes back the type saved on entering RepResults. The saved value is the None
                // just tested there, so after a report view the type returns to None.
                if (TypeResults != typeResults)
                {
                  sw.TypeResults = typeResults;
                  DispatchPropertyChange("TypeResults");
                }
                break;

              case UI_Status.RepResults:
                myFlagGroupe =
                  myFlagGroupe | FlagToolbarGr.Results | FlagToolbarGr.Deformations;

                // The report mode switches a None result type to CS, first saving the old value
                // into typeResults for the TDResults branch.
                if (TypeResults == TypeResults.None)
                {
                  typeResults = TypeResults;
                  sw.TypeResults = TypeResults.CS;
                  DispatchPropertyChange("TypeResults");
                }
                break;

              default:
                break;
            }

            break;


          default:
            break;
        }

        // The base handler runs after myFlagGroupe has been rebuilt, and only when a view model
        // exists.
        base.OnUIStatusChanged(newStatus);
      }
    }

    /// <summary>
    /// Shown only in the TDResults and CSResults modes, and only for a result class that has an
    /// envelope, as the inner test explains.
    /// </summary>
    public Visibility IsMinMaxVisible
    {
      get
      {
        if (myViewModel == null)
          return Visibility.Collapsed;

        StatusWrapper sw = myViewModel;
        if (sw.UI_Status == UI_Status.TDResults ||
          sw.UI_Status == UI_Status.CSResults)
        {
          // ResultClassSelectedItem can be null after a ClassResults change with no match, and
          // then the extreme choice is hidden. Load cases have no min/max envelope, so the extreme
          // choice is hidden for them.
          if (ResultClassSelectedItem == null ||
            ResultClassSelectedItem.Type == TypeClassResults.LoadCase)
            return Visibility.Collapsed;

          return Visibility.Visible;
        }

        return Visibility.Collapsed;
      }
    }

    //enabled state tlačitek pro test
    public override bool OnEnableButton(string arg)
    {
      // This method reads the status without a null check on myViewModel. Analysis and combination
      // buttons are enabled only in the analysis results group, the FEMills buttons only in the
      // TDResults mode, and any other name is enabled.
      StatusWrapper sw = myViewModel;

      switch (arg)
      {
        case "Analyse":
        case "Combinations":
          if (sw.UI_StatusGroupe == UI_StatusGroupe.AnalyseResults)
            return true;

          return false;

        case "FEMills":
        case "FEMillsM":

          if (sw.UI_Status == UI_Status.TDResults)
            return true;

          return false;

        default:
          return true;
      }
    }

    public ObservableCollection<ResultsClassItem> ResultClassList
    {
      get { return myComboList; }
    }

    public ResultsClassItem ResultClassSelectedItem
    {
      get { return myResClassSelectItem; }
      // Null, which a combo can send while its list is being replaced, is ignored. Reselecting the
      // same item is also ignored, so no ClassResults write is repeated.
      set
      {
        if (value == null)
          return;

        if (myViewModel == null)
          return;

        if (myResClassSelectItem == value)
          return;

        myResClassSelectItem = value;

        StatusWrapper sw = myViewModel;
        ClassResults crw = new ClassResults()
        {
          Type = value.Type,
          Id = value.Id
        };

        // A new ClassResults holding the item's Type and Id is written to the status. The
        // ClassResults case of OnStatusChanged later matches the item back in the combo list by
        // those two values.
        sw.ClassResults = crw;
      }
    }

    public double TendonPresenterScale
    {
      get { return myTendonPresenterScale; }
      set
      {
        if (myViewModel == null)
          return;

        // Values below 0.01 are dropped without notice. Example: 0.005 leaves both the status and
        // the getter at the old scale.
        if (value < 0.01)
          return;

        StatusWrapper sw = myViewModel;
        sw.TendonPresenterScale = value;
      }
    }

    public FlagModelDrawing FlagModelDrawing
    {
      get
      {
        if (myViewModel == null)
          return FlagModelDrawing.None;

        return ((StatusWrapper)myViewModel).FlagModelDrawing;
      }
      set
      {
        // Same toggle rule as CheckFlagGroup: a value with a bit already set is XORed out,
        // otherwise ORed in. This lets a toolbar button pass its single flag to switch it on or
        // off.
        if ((((StatusWrapper)myViewModel).FlagModelDrawing & value) != 0)
        {
          StatusWrapper sw = myViewModel;
          sw.FlagModelDrawing = sw.FlagModelDrawing ^ value;
        }
        else
        {
          StatusWrapper sw = myViewModel;
          sw.FlagModelDrawing = sw.FlagModelDrawing | value;
        }
      }
    }

    public FlagFemDrawing FlagFemDrawing
    {
      get
      {
        if (myViewModel == null)
          return FlagFemDrawing.None;

        return ((StatusWrapper)myViewModel).FlagFemDrawing;
      }
      set
      {
        // Toggle rule as for FlagModelDrawing, applied to the FEM drawing flags.
        if ((((StatusWrapper)myViewModel).FlagFemDrawing & value) != 0)
        {
          StatusWrapper sw = myViewModel;
          sw.FlagFemDrawing = sw.FlagFemDrawing ^ value;
        }
        else
        {
          StatusWrapper sw = myViewModel;
          sw.FlagFemDrawing = sw.FlagFemDrawing | value;
        }
      }
    }

    public TypeResults TypeResults
    {
      get
      {
        if (myViewModel == null)
          return TypeResults.None;

        return ((StatusWrapper)myViewModel).TypeResults;
      }
      // Writes only on a real change. The binding notice is raised from the TypeResults case in
      // OnStatusChanged, not here.
      set
      {
        StatusWrapper sw = myViewModel;
        if (sw.TypeResults != value)
        {
          sw.TypeResults = value;
        }
      }
    }

    public TypeExtremeMinMax TypeExtremeMinMax
    {
      get
      {
        if (myViewModel == null)
          return TypeExtremeMinMax.Absolute;

        return ((StatusWrapper)myViewModel).TypeExtremeMinMax;
      }
      set
      {
        StatusWrapper sw = myViewModel;
        if (sw.TypeExtremeMinMax != value)
        {
          sw.TypeExtremeMinMax = value;
        }
      }
    }

    public TypeIntenzityReaction TypeIntenzityReaction
    {
      get
      {
        if (myViewModel == null)
          return TypeIntenzityReaction.None;

        return ((StatusWrapper)myViewModel).TypeIntenzityReaction;
      }
      set
      {
        StatusWrapper sw = myViewModel;
        if (sw.TypeIntenzityReaction != value)
        {
          sw.TypeIntenzityReaction = value;
        }
      }
    }

    /// <summary>
    /// Pairs an enum value with display text. ToString returns the text, so a combo bound to these
    /// records shows the text and callers read Id.
    /// </summary>
    public class TypeRec<T>
    {
      private string Name;

      public T Id;

      public TypeRec(T id, string name)
      {
        Name = name;
        Id = id;
      }

      public override string ToString()
      {
        return Name;
      }
    }

    public TypeRec<TypeIntenzity> TypeIntenzityVal
    {
      get
      {
        if (myViewModel == null)
          return null;

        // Returns null when the status holds a TypeIntenzity value that has no entry in
        // myTypeArray.
        return myTypeArray.FirstOrDefault(o =>
          o.Id == ((StatusWrapper)myViewModel).TypeIntenzity);
      }
      set
      {
        StatusWrapper sw = myViewModel;
        // value is dereferenced without a check. An unchanged Id leaves the status untouched.
        if (sw.TypeIntenzity == value.Id)
          return;

        sw.TypeIntenzity = value.Id;
      }
    }

    public TypeRec<TypeIntenzity>[] TypeArrayIntenzity
    {
      get { return myTypeArray; }
    }

    /// <summary>
    /// With no view model the picker stays visible. It is hidden whenever the extreme options are
    /// hidden, and otherwise shown only while no reaction intensity type is chosen.
    /// </summary>
    public Visibility VisibilityTypeIntenzity
    {
      get
      {
        if (myViewModel == null)
          return Visibility.Visible;

        if (VisibilityExIntenzity == Visibility.Collapsed)
          return Visibility.Collapsed;

        if (((StatusWrapper)myViewModel).TypeIntenzityReaction == TypeIntenzityReaction.None)
          return Visibility.Visible;

        return Visibility.Collapsed;
      }
    }
    public Visibility VisibilityExIntenzity
    {
      get
      {
        if (myViewModel == null)
          return Visibility.Visible;

        // Scans the segments for any extreme values, and an empty segmentation yields Collapsed.
        // Under the edition string tested below, a segment counts if it carries any of six minimum
        // or maximum sigma flags, and the loop stops at the first hit. In other editions, a
        // segment counts if it has support in the X or Y direction, and the loop runs over all
        // segments.
        bool firstExtreme = false;
        foreach (SegmentData sd in myViewModel.SlabProject.Segmentation.Values)
        {
          // je třeba aby na některým segmentu byli Ex vypočtený
          if (myViewModel.SlabProject.Edition == "Structure3D")
          {
            if ((sd.FlagSigma & FlagSigma.XMinimum) != 0)
            {
              firstExtreme = true;
              break;
            }
            if ((sd.FlagSigma & FlagSigma.XMaximum) != 0)
            {
              firstExtreme = true;
              break;
            }
            if ((sd.FlagSigma & FlagSigma.YMinimum) != 0)
            {
              firstExtreme = true;
              break;
            }
            if ((sd.FlagSigma & FlagSigma.YMaximum) != 0)
            {
              firstExtreme = true;
              break;
            }
            if ((sd.FlagSigma & FlagSigma.XyMinimum) != 0)
            {
              firstExtreme = true;
              break;
            }
            if ((sd.FlagSigma & FlagSigma.XyMaximum) != 0)
            {
              firstExtreme = true;
              break;
            }
          }
          else if (sd.SupportInDirection == SupportInDirection.X ||
            sd.SupportInDirection == SupportInDirection.Y)
          {
            firstExtreme = true;
          }
        }

        if (firstExtreme == true)
          return Visibility.Visible;

        return Visibility.Collapsed;
      }
    }

    /// <summary>
    /// With no view model the getters fall back to fixed defaults (Mx here, Kx and Rx below). The
    /// setters write only on change.
    /// </summary>
    public TypeForces TypeForces
    {
      get
      {
        if (myViewModel == null)
          return TypeForces.Mx;
        return ((StatusWrapper)myViewModel).TypeForces;
      }
      set
      {
        StatusWrapper sw = myViewModel;
        if (sw.TypeForces != value)
        {
          sw.TypeForces = value;
        }
      }
    }

    public TypeDeformations TypeDeformations
    {
      get
      {
        if (myViewModel == null)
          return TypeDeformations.Kx;
        return ((StatusWrapper)myViewModel).TypeDeformations;
      }
      set
      {
        StatusWrapper sw = myViewModel;
        if (sw.TypeDeformations != value)
        {
          sw.TypeDeformations = value;
        }
      }
    }

    public TypeReactions TypeReactions
    {
      get
      {
        if (myViewModel == null)
          return TypeReactions.Rx;

        return ((StatusWrapper)myViewModel).TypeReactions;
      }
      set
      {
        StatusWrapper sw = myViewModel;
        if (sw.TypeReactions != value)
        {
          sw.TypeReactions = value;
        }
      }
    }

    /// <summary>
    /// The four project and location actions are refused while the server is disconnected. Every
    /// other case, and these four when connected, is decided by the base class.
    /// </summary>
    public override bool CanProjectAction(string arg)
    {
      switch (arg)
      {
        case "ProjectNew":
          if (myIsServerConnected == false)
            return false;

          break;

        case "ProjectOpen":
          if (myIsServerConnected == false)
            return false;
          break;

        case "ProjectClose":
          if (myIsServerConnected == false)
            return false;
          break;

        case "LocationChange":
          if (myIsServerConnected == false)
            return false;
          break;

        default:
          break;
      }

      return base.CanProjectAction(arg);
    }

    /// <summary>
    /// Builds a new list with load cases first and combinations after, then replaces myComboList.
    /// With no view model the list ends up empty.
    /// </summary>
    void UpdateComboList()
    {
      ObservableCollection<ResultsClassItem> collisionList =
        new ObservableCollection<ResultsClassItem>();

      // kotroluju zda pro aktuální class jsou výsledky
      if (myViewModel != null)
      {
        bool select = false;

        SlabData sp = myViewModel.SlabProject;
        ResultsClassItem rci = null;

        // nejdříve jedou zatěžovací stavy
        foreach (KeyValuePair<int, LoadCaseData> lc in sp.LoadCases)
        {
          rci = new ResultsClassItem(lc.Value.Title,
            TypeClassResults.LoadCase, lc.Value.Id);

          collisionList.Add(rci);
          select = CanSetResClassSelectItem(select, rci);

        }
        //pak jedou kombinace
        foreach (KeyValuePair<int, CombinationData> cm in sp.Combinations)
        {
          // Combinations with Id 0 are skipped. Example: Ids 0 and 3 give one entry, for Id 3.
          if (cm.Value.Id == 0)
            continue;

          rci = new ResultsClassItem(cm.Value.Title,
            TypeClassResults.Combination, cm.Value.Id);

          collisionList.Add(rci);
          select = CanSetResClassSelectItem(select, rci);
        }

        // If no item matched the status ClassResults, the first item becomes the selection. An
        // empty list keeps the previous selection.
        if (select == false && collisionList.Count > 0)
          myResClassSelectItem = collisionList[0];
      }

      myComboList = collisionList;
    }

    /// <summary>
    /// act is sticky: once true it stays true for the rest of the scan. If several items matched,
    /// the last one would remain selected.
    /// </summary>
    private bool CanSetResClassSelectItem(bool act, ResultsClassItem it)
    {
      ClassResults cresClass = ((StatusWrapper)myViewModel).ClassResults;
      if (cresClass.Type == it.Type)
      {
        if (cresClass.Id == it.Id)
        {
          act = true;
          myResClassSelectItem = it;
        }
      }

      return act;
    }

    /// <summary>
    /// Reads the edition from the default environment settings instead of the project's Edition
    /// used in VisibilityExIntenzity.
    /// </summary>
    public Visibility Is3DStructure
    {
      get
      {
        if (Environments.Default_.GetValue("Edition") == "Structure3D")
          return Visibility.Visible;

        return Visibility.Collapsed;
      }
    }
  }
}
