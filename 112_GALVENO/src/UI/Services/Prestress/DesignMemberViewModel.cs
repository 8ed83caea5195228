/*
 * Presents one prestressed design member to WPF bindings: its list of 1D members, its prestress
 * attribute (member type, stressing bed, description, tendons), derived tendon quantities,
 * validity states, nonconformities and the results held in the parent project's
 * DesignMembersResult. The constructor reads the attribute without creating it, loads the compound
 * check member, picks up the pretensioned cross-section position and builds the load-case
 * contexts. Many getters and setters go through parent.MainViewModel, so SetParent must run before
 * they are used. Changing membership through the Members setter or SelectBeams re-sorts the
 * members, reallocates tendons, rebuilds the check member, prunes check positions and raises
 * change notifications. Release detaches the event handlers and drops the model references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CI.Common;
using CI.Common.CheckMember;
using CI.Geometry;
using CI.Geometry.Drw2D.Drws;
using CI.Geometry.Drw2D.Interactive;
using CI.Geometry.Drw2D.Selection;
using CI.Geometry.Drw2D.View;
using CI.Geometry3D;
using GALVENO.Graph2D.Grid;
using GALVENO.Graph2D.Tools;
using GALVENO.Loading;
using GALVENO.Loading.DesignParameters;
using GALVENO.Loading.Wind;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Common;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Settings;
using GALVENO.Services.MemberData.Settings.ServicePoint;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Prestress;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Cracking;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Prestress.Tools;
using GALVENO.StructModelPresentation.ModelerTools;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.UI.Structural;
using SyneLin.StructModel.Libraries.ConstructionStage;
using Prism.Commands;
using Unity;
using IDesignMember = CI.Common.CheckMember.IDesignMember;
using PropretyId = GALVENO.Services.Concrete.ServicePoint.Settings.PropretyId;
using NumFormTemp = GALVENO.UI.Services.Prestress.Properties.Resources;
using ResultConcrete = GALVENO.Concrete.Calculations.ResultConcrete;
using ResultOneMemberData = GALVENO.Concrete.Calculations.ResultOneMemberData;
using CrackWidthResult = GALVENO.Concrete.Calculations.ResultData.CrackWidthResult;
using GALVENO.StructModel.Structure.Prestress;

namespace GALVENO.UI.Services.Prestress
{
  using Results = GALVENO.Results;
  /// <summary>
  /// Every property notification this class raises is also passed to the wrapped design member by
  /// DesignMemberPropertyChanged, and a notification with a null name commits the structural model
  /// first.
  /// </summary>
  public class DesignMemberViewModel : NotifyPropertyChangedImpl
  {
    /// <summary>
    /// The wrapped member. Release sets it to null, and most members below dereference it without a
    /// check.
    /// </summary>
    private IDesignMember designMember;
    /// <summary>
    /// Cached compound check member. The CheckMember getter fetches it again whenever it is null,
    /// and RefreshCheckMember replaces it after membership changes.
    /// </summary>
    private ICompoundCheckMember1D checkMember;
    /// <summary>
    /// May stay null until CheckPrestressedAtributeData creates it. Many getters call that method
    /// first, so reading them can create the attribute.
    /// </summary>
    private IPrestressedAttribute prestressedAttribute;
    /// <summary>
    /// Created lazily by the CheckPositions getter and pruned by ValidateCheckPositions when the
    /// members change.
    /// </summary>
    private CheckPositionsViewModel checkPositions;
    private IStructuralModel structuralModel;
    private IModeler modeler;
    private Window mainWindow;
    private IUnityContainer container;
    /// <summary>
    /// Null until SetParent runs. MemberResult, the member type setter, SetStressingBed and the
    /// validity checks all reach the project through it.
    /// </summary>
    private DesignMembersViewModel parent;
    private CssViewModel actualCss;
    /// <summary>
    /// Built only in RefreshCheckMember, and only when the check member has a validator. Otherwise
    /// it keeps its previous value.
    /// </summary>
    private DesignMemberCheckMemberMapper designMemberCheckMemberMapper;
    /// <summary>
    /// A null value means the member is not in load-case context mode; IsLoadCaseContext tests
    /// exactly this.
    /// </summary>
    private IList<DesignMemberLoadCaseContextVM> prestressedLoadCasesContext;
    /// <summary>
    /// Selected load-case context. ActualLoadCasePartContext is expected to be one of its Contexts,
    /// and the part setter re-synchronises it when not.
    /// </summary>
    private DesignMemberLoadCaseContextVM actualLoadCaseContext;
    private DesignMemberLoadCasePartContextVM actualLoadCasePartContext;
    private double positionOfCss;
    /// <summary>
    /// These default to 0 and relative, and are overwritten from the first pretensioned tendon
    /// group's source geometry when one exists.
    /// </summary>
    private bool relativePositionOfCss;
    /// <summary>
    /// True while the stored result still has to be cleared. It is cleared once the result becomes
    /// reachable, which requires a parent.
    /// </summary>
    private bool cleanResult;

    public DesignMemberViewModel(IStructuralModel structuralModel, IUnityContainer container,
      IDesignMember designMember, IModeler modeler, Window window, double cssPosition = 0)
    {
      // The parent is attached later through SetParent, so nothing in this constructor can reach
      // the project.
      this.parent = null;
      this.structuralModel = structuralModel;
      this.designMember = designMember;
      // The final false reads the attribute without creating it. CheckPrestressedAtributeData
      // passes true when it needs to create one.
      this.prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(structuralModel, this.designMember, false);
      this.modeler = modeler;
      this.container = container;
      this.mainWindow = window;
      this.SelectBeamsCommand = new DelegateCommand<object>(ExecuteSelectBeamsCommand);
      // The view model listens to its own notifications in order to forward them to the design
      // member. Release removes this handler.
      this.PropertyChanged += DesignMemberPropertyChanged;
      // The CSS view model receives the constructor's cssPosition. The positionOfCss field set
      // below is a separate value taken from the tendon geometry.
      this.actualCss = new CssViewModel(this, cssPosition);
      this.positionOfCss = 0;
      this.relativePositionOfCss = true;
      // The check member must be loaded before any result or check-position logic that reads
      // CheckMember.
      this.RefreshCheckMember();
      if (this.prestressedAttribute != null)
      {
        // Only the first pretensioned group is consulted. Further groups do not affect
        // positionOfCss or relativePositionOfCss.
        var pretensioning = this.prestressedAttribute.Tendons.FirstOrDefault(t => t is IPretensionedTendonGroup);
        if (pretensioning != null)
        {
          var pretGeom = pretensioning.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupBase;
          if (pretGeom != null)
          {
            this.positionOfCss = pretGeom.PositionOfCss;
            this.relativePositionOfCss = pretGeom.RelativePositionOfCss;
          }
        }
      }

      // While parent is still null, MemberResult returns null, so this path sets cleanResult and
      // SetParent does the clearing once a parent is attached.
      var designMemberResult = this.MemberResult;
      if (designMemberResult != null)
      {
        designMemberResult.Clear();
        this.cleanResult = false;
      }
      else
      {
        this.cleanResult = true;
      }

      // Starts from a state with no context. RebuildLoadCaseContext resets the same fields, and
      // notify is false because nothing is bound yet.
      this.prestressedLoadCasesContext = null;
      this.actualLoadCaseContext = null;
      this.actualLoadCasePartContext = null;
      this.RebuildLoadCaseContext(null, null, false);
    }
    #region data

    /// <summary>
    /// Only acts when no attribute exists. It then creates one, gives it the project's preferred
    /// member type (which needs parent), and aligns its construction stages with the model's
    /// stages. For each model stage ordered by Time, an existing design stage has stale
    /// combinations pruned, and a missing one is created holding all of the stage's combinations.
    /// Design stages whose model stage no longer exists are removed at the end. Example: the
    /// attribute holds stages for S1 and S3, and the model has S1 and S2. S1 is pruned, S2 is
    /// created, and S3 is removed, followed by one Modify on the attribute.
    /// </summary>
    public void CheckPrestressedAtributeData()
    {
      if (this.prestressedAttribute == null)
      {
        this.prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(this.structuralModel, this.designMember, true);

        this.prestressedAttribute.MemberType = parent.MainViewModel.Project.PreferedPretensionedMemberType;

        var stContainer = this.structuralModel.ContainerStorage.GetContainer<IConstructionStage>();
        var lcContainer = this.structuralModel.ContainerStorage.GetContainer<ILoadCase>();
        var comContainer = this.structuralModel.ContainerStorage.GetContainer<ICombiInput>();

        // Snapshot of the stages the attribute already holds. Each one matched to a model stage is
        // taken out, so what remains afterwards has no model stage.
        var oldList = prestressedAttribute.ConstructionStages.ToList   ();

        // Ordering by Time means new design stages are appended in chronological order.
        foreach (var stage in stContainer.GetElements().Values.OrderBy(st => st.Time))
        {
          var designStage = prestressedAttribute.ConstructionStages.FirstOrDefault(st => st.Stage == stage);
          if (designStage != null)
          {
              oldList.Remove(designStage);

              bool changed = false;

              // The loop runs over a copy because combinations are removed and inserted in the
              // live list inside it.
              var val = designStage.Combinations.ToList();
              foreach (var combi in val)
              {
                  ICombiInput combinStage;
                  // Combinations are matched by Id in the model's combination container. An Id
                  // that is no longer there is dropped in the else branch below.
                  if (comContainer.GetElements().TryGetValue(combi.Id, out combinStage))
                  {
                      // The combination still exists in the model but its stage no longer lists
                      // it, so it is taken out of the design stage.
                      if (!designStage.Stage.Combinations.Contains(combinStage))
                      {
                          designStage.Combinations.Remove(combi);
                          changed = true;
                      }
                      else if (combi != combinStage)
                      {   
                          // The index is taken from the model stage's list, not the design
                          // stage's, so the replacement lands where the stage itself orders it.
                          int i = stage.Combinations.IndexOf(combinStage);
                          designStage.Combinations.Remove(combi);
                          designStage.Combinations.Insert(i, combinStage);
                          changed = true;
                      }
                  }
                  else
                  {
                      designStage.Combinations.Remove(combi);
                      changed = true;
                  }
              }

              // Modify is called only when something actually changed, so untouched stages are not
              // marked dirty.
              if (changed)
              {
                  designStage.Modify();
              }

              // An existing design stage is never re-created, so the creation code below runs only
              // for model stages without one.
              continue;
          }

          designStage = this.structuralModel.CheckStructMemberFactory.CreateDesignMemberConstructionStage(stage);
          this.prestressedAttribute.ConstructionStages.Add(designStage);

          // A new design stage starts with every combination of its model stage, in the stage's
          // own order.
          foreach (var combination in stage.Combinations)
          {
            designStage.Combinations.Add(combination);
          }

          designStage.Modify();
        }

          // Removes design stages whose construction stage has disappeared from the model, with a
          // single Modify for all of them.
          if (oldList.Any())
          {
              foreach (var item in oldList)
              {
                  this.prestressedAttribute.ConstructionStages.Remove(item);
              }
              this.prestressedAttribute.Modify();
          }

        // Gives a freshly created attribute a default stressing bed. This goes through parent as
        // well.
        this.SetStressingBed();
      }
    }

    /// <summary>
    /// Subscribed in SetParent. The construction-stage validity feeds both Nonconformity and
    /// IsValidForCheck, so Info and IsValid are raised again.
    /// </summary>
    private void ConstrStagesViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (e != null && e.PropertyName == "IsValid")
      {
        this.OnPropertyChanged("Info");
        this.OnPropertyChanged("IsValid");
      }
    }

    /// <summary>
    /// False when any link from parent to the modeler is missing. During construction parent is
    /// null, so the first context build sees false. True only when the modeler reports
    /// MembersSelectionByName.
    /// </summary>
    private bool SelectionByNames
    {
      get
      {
        if (this.parent == null)
        {
          return false;
        }

        if (this.parent.MainViewModel == null)
        {
          return false;
        }

        if (this.parent.MainViewModel.Project == null)
        {
          return false;
        }

        if (this.parent.MainViewModel.Project.Modeler == null)
        {
          return false;
        }

        return this.parent.MainViewModel.Project.Modeler.GetFunctionality().Contains(TDFunction.MembersSelectionByName);
      }
    }

    #endregion data

    #region properties

    /// <summary>
    /// Bound to the member-picking action; it runs SelectBeams and ignores its argument.
    /// </summary>
    public DelegateCommand<object> SelectBeamsCommand { get; set; }

    public IDesignMember DesignMember
    {
      get
      {
        return this.designMember;
      }

      set
      {
        if (this.designMember != value)
        {
          this.designMember = value;
          // The setter reads the attribute without creating it; CheckPrestressedAtributeData then
          // creates and syncs it when missing, so a newly assigned member always gets prestress data.
          this.prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(this.structuralModel, this.designMember, false);
          this.CheckPrestressedAtributeData();
          this.OnPropertyChanged("DesignMember");
          this.OnPropertyChanged("PrestressedAttribute");
        }
      }
    }

    /// <summary>
    /// The getter retries RefreshCheckMember on every read for as long as no check member can be
    /// found for the design member.
    /// </summary>
    public ICompoundCheckMember1D CheckMember
    {
      get
      {
        if (this.checkMember == null)
        {
          RefreshCheckMember();
        }

        return this.checkMember;
      }
    }

    /// <summary>
    /// Triggers RefreshCheckMember when the mapper has not been built, but stays null if the check
    /// member has no validator.
    /// </summary>
    public DesignMemberCheckMemberMapper DesignMemberCheckMemberMapper
    {
      get
      {
        if (this.designMemberCheckMemberMapper == null)
        {
          RefreshCheckMember();
        }

        return this.designMemberCheckMemberMapper;
      }
    }

    public IPrestressedAttribute PrestressedAttribute
    {
      get
      {
        return prestressedAttribute;
      }
    }

    /// <summary>
    /// Read through CheckMember, so it may trigger a refresh of the check member; null when no
    /// check member exists.
    /// </summary>
    public IConcreteMemberData ConcreteMemberData
    {
      get
      {
        ICompoundCheckMember1D checkMember = CheckMember;
        if (checkMember != null)
        {
          return checkMember.GetAttribute<IConcreteMemberData>();
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// One-based position of this item in the parent collection, or -1 when no parent is attached.
    /// Example: IndexOf returning 0 gives 1.
    /// </summary>
    public int Index
    {
      get
      {
        if (this.parent == null)
        {
          return -1;
        }

        return this.parent.IndexOf(this) + 1;
      }
    }

    public CssViewModel ActualCss
    {
      get
      {
        return this.actualCss;
      }
    }

    /// <summary>
    /// Sum of the geometric lengths of all members of the design member; 0 when there is no design
    /// member.
    /// </summary>
    public double Length
    {
      get
      {
        double length = 0;
        if (this.DesignMember != null)
        {
          foreach (IMember1D member in this.DesignMember.Members)
          {
            length += GeomOperation.GetLength(member.Geometry);
          }
        }

        return length;
      }
    }

    /// <summary>
    /// Each tendon contributes the total length of its final polylines. For a pretensioned group
    /// that length is multiplied by the number of tendons in the group. Example: a group whose
    /// final geometry is 12 long and which holds 4 tendons adds 48.
    /// </summary>
    public double AllTendonsLength
    {
      get
      {
        if (this.prestressedAttribute == null)
        {
          return 0;
        }

        if (this.prestressedAttribute.Tendons != null)
        {
          double length = 0;
          foreach (var tendon in this.prestressedAttribute.Tendons)
          {
            double l = 0;
            foreach (var polyLine in tendon.Geometry.FinalGeometry)
            {
              l += GeomOperation.GetLength(polyLine);
            }

            // A group is stored with one geometry shared by all of its tendons, which is why the
            // length is multiplied rather than summed per tendon.
            if (tendon is IPretensionedTendonGroup)
            {
              l *= ((IPretensionedTendonGroup)tendon).Tendons.Count();
            }

            length += l;
          }

          return length;
        }
        else
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// Uses the same length as AllTendonsLength and multiplies it by the material's Area,
    /// NumberOfStrand and UnitMass. Example: area 1.5e-4, 2 strands, length 48 and unit mass 7850
    /// give 113.04. Tendons without a material add nothing.
    /// </summary>
    public double AllTendonsWeight
    {
      get
      {
        if (this.prestressedAttribute == null)
        {
          return 0;
        }

        double weight = 0;
        if (this.prestressedAttribute.Tendons != null)
        {
          foreach (var tendon in this.prestressedAttribute.Tendons)
          {
            double l = 0;
            foreach (var polyLine in tendon.Geometry.FinalGeometry)
            {
              l += GeomOperation.GetLength(polyLine);
            }

            if (tendon is IPretensionedTendonGroup)
            {
              l *= ((IPretensionedTendonGroup)tendon).Tendons.Count();
            }

            if (tendon.Material != null)
            {
              weight += tendon.Material.Area * tendon.NumberOfStrand * l * tendon.Material.UnitMass;
            }
          }
        }

        return weight;
      }
    }

    /// <summary>
    /// Divides AllTendonsWeight by the concrete volume of the member's elements. Each element adds
    /// the mean of its begin and end cross-section areas times its straight segment length.
    /// Example: areas 0.3 and 0.5 over length 10 give a volume of 4, and a weight of 113.04 gives
    /// 28.26. Elements lacking either cross-section are skipped, and a volume not above zero
    /// (tolerance 1e-5) returns 0.
    /// </summary>
    public double AllTendonsWeightPerMass
    {
      get
      {
        double concreteVolume = 0;
        if (this.designMember.Members != null)
        {
          foreach (var member in this.designMember.Members)
          {
            foreach (IElement1D member1D in ((IMember1D)member).Elements1D)
            {
              if (member1D.CrossSectionBegin != null && member1D.CrossSectionEnd != null)
              {
                double averageArea = (member1D.CrossSectionBegin.CssCharact.A + member1D.CrossSectionEnd.CssCharact.A) / 2;
                double length = GeomOperation.Distance(member1D.LineSegment.StartPoint, member1D.LineSegment.EndPoint);
                concreteVolume += averageArea * length;
              }
            }
          }
        }

        if (!concreteVolume.IsGreater(0, 1e-5))
        {
          return 0;
        }

        return this.AllTendonsWeight / concreteVolume;
      }
    }

    /// <summary>
    /// Shows the members as names or as an ID string, whichever SelectionByNames selects, so the
    /// text has the same form the setter parses.
    /// </summary>
    public string Members
    {
      get
      {
        if (this.designMember.Members == null)
        {
          return string.Empty;
        }

        if (this.designMember.Members.Any())
        {
          if (this.SelectionByNames)
          {
            return ParseHelper.CreateNamesString(this.designMember.Members.Select(item => item.Name).ToList());
          }
          else
          {
            return ParseHelper.UnParseID(this.designMember.Members.Select((CI.DataModel.IModelItem item) => item.Id).ToList());
          }
        }
        else
        {
          return string.Empty;
        }
      }

      // Parses the text into members and rejects the change with a warning when the text is badly
      // formatted, when IDs are missing, when the members do not sort into one chain (SortBeam
      // must return 1) or when they belong to another design member. An unchanged member set
      // returns at once. On success the sorted list replaces the old one, tendons and the check
      // member are rebuilt, and check positions outside the new length are removed. Example: an
      // empty string matches no members. When members existed before, that passes every check and
      // clears them.
      set
      {
        // Validity is taken before the change so SetDirtyViews runs only when the change flips it.
        var isValid = PrestressedDesignMemberTools.IsValidDesignMember(this.structuralModel, this.designMember);
        bool correct = true;
        IList<IMember1D> beams = new List<IMember1D>();
        string memberNotify = string.Empty;

        var rigidLinks = this.structuralModel.ContainerStorage.GetContainer<IRigidLink>();

        if (this.SelectionByNames)
        {
          var list = ParseHelper.ParseMembersAsString(value);
          var allMembers = this.structuralModel.ContainerStorage.GetContainer<IMember1D>().Where(m => list.Contains(m.Name))
            .ToList();
          var allMembersId = allMembers.Select(m => m.Id).ToList();

          // Comparison ignores order, so reordering the same members in the text does nothing.
          if (this.IsEqualMembers(allMembers, this.designMember.Members.OfType<IMember1D>().ToList()))
          {
            return;
          }

          if (!this.CheckBeams(allMembersId, allMembers))
          {
            return;
          }

          if (allMembers.Any())
          {
            // SortBeam fills beams with the members in the order that is then written to the
            // design member, taking rigid links into account.
            correct = this.CheckNotNullCrossSection(allMembers) && BeamDecomposition.SortBeam(allMembers, true, true, ref beams, rigidLinks) == 1;
            if (correct)
            {
              // A member may belong to only one design member; this is checked against the other
              // design members in the container storage.
              correct = PrestressedDesignMemberTools.IsDesignMembersUnique(this.designMember, allMembers, this.structuralModel.ContainerStorage);
              if (!correct)
              {
                memberNotify = NumFormTemp.MembersThereAreInMoreBeamsFailure;
              }
            }
            else
            {
              memberNotify = NumFormTemp.SelectMembersFailure;
            }
          }
        }
        else
        {
          // ParseID reports bad input through the correct flag. In that case a format warning is
          // shown and nothing else happens.
          var list = ParseHelper.ParseID(value, ref correct);
          if (!correct)
          {
            MessageBox.Show(NumFormTemp.BadFormatOfID, NumFormTemp.SelectMembers, MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
          }

          var allMembers = this.structuralModel.ContainerStorage.GetContainer<IMember1D>().Where(m => list.Contains(m.Id))
           .ToList();

          if (this.IsEqualMembers(allMembers, this.designMember.Members.OfType<IMember1D>().ToList()))
          {
            return;
          }

          // Reports IDs from the text that match no model member and aborts before anything is
          // changed.
          if (!this.CheckBeams(list, allMembers))
          {
            return;
          }

          if (allMembers.Any())
          {
            correct = this.CheckNotNullCrossSection(allMembers) && BeamDecomposition.SortBeam(allMembers, true, true, ref beams, rigidLinks) == 1;
            if (correct)
            {
              correct = PrestressedDesignMemberTools.IsDesignMembersUnique(this.designMember, allMembers, this.structuralModel.ContainerStorage);
              if (!correct)
              {
                memberNotify = NumFormTemp.MembersThereAreInMoreBeamsFailure;
              }
            }
            else
            {
              memberNotify = NumFormTemp.SelectMembersFailure;
            }
          }
        }

        // When the main view model's member check fails, only a warning is shown. The membership
        // stays as it was, but the check-position validation and notifications below still run.
        if (correct)
        {
          if (!this.CheckRFEMDemo(beams))
          {
            MessageBox.Show(NumFormTemp.SelectMembersDemoFailure, NumFormTemp.SelectMembers, MessageBoxButton.OK, MessageBoxImage.Warning); 
          }
          else
          {
            // Clears the list and then exchanges it with the sorted beams, so the stored order
            // follows SortBeam's chain.
            this.designMember.Members.Clear();
            this.designMember.Exchange(beams.OfType<CI.DataModel.IModelItem>().ToList(), this.structuralModel.ContainerStorage, false);

            this.structuralModel.ModelChanges.NotifyItemChange(this.designMember);

            if (this.prestressedAttribute != null)
            {
              // Each tendon is reallocated to the new members. In context mode it uses the stage
              // context of the first part whose load case is the tendon's and which shares a
              // member with its current allocation; otherwise null is passed.
              foreach (var tnd in this.prestressedAttribute.Tendons)
              {
                DesignMemberLoadCasePartContextVM designPart = null;
                if (this.IsLoadCaseContext)
                {
                  bool found = false;
                  foreach (var lc in PrestressedLoadCasesContext)
                  {
                    if (lc.PosttensionedLC == tnd.LoadCase || lc.PretensionedLC == tnd.LoadCase)
                    {
                      foreach (var part in lc.Contexts)
                      {
                        if (part.Members.Any(m => (tnd as ITendonSolverData).Allocation.Contains(m)))
                        {
                          designPart = part;
                          found = true;
                          break;
                        }
                      }
                    }

                    if (found)
                    {
                      break;
                    }
                  }
                }

                TendonOperation.UpdateAllocation(tnd, this.designMember, designPart != null ? designPart.StageContext : null);
                tnd.Modify();
              }
            }

            // The compound check member is emptied, loses its leading member and zones, and gets
            // the design member again. RefreshCheckMember then rebuilds the cached member and the
            // mapper from it.
            ICompoundCheckMember1D cM = this.CheckMember;
            if (cM != null)
            {
              cM.RemoveAllMembers();
              cM.Validator.LeadingMember = null;
              cM.AddMember(this.designMember, this.structuralModel.ContainerStorage);
              cM.Zones.Clear();
              cM.Modify();
              this.RefreshCheckMember();
            }
          }

          // Must run after the members change because it rebinds or drops check positions by the
          // new member set and length.
          this.ValidateCheckPositions();

          this.designMember.Modify();

          this.OnPropertyChanged("Members");
          this.OnPropertyChanged("MembersName");
          this.OnPropertyChanged("StressingBed");
          this.OnPropertyChanged("DeleteResults");
          this.OnPropertyChanged("Info");
          this.OnPropertyChanged("IsValid");
          // The CSS position limits depend on the new length.
          this.actualCss.SetLimits();
          // Members released by this change can make other, previously clashing design members
          // valid, so they are re-notified.
          this.ValidateRestOfDesignMember();

          if (isValid != PrestressedDesignMemberTools.IsValidDesignMember(this.structuralModel, this.designMember))
          {
            this.parent.MainViewModel.SetDirtyViews(true);
          }
            
          // Highlights the new member set in the modeler so the view matches the text.
          this.SelectInModeler();
        }
        else
        {
          // memberNotify is set by the sorting or uniqueness branch that cleared correct.
          MessageBox.Show(memberNotify, NumFormTemp.SelectMembers, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
      }
    }

    /// <summary>
    /// Reads each member's Name property by reflection on its runtime type, falling back to Id, and
    /// joins the values with ", ". Example: B1 and B2 give "B1, B2" after the trailing separator is
    /// trimmed.
    /// </summary>
    public string MembersName
    {
      get
      {
        StringBuilder stb = new StringBuilder();
        if (this.designMember.Members != null)
        {
          foreach (var member in this.designMember.Members)
          {
            var name = member.GetType().GetProperty("Name");
            if (name == null)
            {
              name = member.GetType().GetProperty("Id");
            }

            if (name != null)
            {
              stb.AppendFormat("{0}, ", name.GetValue(member, null).ToString());
            }
          }
        }

        return stb.ToString().TrimEnd(new char[] { ',', ' ' });
      }
    }

    /// <summary>
    /// Returns an empty string when the view model has been released or has no member.
    /// </summary>
    public string Name
    {
      get
      {
        if (this.designMember == null)
        {
          return string.Empty;
        }
        else
        {
          return this.designMember.Name;
        }
      }
      // The setter marks the design member modified so the rename is stored with the model.
      set
      {
        if (this.designMember == null)
        {
          return;
        }

        this.designMember.Name = value;
        this.designMember.Modify();
        this.OnPropertyChanged("Name");
      }
    }

    /// <summary>
    /// Reading the getter runs CheckPrestressedAtributeData, so it can create the attribute (which
    /// needs parent).
    /// </summary>
    public string Description
    {
      get
      {
        this.CheckPrestressedAtributeData();
        if (this.prestressedAttribute == null)
        {
          return string.Empty;
        }

        return this.prestressedAttribute.Description;
      }

      set
      {
        if (this.prestressedAttribute == null)
        {
          return;
        }

        this.prestressedAttribute.Description = value;
        this.prestressedAttribute.Modify();
        this.OnPropertyChanged("Description");
      }
    }

    /// <summary>
    /// All load cases flagged as permanent prestressing, taken from the model's load-case container
    /// on each read.
    /// </summary>
    public IEnumerable LCPs
    {
      get { return this.structuralModel.ContainerStorage.GetContainer<ILoadCase>().GetElements().Values.Where(lcp => lcp.IsPermanentPrestressing); }
    }

    /// <summary>
    /// Tendon names joined with ", "; empty when there is no attribute or no tendons.
    /// </summary>
    public string TendonsName
    {
      get
      {
        var name = string.Empty;
        if (this.prestressedAttribute != null)
        {
          foreach (var tendon in this.prestressedAttribute.Tendons)
          {
            if (!string.IsNullOrEmpty(name))
            {
              name += ", ";
            }

            name += tendon.Name;
          }
        }

        return name;
      }
    }

    /// <summary>
    /// Created on first access for this structural model and modeler. The setter replaces it
    /// without any notification.
    /// </summary>
    public CheckPositionsViewModel CheckPositions
    {
      get
      {
        if (this.checkPositions == null)
        {
          this.checkPositions = CheckPositionsViewModel.CreateInstance(this.structuralModel, this, this.modeler);
        }

        return this.checkPositions;
      }

      set
      {
        this.checkPositions = value;
      }
    }

    /// <summary>
    /// Reads and writes the report print flag on the attribute. The getter may create the attribute
    /// first.
    /// </summary>
    public bool Print
    {
      get
      {
        this.CheckPrestressedAtributeData();
        if (this.prestressedAttribute == null)
        {
          return false;
        }

        return this.prestressedAttribute.ReportSetting.Print;
      }

      set
      {
        if (this.prestressedAttribute != null)
        {
          this.prestressedAttribute.ReportSetting.Print = value;
          this.OnPropertyChanged("Print");
        }
      }
    }

    /// <summary>
    /// Returns 0 unless the result chain (member result, its Result, and the overall result below
    /// it) is complete.
    /// </summary>
    public double CheckValue
    {
      get 
      {
        var memberResult = this.MemberResult;
        if (memberResult != null && memberResult.Result != null && memberResult.Result.Result != null)
        {
          return memberResult.Result.Result.CheckValue;
        }
        else
        {
          return 0;
        }
      }
    }

    /// <summary>
    /// Indexes the project's DesignMembersResult by the design member. It needs parent and
    /// MainViewModel and returns null without them.
    /// </summary>
    public DesignMemberResult MemberResult
    {
      get
      {
        if (this.parent != null && this.parent.MainViewModel != null)
        {
          return this.parent.MainViewModel.Project.DesignMembersResult[this.designMember];
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Undefined when no complete result exists, which is also the state after results are cleared.
    /// </summary>
    public Results.Checks.CheckResult Result
    {
      get
      {
        var memberResult = this.MemberResult;
        if (memberResult != null && memberResult.Result != null && memberResult.Result.Result != null)
        {
          return memberResult.Result.Result.Result;
        }
        else
        {
          return Results.Checks.CheckResult.Undefined;
        }
      }
    }

    /// <summary>
    /// The overall result is treated as a ResOverallCheck and its OverallList is exposed; null
    /// without a complete result.
    /// </summary>
    public IEnumerable CheckResults
    {
      get
      {
        var memberResult = this.MemberResult;
        if (memberResult != null && memberResult.Result != null && memberResult.Result.Result != null)
        {
          return (memberResult.Result.Result as GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck).OverallList;
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Maps the import nonconformity severity: Ok gives Ok, Minor gives Notification, Significant
    /// or Important give Failed, and any other value gives Ok. Undefined is returned when there is
    /// no nonconformity list.
    /// </summary>
    public Results.Checks.CheckResult ImportStatus
    {
      get
      {
        var memberResult = this.MemberResult;
        if (memberResult != null && memberResult.Result != null && memberResult.Result.NonConformities != null && memberResult.Result.NonConformities.NonConformity != null)
        {
            switch (memberResult.Result.NonConformities.ExtremeSeveriry)
            {
                case NonConformitySeverity.Ok:
                    return Results.Checks.CheckResult.Ok;
                case NonConformitySeverity.Minor:
                    return Results.Checks.CheckResult.Notification;
                case NonConformitySeverity.Significant:
                case NonConformitySeverity.Important:
                    return Results.Checks.CheckResult.Failed;
                default:
                    return Results.Checks.CheckResult.Ok;
            }
        }
        else
        {
            return Results.Checks.CheckResult.Undefined;
        }
      }
    }

    /// <summary>
    /// The raw nonconformity list, or null when no result or nonconformity container exists.
    /// </summary>
    public IList<INonConformityIssue> ImportIssues
    {
      get
      {
        var memberResult = this.MemberResult;
        if (memberResult != null && memberResult.Result != null && memberResult.Result.NonConformities != null)
        {
          return memberResult.Result.NonConformities.NonConformity;
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Resources.Ok when there are no nonconformities; otherwise their descriptions joined with ",
    /// ". Example: two issues give "A, B".
    /// </summary>
    public string Info
    {
      get
      {
        var nonConformities = this.Nonconformity;
        if (nonConformities == null || !nonConformities.Any())
        {
          return Resources.Ok;
        }

        string res = string.Empty;
        foreach (var nonConformity in nonConformities)
        {
          if (!string.IsNullOrEmpty(res))
          {
            res += ", ";
          }

          res += nonConformity.Description;
        }

        return res;
      }
    }

    /// <summary>
    /// NonConformities of the design member.
    /// </summary>
    public IEnumerable<DesignMemberNonconformity> Nonconformity
    {
      // A new list is built on every read. Disconnected members add a Significant item, and the
      // pretensioned checks are skipped for a posttensioned member. The non-concrete and
      // construction-stage checks come last, and the stage check needs parent.
      get
      {
        List<DesignMemberNonconformity> nonConformities = new List<DesignMemberNonconformity>();
        if (this.designMember != null)
        {
          if (!PrestressedDesignMemberTools.IsValidDesignMember(this.structuralModel, this.designMember))
          {
            nonConformities.Add(new DesignMemberNonconformity(TypeDesignMemberNonconformity.Calculation, NonConformitySeverity.Significant, NumFormTemp.NotConnectedMembers));
          }

          if (this.MemberType != PretensionedMemberType.Posttensioned)
          {
            if (this.IsLoadCaseContext)
            {
              // Index 0 tracks the straight-beam message, 1 the simple-support message and 2 the
              // single-concrete message. Each message is added once even when several parts fail.
              bool[] errAdded = new bool[3];
              foreach (var loadCase in prestressedLoadCasesContext)
              {
                if (loadCase.IsPretensionedLC && loadCase.Contexts.Any())
                {
                  // All parts of one load case are checked against the stage of its first part.
                  var stage = loadCase.Contexts.First().Stage;
                  foreach (var part in loadCase.Contexts)
                  {
                    bool isStraight, isSimpleSupport;
                    if (!BeamDecomposition.IsValidPretensioned(part.Members, this.structuralModel, stage, PrestressedDesignMemberTools.IsWsBeam(this.structuralModel), out isStraight, out isSimpleSupport))
                    {
                      if (!isStraight)
                      {
                        if (!errAdded[0])
                        {
                          nonConformities.Add(new DesignMemberNonconformity(TypeDesignMemberNonconformity.Pretensioned, NonConformitySeverity.Minor, NumFormTemp.NotStraightBeam));
                          errAdded[0] = true;
                        }
                      }

                      if (!isSimpleSupport)
                      {
                        if (!errAdded[1])
                        {
                          nonConformities.Add(new DesignMemberNonconformity(TypeDesignMemberNonconformity.Pretensioned, NonConformitySeverity.Minor, NumFormTemp.NotSimpleSupportedBeam));
                          errAdded[1] = true;
                        }
                      }
                    }

                    // Only cross-section components whose Phase is 0 or 1 are collected.
                    var materials = GetAllMaterialOnMembers(new List<int>() { 0, 1 }, part.Members);
                    bool isOneConrete = false;
                    // The part must use exactly one distinct material, and that material must be
                    // concrete. Two concrete grades also fail.
                    if (materials.Count() == 1 && materials.First() is IMatConcrete)
                    {
                      isOneConrete = true;
                    }

                    if (!isOneConrete)
                    {
                      if (!errAdded[2])
                      {
                        nonConformities.Add(new DesignMemberNonconformity(TypeDesignMemberNonconformity.Pretensioned, NonConformitySeverity.Minor, NumFormTemp.NotMadeOfOneConcreteMaterial));
                        errAdded[2] = true;
                      }
                    }
                  }
                }
              }
            }
            else
            {
              bool isStraight, isSimpleSupport;
              bool allIsOk;
              // Without contexts, a staged structure is checked in the stage that holds the
              // project's pretensioned load case; otherwise the stage stays null.
              var isStaged = StructuralModelTools.ConstructionStageTools.IsStructureStaged(this.structuralModel, out allIsOk);
              IConstructionStage prestressedLCStage = null;
              if (isStaged)
              {
                if (this.parent != null && this.parent.MainViewModel != null && this.parent.MainViewModel.Project != null)
                {
                  var prestressedLC = this.parent.MainViewModel.Project.LcpPretensioned;
                  if (prestressedLC != null)
                  {
                    prestressedLCStage = this.structuralModel.ContainerStorage.GetContainer<IConstructionStage>().GetElements().Values.FirstOrDefault(
                      st => st.LoadCases.Contains(prestressedLC));
                  }
                }
              }

              if (!BeamDecomposition.IsValidPretensioned(this.designMember.Members.OfType<IMember1D>(), this.structuralModel, prestressedLCStage, PrestressedDesignMemberTools.IsWsBeam(this.structuralModel), out isStraight, out isSimpleSupport))
              {
                if (!isStraight)
                {
                  nonConformities.Add(new DesignMemberNonconformity(TypeDesignMemberNonconformity.Pretensioned, NonConformitySeverity.Minor, NumFormTemp.NotStraightBeam));
                }

                if (!isSimpleSupport)
                {
                  nonConformities.Add(new DesignMemberNonconformity(TypeDesignMemberNonconformity.Pretensioned, NonConformitySeverity.Minor, NumFormTemp.NotSimpleSupportedBeam));
                }
              }

              bool oneConcrete = false;
              var materials = this.GetAllMaterialOnDesignMember(new List<int>() { 0, 1 });
              if (materials.Count() == 1 && materials.First() is IMatConcrete)
              {
                oneConcrete = true;
              }

              if (!oneConcrete)
              {
                nonConformities.Add(new DesignMemberNonconformity(TypeDesignMemberNonconformity.Pretensioned, NonConformitySeverity.Minor, NumFormTemp.NotMadeOfOneConcreteMaterial));
              }
            }
          }

          // Unlike the checks above, this applies to every member type.
          if (!BeamDecomposition.IsBeamFromMaterial(this.designMember.Members.OfType<IMember1D>(), typeof(IMatConcrete)))
          {
            nonConformities.Add(new DesignMemberNonconformity(TypeDesignMemberNonconformity.Check, NonConformitySeverity.Minor, NumFormTemp.NotMadeOfConcrete));
          }

          if (!this.parent.MainViewModel.ConstrStagesViewModel.IsValid)
          {
            nonConformities.Add(new DesignMemberNonconformity(TypeDesignMemberNonconformity.Check, NonConformitySeverity.Minor, this.parent.MainViewModel.ConstrStagesViewModel.Message));
          }
        }

        return nonConformities;
      }
    }

    /// <summary>
    /// The getter may create the attribute first.
    /// </summary>
    public bool AxesRotation
    {
      get
      {
        this.CheckPrestressedAtributeData();
        if (this.prestressedAttribute == null)
        {
          return false;
        }

        return this.prestressedAttribute.AxesRotation;
      }

      // Changing the axes rotation rebuilds every tendon's reference curve on the design member
      // and invalidates results, hence DeleteResults and Info.
      set
      {
        if (this.prestressedAttribute == null)
        {
          return;
        }

        if (this.prestressedAttribute.AxesRotation != value)
        {
          this.prestressedAttribute.AxesRotation = value;
          foreach (var tnd in this.prestressedAttribute.Tendons)
          {
            TendonOperation.UpdateReferenceCurve(tnd, this.designMember);
            tnd.Modify();
          }

          this.designMember.Modify();

          this.OnPropertyChanged("AxesRotation");
          this.OnPropertyChanged("DeleteResults");
          this.OnPropertyChanged("Info");
        }
      }
    }



    /// <summary>
    /// Stressing Bed
    /// </summary>
    public IStressingBed StressingBed
    {
      // The getter may create the attribute. SetStressingBed relies on this getter to see whether
      // a bed is already set.
      get
      {
        this.CheckPrestressedAtributeData();
        if (this.prestressedAttribute == null)
        {
          return null;
        }

        return this.prestressedAttribute.StressingBed;
      }

      // The setter only stores the new bed and notifies; it does not call Modify on the attribute.
      set
      {
        if (this.prestressedAttribute == null)
        {
          return;
        }

        if (this.prestressedAttribute.StressingBed != value)
        {
          this.prestressedAttribute.StressingBed = value;
          this.OnPropertyChanged("StressingBed");
        }
      }
    }

    /// <summary>
    /// Follows the same decision as IsValid: onebit_34 where IsValid gives Ok, onebit_36 where it
    /// gives Notification and onebit_35 where it gives Error. A posttensioned member skips the
    /// pretensioned test. A new BitmapImage is created on each read.
    /// </summary>
    public BitmapImage IsValidImage
    {
      get
      {
        if (this.designMember == null || !this.designMember.Members.Any())
        {
          return null;
        }

        string imagesPath = @"pack://application:,,,/GALVENO.ServicesPresentation;component/Images/";
        BitmapImage image = null;
        bool isEmptyPretPart = true;
        if (this.MemberType != PretensionedMemberType.Posttensioned)
        {
          isEmptyPretPart = this.IsValidForPretensionedTendon;
        }

        if (IsValidForCheck)
        {
          if (isEmptyPretPart)
          {
            image = new BitmapImage(new Uri(imagesPath + "onebit_34.png"));
          }
          else
          {
            image = new BitmapImage(new Uri(imagesPath + "onebit_36.png"));
          }
        }
        else if (IsValidForCalculation)
        {
          image = new BitmapImage(new Uri(imagesPath + "onebit_36.png"));
        }
        else
        {
          image = new BitmapImage(new Uri(imagesPath + "onebit_35.png"));
        }

        return image;
      }
    }

    /// <summary>
    /// NotAvailable without members. Ok needs full check validity plus pretensioned validity unless
    /// the member is posttensioned. Check validity with a failing pretensioned part, or calculation
    /// validity alone, gives Notification; anything else gives Error.
    /// </summary>
    public Results.Checks.CheckResult IsValid
    {
      get
      {
        if (this.designMember == null || !this.designMember.Members.Any())
        {
          return Results.Checks.CheckResult.NotAvailable;
        }

        bool isEmptyPretPart = true;
        if (this.MemberType != PretensionedMemberType.Posttensioned)
        {
          isEmptyPretPart = this.IsValidForPretensionedTendon;
        }

        if (IsValidForCheck)
        {
          return isEmptyPretPart ? Results.Checks.CheckResult.Ok : Results.Checks.CheckResult.Notification;
        }
        else if (IsValidForCalculation)
        {
          return Results.Checks.CheckResult.Notification;
        }
        else
        {
          return Results.Checks.CheckResult.Error;
        }
      }
    }

    /// <summary>
    /// Requires connected members, concrete material and valid construction stages, tested in that
    /// order. The last test goes through parent.
    /// </summary>
    public bool IsValidForCheck
    {
      get
      {
        if (this.designMember == null || !this.designMember.Members.Any())
        {
          return false;
        }

        bool isValid = false;
        if (this.designMember != null)
        {
          isValid = PrestressedDesignMemberTools.IsValidDesignMember(this.structuralModel, this.designMember);
          if (isValid)
          {
            isValid = BeamDecomposition.IsBeamFromMaterial(this.designMember.Members.OfType<IMember1D>(), typeof(IMatConcrete));
          }

          if (isValid)
          {
            isValid = this.parent.MainViewModel.ConstrStagesViewModel.IsValid;
          }
        }

        return isValid;
      }
    }

    /// <summary>
    /// Only the connectivity test; material and construction stages are not considered here.
    /// </summary>
    public bool IsValidForCalculation
    {
      get
      {
        if (this.designMember == null || !this.designMember.Members.Any())
        {
          return false;
        }

        bool isValid = false;
        if (this.designMember != null)
        {
          isValid = PrestressedDesignMemberTools.IsValidDesignMember(this.structuralModel, this.designMember);
        }

        return isValid;
      }
    }

    /// <summary>
    /// With contexts, this returns false as soon as a part fails geometry or does not have exactly
    /// one concrete material; otherwise true. No pretensioned context at all yields true.
    /// </summary>
    public bool IsValidForPretensionedTendon
    {
      get
      {
        bool isStraight, isSimpleSupport;
        if (this.IsLoadCaseContext)
        {
          foreach (var loadCase in this.prestressedLoadCasesContext)
          {
            if (loadCase.IsPretensionedLC && loadCase.Contexts.Any())
            {
              var stage = loadCase.Contexts.First().Stage;
              foreach (var part in loadCase.Contexts)
              {
                if (BeamDecomposition.IsValidPretensioned(part.Members, this.structuralModel, stage, PrestressedDesignMemberTools.IsWsBeam(this.structuralModel), out isStraight, out isSimpleSupport))
                {
                  var materials = GetAllMaterialOnMembers(new List<int>() { 0, 1 }, part.Members);
                  if (!(materials.Count() == 1 && materials.First() is IMatConcrete))
                  {
                    return false;
                  }
                }
                else
                {
                  return false;
                }
              }
            }
          }

          return true;
        }

        // Without contexts the whole member is tested once, in the stage holding the project's
        // pretensioned load case when the structure is staged. It is true only when the geometry
        // passes and there is exactly one concrete material.
        bool allIsOk;
        var isStaged = StructuralModelTools.ConstructionStageTools.IsStructureStaged(this.structuralModel, out allIsOk);
        IConstructionStage prestressedLCStage = null;
        if (isStaged)
        {
          if (this.parent != null && this.parent.MainViewModel != null && this.parent.MainViewModel.Project != null)
          {
            var prestressedLC = this.parent.MainViewModel.Project.LcpPretensioned;
            if (prestressedLC != null)
            {
              prestressedLCStage = this.structuralModel.ContainerStorage.GetContainer<IConstructionStage>().GetElements().Values.FirstOrDefault(
                st => st.LoadCases.Contains(prestressedLC));
            }
          }
        }

        if (BeamDecomposition.IsValidPretensioned(this.designMember.Members.OfType<IMember1D>(), this.structuralModel, prestressedLCStage, PrestressedDesignMemberTools.IsWsBeam(this.structuralModel), out isStraight, out isSimpleSupport))
        {
          var materials = this.GetAllMaterialOnDesignMember(new List<int>() { 0, 1 });
          if (materials.Count() == 1 && materials.First() is IMatConcrete)
          {
            return true;
          }
        }

        return false;
      }
    }

    /// <summary>
    /// Visible only when a modeler exists, can pick objects and does not report the Statics
    /// function.
    /// </summary>
    public Visibility CanSelectMembers
    {
      get
      {
        if (this.modeler != null && this.modeler.CanPickObject() && !this.modeler.GetFunctionality().Contains(TDFunction.Statics))
        {
          return Visibility.Visible;
        }
        else
        {
          return Visibility.Collapsed;
        }
      }
    }

    /// <summary>
    /// Also true when no modeler exists, unlike CanSelectMembers.
    /// </summary>
    public bool EnableSelectMembers
    {
      get
      {
        if (this.modeler != null && this.modeler.GetFunctionality().Contains(TDFunction.Statics))
        {
          return false;
        }
        else
        {
          return true;
        }
      }
    }

    public double PositionOfCss
    {
      get
      {
        return this.positionOfCss;
      }
      // Changes within 1e-10 are ignored. Neither this setter nor the RelativePositionOfCss setter
      // raises a notification.
      set
      {
        if (!this.positionOfCss.IsEqual(value, 1e-10))
          this.positionOfCss = value;
      }
    }

    public bool RelativePositionOfCss
    {
      get
      {
        return this.relativePositionOfCss;
      }
      set
      {
        if (this.relativePositionOfCss != value)
          this.relativePositionOfCss = value;
      }
    }

    /// <summary>
    /// Hidden for posttensioned members and when no attribute exists. This getter does not create
    /// the attribute.
    /// </summary>
    public Visibility VisibilityPretenData
    {
      get
      {
        if (this.prestressedAttribute != null && this.prestressedAttribute.MemberType != PretensionedMemberType.Posttensioned)
        {
          return Visibility.Visible;
        }

        return Visibility.Collapsed;
      }
    }

    /// <summary>
    /// Member Type
    /// </summary>
    public PretensionedMemberType MemberType
    {
      // The getter may create the attribute. Without one it reports PrePosttensioned.
      get
      {
        this.CheckPrestressedAtributeData();
        if (this.prestressedAttribute == null)
        {
          return PretensionedMemberType.PrePosttensioned;
        }

        return this.prestressedAttribute.MemberType;
      }
      // The setter needs parent: it refreshes the main view's pretensioning visibility and the
      // can-execute state of its view switch.
      set
      {
        if (this.prestressedAttribute != null && this.prestressedAttribute.MemberType != value)
        {
          this.prestressedAttribute.MemberType = value;
          this.OnPropertyChanged("MemberType");
          this.OnPropertyChanged("VisibilityPretenData");
          this.OnPropertyChanged("IsValid");
          this.OnPropertyChanged("Info");
          this.parent.MainViewModel.NotifyDesignMemberPretenVisibility();
          this.parent.MainViewModel.SwitchMainViewCommand.RaiseCanExecuteChanged();
        }
      }
    }

    /// <summary>
    /// Drops Pretensioned when any bonded tendon exists and Posttensioned when any pretensioned
    /// group exists, so the offered types fit the tendons already present. Example: a member with a
    /// bonded tendon offers only the remaining available types, such as PrePosttensioned.
    /// </summary>
    public IList<GALVENO.UI.Common.ValueDescriptionPair> MemberTypeList
    {
      get
      {
        var types = this.parent.MainViewModel.Project.AvailableMemberPretensionedTypes;
        IList < GALVENO.UI.Common.ValueDescriptionPair > list = new List<ValueDescriptionPair>();
        foreach (var type in types)
        {
          if (type == PretensionedMemberType.Pretensioned && this.IsAnyPosttensionedTendon())
          {
            continue;
          }

          if (type == PretensionedMemberType.Posttensioned && this.IsAnyPretensionedTendon())
          {
            continue;
          }

          list.Add(new ValueDescriptionPair(type, this.GetMemberTypeName(type)));
        }

        return list;
      }
    }

    /// <summary>
    /// Editable unless the modeler reports the Statics function; true when there is no modeler.
    /// </summary>
    public bool IsMemberTypeEditable
    {
      get
      {
        if (this.modeler != null && this.modeler.GetFunctionality().Contains(TDFunction.Statics))
        {
          return false;
        }

        return true;
      }
    }

    /// <summary>
    /// Member Type Name
    /// </summary>
    public string TypeName
    {
      // Reads the attribute directly, so unlike MemberType it never creates it.
      get
      {
        return GetMemberTypeName(this.prestressedAttribute != null ? this.prestressedAttribute.MemberType : PretensionedMemberType.PrePosttensioned);
      }
    }

    public bool IsLoadCaseContext
    {
      get
      {
        return this.prestressedLoadCasesContext != null;
      }
    }

    /// <summary>
    /// Shown only in context mode on a staged structure whose staging check did not report allIsOk.
    /// </summary>
    public Visibility VisibilityPartContext
    {
      get
      {
        bool allIsOk;
        if (this.IsLoadCaseContext && StructuralModelTools.ConstructionStageTools.IsStructureStaged(this.structuralModel, out allIsOk) && !allIsOk)
        {
          return Visibility.Visible;
        }

        return Visibility.Collapsed;
      }
    }

    public IEnumerable<DesignMemberLoadCaseContextVM> PrestressedLoadCasesContext
    {
      get
      {
        return this.prestressedLoadCasesContext;
      }
    }

    public DesignMemberLoadCaseContextVM ActualLoadCaseContext
    {
      get
      {
        if (this.prestressedLoadCasesContext != null)
        {
          return this.actualLoadCaseContext;
        }

        return null;
      }

      // Selecting a load case moves the part selection to the new case's first part. The part
      // setter ignores null, so the part field is assigned directly below and keeps its old value
      // when value is null. The main view's tendon and view state are then refreshed through
      // parent.
      set
      {
        if (this.prestressedLoadCasesContext != null && this.actualLoadCaseContext != value)
        {
          this.actualLoadCaseContext = value;
          this.ActualLoadCasePartContext = null;

          if (this.actualLoadCaseContext != null)
          {
            // Finds value in the list by reference; a value not in the list leaves the part field
            // as it was.
            var lcc = this.prestressedLoadCasesContext.FirstOrDefault(c => c == this.actualLoadCaseContext);
            if (lcc != null)
            {
              this.actualLoadCasePartContext = lcc.Contexts.FirstOrDefault();
            }
          }

          this.OnPropertyChanged("ActualLoadCaseContext");
          this.OnPropertyChanged("LoadCasePartsContext");
          this.OnPropertyChanged("ActualLoadCasePartContext");
          this.OnPropertyChanged("ActualMembersContext");
          this.parent.MainViewModel.NotifyDesignMemberPretenVisibility();
          this.parent.MainViewModel.TendonCommand.RaiseCanExecuteChanged();
          this.parent.MainViewModel.SetTendonByContext(this.actualLoadCasePartContext);
          this.parent.MainViewModel.UpdateView(false);
        }
      }
    }

    /// <summary>
    /// Parts of the selected load case; null outside context mode or when nothing is selected.
    /// </summary>
    public IEnumerable<DesignMemberLoadCasePartContextVM> LoadCasePartsContext
    {
      get
      {
        if (this.prestressedLoadCasesContext != null)
        {
          var lcc = this.prestressedLoadCasesContext.FirstOrDefault(c => c == this.actualLoadCaseContext);
          if (lcc != null)
          {
            return lcc.Contexts;
          }
        }

        return null;
      }
    }

    public DesignMemberLoadCasePartContextVM ActualLoadCasePartContext
    {
      get
      {
        if (this.prestressedLoadCasesContext != null)
        {
          return this.actualLoadCasePartContext;
        }

        return null;
      }

      // Null is ignored. Picking a part of another load case switches the load-case selection to
      // the first case whose Contexts contain it, and the main view is then refreshed the same way
      // as in the load-case setter.
      set
      {
        if (this.prestressedLoadCasesContext != null)
        {
          if (value == null)
          {
            return;
          }
          else if (this.actualLoadCasePartContext != value)
          {
            this.actualLoadCasePartContext = value;

            if (!this.actualLoadCaseContext.Contexts.Contains(this.actualLoadCasePartContext))
            {
              this.actualLoadCaseContext = this.prestressedLoadCasesContext.FirstOrDefault(c => c.Contexts.Contains(this.actualLoadCasePartContext));
              this.OnPropertyChanged("ActualLoadCaseContext");
              this.OnPropertyChanged("LoadCasePartsContext");
            }

            this.OnPropertyChanged("ActualLoadCasePartContext");
            this.OnPropertyChanged("ActualMembersContext");
            this.parent.MainViewModel.NotifyDesignMemberPretenVisibility();
            this.parent.MainViewModel.TendonCommand.RaiseCanExecuteChanged();
            this.parent.MainViewModel.SetTendonByContext(this.actualLoadCasePartContext);
            this.parent.MainViewModel.UpdateView(false);
          }
        }
      }
    }

    /// <summary>
    /// In context mode, the members of the selected part or null when none is selected; otherwise
    /// every 1D member of the design member.
    /// </summary>
    public IEnumerable<IMember1D> ActualMembersContext
    {
      get
      {
        if (this.prestressedLoadCasesContext != null)
        {
          if (this.actualLoadCasePartContext != null)
          {
            return actualLoadCasePartContext.Members;
          }

          return null;
        }

        return this.designMember.Members.OfType<IMember1D>();
      }
    }

    #endregion properties

    /// <summary>
    /// Lets other code refresh the pretensioning panel visibility without changing the member type.
    /// </summary>
    internal void UpdateVisibility()
    {
      this.OnPropertyChanged("VisibilityPretenData");
    }

    /// <summary>
    /// True when any tendon is a pretensioned group; MemberTypeList uses it to hide Posttensioned.
    /// </summary>
    internal bool IsAnyPretensionedTendon()
    {
      if (this.prestressedAttribute != null && this.prestressedAttribute.Tendons != null)
      {
        return this.prestressedAttribute.Tendons.Any(t => t is IPretensionedTendonGroup);
      }

      return false; 
    }

    /// <summary>
    /// True when any tendon is a bonded tendon; MemberTypeList uses it to hide Pretensioned.
    /// </summary>
    internal bool IsAnyPosttensionedTendon()
    {
      if (this.prestressedAttribute != null && this.prestressedAttribute.Tendons != null)
      {
        return this.prestressedAttribute.Tendons.Any(t => t is IBondedTendon);
      }

      return false;
    }

    /// <summary>
    /// Unsubscribes from the construction-stage view model before parent is cleared, because the
    /// handler can only be reached through parent. The remaining fields are then set to null.
    /// </summary>
    public void Release()
    {
      if (this.parent != null)
      {
        this.parent.MainViewModel.ConstrStagesViewModel.PropertyChanged -= this.ConstrStagesViewModelPropertyChanged;
      }

      this.PropertyChanged -= DesignMemberPropertyChanged;

      this.parent = null;
      this.structuralModel = null;
      this.designMember = null;
      this.prestressedAttribute = null;
      this.modeler = null;
      this.container = null;
      this.mainWindow = null;
      this.actualCss = null;
    }

    /// <summary>
    /// Empties the design member, drops check positions that no longer fit, refreshes the CSS
    /// limits and commits the structural model. Tendon allocation and the check member are not
    /// rebuilt here.
    /// </summary>
    public void RemoveAllMembers()
    {
      this.designMember.Members.Clear();
      this.ValidateCheckPositions();
      this.designMember.Modify();
      this.OnPropertyChanged("Members");
      this.OnPropertyChanged("MembersName");
      this.OnPropertyChanged("StressingBed");
      this.OnPropertyChanged("DeleteResults");
      this.OnPropertyChanged("Info");
      this.OnPropertyChanged("IsValid");
      this.actualCss.SetLimits();
      this.structuralModel.Commit();
    }

    /// <summary>
    /// Interactive counterpart of the Members setter. elems is passed to PickObject and read again
    /// afterwards, so the members are looked up from that list once picking is accepted. An empty
    /// pick returns after bringing the window to top; an unchanged pick returns at once. Otherwise
    /// the same sort, uniqueness, tendon and check-member steps run as in the setter, followed by a
    /// model commit.
    /// </summary>
    public void SelectBeams()
    {
      if (this.modeler != null)
      {
        var elems = this.DesignMember.Members.Select(member => member.Id).ToList();
        if (this.modeler.PickObject(ModelerObjectType.Member1D, elems))
        {
          IList<IMember1D> members = this.structuralModel.ContainerStorage.GetContainer<IMember1D>().Where(m => elems.Contains(m.Id)).ToList();
          this.CheckBeams(elems, members);

          // This return skips the Activate call at the end of the method.
          if (members.Count == 0)
          {
            CommonUIHelper.BringWindowToTop(this.mainWindow);
            return;
          }

          if (this.IsEqualMembers(members, this.designMember.Members.OfType<IMember1D>().ToList()))
          {
            return;
          }

          // Validity is recorded before the change so that dirty views are flagged only when it
          // flips.
          var isValidBefore = PrestressedDesignMemberTools.IsValidDesignMember(this.structuralModel, this.designMember);

          IList<IMember1D> beams = null;
          string memberNotify = string.Empty;
          // Sorting here uses BeamDecomposer.SortBeam, which reports success as a bool and returns
          // the ordered list through beams.
          bool correct = this.CheckNotNullCrossSection(members) && BeamDecomposer.SortBeam(members, out beams);
          if (correct)
          {
            correct = PrestressedDesignMemberTools.IsDesignMembersUnique(this.designMember, members, this.structuralModel.ContainerStorage);
            if (!correct)
            {
              memberNotify = NumFormTemp.MembersThereAreInMoreBeamsFailure;
            }
          }
          else
          {
            memberNotify = NumFormTemp.SelectMembersFailure;
          }

          if (correct)
          {
            this.designMember.Members.Clear();
            this.designMember.Exchange(beams.OfType<CI.DataModel.IModelItem>().ToList(), this.structuralModel.ContainerStorage, false);

            if (this.prestressedAttribute != null)
            {
              // Same tendon reallocation as the Members setter: the stage context of the first
              // matching part in context mode, otherwise null.
              foreach (var tnd in this.prestressedAttribute.Tendons)
              {
                DesignMemberLoadCasePartContextVM designPart = null;
                if (this.IsLoadCaseContext)
                {
                  bool found = false;
                  foreach (var lc in PrestressedLoadCasesContext)
                  {
                    if (lc.PosttensionedLC == tnd.LoadCase || lc.PretensionedLC == tnd.LoadCase)
                    {
                      foreach (var part in lc.Contexts)
                      {
                        if (part.Members.Any(m => (tnd as ITendonSolverData).Allocation.Contains(m)))
                        {
                          designPart = part;
                          found = true;
                          break;
                        }
                      }
                    }

                    if (found)
                    {
                      break;
                    }
                  }
                }

                TendonOperation.UpdateAllocation(tnd, this.designMember, designPart != null ? designPart.StageContext : null);
                tnd.Modify();
              }
            }

            ICompoundCheckMember1D cM = this.CheckMember as ICompoundCheckMember1D;
            if (cM != null)
            {
              cM.RemoveAllMembers();
              cM.Validator.LeadingMember = null;
              cM.AddMember(this.designMember, this.structuralModel.ContainerStorage);
              cM.Zones.Clear();
              cM.Modify();
              this.RefreshCheckMember();
            }

            this.ValidateCheckPositions();
            this.designMember.Modify();
            this.OnPropertyChanged("Members");
            this.OnPropertyChanged("MembersName");
            this.OnPropertyChanged("StressingBed");
            this.OnPropertyChanged("DeleteResults");
            this.OnPropertyChanged("Info");
            this.OnPropertyChanged("IsValid");
            this.actualCss.SetLimits();
            // This path commits the structural model itself before re-notifying the other design
            // members.
            this.structuralModel.Commit();
            this.ValidateRestOfDesignMember();

            if (isValidBefore != PrestressedDesignMemberTools.IsValidDesignMember(this.structuralModel, this.designMember))
            {
              this.parent.MainViewModel.SetDirtyViews(true);
            }
          }
          else
          {
            MessageBox.Show(memberNotify, NumFormTemp.SelectMembers, MessageBoxButton.OK, MessageBoxImage.Warning);
          }
        }

        // Returns focus to the main window after picking in the modeler, whether or not the
        // selection was accepted.
        CommonUIHelper.BringWindowToTop(this.mainWindow);
      }

      if (this.mainWindow != null)
      {
        this.mainWindow.Activate();
      }
    }

    /// <summary>
    /// Moves the construction-stage subscription from the old parent to the new one, gives the
    /// attribute a default stressing bed, and performs the result clearing deferred by the
    /// constructor. cleanResult stays true until a result is reachable.
    /// </summary>
    public void SetParent(DesignMembersViewModel parent)
    {
      if (this.parent != null)
      {
        this.parent.MainViewModel.ConstrStagesViewModel.PropertyChanged -= this.ConstrStagesViewModelPropertyChanged;
      }

      this.parent = parent;

      if (this.parent != null)
      {
        this.SetStressingBed();
        this.parent.MainViewModel.ConstrStagesViewModel.PropertyChanged += this.ConstrStagesViewModelPropertyChanged;
      }

      if (this.cleanResult)
      {
        var memberResult = this.MemberResult;
        if (memberResult != null)
        {
          memberResult.Clear();
          this.cleanResult = false;
        }
      }
    }

    /// <summary>
    /// Lets callers raise a notification for any property name.
    /// </summary>
    public void DataChanged(string what)
    {
      this.OnPropertyChanged(what);
    }

    /// <summary>
    /// Only notifies; clearing the stored results is not done here.
    /// </summary>
    public void RemoveAllResults()
    {
      this.OnPropertyChanged("DeleteResults");
      this.OnPropertyChanged("Info");
    }
    #region private methods

    private void ExecuteSelectBeamsCommand(object obj)
    {
      this.SelectBeams();
    }

    /// <summary>
    /// Reports and rejects requested IDs that matched no member. Counts are compared first, so
    /// equal counts pass without comparing IDs. Example: list 3, 5, 8 with members 3 and 8 shows
    /// "5" in the missing-members warning and returns false.
    /// </summary>
    private bool CheckBeams(IList<int> list, IList<IMember1D> members)
    {
      if (list.Count != members.Count)
      {
        var ids = list.Where(i => !members.Select(m => m.Id).Contains(i)).ToList();
        if (ids.Any())
        {
          string missing = string.Empty;
          foreach (var id in ids)
          {
            if (string.IsNullOrEmpty(missing))
            {
              missing = id.ToString();
            }
            else
            {
              missing += ", ";
              missing += id.ToString();
            }
          }

          MessageBox.Show(string.Format(NumFormTemp.MissingMembers, missing), NumFormTemp.SelectMembers, MessageBoxButton.OK, MessageBoxImage.Warning);
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Sets a bed only when none is set. The StressingBed getter calls
    /// CheckPrestressedAtributeData, which does nothing here because the attribute exists. It needs
    /// parent to reach the project's model.
    /// </summary>
    private void SetStressingBed()
    {
      if (this.prestressedAttribute != null)
      {
        if (this.StressingBed == null)
        {
          this.StressingBed = PrestressedDesignMemberTools.GetStressingBed(this.parent.MainViewModel.Project.StructuralModel, true);
        }
      }
    }

    /// <summary>
    /// A null property name commits the structural model before the notification is raised.
    /// </summary>
    public void NotifyPropertyChanged(string property)
    {
      if (property == null)
      {
        this.structuralModel.Commit();
      }

      this.OnPropertyChanged(property);
    }

    /// <summary>
    /// A null name commits the model. The name is then passed on to the design member's own
    /// property-changed notification so its listeners see the same change.
    /// </summary>
    private void DesignMemberPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      if (e.PropertyName == null)
      {
        this.structuralModel.Commit();
      }

      if (sender is DesignMemberViewModel)
      {
        var designMember = ((DesignMemberViewModel)sender).DesignMember;
        if (designMember != null)
        {
          (designMember as CI.DataModel.IPropertyDataChanged).NotifyPropertyChanged(e.PropertyName);
        }
      }
    }

    /// <summary>
    /// Recomputes the member's overall result from its check positions. When any position lacks a
    /// result or has an empty overall list, an empty overall check is used; otherwise the envelope
    /// of all positions is taken. A result with an extreme check is stored in a ResCheckMember,
    /// created when needed. With no extreme check, deleteAll drops the member result, and without
    /// deleteAll it stays as it was.
    /// </summary>
    public void RefreshResults(bool deleteAll)
    {
      GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck overallCheck = null;

      var memberResult = this.MemberResult;
      if (memberResult == null)
      {
        return;
      }

      var validPositions = this.CheckPositions.Where(sl => sl.IsValid);

      if (memberResult.CheckPositionResult.Where(sp => sp.Result == null || !(sp.Result as GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck).OverallList.Any()).Any())
      {
        overallCheck = new GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck();
        List<Results.Checks.IResultCheckBase> overall = new List<Results.Checks.IResultCheckBase>();
        overallCheck.AddResults(overall);
      }
      else
      {
        overallCheck = GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck.CreateEnvelopeOverallCheck(
            memberResult.CheckPositionResult.Select(sp => sp.Result as GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck));
      }

      if (overallCheck != null && overallCheck.ExtremeCheck != null)
      {
        var cManager = memberResult.Result as GALVENO.Services.Concrete.ServicePoint.Results.ResCheckMember;
        if (cManager == null)
        {
          cManager = new GALVENO.Services.Concrete.ServicePoint.Results.ResCheckMember();
          memberResult.Result = cManager;
        }

        cManager.Result = overallCheck;
      }
      else if (deleteAll)
      {
        memberResult.Result = null;
      }

      // Named notifications do not trigger the commit that a null name would.
      this.NotifyPropertyChanged("CheckValue");
      this.NotifyPropertyChanged("Result");
      this.NotifyPropertyChanged("CheckResults");
      this.NotifyPropertyChanged("ImportStatus");
    }

    /// <summary>
    /// Delegates the member check to the main view model. The Members setter uses it to decide
    /// whether the new membership is accepted.
    /// </summary>
    private bool CheckRFEMDemo(IList<IMember1D> members)
    {
      return this.parent.MainViewModel.CheckMembersRFEMDemo(members);
    }

    /// <summary>
    /// A check position whose member left the design member is rebound to a new member with the
    /// same Id. If there is none, it is removed when it lies on the member and detached otherwise.
    /// Positions whose total position falls outside 0 to the new length (tolerance 1e-5) are
    /// removed. Example: with length 20, a position at 20.000001 stays and one at 20.1 is removed.
    /// </summary>
    private void ValidateCheckPositions()
    {
      DesignMemberWrapper newMembers = new DesignMemberWrapper(this.DesignMember);

      List<CheckPositionViewModel> toRemove = new List<CheckPositionViewModel>();

      for (int i = this.CheckPositions.Count - 1; i >= 0; i--)
      {
        CheckPositionViewModel cp = this.CheckPositions[i];
        if (cp.CheckPosition.Member != null && !newMembers.Contains(cp.CheckPosition.Member))
        {
          var id = cp.CheckPosition.Member.Id;
          var newMember = newMembers.DesignMember.Members.FirstOrDefault(m => m.Id == id);
          if (newMember == null)
          {
            if (cp.CheckPosition.OnMember)
            {
              toRemove.Add(cp);
              continue;
            }
            else
            {
              cp.CheckPosition.Member = null;
            }
          }

          cp.CheckPosition.Member = newMember as IMember1D;
        }

        var pos = cp.CheckPosition.TotalPosition;

        if (pos.IsLesser(0, 1e-5))
        {
          toRemove.Add(cp);
        }
        else if (pos.IsGreater(newMembers.Length, 1e-5))
        {
          toRemove.Add(cp);
        }
      }

      // Removal happens after the scan, from both the check member and the view model list, so the
      // indexed loop is not disturbed.
      ICompoundCheckMember1D check = this.CheckMember;
      foreach (var cp in toRemove)
      {
        check.RemoveCheckPosition(cp.CheckPosition);
        this.CheckPositions.RemoveCheckPosition(cp.CheckPosition);
      }

      // Remaining positions are re-notified because rebinding changes their member, total position
      // and description. The first one is then selected.
      foreach (var cp in this.CheckPositions)
      {
        cp.NotifyPropertyChanged("Member");
        cp.NotifyPropertyChanged("TotalPosition");
        cp.NotifyPropertyChanged("Description");
      }

      var item = this.CheckPositions.FirstOrDefault();
      if (item != null)
      {
        this.CheckPositions.SelectCheckPosition(item.CheckPosition, true);
      }
    }

    /// <summary>
    /// Another design member that is invalid but whose members are now unique may have become valid
    /// after this change, so its Info and IsValid are raised. This needs parent.
    /// </summary>
    private void ValidateRestOfDesignMember()
    {
      foreach (var dm in this.parent.Where(dm => dm != this))
      {
        if (!PrestressedDesignMemberTools.IsValidDesignMember(this.structuralModel, dm.DesignMember))
        {
          var members = dm.DesignMember.Members.OfType<IMember1D>().ToList();
          if (PrestressedDesignMemberTools.IsDesignMembersUnique(dm.DesignMember, members, this.structuralModel.ContainerStorage))
          {
            dm.OnPropertyChanged("Info");
            dm.OnPropertyChanged("IsValid");
          }
        }
      }
    }

    /// <summary>
    /// Selects the design member's members in the modeler; an empty list is passed when there are
    /// none.
    /// </summary>
    private void SelectInModeler()
    {
      var elems = new List<int>();
      if (this.designMember != null && this.designMember.Members != null)
      {
        elems = this.designMember.Members.Select(member => member.Id).ToList();
      }

      if (this.modeler != null)
      {
        this.modeler.SelectObject(ModelerObjectType.Member1D, elems);
      }
    }

    /// <summary>
    /// Display name of a member type; an empty string for any value outside the three handled
    /// types.
    /// </summary>
    private string GetMemberTypeName(PretensionedMemberType typ)
    {
      switch (typ)
      {
        case PretensionedMemberType.Pretensioned:
          return GALVENO.UI.Services.Prestress.Properties.Resources.Pretensioned;
        case PretensionedMemberType.Posttensioned:
          return GALVENO.UI.Services.Prestress.Properties.Resources.Posttensioned;
        case PretensionedMemberType.PrePosttensioned:
          return GALVENO.UI.Services.Prestress.Properties.Resources.PrePosttensioned;
        default:
          return string.Empty;
      }
    }

    private IList<IMaterial> GetAllMaterialOnDesignMember(IEnumerable<int> cssStages)
    {
      return GetAllMaterialOnMembers(cssStages, this.designMember.Members.OfType<IMember1D>());
    }

    /// <summary>
    /// Collects the distinct materials of the components in the given phases. Each cross-section is
    /// read once even when adjacent elements share it. Example: elements C1 to C2 and C2 to C3 read
    /// C1, C2 and C3 once each.
    /// </summary>
    private static IList<IMaterial> GetAllMaterialOnMembers(IEnumerable<int> cssStages, IEnumerable<IMember1D> members)
    {
      var materialList = new List<IMaterial>();
      List<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> processedCross = new List<GALVENO.StructModel.Libraries.CrossSection.ICrossSection>();
      foreach (IMember1D member in members)
      {
        foreach (IElement1D element in member.Elements1D)
        {
          if (element.CrossSectionBegin != null && !processedCross.Contains(element.CrossSectionBegin))
          {
            processedCross.Add(element.CrossSectionBegin);
            foreach (IMaterial material in element.CrossSectionBegin.Components.Items.Where(it => cssStages.Contains(it.Phase)).Select(it => it.Material))
            {
              if (!materialList.Contains(material))
              {
                materialList.Add(material);
              }
            }
          }

          if (element.CrossSectionEnd != null && !processedCross.Contains(element.CrossSectionEnd))
          {
            processedCross.Add(element.CrossSectionEnd);
            foreach (IMaterial material in element.CrossSectionEnd.Components.Items.Where(it => cssStages.Contains(it.Phase)).Select(it => it.Material))
            {
              if (!materialList.Contains(material))
              {
                materialList.Add(material);
              }
            }
          }
        }
      }

      return materialList;
    }

    /// <summary>
    /// Looks up the check member for the design member and, when it has a validator, builds the
    /// mapper between the validator's leading member and this design member.
    /// </summary>
    private void RefreshCheckMember()
    {
      this.checkMember = StructuralModelTools.MemberDesignGroupTools.GetCheckMember(this.structuralModel, this.designMember) as ICompoundCheckMember1D;
      if (this.checkMember != null && this.checkMember.Validator != null)
      {
        var checkMember = this.checkMember.Validator.LeadingMember as IDesignMember;
        this.designMemberCheckMemberMapper = new DesignMemberCheckMemberMapper(this.structuralModel, new DesignMemberWrapper(checkMember), new DesignMemberWrapper(this.designMember));
      }
    }

    /// <summary>
    /// Order-insensitive comparison: equal counts, and every member of the first list found in the
    /// second. Example: A, B against B, A is equal.
    /// </summary>
    private bool IsEqualMembers(IList<IMember1D> members1, IList<IMember1D> members2)
    {
      if (members1.Count != members2.Count)
      {
        return false;
      }

      foreach (var member in members1)
      {
        if (!members2.Contains(member))
        {
          return false;
        }
      }

      return true;
    }

    #region context
    /// <summary>
    /// Contexts are built only for a staged structure or when more than one posttensioned or more
    /// than one pretensioned permanent prestressing load case exists. Each stage's parts are
    /// grouped by LcpType into one load-case context per group. The selection is matched against
    /// the old objects with == and falls back to the first case and its first part.
    /// </summary>
    private void RebuildLoadCaseContext(DesignMemberLoadCaseContextVM oldLoadCase, DesignMemberLoadCasePartContextVM oldPart, bool notify)
    {
      this.prestressedLoadCasesContext = null;
      this.actualLoadCaseContext = null;
      this.actualLoadCasePartContext = null;
      bool allIsOk = false;
      // allIsOk decides whether the stage contexts are built in their split form; it is passed as
      // isStaged && !allIsOk.
      var isStaged = StructuralModelTools.ConstructionStageTools.IsStructureStaged(this.structuralModel, out allIsOk);
      bool isMultiPot = false;
      var container = this.structuralModel.ContainerStorage.GetContainer<ILoadCase>();
      // Example: two permanent posttensioned load cases on an unstaged structure already select
      // context mode, and the pretensioned count is then not needed.
      isMultiPot = container.GetElements().Values.Count(lcp => lcp.IsPermanentPrestressingPosttensioned) > 1;
      if (!isMultiPot)
      {
        isMultiPot = container.GetElements().Values.Count(lcp => lcp.IsPermanentPrestressingPretensioned) > 1;
      }

      if (isStaged || isMultiPot)
      {
        var stages = PrestressedDesignMemberTools.GetPrestressedDesignMemberStagesContext(this.structuralModel, this.designMember, this.SelectionByNames, isStaged && !allIsOk);
        if (stages != null)
        {
          this.prestressedLoadCasesContext = new List<DesignMemberLoadCaseContextVM>();
          foreach (var designStage in stages)
          {
            foreach (var gr in designStage.Value.GroupBy(x => x.LcpType))
            {
              List<DesignMemberLoadCasePartContextVM> parts = new List<DesignMemberLoadCasePartContextVM>();
              foreach (var part in gr)
              {
                parts.Add(new DesignMemberLoadCasePartContextVM(part));
              }

              this.prestressedLoadCasesContext.Add(new DesignMemberLoadCaseContextVM(parts));
            }
          }

          if (oldLoadCase == null)
          {
            if (this.prestressedLoadCasesContext.Any())
            {
              this.actualLoadCaseContext = this.prestressedLoadCasesContext.FirstOrDefault();
              if (this.actualLoadCaseContext != null)
              {
                this.actualLoadCasePartContext = this.actualLoadCaseContext.Contexts.FirstOrDefault();
              }
            }
          }
          else
          {
            this.actualLoadCaseContext = this.prestressedLoadCasesContext.FirstOrDefault(c => c == oldLoadCase);
            if (this.actualLoadCaseContext == null)
            {
              this.actualLoadCaseContext = this.prestressedLoadCasesContext.FirstOrDefault();
            }

            if (this.actualLoadCaseContext != null)
            {
              this.actualLoadCasePartContext = this.actualLoadCaseContext.Contexts.FirstOrDefault(p => p == oldPart);
              if (this.actualLoadCasePartContext == null)
              {
                this.actualLoadCasePartContext = this.actualLoadCaseContext.Contexts.FirstOrDefault();
              }
            }
          }
        }
      }

      // Notification is optional because the constructor builds contexts before any binding
      // exists.
      if (notify)
      {
        this.OnPropertyChanged("IsLoadCaseContext");
        this.OnPropertyChanged("PrestressedLoadCasesContext");
        this.OnPropertyChanged("ActualLoadCaseContext");
        this.OnPropertyChanged("LoadCasePartsContext");
        this.OnPropertyChanged("ActualLoadCasePartContext");
        this.OnPropertyChanged("ActualMembersContext");
      }
    }
     private bool CheckNotNullCrossSection(IEnumerable<IMember1D> members)
    {
      return true;
    }

    #endregion context

    #endregion private methods
  }
}
