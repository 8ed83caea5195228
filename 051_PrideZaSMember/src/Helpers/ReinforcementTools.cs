/*
 * Connects the member store's state to cross-section drawing, reinforcement editing dialogs and
 * the concrete section check. Scene building takes the first reinforced section of a design member
 * and draws it into a 2D scene, highlighting a chosen bar group or stirrup and, if asked, the bars
 * of one pattern. The dialog methods wrap stored model data in a structural model proxy with
 * rebuilt indexes and relations, run a modal editor, then dispatch store actions with the outcome.
 * The section check swaps the service locator and merged resource dictionaries while it runs and
 * restores them in a finally block. Stirrup helpers turn a distance definition into patterns laid
 * along the member length.
 */
namespace PrideZa.SMember.Helpers
{
  using CI.ApplicationSettings.Concrete;
  using GALVENO.Concrete.SingleCheckProject.Builder;
  using CI.DataModel;
  using CI.ProjectData;
  using CI.SceneDrw2D;
  using GALVENO.ServiceTypes.CalculationControl;
  using GALVENO.Services.CheckResults;
  using GALVENO.Services.Common;
  using GALVENO.Services.Common.ServiceOne;
  using GALVENO.Services.Concrete.Ec2;
  using GALVENO.Services.Concrete.ReinforcedSection;
  using GALVENO.Services.Concrete.ServicePoint;
  using GALVENO.Services.MemberData.Concrete;
  using GALVENO.Services.MemberData.Concrete.Ec2;
  using GALVENO.Services.NonConformity;
  using GALVENO.Services.Setup.Concrete.Ec2;
  using GALVENO.StructModel;
  using GALVENO.StructModel.Structure;
  using GALVENO.UI.Presentation2D.CrossSection;
  using GALVENO.UI.Services.Concrete.ReinforcedSection;
  using CommonServiceLocator;
  using PrideZa.Store.Model;
  using PrideZa.SMemberStore.Actions;
  using PrideZa.SMemberStore.States;
  using PrideZa.Structure.Services;
  using RcsModule;
  using static global::StructuralModelTools.Reinforcement3DOperations;
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.IO;
  using System.Linq;
  using System.Windows;
  using System.Windows.Media;

  public static partial class ReinforcementTools
  {
    /// <summary>
    /// Builds the scene for one design member. If the id does not resolve to a
    /// ReinforcedDesignMember, or its first reinforced section has no cross section, the plain
    /// cross section of the selected member (or the first design member) is drawn instead. objectId
    /// of -1 means nothing is highlighted, stirrupType chooses between stirrups and bar groups for
    /// the highlight, and selectedPatternId of -1 skips the pattern overlay.
    /// </summary>
    public static Scene2D CreateReinforcementScene(Redux.IStore<SMemberState> store, int designMemberId, int objectId = -1, bool stirrupType = false, int selectedPatternId = -1)
    {
      // init scene
      var scene = new Scene2D();
      var l = ConnectionModeler.client.TranslateKey(53360);

      // presenter for actual cross section
      SetupPresenter presenter = GetPresenterRcs();
      // The same presenter setup is passed to the fallback drawing as well, so text is enabled on
      // both paths.
      presenter.CrossSectionSetup.FontEnabled = true;

      var ssr = store.GetState();
      // member id in model - not in a cs
      ReinforcedDesignMember member = ssr.GetDesignMember(designMemberId) as ReinforcedDesignMember;

      if (member == null)
      {
        return UpdateScene(GetSelectedDesignMember(ssr), presenter.CrossSectionSetup);
      }

      else
      {
        // grab first reinforcement design - if changeable than it would desire some change 
        IDesignMemberReinforcedSection rd = member.GetReinforcedSections().FirstOrDefault();

        if (rd == null || rd.CrossSection == null)
        {
          return UpdateScene(GetSelectedDesignMember(ssr), presenter.CrossSectionSetup);
        }
        IReinforcedSection rcs = rd.CrossSection as IReinforcedSection;

        // Stays null when objectId is -1 or no group or stirrup matches, so the drawing highlights
        // nothing.
        object rebars = null;
        ReinfSectDrawingSetup setup;
        int subId = 0;
        if (objectId != -1)
        {
          // The group id returned here is the value matched against stirrup or bar group ids
          // below.
          int completeGroupId = IdLabelHelper.ParseIdLabel(objectId, ref subId);

          // object for selection
          if (stirrupType)
          {
            rebars = rcs.StirrupLayer.Stirrups.Where(s => s.Id == completeGroupId).FirstOrDefault();
          }
          else
          {
            rebars = rcs.ConcreteLayer.ReinfBarsGroups.Where(g => g.Id == completeGroupId).FirstOrDefault();
          }
        }

        setup = new ReinfSectDrawingSetup();
        setup.ElementForSelection = rebars;               // which rebar should be label and highlighted
        setup.SectionEditable = false;
        setup.DrawForegroundImage = false;
        setup.IsHandlerForRebarSingle = true;

        ReinforcedSectionDrawer.Draw(rcs, null, scene, presenter, l, null, setup, "", true);
        // Cleared after drawing, so any title the drawer set is not shown.
        scene.Title = string.Empty;

        // The pattern overlay applies to bar groups only, never to stirrups.
        if (!stirrupType && selectedPatternId != -1)
        {
          DrawSelectedPattern(scene, member.RebarSingleGroups, rcs, objectId, selectedPatternId);
        }

        return scene;
      }
    }


    /// <summary>
    /// Prefers the store's selected object when it is a design member; otherwise takes the first
    /// design member of the substructure geometry. The null-conditional chain yields null when the
    /// input model, substructure or geometry is missing.
    /// </summary>
    private static IDesignMemberInSubStructure GetSelectedDesignMember(SMemberState state)
    {
      IDesignMemberInSubStructure member = state.SelectedObject as IDesignMemberInSubStructure;

      if (member == null)
      {
        var inputModel = state.InputModel;
        member = inputModel?.SubStructure?.Geometry?.DesignMembers.FirstOrDefault();
      }

      return member;
    }


    /// <summary>
    /// Returns an empty scene when there is no design member or its first member is not a Member1D;
    /// otherwise draws the cross section of that member's first element.
    /// </summary>
    private static Scene2D UpdateScene(IDesignMemberInSubStructure designMember, CrossSectionPresenterSetup presenterSetup)
    {
      var scene = new Scene2D();

      if (designMember == null)
      {
        return scene;
      }

      Member1D member = designMember.DesignMember.Members[0] as Member1D;

      if (member != null)
      {
        var section = member.Elements[0].CrossSection;
        CrossSectionDrawer.Draw(section, scene, presenterSetup, true, null, false, true);
      }

      return scene;
    }

    /// <summary>
    /// Walks every single-bar group and each of its patterns, keeps only patterns whose id equals
    /// selectedPatternId, and for every selection entry that names a single bar draws a filled
    /// circle over that bar. Selections covering a whole group add nothing here, since the group
    /// itself is already highlighted by the section drawer.
    /// </summary>
    private static void DrawSelectedPattern(Scene2D scene, IReadOnlyDictionary<int, IRebarSingleGroup> rebarGroups, IReinforcedSection rcs, int objectId, int selectedPatternId)
    {
      int groupSubId = 0;
      int barSubId = 0;
      int barLevel = 0;

      foreach (var kvp in rebarGroups)
      {
        IRebarSingleGroup reinfBarsGroup = kvp.Value;
        var patterns = reinfBarsGroup.Patterns;

        foreach (var pattern in patterns)
        {
          // The pattern interface does not expose the id, so the cast to RebarPatternBase reaches
          // it.
          if ((pattern as RebarPatternBase).Id != selectedPatternId)
          {
            continue;
          }

          var idBarSelection = pattern.Selection;
          foreach (var selection in idBarSelection)
          {
            if (!selection.IsWholeGroup)
            {
              // The group id comes from objectId, not from the pattern, so every selection is
              // looked up in the same group.
              int completeGroupId = IdLabelHelper.ParseIdLabel(objectId, ref groupSubId);
              // The bar id is split out of the selection's label; level and sub id go to barLevel
              // and barSubId.
              int idBar = IdLabelHelper.ParseIdLabel(selection.IdRebar, ref barLevel, ref barSubId);
              var bars = rcs.ConcreteLayer.ReinfBarsGroups.Where(g => g.Id == completeGroupId).ToList();

              foreach (var reinfBars in bars)
              {
                IReinfBarBase bar1 = reinfBars.Reinf_Bars.FirstOrDefault(b => b.Id == idBar);
                if (bar1 == null)
                {
                  continue;
                }

                var brush = new Scene2D.Brush(SceneColors.Selection);
                var pen = new Scene2D.Pen(Color.FromRgb(128, 0, 0), 0d);
                // Half the diameter is passed as the circle size: a diameter of 0.016 gives 0.008.
                double width = bar1.Diameter / 2.0;
                // The bar object is attached to the scene item, tying the circle to that bar.
                ISceneItem sceneReinforcement = scene.AddCircles(new Point[] { bar1.Center.ToPoint() }, width, pen, brush, bar1);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Accepts null or empty text; otherwise the text is valid only when the parser returns at
    /// least one entry. A null or empty parse result, or any exception from the parser, makes it
    /// invalid.
    /// </summary>
    public static bool CheckStirrupDistancesValue(string distances)
    {
      if (string.IsNullOrEmpty(distances))
      {
        // empty string is allowed
        return true;
      }

      try
      {
        IList<Tuple<int, double>> separated = StirrupDistanceParser.Parse(distances);

        if (separated != null && separated.Count != 0)
        {
          return true;
        }

        return false;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Opens the reinforced section editor for one design member. A reinforced member is created on
    /// the fly when the store has none, its section and cross section are fetched or created, and a
    /// negative section id is replaced before the dialog opens. When the dialog returns a section,
    /// an add action followed by a member update action is dispatched; a null result dispatches
    /// nothing.
    /// </summary>
    public static void InvokeReinforcementDialog(Redux.IStore<SMemberState> store, IDesignMemberInSubStructure dm)
    {
      var ssr = store.GetState();
      var modelContainer = new StructuralModelProxyImmutable(ssr.InputModel.Storage, ssr.ProjectInfo.Settings.CodeType);
      var indexFactory = new StructModelIndexFactory(ssr.InputModel.Storage);
      var modelIndexes = new StructModelIndexes(ssr.InputModel.Storage, ConnectionModeler.client.TranslateKey(53393), indexFactory);
      // Indexes must be set and relations rebuilt before the dialog reads the model container.
      modelContainer.SetIndexes(modelIndexes);
      modelContainer.Relations.Rebuild();

      ReinforcedDesignMember member = ssr.GetDesignMember(dm.DesignMember.Id) as ReinforcedDesignMember;
      if (member == null)
      {
        // The new member is not added to the store directly; it reaches the store through the
        // update action dispatched below.
        member = new ReinforcedDesignMember();
        member.Id = dm.DesignMember.Id;
        member.SetDesignMember(dm.DesignMember);
      }

      IMember1D member1d = dm.DesignMember.Members.FirstOrDefault() as IMember1D;
      MemberType memberType = member1d.MemberType;

      IDesignMemberReinforcedSection section = member.GetOrCreateReinforcedSection(member1d);

      IReinforcedSection rcs = section.GetOrCreateCrossSection(member1d, memberType);

      if (rcs.Id < 0)
      {
        // generated section - set id so that next is bigger (maximal id +1 in section) or 1
        var reinforcedSectionContainer = modelContainer.Model.GetContainer<IReinforcedSection>();
        if (reinforcedSectionContainer != null && reinforcedSectionContainer.Count > 0)
        {
          // Uses the id of the last item in the container: a last id of 7 gives 8.
          rcs.Id = reinforcedSectionContainer.Items.Last().Id + 1;
        }
        else
        {
          rcs.Id = 1;            // start with 1 - there is none reinforced section
        }
      }

      NonConformityInSection nonConformity = new NonConformityInSection();
      SetupPresenter presenter = new SetupPresenter(true);

      IReinforcedSection editedSection = ReinforcedSectionDialog.Show(rcs, null, null, modelContainer, null, null, nonConformity, presenter, false, 1, memberType, 1.0);

      if (editedSection != null)
      {
        // The edited section gets the id fixed above, so the dispatched action refers to the same
        // section.
        editedSection.Id = rcs.Id;
        var action = new AddReinforcedSectionAction(editedSection, dm.DesignMember.Id, section.CrossSectionRef.Id);

        // Both actions run as one sequence; the storage passed to the update action is the one
        // read from state at the start of this method.
        Redux.IAction dispatched = store.Dispatch(action.ToSequence().Then(UpdateReinforcedMemberAction.Create(member, ssr.InputModel.Storage, new StorageComparer())));
      }
    }

    /// <summary>
    /// Runs the concrete section check for the given design members. The stored model is cloned and
    /// made mutable for the check project, earlier results are loaded from a file beside the
    /// project, and the check controller is shown modally. Afterwards results are saved or deleted
    /// depending on whether the project is calculated, exposure classes are copied back from the
    /// checked copy, and the store receives the storage changes (if any) and the calculated flag.
    /// Any exception is shown in a message box and nothing is dispatched.
    /// </summary>
    public static void InvokeRcsDialog(Redux.IStore<SMemberState> store, IList<IDesignMemberInSubStructure> dms)
    {
      IServiceLocator previousServiceLocator;

      ProgressHelper.ShowProgress(Translator.Translate(ConnectionModeler.client.TranslateKey(53418)), true);

      var ssr = store.GetState();

      // Captured before the builder or controller can replace the global locator; it is restored
      // both after the dialog and in the finally block.
      previousServiceLocator = ServiceLocator.Current;

      // Starts as a pair of nulls so the restore in the finally block has values even when the
      // build never runs.
      Tuple<IConcreteSettings, IConcSetupECEN> settings = Tuple.Create<IConcreteSettings, IConcSetupECEN>(null, null);
      // Ensures the finally block disposes the results file only after its name was set in this
      // call.
      bool resultsFileSet = false;
      try
      {
        IRcsController rcsController = RcsControllerFactory.Create();
        // The check works on a copy; the store's own storage stays the baseline for the change
        // comparison later on.
        ContainerStorageImmutable rcsContainer = ssr.InputModel.Storage.Clone();

        var structuralModel = new StructuralModelProxyImmutable(rcsContainer.ToMutable(true, true), ssr.ProjectInfo.Settings.CodeType);

        var structModelIndexFactory = new StructModelIndexFactory(rcsContainer);
        var modelIndexes = new StructModelIndexes(rcsContainer, ConnectionModeler.client.TranslateKey(53393), structModelIndexFactory);
        structuralModel.SetIndexes(modelIndexes);
        structuralModel.Relations.Rebuild();

        IServiceInputParam parameters = ServiceInputParamFactory.Create();
        parameters.StructuralModel = structuralModel;
        parameters.Progress = null;
        parameters.CalculationControl = null;
        parameters.CheckResultStorage = GetResultStorage(ssr);

        List<IReinforcedDesignMember> members = new List<IReinforcedDesignMember>();
        foreach (var dm in dms)
        {
          var memberDm = ssr.GetDesignMember(dm.DesignMember.Id) as ReinforcedDesignMember;
          if (memberDm == null)
          {
            // generate member
            memberDm = new ReinforcedDesignMember();
            memberDm.Id = dm.DesignMember.Id;
            memberDm.SetDesignMember(dm.DesignMember);
          }
          if (memberDm != null)
          {
            members.Add(memberDm);
          }
        }
        GALVENO.Concrete.SingleCheckProject.SingleCheckProject project = null;

        var positionMap = new CheckPositionMap();

        ISystemLengthProvider systemLengthProviders = null;

        systemLengthProviders = SystemLengthProviderFactory.Create(parameters);
        // The concrete settings handed back through settings are restored in the finally block.
        // positionMap is passed to the builder and later read by IsCalculated and UpdateModel.
        project = SingleCheckProjectBuilder.Build(parameters, members, ssr.InputModel.SelectedSubStructureId, systemLengthProviders, ssr.RcsData.Sections, positionMap, ssr.CodeSettings.ConcreteSetup, out settings, null) as GALVENO.Concrete.SingleCheckProject.SingleCheckProject;
        // The resource dictionaries are added before the dialog is shown and removed again in the
        // finally block.
        AddDictionaries();

        // The results path is the model file name in the project directory with its extension
        // replaced.
        var projectPath = Path.ChangeExtension(Path.Combine(ssr.ProjectInfo.ProjectDirectory, ssr.InputModel.FileName), ConnectionModeler.client.TranslateKey(33867));
        ssr.RcsData.ResultsFile.SetFileName(projectPath);
        resultsFileSet = true;

        // old results of the sections have to be deleted
        foreach (var section in project.Sections)
        {
          ssr.RcsData.ResultsFile.RemoveSection(section as ISingleCheckSection);
        }

        // Previous results are loaded into the project before the dialog opens.
        SingleCheckProjectStorage.LoadResults(project, parameters, projectPath, Path.GetFileNameWithoutExtension(ssr.InputModel.FileName));
        Application.Current.SetActiveTabIndex(-1);
        rcsController.ShowDialog(project, Application.Current.MainWindow, null);

        // The results file is closed and cleared before results are saved or deleted at the same
        // path.
        if (ssr.RcsData.ResultsFile != null)
        {
          ssr.RcsData.ResultsFile.Dispose();
          ssr.RcsData.ResultsFile = null;
        }

        // Decides whether the project's results are written to projectPath or removed from it.
        bool isCalculated = SingleCheckProjectStorage.IsCalculated(project, parameters, positionMap);

        if (isCalculated)
        {
          SingleCheckProjectStorage.SaveResults(project, parameters, projectPath, Path.GetFileNameWithoutExtension(ssr.InputModel.FileName));
        }
        else
        {
          SingleCheckProjectStorage.DeleteResults(projectPath);
        }

        // The locator is restored before the store's storage indexes are rebuilt and compared with
        // the checked copy.
        ServiceLocator.SetLocatorProvider(() => previousServiceLocator);
        ssr.InputModel.Storage.Indexes.Rebuild(ssr.InputModel.Storage);

        ContainerStorageImmutable storage = ssr.InputModel.Storage;
        // Produces a copy of the checked container carrying the exposure classes found in the
        // check positions.
        ContainerStorageImmutable updatedStorage = UpdateModel(rcsContainer, positionMap);
        UpdateStorageFromRcsAction updateAction = UpdateStorageFromRcsAction.Create(storage, updatedStorage, new StorageComparer());

        // A null change set means the copy matches the store's storage, so only the results flag
        // is dispatched.
        if (updateAction.Changes != null)
        {
          SetRcsResultsAction resultsAction = new SetRcsResultsAction();
          resultsAction.IsCalculated = isCalculated;
          store.Dispatch(updateAction.ToSequence().Then(resultsAction));
        }
        else
        {
          SetRcsResultsAction resultsAction = new SetRcsResultsAction();
          resultsAction.IsCalculated = isCalculated;
          Redux.IAction dispatched = store.Dispatch(resultsAction);
        }
      }
      catch (Exception e)
      {
        MessageBoxResult result = MessageBox.Show(e.Message);
      }
      finally
      {
        // Runs on success and on failure; the settings are either those handed back by the build
        // or the initial nulls.
        ConcreteSettingsHelper.Restore(settings.Item1, settings.Item2);
        if (resultsFileSet && ssr.RcsData.ResultsFile != null)
        {
          ssr.RcsData.ResultsFile.Dispose();
          ssr.RcsData.ResultsFile = null;
        }
        ServiceLocator.SetLocatorProvider(() => previousServiceLocator);
        RemoveDictionaries();
      }
    }

    /// <summary>
    /// Clones the checked storage and, for each member in the position map that has both a design
    /// member and member data in the copy, copies the exposure classes of every position's Ec2
    /// concrete data onto that member data. Regions are visited in order of position and all
    /// positions write to the same member data, so the last position with Ec2 concrete data sets
    /// the final values.
    /// </summary>
    private static ContainerStorageImmutable UpdateModel(ContainerStorageImmutable storage, CheckPositionMap positionMap)
    {
      // must be real change to get fresh layouts
      var modelCopy = storage.Clone();

      foreach (var item in positionMap.Members)
      {
        var designMember = modelCopy.StructModel.DesignMembers.FirstOrDefault(d => d.Id == item.Id);
        var memberData = designMember == null ? null : modelCopy.ProjectData.MemberData.FirstOrDefault(m => m.Id == designMember.Reference.Id);

        if (designMember != null)
        {
          if (memberData != null)
          {
            var sections = positionMap.GetRegions(item).OfType<ReinforcedSectionRegionBase>().OrderBy(rg => rg.Position).ToList();
            for (int index = 0; index < sections.Count; index++)
            {
              foreach (var position in positionMap.GetPositions(item, sections[index]))
              {
                var concreteData = position.Section.Attributes.GetAttribute<IConcreteMemberData>() as ConcreteMemberDataEc2;
                if (concreteData != null)
                {
                  var expClasses = memberData.ExposureClasses as IExpClassesEc2;
                  IExposureClassesDataEc2 exposure = concreteData.ExposureClasses;

                  // A class whose flag is off is reset to the default value rather than kept.
                  expClasses.Carbonation = exposure.HasCarbonation ? exposure.Carbonation : default(ExposureClassEc2);
                  expClasses.Chlorides = exposure.HasChlorides ? exposure.Chlorides : default(ExposureClassEc2);
                  expClasses.SeaWater = exposure.HasSeaWater ? exposure.SeaWater : default(ExposureClassEc2);
                  expClasses.FreezeThaw = exposure.HasFreezeThaw ? exposure.FreezeThaw : default(ExposureClassEc2);
                  expClasses.ChemicalAttack = exposure.HasChemicalAttack ? exposure.ChemicalAttack : default(ExposureClassEc2);
                }
              }
            }
          }
        }
      }

      return modelCopy;
    }

    /// <summary>
    /// Prepares the same inputs as the check dialog without showing it: a mutable model built on a
    /// cloned storage with rebuilt indexes and relations, the result storage, the reinforced
    /// members (created when the store has none), a system length provider and store data. Storage
    /// holds the store's own storage, not the clone wrapped by the structural model.
    /// </summary>
    public static IRcsCalculationParameters GetRcsParameters(Redux.IStore<SMemberState> store, IList<IDesignMemberInSubStructure> dms, System.Action<double, string> progress = null)
    {
      var ssr = store.GetState();

      var parameters = new RcsCalculationParameters();

      var modelContainer = ssr.InputModel.Storage.Clone();
      var structuralModel = new StructuralModelProxyImmutable(modelContainer.ToMutable(true, true), ssr.ProjectInfo.Settings.CodeType);

      var structModelIndexFactory = new StructModelIndexFactory(modelContainer);
      var modelIndexes = new StructModelIndexes(modelContainer, ConnectionModeler.client.TranslateKey(53393), structModelIndexFactory);
      structuralModel.SetIndexes(modelIndexes);
      structuralModel.Relations.Rebuild();

      parameters.InputParam = ServiceInputParamFactory.Create();
      parameters.InputParam.StructuralModel = structuralModel;
      parameters.InputParam.Progress = null;
      parameters.InputParam.CalculationControl = null;
      parameters.InputParam.CheckResultStorage = GetResultStorage(ssr);
      parameters.Members = new List<IReinforcedDesignMember>();

      foreach (var dm in dms)
      {
        var memberDm = ssr.GetDesignMember(dm.DesignMember.Id) as ReinforcedDesignMember;
        if (memberDm == null)
        {
          // generate member
          memberDm = new ReinforcedDesignMember();
          memberDm.Id = dm.DesignMember.Id;
          memberDm.SetDesignMember(dm.DesignMember);
        }
        if (memberDm != null)
        {
          parameters.Members.Add(memberDm);
        }
      }
      // Created after the input parameters are filled in, since the factory receives them.
      parameters.SystemLengthProvider = SystemLengthProviderFactory.Create(parameters.InputParam);

      parameters.ProjectInfo = ssr.ProjectInfo;
      parameters.RcsSections = ssr.RcsData.Sections;
      parameters.SubStructureId = ssr.InputModel.SelectedSubStructureId;
      parameters.Storage = ssr.InputModel.Storage;

      return parameters;
    }

    /// <summary>
    /// Divides completed work by total work only when the total is positive, which avoids dividing
    /// by zero: 3 of 12 gives 0.25.
    /// </summary>
    private static void OnProgress(object sender, CalculationStatus status, ICalculationStatus calculationStatus, object state)
    {
      if (calculationStatus.TotalWork > 0)
      {
        var proportionCompleted = (double)calculationStatus.CompletedWork / (double)calculationStatus.TotalWork;
      }
    }

    /// <summary>
    /// Adds four resource dictionaries by relative URI; each is added only if a dictionary with
    /// that source is not already merged. The keys match those used by RemoveDictionaries.
    /// </summary>
    private static void AddDictionaries()
    {
      bool localeSet;
      localeSet = AddDictionary(Application.Current.Resources.MergedDictionaries, ConnectionModeler.client.TranslateKey(53451), UriKind.Relative);
      localeSet = AddDictionary(Application.Current.Resources.MergedDictionaries, ConnectionModeler.client.TranslateKey(53544), UriKind.Relative);
      localeSet = AddDictionary(Application.Current.Resources.MergedDictionaries, ConnectionModeler.client.TranslateKey(53641), UriKind.Relative);
      localeSet = AddDictionary(Application.Current.Resources.MergedDictionaries, ConnectionModeler.client.TranslateKey(53732), UriKind.Relative);
    }

    /// <summary>
    /// Removes the same four dictionaries that AddDictionaries adds, matching each by its source
    /// string.
    /// </summary>
    private static void RemoveDictionaries()
    {
      RemoveDictionary(Application.Current.Resources.MergedDictionaries, ConnectionModeler.client.TranslateKey(53451));
      var localeSet = RemoveDictionary(Application.Current.Resources.MergedDictionaries, ConnectionModeler.client.TranslateKey(53544));
      localeSet = RemoveDictionary(Application.Current.Resources.MergedDictionaries, ConnectionModeler.client.TranslateKey(53641));
      localeSet = RemoveDictionary(Application.Current.Resources.MergedDictionaries, ConnectionModeler.client.TranslateKey(53732));
    }

    /// <summary>
    /// create stirrup patterns from distances definition
    /// </summary>
    /// <param name="distances">definition</param>
    /// <param name="memberLength">length of the member</param>
    /// <returns>patterns or null</returns>
    public static IList<IRebarStirrupPattern> CreateStirrupPatterns(string distances, double memberLength)
    {
      // Each entry pairs a multiplier (Item1) with a spacing (Item2); an Item1 of -1 marks the
      // entry that fills the remaining length.
      var separated = StirrupDistanceParser.Parse(distances);
      if (separated != null)
      {
        List<IRebarStirrupPattern> result = new List<IRebarStirrupPattern>();

        bool leftEdge = false;
        bool rightEdge = false;

        double start = 0;
        // grow from left
        int leftEnd = GALVENO.Extension.FirstIndexOf(separated, data => data.Item1 == -1);
        if (leftEnd == -1)
          leftEnd = separated.Count;

        for (int i = 0; i < leftEnd; i++)
        {
          var distLongMulti = separated[i];
          // Example for entries (4, 0.15), (-1, 0.2), (2, 0.1) on a member 3.0 long: the left
          // pattern runs 0 to 0.6, the right pattern 2.8 to 3.0, and the fill pattern 0.6 to 2.8
          // with spacing 0.2 and alignment Both.
          double end = start + distLongMulti.Item1 * distLongMulti.Item2;
          RebarStirrupPattern pattern = new RebarStirrupPattern();
          pattern.Distance = distLongMulti.Item2;
          pattern.Start = start;
          pattern.End = end;
          pattern.Alignment = RebarStirrupPatternAlignment.Start;

          result.Add(pattern);
          start = end;

          leftEdge = true;
        }

        // grow from right
        double end2 = memberLength;
        int rightStart = result.Count;
        // When no -1 entry exists leftEnd equals Count and this loop does not run; otherwise it
        // stops just after the fill entry.
        for (int i = separated.Count - 1; i > leftEnd; i--)
        {
          var distLongMulti = separated[i];

          double start2 = end2 - distLongMulti.Item1 * distLongMulti.Item2;
          RebarStirrupPattern pattern = new RebarStirrupPattern();
          pattern.Distance = distLongMulti.Item2;
          pattern.Start = start2;
          pattern.End = end2;
          pattern.Alignment = RebarStirrupPatternAlignment.End;

          // Inserting each pattern at the same index while walking right to left keeps the list in
          // ascending order along the member.
          result.Insert(rightStart, pattern);
          end2 = start2;

          rightEdge = true;
        }

        // Searched again because leftEnd was overwritten with Count when no fill entry exists.
        leftEnd = GALVENO.Extension.FirstIndexOf(separated, data => data.Item1 == -1);
        if (leftEnd != -1)
        {
          // allign start or end or middle to have member long enough
          if (!GALVENO.Extension.IsEqual(start, end2, 1e-6))
          {
            var distLongMulti = separated[leftEnd];
            RebarStirrupPatternAlignment align = GetAlignment(leftEdge, rightEdge);

            RebarStirrupPattern pattern = new RebarStirrupPattern();
            pattern.Distance = distLongMulti.Item2;
            pattern.Start = start;
            pattern.End = end2;
            pattern.Alignment = align;

            // Inserted at the boundary index, so the fill sits between the left and right
            // patterns.
            result.Insert(rightStart, pattern);
          }
        }

        return result;
      }

      return null;
    }

    /// <summary>
    /// Creates the results holder on first use and opens the result storage from the project's
    /// results file, creating the results directory first when it is missing. The opened storage is
    /// kept in state and returned as is on later calls.
    /// </summary>
    private static ICheckResultStorage GetResultStorage(SMemberState state)
    {
      string projectPath = Path.Combine(state.ProjectInfo.ProjectDirectory, state.InputModel.FileName);
      if (state.RcsData.CheckResults == null)
      {
        // create storage
        state.RcsData.CheckResults = new CheckResultsHolder();
      }
      if (state.RcsData.CheckResults.Storage == null)
      {
        // try load from project directory
        string projectResultsPath = ResultsPathHelper.GetResultsDirectory(projectPath);
        if (!Directory.Exists(projectResultsPath))
        {
          var di = Directory.CreateDirectory(projectResultsPath);
        }

        state.RcsData.CheckResults.Storage = CheckResultStorageFactory.Open(ResultsPathHelper.GetResultsFile(projectPath));
      }

      return state.RcsData.CheckResults.Storage;
    }

    /// <summary>
    /// Matches existing dictionaries by the original source string; returns true only when a new
    /// dictionary was added.
    /// </summary>
    internal static bool AddDictionary(Collection<ResourceDictionary> dictionaries, string uriString, UriKind uriKind)
    {
      var oldDictionary = dictionaries.Any(d => d.Source != null && d.Source.OriginalString == uriString);

      if (!oldDictionary)
      {
        dictionaries.Add(new ResourceDictionary { Source = new Uri(uriString, uriKind) });
        return true;
      }
      return false;
    }

    /// <summary>
    /// Returns right after the first matching removal, so the loop never continues over the
    /// modified collection; returns false when nothing matches.
    /// </summary>
    internal static bool RemoveDictionary(Collection<ResourceDictionary> dictionaries, string uriString)
    {
      foreach (var dictionary in dictionaries)
      {
        if (dictionary.Source != null && dictionary.Source.OriginalString == uriString)
        {
          bool removed = dictionaries.Remove(dictionary);
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Left and right edges give Both, left only gives Start, and right only or neither gives End.
    /// </summary>
    internal static RebarStirrupPatternAlignment GetAlignment(bool leftEdge, bool rightEdge)
    {
      if (leftEdge & rightEdge)
      {
        return RebarStirrupPatternAlignment.Both;
      }

      if (leftEdge && !rightEdge)
      {
        return RebarStirrupPatternAlignment.Start;
      }
      return RebarStirrupPatternAlignment.End;
    }
  }
}
