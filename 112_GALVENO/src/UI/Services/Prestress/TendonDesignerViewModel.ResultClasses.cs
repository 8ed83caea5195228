/*
 * Keeps the tendon designer's result-class selections and prestress display options and pushes
 * changes to the main view and the 2D result scene. Each result-class property reads and writes
 * one TypeResultsClass slot of resultClassProvider, and the check-class setters re-evaluate
 * CreateCommand. Whether prestress results may be shown is decided by CanPrestress and
 * UpdateDataSettingForResultPrestress. Both require finished FEM results and a single
 * permanent-prestressing load case, and in several failing branches they clear the prestress flag
 * in resultsSettingsGlobal. ResultClassCollectionChanged fills empty slots from the newest result
 * class. The DesignModel functionality switches between the full result group and the simple
 * result-item list.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.Converter.Tendon;
using CI.ControlLibraryWpf;
using CI.Convertors;
using CI.DataModel;
using CI.Diagnostics;
using CI.ErrorHandler;
using GALVENO.Graph2D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Results;
using CI.SceneDrw2D;
using GALVENO.StructModel.Loading;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Results;
using GALVENO.UI.Services.Prestress.Workers;
using Prism.Commands;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.UI.Services.Prestress.Results.Cracking;
using CI.DataModel.ModelLibrary;

namespace GALVENO.UI.Services.Prestress
{
  public partial class TendonDesignerViewModel : CI.Common.NotifyPropertyChangedImpl, GALVENO.UI.Common.IServiceViewModel
  {
    /// <summary>
    /// Reports whether Mz is the checked internal-force quantity, through the IsChecked lookup
    /// keyed by the text "Member1DInternalForces.Mz".
    /// </summary>
    public bool MzIsChecked
    {
      get { return IsChecked("Member1DInternalForces.Mz"); }

      // Marks Mz as checked, then switches the main view to beam internal forces so the choice is
      // displayed at once.
      set
      {
        SetChecked("Member1DInternalForces.Mz");
        this.SwitchMainView(NavigatorCommands.BeamInternalForces);
        OnPropertyChanged("MzIsChecked");
      }
    }
    public bool MxIsChecked
    {
      get { return IsChecked("Member1DInternalForces.Mx"); }

      set
      {
        SetChecked("Member1DInternalForces.Mx");
        this.SwitchMainView(NavigatorCommands.BeamInternalForces);
        OnPropertyChanged("MxIsChecked");
      }
    }
    /// <summary>
    /// Backed directly by the ExPrestress flag in the global result settings, so CanPrestress and
    /// UpdateDataSettingForResultPrestress can switch it off when prestress results are not
    /// available.
    /// </summary>
    public bool PrestressIsChecked
    {
      get
      {
        return resultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.ExPrestress;
      }

      // Turning the flag off also forces the type back to InternalForcesWithoutPrestress. The
      // inequality check stops the recursion, because the type setter calls back into this setter
      // with false.
      set
      {
        resultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.ExPrestress = value;
        // Example: the type is PrestressEquivalentLoad and false is set. The type setter stores
        // InternalForcesWithoutPrestress and calls this setter again with false. The type now
        // matches, so the chain ends.
        if (resultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.ExPrestress == false &&
           this.PrestressTypeOfInternalForces != GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress)
        {
          this.PrestressTypeOfInternalForces = GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress;
        }
      }
    }
    /// <summary>
    /// The selected prestress force representation, stored in the global settings; choosing it also
    /// sets or clears the prestress flag.
    /// </summary>
    public GALVENO.Results.PrestressTypeOfInternalForces PrestressTypeOfInternalForces
    {
      get { return resultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces; }

      set
      {
        resultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces = value;

        // Only PrestressInternalForces and PrestressEquivalentLoad imply that prestress is shown;
        // any other value clears the flag.
        if (resultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces ==
            GALVENO.Results.PrestressTypeOfInternalForces.PrestressInternalForces ||
             resultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces ==
            GALVENO.Results.PrestressTypeOfInternalForces.PrestressEquivalentLoad)
          this.PrestressIsChecked = true;
        else
          this.PrestressIsChecked = false;

        // Redraws the main view after both settings are consistent; the change notification comes
        // after the redraw.
        this.DoActionMainView(true);
        OnPropertyChanged("PrestressTypeOfInternalForces");
      }
    }

    /// <summary>
    /// Picks how internal forces are transformed for display, stored in the global internal force
    /// settings.
    /// </summary>
    public GALVENO.Results.InternalForcesSolverDimensional TransformationOfInternalForces
    {
      get
      {
        return resultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional;
      }
      set
      {
        // Redraws and notifies only on a real change, so rebinding the same value triggers no
        // redraw.
        if (resultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional != value)
        {
          resultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional = value;
          this.DoActionMainView(true);
          OnPropertyChanged("TransformationOfInternalForces");
        }
      }
    }
    /// <summary>
    /// The tooltip depends on CanPrestress through IsEnabledPrestressCheckBox, so reading it can
    /// also clear the prestress flag.
    /// </summary>
    public string TextToolTipPrestressIsChecked
    {
      get
      {
        if (this.IsEnabledPrestressCheckBox)
          return Properties.Resources.Displayprestressresults;
        else
          return Properties.Resources.CurrentResultCPr;
      }
    }

    /// <summary>
    /// Both enabled properties call CanPrestress on every read; the UI sees their new state only
    /// when UpdateSettingForResultPrestress raises their notifications.
    /// </summary>
    public bool IsEnabledPrestressCheckBox
    {
      get
      {
        return CanPrestress();
      }
    }
    public bool IsEnabledPrestressTypeOfInternalForces
    {
      get
      {
        return CanPrestress();
      }
    }
    /// <summary>
    /// Returns true only when FEM results are complete and the relevant result item resolves to
    /// exactly one entry that is a permanent-prestressing load case. In design-model mode that item
    /// may also be the selected simple item itself. Several of the failing branches clear the
    /// prestress flag as a side effect.
    /// </summary>
    private bool CanPrestress()
    {
      // Without a provider nothing can be checked; the flag is left untouched in this branch.
      if (resultClassProvider == null) return false;

      // Incomplete FEM results disable prestress and reset both the flag and the type.
      if (Project.FemCalcManager.IsAllCalculated == false)
      {
        if (this.PrestressIsChecked)
        {
          this.PrestressIsChecked = false;
          if (PrestressTypeOfInternalForces != GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress)
            this.PrestressTypeOfInternalForces = GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress;
        }
        return false;
      }

      // In design-model mode the selected simple item replaces the ULS result class as the source
      // of the check.
      bool onlyCheckResultClass = false;
      if (Project != null && Project.Modeler != null)
        onlyCheckResultClass = Project.Modeler.GetFunctionality().Contains(TDFunction.DesignModel);

      // Outside design-model mode, or when the simple item is a result class, the ULS result-class
      // slot is used.
      IResultClass rc = resultClassProvider.GetResultsClass(TypeResultsClass.ResultClassULS);
      // A selected load case marked as permanent prestressing is accepted directly. A combination
      // input or any other non-result-class item disables prestress.
      if (onlyCheckResultClass)
      {
        if (ActualSimpleResultItem is IResultClass)
          rc = ActualSimpleResultItem as IResultClass;
        else if (ActualSimpleResultItem is ILoadCase && (ActualSimpleResultItem as ILoadCase).IsPermanentPrestressing)
          return true;
        else
        {
          if (PrestressIsChecked)
            this.PrestressIsChecked = false;
          return false;
        }
      }

      // No ULS result class selected means there is nothing to take prestress from.
      if (rc == null)
      {
        if (PrestressIsChecked)
          this.PrestressIsChecked = false;
        return false;
      }

      // Exactly one item is required. For example, a class holding the prestress case plus dead
      // load has two items and fails here.
      if (rc.Items.Count() != 1)
      {
        if (PrestressIsChecked)
          this.PrestressIsChecked = false;
        return false;
      }
      // With a single item this loop runs once: a permanent-prestressing load case continues to
      // the final true, and a non-prestress load case clears the flag.
      foreach (var item in rc.Items)
      {
        if (item.LoadItem is ILoadCase)
        {
          if ((item.LoadItem as ILoadCase).IsPermanentPrestressing)
            continue;
          else
          {
            if (PrestressIsChecked)
              this.PrestressIsChecked = false;
            return false;
          }
        }
        // Reached when the single item's load item is not a load case; the result is false and the
        // flag is left as it is.
        return false;
      }
      return true;
    }


    /// <summary>
    /// Rebuilds the 2D diagram for the current design member. When no member is selected, the
    /// member has no beams, or it fails validation, a scene holding only a message is shown
    /// instead.
    /// </summary>
    private void Update2DScene(SceneControl2D sceneControl2D, ServiceProviderBase serviceProvider, NavigatorCommands obj)
    {
      // The three guards run in this order, so the message shown is the first problem found.
      if (ActualDesignMember == null)
      {
        Scene2D scene2D = new Scene2D();
        AddNoBeamMessage(scene2D);

        sceneControl2D.UpdateScene(scene2D);
        return;
      }

      // A null and an empty member list are treated the same.
      if (ActualDesignMember.Members == null || ActualDesignMember.Members.Any() == false)
      {
        Scene2D scene2D = new Scene2D();
        AddNoMemberMessage(scene2D);

        sceneControl2D.UpdateScene(scene2D);
        return;
      }

      // Validation uses the whole structural model, so a member can become invalid after edits
      // elsewhere in the model.
      if (!PrestressedDesignMemberTools.IsValidDesignMember(this.Project.StructuralModel, ActualDesignMember))
      {
        Scene2D scene2D = new Scene2D();
        AddNoValidDesignMemberMessage(scene2D);

        sceneControl2D.UpdateScene(scene2D);
        return;
      }

      SettingsMultipleGraph2D settings2D = new SettingsMultipleGraph2D();
      bool TxtSizeByDevice = PresentationSettings.Results.TxtSizeByDevice;
      // Text heights from the presentation settings are scaled by this negative factor. For
      // example, a height of 0.002 gives -2 when sizing by device and -200 otherwise.
      double sign = TxtSizeByDevice ? -1000.0 : -100000.0;

      settings2D.SizeTextFunction = TendonDesignerPresentationSettings.GetTextHeight(PresentationSettings.Results.TxtHeightGraphValues, TxtSizeByDevice) * sign;
      settings2D.SizeTextLeftAxe = TendonDesignerPresentationSettings.GetTextHeight(PresentationSettings.Results.TxtHeightAxis, TxtSizeByDevice) * sign;
      settings2D.SizeTextStaniceni = TendonDesignerPresentationSettings.GetTextHeight(PresentationSettings.Results.TxtHeightAxis, TxtSizeByDevice) * sign;
      settings2D.AngleTextFunction = PresentationSettings.Results.TxtRotationInternalForcesValue;
      // True for every extreme type except Extreme and Aeffect. It selects decimal stationing with
      // hatching "With", while Extreme and Aeffect get millimetre stationing with hatching
      // "Against".
      bool isMyst = ResultTypeExtreme != GALVENO.Results.ResultsExtreme.Extreme && ResultTypeExtreme != GALVENO.Results.ResultsExtreme.Aeffect;
      settings2D.TypeStationing = isMyst ? GALVENO.Graph2D.TypeStationing.Decimal : GALVENO.Graph2D.TypeStationing.Millimetres;
      settings2D.TypeHatch = isMyst ? TypeHatch.With : TypeHatch.Against;

      // Clearing first keeps at most one marked position: the current cross-section position, when
      // the design member and its cross-section exist.
      settings2D.ImportantPosition.Clear();
      if (DesignMembers.ActualDesignMember != null && DesignMembers.ActualDesignMember.ActualCss != null)
        settings2D.ImportantPosition.Add(DesignMembers.ActualDesignMember.ActualCss.CssPosition);

      serviceProvider.Prezent2DScene(sceneControl2D, null, settings2D);
    }

    /// <summary>
    /// The ULS check-class selection stored in the provider; it reads null while the provider is
    /// missing.
    /// </summary>
    public IResultClass ActualCheckClassULS
    {
      get
      {
        if (resultClassProvider != null)
          return resultClassProvider.GetResultsClass(TypeResultsClass.CheckClassULS);
        return null;
      }
      // Like the other check-class setters, it stores the class in its own slot, notifies, and
      // asks CreateCommand to re-evaluate whether it can run.
      set
      {
        IResultClass rc = value as IResultClass;
        resultClassProvider.SetResultsClass(rc, TypeResultsClass.CheckClassULS);
        OnPropertyChanged("ActualCheckClassULS");
        // Re-evaluating here lets the create action become available as soon as the required check
        // classes are chosen.
        CreateCommand.RaiseCanExecuteChanged();
      }
    }

    public IResultClass ActualCheckClassULSAcc
    {
      get
      {
        if (resultClassProvider != null)
          return resultClassProvider.GetResultsClass(TypeResultsClass.CheckClassULSAcc);
        return null;
      }
      set
      {
        IResultClass rc = value as IResultClass;
        resultClassProvider.SetResultsClass(rc, TypeResultsClass.CheckClassULSAcc);
        OnPropertyChanged("ActualCheckClassULSAcc");
        CreateCommand.RaiseCanExecuteChanged();
      }
    }

    public IResultClass ActualCheckClassULSFat
    {
      get
      {
        if (resultClassProvider != null)
          return resultClassProvider.GetResultsClass(TypeResultsClass.CheckClassULSFat);
        return null;
      }
      set
      {
        IResultClass rc = value as IResultClass;
        resultClassProvider.SetResultsClass(rc, TypeResultsClass.CheckClassULSFat);
        OnPropertyChanged("ActualCheckClassULSFat");
        CreateCommand.RaiseCanExecuteChanged();
      }
    }

    /// <summary>
    /// Unlike the check classes, the ULS result class drives what is displayed, so changing it
    /// affects prestress availability and the main view.
    /// </summary>
    public IResultClass ActualResultClassULS
    {
      get
      {
        if (resultClassProvider != null)
          return resultClassProvider.GetResultsClass(TypeResultsClass.ResultClassULS);
        return null;
      }
      set
      {
        IResultClass rc = value as IResultClass;
        resultClassProvider.SetResultsClass(rc, TypeResultsClass.ResultClassULS);
        OnPropertyChanged("ActualResultClassULS");

        // Runs after storing the class so the prestress checks read the new selection.
        this.UpdateSettingForResultPrestress();
        // Clearing the selection skips the redraw; only a real class refreshes the view.
        if (value != null)
          this.DoActionMainView(true);
      }
    }

    /// <summary>
    /// Updates the settings first and then notifies the three bound properties, which recompute
    /// through CanPrestress on their next read.
    /// </summary>
    private void UpdateSettingForResultPrestress()
    {
      UpdateDataSettingForResultPrestress();
      this.OnPropertyChanged("IsEnabledPrestressCheckBox");
      this.OnPropertyChanged("IsEnabledPrestressTypeOfInternalForces");
      this.OnPropertyChanged("TextToolTipPrestressIsChecked");
    }

    /// <summary>
    /// Repeats the CanPrestress decision chain without returning a value, resetting the prestress
    /// flag and type in most failing branches. The success paths return without changing anything.
    /// </summary>
    private void UpdateDataSettingForResultPrestress()
    {
      if (Project.FemCalcManager.IsAllCalculated == false)
      {
        if (this.PrestressIsChecked)
        {
          this.PrestressIsChecked = false;
          if (PrestressTypeOfInternalForces != GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress)
            this.PrestressTypeOfInternalForces = GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress;
        }

        return;
      }

      // Here the completed-calculation test comes before the provider test, the reverse of
      // CanPrestress.
      if (resultClassProvider == null)
      {
        if (PrestressIsChecked)
        {
          this.PrestressIsChecked = false;
          if (PrestressTypeOfInternalForces != GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress)
            this.PrestressTypeOfInternalForces = GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress;
        }
        return;
      }

      bool onlyCheckResultClass = false;
      if (Project != null && Project.Modeler != null)
        onlyCheckResultClass = Project.Modeler.GetFunctionality().Contains(TDFunction.DesignModel);

      IResultClass rc = resultClassProvider.GetResultsClass(TypeResultsClass.ResultClassULS);
      // Design-model mode: a permanent-prestressing simple load case keeps the current settings;
      // other non-result-class items reset them.
      if (onlyCheckResultClass)
      {
        if (ActualSimpleResultItem is IResultClass)
          rc = ActualSimpleResultItem as IResultClass;
        else if (ActualSimpleResultItem is ILoadCase && (ActualSimpleResultItem as ILoadCase).IsPermanentPrestressing)
        {
          return;
        }
        else
        {
          if (PrestressIsChecked)
          {
            this.PrestressIsChecked = false;
            if (PrestressTypeOfInternalForces != GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress)
              this.PrestressTypeOfInternalForces = GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress;
          }
          return;
        }
      }

      if (rc == null)
      {
        if (PrestressIsChecked)
        {
          this.PrestressIsChecked = false;
          if (PrestressTypeOfInternalForces != GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress)
            this.PrestressTypeOfInternalForces = GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress;
        }
        return;
      }

      // A class with zero items or several items resets the settings, matching the single-item
      // rule in CanPrestress.
      if (rc.Items.Count() != 1)
      {
        if (PrestressIsChecked)
        {
          this.PrestressIsChecked = false;
          if (PrestressTypeOfInternalForces != GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress)
            this.PrestressTypeOfInternalForces = GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress;
        }
        return;
      }
      // Runs once because of the count check above: a permanent-prestressing load case ends the
      // loop with settings untouched, and another load case resets both flag and type.
      foreach (var item in rc.Items)
      {
        if (item.LoadItem is ILoadCase)
        {
          if ((item.LoadItem as ILoadCase).IsPermanentPrestressing)
            continue;
          else
          {
            if (PrestressIsChecked)
            {
              this.PrestressIsChecked = false;
              if (PrestressTypeOfInternalForces != GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress)
                this.PrestressTypeOfInternalForces = GALVENO.Results.PrestressTypeOfInternalForces.InternalForcesWithoutPrestress;
            }
            return;
          }
        }
        // For a load item that is not a load case only the flag is cleared here; the type is reset
        // through the flag setter's own rule.
        if (PrestressIsChecked)
        {
          this.PrestressIsChecked = false;
        }
        return;
      }
    }

    public IResultClass ActualCheckClassSLSFrequent
    {
      get
      {
        if (resultClassProvider != null)
          return resultClassProvider.GetResultsClass(TypeResultsClass.CheckClassSLSFrequent);
        return null;
      }
      set
      {
        IResultClass rc = value as IResultClass;
        resultClassProvider.SetResultsClass(rc, TypeResultsClass.CheckClassSLSFrequent);
        OnPropertyChanged("ActualCheckClassSLSFrequent");
        CreateCommand.RaiseCanExecuteChanged();
      }
    }

    public IResultClass ActualCheckClassSLSQuasiPermanent
    {
      get
      {
        if (resultClassProvider != null)
          return resultClassProvider.GetResultsClass(TypeResultsClass.CheckClassSLSQuasiPermanent);
        return null;
      }
      set
      {
        IResultClass rc = value as IResultClass;
        resultClassProvider.SetResultsClass(rc, TypeResultsClass.CheckClassSLSQuasiPermanent);
        OnPropertyChanged("ActualCheckClassSLSQuasiPermanent");
        CreateCommand.RaiseCanExecuteChanged();
      }
    }

    public IResultClass ActualCheckClassSLSCharacteristics
    {
      get
      {
        if (resultClassProvider != null)
          return resultClassProvider.GetResultsClass(TypeResultsClass.CheckClassSLSCharacteristics);
        return null;
      }
      set
      {
        IResultClass rc = value as IResultClass;
        resultClassProvider.SetResultsClass(rc, TypeResultsClass.CheckClassSLSCharacteristics);
        OnPropertyChanged("ActualCheckClassSLSCharacteristics");
        CreateCommand.RaiseCanExecuteChanged();
      }
    }


    /// <summary>
    /// Hides a selector when its filtered list is null or has no entries. For example, a project
    /// with no ULS fatigue check classes collapses the ULS fatigue selector.
    /// </summary>
    private Visibility VisibilityResultClasses(IEnumerable resultClasses)
    {
      if (resultClasses == null || resultClasses.Cast<IResultClass>().Any() == false)
        return Visibility.Collapsed;

      return Visibility.Visible;
    }

    public Visibility VisibilityActualCheckClassULS { get { return VisibilityResultClasses(ListResultsClassCheckULS); } }
    public Visibility VisibilityActualCheckClassULSAcc { get { return VisibilityResultClasses(ListResultsClassCheckULSAcc); } }
    public Visibility VisibilityActualCheckClassULSFat { get { return VisibilityResultClasses(ListResultsClassCheckULSFat); } }
    public Visibility VisibilityActualCheckClassSLSCharacteristics { get { return VisibilityResultClasses(ListResultsClassCheckSLSCharacteristics); } }
    public Visibility VisibilityActualCheckClassSLSFrequent { get { return VisibilityResultClasses(ListResultsClassCheckSLSFrequent); } }
    public Visibility VisibilityActualCheckClassSLSQuasiPermanent { get { return VisibilityResultClasses(ListResultsClassCheckSLSQuasiPermanent); } }




    /// <summary>
    /// Auto-selects newly added result classes: when a slot is empty and the newest class in the
    /// container has that slot's type, it becomes the selection. An existing selection is never
    /// replaced.
    /// </summary>
    private void ResultClassCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Only the last element is looked at, so the newest class decides which slot, if any, gets
      // filled.
      var LastResultClass = (sender as IContainer<IResultClass>).LastOrDefault();
      if (LastResultClass != null)
      {
        // Stores through the provider instead of the property setter, so no prestress update or
        // redraw happens on this path.
        if (this.ActualResultClassULS == null && LastResultClass.TypeResultClass == TypeResultsClass.ResultClassULS)
        {
          IResultClass val = LastResultClass;
          resultClassProvider.SetResultsClass(val, TypeResultsClass.ResultClassULS);
          this.OnPropertyChanged("ListResultsClass");
          this.OnPropertyChanged("ActualResultClassULS");
        }
        // Each check-class branch also refreshes its filtered list and visibility, because a newly
        // added type can make a hidden selector appear.
        if (this.ActualCheckClassULS == null && LastResultClass.TypeResultClass == TypeResultsClass.CheckClassULS)
        {
          IResultClass val = LastResultClass;
          resultClassProvider.SetResultsClass(val, TypeResultsClass.CheckClassULS);
          this.OnPropertyChanged("ListResultsClass");
          this.OnPropertyChanged("ListResultsClassCheckULS");
          this.OnPropertyChanged("ActualCheckClassULS");
          this.OnPropertyChanged("VisibilityActualCheckClassULS");
        }
        if (this.ActualCheckClassULSAcc == null && LastResultClass.TypeResultClass == TypeResultsClass.CheckClassULSAcc)
        {
          IResultClass val = LastResultClass;
          resultClassProvider.SetResultsClass(val, TypeResultsClass.CheckClassULSAcc);
          this.OnPropertyChanged("ListResultsClass");
          this.OnPropertyChanged("ListResultsClassCheckULSAcc");
          this.OnPropertyChanged("ActualCheckClassULSAcc");
          this.OnPropertyChanged("VisibilityActualCheckClassULSAcc");
        }
        if (this.ActualCheckClassULSFat == null && LastResultClass.TypeResultClass == TypeResultsClass.CheckClassULSFat)
        {
          IResultClass val = LastResultClass;
          resultClassProvider.SetResultsClass(val, TypeResultsClass.CheckClassULSFat);
          this.OnPropertyChanged("ListResultsClass");
          this.OnPropertyChanged("ListResultsClassCheckULSFat");
          this.OnPropertyChanged("ActualCheckClassULSFat");
          this.OnPropertyChanged("VisibilityActualCheckClassULSFat");
        }
        if (this.ActualCheckClassSLSFrequent == null && LastResultClass.TypeResultClass == TypeResultsClass.CheckClassSLSFrequent)
        {
          IResultClass val = LastResultClass;
          resultClassProvider.SetResultsClass(val, TypeResultsClass.CheckClassSLSFrequent);
          this.OnPropertyChanged("ListResultsClass");
          this.OnPropertyChanged("ListResultsClassCheckSLSFrequent");
          this.OnPropertyChanged("ActualCheckClassSLSFrequent");
          this.OnPropertyChanged("VisibilityActualCheckClassSLSFrequent");
        }
        if (this.ActualCheckClassSLSQuasiPermanent == null && LastResultClass.TypeResultClass == TypeResultsClass.CheckClassSLSQuasiPermanent)
        {
          IResultClass val = LastResultClass;
          resultClassProvider.SetResultsClass(val, TypeResultsClass.CheckClassSLSQuasiPermanent);
          this.OnPropertyChanged("ListResultsClass");
          this.OnPropertyChanged("ListResultsClassCheckSLSQuasiPermanent");
          this.OnPropertyChanged("ActualCheckClassSLSQuasiPermanent");
          this.OnPropertyChanged("VisibilityActualCheckClassSLSQuasiPermanent");
        }
        if (this.ActualCheckClassSLSCharacteristics == null && LastResultClass.TypeResultClass == TypeResultsClass.CheckClassSLSCharacteristics)
        {
          IResultClass val = LastResultClass;
          resultClassProvider.SetResultsClass(val, TypeResultsClass.CheckClassSLSCharacteristics);
          this.OnPropertyChanged("ListResultsClass");
          this.OnPropertyChanged("ListResultsClassCheckSLSCharacteristics");
          this.OnPropertyChanged("ActualCheckClassSLSCharacteristics");
          this.OnPropertyChanged("VisibilityActualCheckClassSLSCharacteristics");
        }
        // Runs when the container has any element, whether or not a slot was filled.
        CreateCommand.RaiseCanExecuteChanged();
      }
    }

    /// <summary>
    /// Without a project or modeler the full group is shown; with DesignModel functionality it is
    /// hidden in favour of the simple group.
    /// </summary>
    public Visibility VisibilityFullResultGroup
    {
      get
      {
        if (Project != null && Project.Modeler != null)
        {
          if (!Project.Modeler.GetFunctionality().Contains(TDFunction.DesignModel))
            return Visibility.Visible;
          else
            return Visibility.Collapsed;
        }
        return Visibility.Visible;
      }
    }

    /// <summary>
    /// The reverse of VisibilityFullResultGroup when a modeler exists, and collapsed when no
    /// modeler is available.
    /// </summary>
    public Visibility VisibilitySimpleResultGroup
    {
      get
      {
        if (Project != null && Project.Modeler != null)
        {
          if (Project.Modeler.GetFunctionality().Contains(TDFunction.DesignModel))
            return Visibility.Visible;
          else
            return Visibility.Collapsed;
        }
        return Visibility.Collapsed;
      }
    }


    /// <summary>
    /// Reading this builds the list on first use; later reads return the cached list.
    /// </summary>
    public IEnumerable<IModelItem> SimpleResultItems
    {
      get
      {
        CreateSimpleResultItems();
        return simpleResultItems;
      }
    }

    /// <summary>
    /// The list is built once while the field is non-null: all result classes, then all combination
    /// inputs, then load cases. Later changes in the containers are not picked up.
    /// </summary>
    private void CreateSimpleResultItems()
    {
      if (simpleResultItems != null) return;
      List<IModelItem> items = new List<IModelItem>();
      var rcs = Project.StructuralModel.ContainerStorage.GetContainer<IResultClass>();
      items.AddRange(rcs.GetElements().Values);
      var cis = Project.StructuralModel.ContainerStorage.GetContainer<ICombiInput>();
      items.AddRange(cis.GetElements().Values);
      var lcs = Project.StructuralModel.ContainerStorage.GetContainer<ILoadCase>();
      // Load cases of type Prestress are excluded from the choices.
      items.AddRange(lcs.GetElements().Values.Where(lc => lc.LoadType != LoadCaseType.Prestress));
      simpleResultItems = items;
    }

    /// <summary>
    /// The selected item of the simple result list, used by the prestress checks in design-model
    /// mode.
    /// </summary>
    public IModelItem ActualSimpleResultItem
    {
      get
      {
        // With nothing selected, the first item is chosen, which is a result class whenever any
        // exist, because of the list order.
        if (actualSimpleResultItem == null)
          actualSimpleResultItem = SimpleResultItems.FirstOrDefault();
        return actualSimpleResultItem;
      }
      set
      {
        // On a real change the order is: notify, recompute prestress availability, then redraw
        // with the new item.
        if (actualSimpleResultItem != value)
        {
          actualSimpleResultItem = value;
          OnPropertyChanged("ActualSimpleResultItem");
          this.UpdateSettingForResultPrestress();
          this.DoActionMainView(true);
        }
      }
    }


    /// <summary>
    /// The non-generic result-class container, or null while the model has no container storage.
    /// </summary>
    public CI.DataModel.IContainer ListResultsClass
    {
      get
      {
        if (this.Project.StructuralModel.ContainerStorage == null) return null;

        return this.Project.StructuralModel.ContainerStorage.GetContainer(typeof(IResultClass));
      }
    }


    /// <summary>
    /// Unlike the other filtered lists, the ULS check list also offers ULS result classes.
    /// </summary>
    public IEnumerable ListResultsClassCheckULS
    {
      get
      {
        if (this.Project.StructuralModel.ContainerStorage == null) return null;

        return this.Project.StructuralModel.ContainerStorage.GetContainer<IResultClass>().GetElements().Values.Where(
          rc => rc.TypeResultClass == TypeResultsClass.CheckClassULS || rc.TypeResultClass == TypeResultsClass.ResultClassULS);
      }
    }


    /// <summary>
    /// These filtered lists are lazy queries, so each binding read enumerates the container anew
    /// and reflects its current contents.
    /// </summary>
    public IEnumerable ListResultsClassCheckULSAcc
    {
      get
      {
        if (this.Project.StructuralModel.ContainerStorage == null) return null;

        return this.Project.StructuralModel.ContainerStorage.GetContainer<IResultClass>().GetElements().Values.Where(
          rc => rc.TypeResultClass == TypeResultsClass.CheckClassULSAcc);
      }
    }

    public IEnumerable ListResultsClassCheckULSFat
    {
      get
      {
        if (this.Project.StructuralModel.ContainerStorage == null) return null;

        return this.Project.StructuralModel.ContainerStorage.GetContainer<IResultClass>().GetElements().Values.Where(
          rc => rc.TypeResultClass == TypeResultsClass.CheckClassULSFat);
      }
    }

    public IEnumerable ListResultsClassCheckSLSCharacteristics
    {
      get
      {
        if (this.Project.StructuralModel.ContainerStorage == null) return null;

        return this.Project.StructuralModel.ContainerStorage.GetContainer<IResultClass>().GetElements().Values.Where(
          rc => rc.TypeResultClass == TypeResultsClass.CheckClassSLSCharacteristics);
      }
    }

    public IEnumerable ListResultsClassCheckSLSFrequent
    {
      get
      {
        if (this.Project.StructuralModel.ContainerStorage == null) return null;

        return this.Project.StructuralModel.ContainerStorage.GetContainer<IResultClass>().GetElements().Values.Where(
          rc => rc.TypeResultClass == TypeResultsClass.CheckClassSLSFrequent);
      }
    }

    public IEnumerable ListResultsClassCheckSLSQuasiPermanent
    {
      get
      {
        if (this.Project.StructuralModel.ContainerStorage == null) return null;

        return this.Project.StructuralModel.ContainerStorage.GetContainer<IResultClass>().GetElements().Values.Where(
          rc => rc.TypeResultClass == TypeResultsClass.CheckClassSLSQuasiPermanent);
      }
    }
  }
}
