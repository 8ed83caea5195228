/*
 * Exposes a frame picture's display and selection state as typed properties over a generic
 * property store inherited from UrClientComplex<FramePictureStatusData>. Each property reads and
 * writes through base.GetProperty<T> and base.SetProperty<T>, using a string key equal to the
 * property's own name, so the wrapper keeps no fields of its own. The static constructor sets the
 * base list myStopUndoProperties once for the whole type, naming the two 3D angle keys. The
 * instance constructor fixes the client type to Frame.
 */
using FrameModeler.DataProviderService.Data;
using FrameModeler.DataProviderService;
using SyneLin.Common;
using SyneLin.PiloModeler;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace FrameModeler
{
  public class StatusWrapper : UrClientComplex<FramePictureStatusData>
  {
    static StatusWrapper()
    {
      // Assigning the static list here replaces it for every StatusWrapper at once; the entries
      // are plain strings, so they must stay identical to the keys used by the Angle3DX and
      // Angle3DY accessors, or renaming one of those keys silently drops it from this list.
      StatusWrapper.myStopUndoProperties = new List<string>()
      {
        "Angle3DX","Angle3DY"
      };
    }
    /// <summary>
    /// Passes UrClientType.Frame to the base so every instance of this wrapper is created with that
    /// client type; nothing else is set up here.
    /// </summary>
    public StatusWrapper() : base(SyneLin.Common.UrClientType.Frame)
    {
    }


    /// <summary>
    /// The store is indexed by the key string, not by the C# name, so getter and setter must use
    /// exactly the same text; a typo in one of them would read and write two different entries.
    /// </summary>
    public TypeSubApp SubApp
    {
      get { return base.GetProperty<TypeSubApp>("SubApp"); }
      set { base.SetProperty<TypeSubApp>("SubApp", value); }
    }

    /// <summary>
    /// UI_Status and UI_StatusGroupe are separate entries of different types, each under its own
    /// key, so setting one leaves the other untouched.
    /// </summary>
    public UI_Status UI_Status
    {
      get { return base.GetProperty<UI_Status>("UI_Status"); }
      set { base.SetProperty<UI_Status>("UI_Status", value); }
    }
    public UI_StatusGroupe UI_StatusGroupe
    {
      get { return base.GetProperty<UI_StatusGroupe>("UI_StatusGroupe"); }
      set { base.SetProperty<UI_StatusGroupe>("UI_StatusGroupe", value); }
    }
    /// <summary>
    /// Flags such as IsCalculate and IsConstructionStagesReorderNeeded live in the base store like
    /// every other value here, not in backing fields.
    /// </summary>
    public bool IsCalculate
    {
      get { return base.GetProperty<bool>("IsCalculate"); }
      set { base.SetProperty<bool>("IsCalculate", value); }
    }

    public bool IsConstructionStagesReorderNeeded
    {
        get { return base.GetProperty<bool>("IsConstructionStagesReorderNeeded"); }
        set { base.SetProperty<bool>("IsConstructionStagesReorderNeeded", value); }
    }

    /// <summary>
    /// The accessors pass values through unchanged; any checking or change notification would
    /// happen inside base.SetProperty rather than in this wrapper.
    /// </summary>
    public TypeCssDrawing TypeCssDrawing
    {
      get { return base.GetProperty<TypeCssDrawing>("TypeCssDrawing"); }
      set { base.SetProperty<TypeCssDrawing>("TypeCssDrawing", value); }
    }
    public FlagModelDrawing FlagModelDrawing
    {
      get { return base.GetProperty<FlagModelDrawing>("FlagModelDrawing"); }
      set { base.SetProperty<FlagModelDrawing>("FlagModelDrawing", value); }
    }
    public TypeResults TypeResults
    {
      get { return base.GetProperty<TypeResults>("TypeResults"); }
      set { base.SetProperty<TypeResults>("TypeResults", value); }
    }
    /// <summary>
    /// TypeForces and UserTypeForces share the type TypeForces but use different keys, so changing
    /// one never changes the other.
    /// </summary>
    public TypeForces TypeForces
    {
      get { return base.GetProperty<TypeForces>("TypeForces"); }
      set { base.SetProperty<TypeForces>("TypeForces", value); }
    }
    public TypeForces UserTypeForces
    {
      get { return base.GetProperty<TypeForces>("UserTypeForces"); }
      set { base.SetProperty<TypeForces>("UserTypeForces", value); }
    }
    public TypeUserForcesDrawLC_Item TypeUserForcesDrawLC_Item
    {
      get { return base.GetProperty<TypeUserForcesDrawLC_Item>("TypeUserForcesDrawLC_Item"); }
      set { base.SetProperty<TypeUserForcesDrawLC_Item>("TypeUserForcesDrawLC_Item", value); }
    }
    /// <summary>
    /// ActualUserForces is a plain int entry; the wrapper applies no range check of its own.
    /// </summary>
    public int ActualUserForces
    {
      get { return base.GetProperty<int>("ActualUserForces"); }
      set { base.SetProperty<int>("ActualUserForces", value); }
    }
    /// <summary>
    /// TypeExtremeUserForces, TypeExtreme and ExMemberExtremePrestressLoadCase all hold TypeExtreme
    /// values under three distinct keys, so each can be set independently.
    /// </summary>
    public TypeExtreme TypeExtremeUserForces
    {
      get { return base.GetProperty<TypeExtreme>("TypeExtremeUserForces"); }
      set { base.SetProperty<TypeExtreme>("TypeExtremeUserForces", value); }
    }
    /// <summary>
    /// The key string is independent of the property name, so renaming CelkoveIdealniIF without
    /// also changing its key, or the reverse, changes which entry is read.
    /// </summary>
    public CelkoveIdealniIF CelkoveIdealniIF
    {
      get { return base.GetProperty<CelkoveIdealniIF>("CelkoveIdealniIF"); }
      set { base.SetProperty<CelkoveIdealniIF>("CelkoveIdealniIF", value); }
    }
    public SolverDimensionalIF SolverDimensionalIF
    {
      get { return base.GetProperty<SolverDimensionalIF>("SolverDimensionalIF"); }
      set { base.SetProperty<SolverDimensionalIF>("SolverDimensionalIF", value); }
    }
    public TypeDeformations TypeDeformations
    {
      get { return base.GetProperty<TypeDeformations>("TypeDeformations"); }
      set { base.SetProperty<TypeDeformations>("TypeDeformations", value); }
    }
    public TypeReactions TypeReactions
    {
      get { return base.GetProperty<TypeReactions>("TypeReactions"); }
      set { base.SetProperty<TypeReactions>("TypeReactions", value); }
    }
    public ClassResults ClassResults
    {
      get { return base.GetProperty<ClassResults>("ClassResults"); }
      set { base.SetProperty<ClassResults>("ClassResults", value); }
    }
    public TypeFatigue TypeFatigue
    {
      get { return base.GetProperty<TypeFatigue>("TypeFatigue"); }
      set { base.SetProperty<TypeFatigue>("TypeFatigue", value); }
    }
    public TypeExtreme TypeExtreme
    {
      get { return base.GetProperty<TypeExtreme>("TypeExtreme"); }
      set { base.SetProperty<TypeExtreme>("TypeExtreme", value); }
    }
    public TypeExtreme ExMemberExtremePrestressLoadCase
    {
        get { return base.GetProperty<TypeExtreme>("ExMemberExtremePrestressLoadCase"); }
        set { base.SetProperty<TypeExtreme>("ExMemberExtremePrestressLoadCase", value); }
    }
   
    /// <summary>
    /// ActualBeam and SingleSelect are independent int and bool entries; nothing here ties the
    /// selected beam to the single-select flag.
    /// </summary>
    public int ActualBeam
    {
      get { return base.GetProperty<int>("ActualBeam"); }
      set { base.SetProperty<int>("ActualBeam", value); }
    }
    public bool SingleSelect
    {
      get { return base.GetProperty<bool>("SingleSelect"); }
      set { base.SetProperty<bool>("SingleSelect", value); }
    }
    /// <summary>
    /// The four scale entries, LoadsPresenterSetupScale, ResultsPresenterSetupScale,
    /// CrossSectionPresenterScale1 and CrossSectionPresenterScale2, are separate doubles; none is
    /// clamped or derived from another in this class.
    /// </summary>
    public double LoadsPresenterSetupScale
    {
      get { return base.GetProperty<double>("LoadsPresenterSetupScale"); }
      set { base.SetProperty<double>("LoadsPresenterSetupScale", value); }
    }
    public double ResultsPresenterSetupScale
    {
      get { return base.GetProperty<double>("ResultsPresenterSetupScale"); }
      set { base.SetProperty<double>("ResultsPresenterSetupScale", value); }
    }
    public double CrossSectionPresenterScale1
    {
      get { return base.GetProperty<double>("CrossSectionPresenterScale1"); }
      set { base.SetProperty<double>("CrossSectionPresenterScale1", value); }
    }
    public double CrossSectionPresenterScale2
    {
      get { return base.GetProperty<double>("CrossSectionPresenterScale2"); }
      set { base.SetProperty<double>("CrossSectionPresenterScale2", value); }
    }
    /// <summary>
    /// LoadCase and LoadGroup are stored as plain ints; the wrapper does not check them against any
    /// list of cases or groups.
    /// </summary>
    public int LoadCase
    {
      get { return base.GetProperty<int>("LoadCase"); }
      set { base.SetProperty<int>("LoadCase", value); }
    }
    public int LoadGroup
    {
      get { return base.GetProperty<int>("LoadGroup"); }
      set { base.SetProperty<int>("LoadGroup", value); }
    }
    public int UserTypeOfBridge
    {
      get { return base.GetProperty<int>("UserTypeOfBridge"); }
      set { base.SetProperty<int>("UserTypeOfBridge", value); }
    }
    /// <summary>
    /// Draw3DSupport and SupportSystem are separate entries, so one can change without the other.
    /// </summary>
    public bool Draw3DSupport
    {
      get { return base.GetProperty<bool>("Draw3DSupport"); }
      set { base.SetProperty<bool>("Draw3DSupport", value); }
    }
    public SystemType SupportSystem
    {
      get { return base.GetProperty<SystemType>("SupportSystem"); }
      set { base.SetProperty<SystemType>("SupportSystem", value); }
    }
    /// <summary>
    /// Angle3DX and Angle3DY are the two keys named in myStopUndoProperties by the static
    /// constructor; keep these strings in step with that list.
    /// </summary>
    public double Angle3DX
    {
      get { return base.GetProperty<double>("Angle3DX"); }
      set { base.SetProperty<double>("Angle3DX", value); }
    }
    public double Angle3DY
    {
      get { return base.GetProperty<double>("Angle3DY"); }
      set { base.SetProperty<double>("Angle3DY", value); }
    }
 

    public ColumnProjection ColumnProjection
    {
        get { return base.GetProperty<ColumnProjection>("ColumnProjection"); }
        set { base.SetProperty<ColumnProjection>("ColumnProjection", value); }
    }

    /// <summary>
    /// ConstructionStage, LocalTimeAxis, LocalAxisConstructionStage and ConstructionStageResult are
    /// four distinct int keys; setting one does not update the others.
    /// </summary>
    public int ConstructionStage
    {
      get { return base.GetProperty<int>("ConstructionStage"); }
      set { base.SetProperty<int>("ConstructionStage", value); }
    }
    public int LocalTimeAxis
    {
      get { return base.GetProperty<int>("LocalTimeAxis"); }
      set { base.SetProperty<int>("LocalTimeAxis", value); }
    }
    public int LocalAxisConstructionStage
    {
      get { return base.GetProperty<int>("LocalAxisConstructionStage"); }
      set { base.SetProperty<int>("LocalAxisConstructionStage", value); }
    }
    public int ConstructionStageResult
    {
      get { return base.GetProperty<int>("ConstructionStageResult"); }
      set { base.SetProperty<int>("ConstructionStageResult", value); }
    }
    public ConstrStagePictType ConstrStagePictType
    {
      get { return base.GetProperty<ConstrStagePictType>("ConstrStagePictType"); }
      set { base.SetProperty<ConstrStagePictType>("ConstrStagePictType", value); }
    }
    /// <summary>
    /// The three time-axis booleans and ShowRheologicLC are each stored under their own key and do
    /// not depend on one another here.
    /// </summary>
    public bool TimeAxisLogarithm
    {
      get { return base.GetProperty<bool>("TimeAxisLogarithm"); }
      set { base.SetProperty<bool>("TimeAxisLogarithm", value); }
    }
    public bool TimeAxisLabelTime
    {
      get { return base.GetProperty<bool>("TimeAxisLabelTime"); }
      set { base.SetProperty<bool>("TimeAxisLabelTime", value); }
    }
    public bool TimeAxisLabelName
    {
      get { return base.GetProperty<bool>("TimeAxisLabelName"); }
      set { base.SetProperty<bool>("TimeAxisLabelName", value); }
    }
    public bool ShowRheologicLC
    {
      get { return base.GetProperty<bool>("ShowRheologicLC"); }
      set { base.SetProperty<bool>("ShowRheologicLC", value); }
    }


    /// <summary>
    /// TypeIntenzityReaction and TypeIntenzity have distinct types and distinct keys.
    /// </summary>
    public TypeIntenzityReaction TypeIntenzityReaction
    {
      get { return base.GetProperty<TypeIntenzityReaction>("TypeIntenzityReaction"); }
      set { base.SetProperty<TypeIntenzityReaction>("TypeIntenzityReaction", value); }
    }
    public TypeIntenzity TypeIntenzity
    {
      get { return base.GetProperty<TypeIntenzity>("TypeIntenzity"); }
      set { base.SetProperty<TypeIntenzity>("TypeIntenzity", value); }
    }
  }
}
