/*
 * Turns 2D finite element scenes into contour visuals. GetOrderedScene first puts the scenes into
 * a fixed order using the coordinates of their walls that are not inclined. Stress tensor data is
 * then either computed for each scene or read from a calculation result, and DRDesign2DCreator
 * draws one contour scene per scene. The visuals are flattened, three per scene, into one list
 * that follows the scene order. GetGroupOfFiniteElementsBelongToWall uses the same ordering to
 * split the elements around chosen wall nodes of the first and last scene into four sets. None of
 * these methods reads or writes a field.
 */
namespace SyneLin.DRDesignPresenter
{
  using CI.Geometry3D;
  using CI.SceneDrw2D;
  using GALVENO.UI.Presentation2D;
  using GALVENO.UI.Presentation2D.Mesh.Misc;
  using GALVENO.UI.Presentation2D.Model.Views.UCs;
  using SyneLin.DRDesign;
  using SyneLin.DRDesignCalculator.Result;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;
  public static partial class DRResult2DPresenter
  {
    #region Methods

    #region Public

    /// <summary>
    /// Computes the tensor data for each ordered scene and then draws it. inContourScene is indexed
    /// by position in the ordered list, not in inScene2DList, so its i-th scale goes with the i-th
    /// scene that GetOrderedScene returns.
    /// </summary>
    public static IList<Visual> create2DResults(List<IScene2D> inScene2DList, List<int> inContourScene, ISetupData inSetupData, bool inIntersection)
    {
      List<IScene2D> wOrderedScene2DList = GetOrderedScene(inScene2DList);

      List<IList<TenzorData>> wTenzorList = new List<IList<TenzorData>>();
      foreach (IScene2D scene in wOrderedScene2DList)
      {
        // The collector is seeded with the scene's nodes, minus those of walls for which
        // IsInclinedLine is true, before any elements are added.
        List<Node2D> wNodeList = GetNodes2D(new[] { new KeyValuePair<Scene2D, IList<MemberPart2D>>(scene as Scene2D, (scene as Scene2D).MemberPart2DList) });
        FiniteElementCollector wFiniteElementCollector = new FiniteElementCollector(wNodeList);
        TenzorDataCalculator wTenzorCalculator = new TenzorDataCalculator();
        // Without intersection the scene's plain elements are used. With it,
        // AggregateFiniteElements first attaches each merging node to both FE nodes it joins, so
        // elements on either side share that node when the tensors are computed.
        if (!inIntersection)
        {
          wFiniteElementCollector.AddRange(GetFiniteElements(new List<Scene2D> { scene as Scene2D }));
          wTenzorList.Add(wTenzorCalculator.CalculateValue(wFiniteElementCollector));
        }
        else
        {
          wFiniteElementCollector.AddRange(AggregateFiniteElements(new List<Scene2D> { scene as Scene2D }));
          wTenzorList.Add(wTenzorCalculator.CalculateValue(wFiniteElementCollector));
        }

      }
      List<IList<Visual>> wVisualSceneList = new List<IList<Visual>>();
      // wTenzorList was filled in this same order, so index i pairs each scene with its own tensor
      // list.
      for (int i = 0; i < wOrderedScene2DList.Count; i++)
      {
        IList<TenzorData> wPressureList = wTenzorList[i];
        IScene2D wScene2D = wOrderedScene2DList[i];
        if (wScene2D is Scene2D)
        {
          wVisualSceneList.Add(DRDesign2DCreator.createContourScene(wScene2D as Scene2D, wPressureList, inContourScene[i]));
        }
      }
      // Only the first three visuals of each contour scene are kept.
      return CombineSolution2DScenes(wVisualSceneList);
    }
    /// <summary>
    /// Reads precomputed tensor data from the result instead of calculating it. Every scene gets
    /// the same contour scaling, so the scale list only keeps the indices aligned with the ordered
    /// scenes.
    /// </summary>
    public static IList<Visual> create2DResults(ACalculationResultScene inCalculationResultScene2D, ISetupData inSetupData, ContourScene inContourScene, bool inIntersection)
    {
      List<IScene2D> inScene2DList = inCalculationResultScene2D.Scene2DList;
      List<int> inContourSceneScaleList = new List<int>();
      List<IList<Visual>> wVisualSceneList = new List<IList<Visual>>();
      List<IScene2D> wOrderedScene2DList = GetOrderedScene(inScene2DList);
      foreach(IScene2D wScene in wOrderedScene2DList)
      {
        inContourSceneScaleList.Add(inContourScene.ContourGroup.Scaling);
      }
      for (int i = 0; i < wOrderedScene2DList.Count; i++)
      {
        IScene2D wScene2D = wOrderedScene2DList[i];
        if (wScene2D is Scene2D)
        {
          // The scene is matched to its tensor list by == on the key. First throws
          // InvalidOperationException when the result holds no tensor list for that scene.
          var wPressureList = inCalculationResultScene2D.TenzorDataList.Where(ca => ca.Key == wScene2D).Select(cb => cb.Value).First();
          wVisualSceneList.Add(DRDesign2DCreator.createContourScene(wScene2D as Scene2D, wPressureList, inContourSceneScaleList[i]));
        }
        else if (wScene2D is ReinforcementScene)
        {
          ReinforcementScene wReinforcemenetScene = wScene2D as ReinforcementScene;
          // The reinforcement is converted to a drawing group and wrapped in a cross-section
          // scene. Its create call with inSetupData yields the visuals.
          DrawingGroup wDrawingGroup = DRDesign2DCreator.convertReinforcementScene(wReinforcemenetScene.Reinforcement);
          AContentScene wUcrl_CrossSectionScene = CreateUCrl_ReinforcementScene(wReinforcemenetScene.Id, wReinforcemenetScene.Description, wReinforcemenetScene.AxisInformationList, wDrawingGroup);
          wVisualSceneList.Add(wUcrl_CrossSectionScene.create(inSetupData));
        }
      }
      return CombineSolution2DScenes(wVisualSceneList);
    }
    /// <summary>
    /// Each result contributes only the first scene of its Scene2DList and the first tensor list of
    /// its TenzorDataList.
    /// </summary>
    public static IList<Visual> create2DResults(List<ACalculationResultScene> inCalculationResultScene2D, List<ISetupData> inSetupData, ContourScene inContourScene, bool inIntersection)
    {
      List<Visual> wList = new List<Visual>();
      List<Scene2D> wScene3DList = new List<Scene2D>();
      List<int> wPressureSceneList = new List<int>();
      List<IScene2D> wOrderedScene2DList = inCalculationResultScene2D.Select(cc => cc.Scene2DList.First()).ToList();
      wOrderedScene2DList = GetOrderedScene(wOrderedScene2DList);
      // Each ordered scene is mapped back to the result it came from, so the tensors follow the
      // new scene order.
      List<IList<TenzorData>> wCalculatedStress = wOrderedScene2DList.Select(cd => inCalculationResultScene2D.First(ce => ce.Scene2DList.First() == cd).TenzorDataList.First().Value).ToList();
      foreach (IScene2D wScene in wOrderedScene2DList)
      {
        wScene3DList.Add(wScene as Scene2D);
        wPressureSceneList.Add(inContourScene.ContourGroup.Scaling);
      }     
      for (int i = 0; i < wOrderedScene2DList.Count; i++)
      {
        IList<TenzorData> wStressOnScene = wCalculatedStress[i];
        // All visuals go into one flat list, so the call below binds to the private List<Visual>
        // overload, which re-slices the list in threes.
        wList.AddRange(DRDesign2DCreator.createContourScene(wScene3DList[i], wStressOnScene, wPressureSceneList[i]));
      }
      IList<Visual> wCombinedAllScenes = CombineSolution2DScenes(wList);
      return wCombinedAllScenes;
    }
    /// <summary>
    /// Takes the visuals at positions 0, 1 and 2 of each inner list and drops any further ones. An
    /// inner list with fewer than three entries makes the call throw.
    /// </summary>
    internal static IList<Visual> CombineSolution2DScenes(IList<IList<Visual>> inVisualSceneList)
    {
      IList<Visual> wVisualScene = new List<Visual>();
      foreach (var wVisualScene2D in inVisualSceneList)
      {
        wVisualScene.Add(wVisualScene2D.First());
        wVisualScene.Add(wVisualScene2D[1]);
        wVisualScene.Add(wVisualScene2D[2]);
      }
      return wVisualScene;
    }
    /// <summary>
    /// Only the first and last Scene2D of the ordered list are searched. Elements are selected
    /// around one top wall that is not inclined and around the inclined walls with the largest and
    /// smallest start X.
    /// </summary>
    public static List<ISet<FiniteElement2D>> GetGroupOfFiniteElementsBelongToWall(List<IScene2D> inScene2DList)
    {
      List<IScene2D> wScene2DList = GetOrderedScene(inScene2DList);
      // ToDictionary keys by scene, so a scene that appears twice in the ordered list makes it
      // throw ArgumentException.
      var wScene2DListFromMemberPart2hD = wScene2DList.ToDictionary(ca => ca, cb => cb as Scene2D).Where(cc => cc.Value != null).Select(cd => new KeyValuePair<Scene2D, IList<MemberPart2D>>(cd.Value, cd.Value.MemberPart2DList));
      var wWallList = wScene2DListFromMemberPart2hD.SelectMany(ck => ck.Value).Where(cg => cg is Wall2D).Cast<Wall2D>();
      // Inclined walls are sorted by start X, largest first. First() is therefore the wall with
      // the largest start X and Last() the one with the smallest.
      var wInclinedLineWallList = wWallList.Where(cf => IsInclinedLine(cf)).OrderByDescending(cf => cf.StartNode.Position.X);
      // The other walls are sorted by the lower of their two end Y values, highest first. Only
      // First() is used below.
      var wVerticalLineWalList = wWallList.Where(cf => !IsInclinedLine(cf)).OrderByDescending(cf => cf.StartNode.Position.Y < cf.EndNode.Position.Y ? cf.StartNode.Position.Y : cf.EndNode.Position.Y);
      // GetNodes2D leaves out inclined-wall nodes, so the exact position matches below find nodes
      // of other parts that sit at those positions.
      List<Node2D> wListScene1 = GetNodes2D(new[] { wScene2DListFromMemberPart2hD.First() });
      List<Node2D> wListScene2 = GetNodes2D(new[] { wScene2DListFromMemberPart2hD.Last() });

      List<Node2D> wListScene1InclinedWall = wListScene1.Where(cf => cf.Position == wInclinedLineWallList.First().StartNode.Position).ToList();
      List<Node2D> wListScene2InclinedWall = wListScene2.Where(cf => cf.Position == wInclinedLineWallList.Last().EndNode.Position).ToList();

      // The same top wall serves both scenes: its end position picks nodes of the first scene and
      // its start position picks nodes of the last.
      var wNodeGroup = wListScene1.Where(cf => cf.Position == wVerticalLineWalList.First().EndNode.Position).ToList();
      var wLastNodeGroup = wListScene2.Where(cf => cf.Position == wVerticalLineWalList.First().StartNode.Position).ToList();

      FiniteElementCollector wFiniteElementCollector = new FiniteElementCollector(wListScene1);
      FiniteElementCollector wLastFiniteElementCollector = new FiniteElementCollector(wListScene2);


      List<ISet<FiniteElement2D>> wElementGroup = new List<ISet<FiniteElement2D>>();
      // An element joins a group when the first node of any of its three FE nodes has the id N of
      // a selected node, from either the top-wall match or the inclined-wall match.
      wElementGroup.Add(wFiniteElementCollector.Where(cg => wNodeGroup.Any(cf => cf.N == cg.FENode1.Nodes.First() || cf.N == cg.FENode2.Nodes.First() || cf.N == cg.FENode3.Nodes.First()) || wListScene1InclinedWall.Any(cf => cf.N == cg.FENode1.Nodes.First() || cf.N == cg.FENode2.Nodes.First() || cf.N == cg.FENode3.Nodes.First())).ToHashSet());
      wElementGroup.Add(wLastFiniteElementCollector.Where(cg => wLastNodeGroup.Any(cf => cf.N == cg.FENode1.Nodes.First() || cf.N == cg.FENode2.Nodes.First() || cf.N == cg.FENode3.Nodes.First()) || wListScene2InclinedWall.Any(cf => cf.N == cg.FENode1.Nodes.First() || cf.N == cg.FENode2.Nodes.First() || cf.N == cg.FENode3.Nodes.First())).ToHashSet());

      List<ISet<FiniteElement2D>> wElementGroup2 = new List<ISet<FiniteElement2D>>();
      // Each collector is filtered again by membership in either group. An element enumerated by
      // the first collector is therefore kept even if only the second group contains it.
      ISet<FiniteElement2D> wElements1 = wFiniteElementCollector.Where(cf => wElementGroup.Any(cg => cg.Contains(cf))).ToHashSet();
      ISet<FiniteElement2D> wElements2 = wLastFiniteElementCollector.Where(cf => wElementGroup.Any(cg => cg.Contains(cf))).ToHashSet();
      ISet<FiniteElement2D> wIntersectElementList = new HashSet<FiniteElement2D>();
      HashSet<FiniteElement2D> wElementGroup2_1 = new HashSet<FiniteElement2D>();
      HashSet<FiniteElement2D> wElementGroup2_2 = new HashSet<FiniteElement2D>();
      // Elements of each side that share a node with the other side go both into the intersection
      // and into that side's own shared set.
      foreach (var wElement in wElements1)
      {
        if (IsConainedInAnotherGroup(wElement, wElements2))
        {
          wIntersectElementList.Add(wElement);
          wElementGroup2_1.Add(wElement);
        }
      }
      foreach (var wElement in wElements2)
      {
        if (IsConainedInAnotherGroup(wElement, wElements1))
        {
          wIntersectElementList.Add(wElement);
          wElementGroup2_2.Add(wElement);
        }
      }
      // Removing the intersection leaves the elements that touch only their own side. The sets are
      // returned in this order: first only, shared from first, shared from last, last only.
      ISet<FiniteElement2D> HoriziontalWallelements1Distinct = wElements1.Except(wIntersectElementList).ToHashSet();
      ISet<FiniteElement2D> HoriziontalWallelements2Distinct = wElements2.Except(wIntersectElementList).ToHashSet();

      wElementGroup2.Add(HoriziontalWallelements1Distinct);
      wElementGroup2.Add(wElementGroup2_1);
      wElementGroup2.Add(wElementGroup2_2);
      wElementGroup2.Add(HoriziontalWallelements2Distinct);
      return wElementGroup2;
    }

    #endregion Public

    #region Private

    /// <summary>
    /// Copies the flat list three items at a time, with i advanced inside the body. For example,
    /// with 7 visuals the passes copy items 0–2, 3–5 and then 6, after which ElementAt(7) throws
    /// ArgumentOutOfRangeException. The count must therefore be a multiple of three.
    /// </summary>
    private static IList<Visual> CombineSolution2DScenes(List<Visual> wContourScene)
    {
      List<Visual> wCombinedScenes = new List<Visual>();
      for (int i = 0; i < wContourScene.Count;)
      {
        wCombinedScenes.Add(wContourScene.ElementAt(i++));
        wCombinedScenes.Add(wContourScene.ElementAt(i++));
        wCombinedScenes.Add(wContourScene.ElementAt(i++));
      }
      return wCombinedScenes;
    }



    /// <summary>
    /// Collects the nodes that lie exactly at the wall's start point in every scene whose parts
    /// include inWall. It returns the elements whose first or second FE node begins with one of
    /// those node ids; the third FE node is not checked here.
    /// </summary>
    private static IList<FiniteElement2D> GetFiniteElementsBelongToWall(Dictionary<Scene2D, IList<MemberPart2D>> wScene2DdDictionaryMemberPart2D, Wall2D inWall)
    {
      List<Node2D> wNode2DList = wScene2DdDictionaryMemberPart2D.Where(ck => ck.Value.Any(cf => cf == inWall)).Select(ca => ca.Key).SelectMany(cl => cl.NodeList).Where(cm => cm.Position.Equals(inWall.StartPoint)).ToList();
      FiniteElementCollector wFiniteElementCollector = new FiniteElementCollector(wNode2DList);
      IList<FiniteElement2D> wElement2DList = wFiniteElementCollector.Where(cm => wNode2DList.Any(cn => cn.N == cm.FENode1.Nodes.First() || cn.N == cm.FENode2.Nodes.First())).ToList();

      return wElement2DList;
    }
    /// <summary>
    /// Entries with a null scene are skipped. Walls for which IsInclinedLine is true contribute no
    /// nodes, while every other part contributes its whole NodeList, so a node shared by several
    /// parts appears once per part.
    /// </summary>
    private static List<Node2D> GetNodes2D(IEnumerable<KeyValuePair<Scene2D, IList<MemberPart2D>>> inScene2DList)
    {
      List<Node2D> wNodes2DList = inScene2DList.Where(cc => cc.Key != null).SelectMany(cc => cc.Value).Where(cf => !(cf is Wall2D) || !IsInclinedLine(cf as Wall2D)).SelectMany(cg => cg.NodeList).ToList();
      return wNodes2DList;
    }
    /// <summary>
    /// The exact type comparison excludes subclasses of FiniteElement2D. The sequence is lazy, so
    /// the filter runs only when the caller enumerates it, against the model built here.
    /// </summary>
    private static IEnumerable<FiniteElement2D> GetFiniteElements(List<Scene2D> inScene2D)
    {
      ScenesFrameWork2D wFrameWork2D = new ScenesFrameWork2D(inScene2D);
      IEnumerable<FiniteElement2D> wfiniteElements = wFrameWork2D.ScenesModel.ModelParts.Where(ca => ca.Value.GetType() == typeof(FiniteElement2D)).Select(cb => cb.Value as FiniteElement2D);
      return wfiniteElements;
    }
    /// <summary>
    /// Selects the same elements as GetFiniteElements. The merging loop runs before returning, so
    /// the added nodes are already present when the lazy sequence is enumerated.
    /// </summary>
    private static IEnumerable<FiniteElement2D> AggregateFiniteElements(List<Scene2D> inScene2D)
    {
      ScenesFrameWork2D wFrameWork2D = new ScenesFrameWork2D(inScene2D);
      IEnumerable<FiniteElement2D> wfiniteElements = wFrameWork2D.ScenesModel.ModelParts.Where(ca => ca.Value.GetType() == typeof(FiniteElement2D)).Select(cb => cb.Value as FiniteElement2D);
      foreach (MergingNode wMergingNode in wFrameWork2D.ScenesModel.Model2D.MergingNodes)
      {
        var wFElement1 = wMergingNode.FENode1;
        var wFElement2 = wMergingNode.FENode2;
        wFElement1.AddNode(wMergingNode.Node);
        wFElement2.AddNode(wMergingNode.Node);
      }
      return wfiniteElements;
    }
    /// <summary>
    /// Returns the collector that FindFiniteElements builds for inKey. inKey must not be empty, and
    /// some wall's start Y must be IsEqualTo the first key node's Y, or First or Last throws.
    /// </summary>
    private static FiniteElementCollector GetFiniteElement(List<Scene2D> inScene2DList, List<Node2D> inKey, List<KeyValuePair<Scene2D, IList<MemberPart2D>>> inScene2DdDictionaryMemberPart2D)
    {
      FiniteElementCollector wFiniteElementCollection = new FiniteElementCollector(inKey);
      ScenesFrameWork2D wFrameWork2D = new ScenesFrameWork2D(inScene2DList);
      FiniteElementCollector wFiniteElementColl = wFrameWork2D.ScenesModel.FindFiniteElements(inKey);
      IList<Wall2D> wWall2DList = inScene2DdDictionaryMemberPart2D.SelectMany(cb => cb.Value).OfType<Wall2D>().ToList();
      Wall2D wWall = wWall2DList.Last(ca => ca.StartPoint.Y.IsEqualTo(inKey.First().Position.Y));
      Scene2D wScene2D = inScene2DdDictionaryMemberPart2D.FirstOrDefault(ca => ca.Value.Any(cb => cb == wWall)).Key;
      return wFiniteElementColl;
    }
    /// <summary>
    /// Returns at most four scenes: first, second, an optional third and an optional last.
    /// Non-Scene2D entries get no walls, so they never fill a slot. Scenes that match no slot are
    /// left out, and the checks do not stop one scene from filling two slots.
    /// </summary>
    private static List<IScene2D> GetOrderedScene(List<IScene2D> inScene2DList)
    {
      List<IScene2D> wOrderedScene2DList = new List<IScene2D>();

      Dictionary<IScene2D, IList<MemberPart2D>> wScene2DdDictionaryMemberPart2D = new Dictionary<IScene2D, IList<MemberPart2D>>();


      // Entries that are not Scene2D get an empty part list, and only walls that are not inclined
      // are kept for the checks below.
      foreach (IScene2D wScene2D in inScene2DList)
      {
        List<MemberPart2D> wMemberPart2DList = wScene2D is Scene2D ? (wScene2D as Scene2D).MemberParts.Where(ca => !(ca is Wall2D) || !IsInclinedLine(ca as Wall2D)).ToList() : new List<MemberPart2D>();

        wScene2DdDictionaryMemberPart2D.Add(wScene2D, wMemberPart2DList);
      }
      // CheckIfWallIsInclined is true for every wall left in the map. The first candidates are
      // therefore scenes where some wall ends at the largest start X among that scene's walls,
      // compared exactly.
      List<IScene2D> wScenesFirst = inScene2DList.Where(cc => wScene2DdDictionaryMemberPart2D[cc].Any(cm => CheckIfWallIsInclined(cm) && wScene2DdDictionaryMemberPart2D[cc].OfType<Wall2D>().Max(ck => ck.StartPoint.X) == (cm as Wall2D).EndPoint.X)).ToList();
      IScene2D wScenesLast = new Scene2D();
      if (wScenesFirst.Count == 0)
      {
        // In any scene with a kept wall, the wall with the largest start X matches this test, so
        // every such scene becomes a first candidate. The last slot repeats the end-X test that
        // just found nothing, so it becomes null.
        wScenesFirst = inScene2DList.Where(cc => wScene2DdDictionaryMemberPart2D[cc].Any(cm => CheckIfWallIsInclined(cm) && wScene2DdDictionaryMemberPart2D[cc].OfType<Wall2D>().Max(ck => ck.StartPoint.X) == (cm as Wall2D).StartPoint.X)).ToList();
        wScenesLast = inScene2DList.Where(cc => wScene2DdDictionaryMemberPart2D[cc].Any(cm => CheckIfWallIsInclined(cm) && wScene2DdDictionaryMemberPart2D[cc].OfType<Wall2D>().Max(ck => ck.StartPoint.X) == (cm as Wall2D).EndPoint.X)).FirstOrDefault();
      }
      else
      {
        // By the same reasoning, the start-X test holds for any scene with a kept wall, so last is
        // the first such scene in input order.
        wScenesLast = inScene2DList.Where(cc => wScene2DdDictionaryMemberPart2D[cc].Any(cm => CheckIfWallIsInclined(cm) && wScene2DdDictionaryMemberPart2D[cc].OfType<Wall2D>().Max(ck => ck.StartPoint.X) == (cm as Wall2D).StartPoint.X)).FirstOrDefault();
      }
      // First throws InvalidOperationException when no scene other than the chosen first
      // qualifies. The input therefore needs at least two scenes that have a kept wall.
      IScene2D wScenesSecond = inScene2DList.Where(cc => wScene2DdDictionaryMemberPart2D[cc].Any(cm => CheckIfWallIsInclined(cm) && wScene2DdDictionaryMemberPart2D[cc].OfType<Wall2D>().Max(ck => ck.EndPoint.Y) == cm.EndPoint.Y) && cc != wScenesFirst.First()).First();
      // The third scene needs a wall that starts at the largest end Y of its scene's walls. Only
      // the first scene is excluded, so the third may be the same scene as the second.
      IScene2D wScenesThird = inScene2DList.FirstOrDefault(cc => wScene2DdDictionaryMemberPart2D[cc].Any(cm => CheckIfWallIsInclined(cm) && wScene2DdDictionaryMemberPart2D[cc].OfType<Wall2D>().Max(ck => ck.EndPoint.Y) == cm.StartPoint.Y) && cc != wScenesFirst.First());
      wOrderedScene2DList.Add(wScenesFirst.First());
      wOrderedScene2DList.Add(wScenesSecond);
      if (wScenesThird != null)
      {
        wOrderedScene2DList.Add(wScenesThird);
      }
      if (wScenesLast != null)
      {
        wOrderedScene2DList.Add(wScenesLast);
      }
      return wOrderedScene2DList;
    }
    /// <summary>
    /// Returns true only for Wall2D parts whose IsInclinedLine() is false; any other part gives
    /// false.
    /// </summary>
    private static bool CheckIfWallIsInclined(MemberPart2D wMemberPart2D)
    {
      if (wMemberPart2D as Wall2D == null)
      {
        return false;
      }
      return !(wMemberPart2D as Wall2D).IsInclinedLine();
    }
    private static bool IsInclinedLine(Wall2D inWall)
    {
      return inWall.IsInclinedLine();
    }
    /// <summary>
    /// Only the ids in the element's FENode1 are compared, against the nodes of all three FE nodes
    /// of each element in the set. For example, if FENode1 holds ids {4, 9} and some element's
    /// FENode3 holds node 9, the result is true.
    /// </summary>
    private static bool IsConainedInAnotherGroup(FiniteElement2D inWall, ISet<FiniteElement2D> wVerticalLineWalElement)
    {

      List<int> wNodeIdList = inWall.FENode1.Nodes.Select(ca => ca.N).ToList();
      bool result = wVerticalLineWalElement.Where(cf => cf.FENode1.Nodes.Select(cc => cc.N).Any(cd => wNodeIdList.Contains(cd)) || cf.FENode2.Nodes.Select(cc => cc.N).Any(cd => wNodeIdList.Contains(cd)) || cf.FENode3.Nodes.Select(cc => cc.N).Any(cd => wNodeIdList.Contains(cd))).Any();
      return result;
    }

    /// <summary>
    /// Builds the default concrete contour group from the same result and passes it to the overload
    /// that reads precomputed tensors.
    /// </summary>
    public static IList<Visual> create2DResults(ACalculationResultScene inCalculationResultScene2D, ISetupData inSetupData, bool inIntersection)
    {
      ContourScene wContourScene = new ContourScene();
      wContourScene.ContourGroup = DRDesign2DCreator.createDefaultContourGroupForConcrete(MaterialKindEnum.Concrete, inCalculationResultScene2D).ContourGroup;

      return create2DResults(inCalculationResultScene2D, inSetupData, wContourScene, inIntersection);
    }

    #endregion Private

    #endregion Methods

    /// <summary>
    /// inAxisInformation needs at least two entries: [0] becomes the X title and [1] the Y title.
    /// Both use the default font at size 10 * 0.7 = 7 with an offset of (3, 3).
    /// </summary>
    private static AContentScene CreateUCrl_ReinforcementScene(string inIDSection, string inDescription, IList<AxisInformation> inAxisInformation, DrawingGroup inDrawingGroup)
    {
      UCrl_CrossSectionScene wUCrlCrossSectionScene = new UCrl_CrossSectionScene();
      wUCrlCrossSectionScene.Id = inIDSection;
      wUCrlCrossSectionScene.Description = inDescription;
      IList<AnnotationData> wFormatAnnotationDataList = new List<AnnotationData>();
      wFormatAnnotationDataList.Add(new AnnotationData(MathModule.Kernel.Presentation.InterfaceTypes.EIsoAnnotationTypes.X_TITLE, inAxisInformation[0].Description, new Point(inAxisInformation[0].Position.X, inAxisInformation[0].Position.Y), FontFamilyForWpf.DefaultFontFamily.Source, (10 * 0.7), new Vector(3, 3)));
      wFormatAnnotationDataList.Add(new AnnotationData(MathModule.Kernel.Presentation.InterfaceTypes.EIsoAnnotationTypes.Y_TITLE, inAxisInformation[1].Description, new Point(inAxisInformation[1].Position.X, inAxisInformation[1].Position.Y), FontFamilyForWpf.DefaultFontFamily.Source, (10 * 0.7), new Vector(3, 3)));
      UCrl_CrossSectionSchemeData wUCrlCrossSectionSchemeData = new UCrl_CrossSectionSchemeData() { Axis = wFormatAnnotationDataList, IsHorizontalAxisHorizontal = false, Section = new UserControlDataWithCrudVisual(), BackgroundColor = ColorForWpf.Transparent };
      wUCrlCrossSectionScene.Setting = new UserControlTypeData { UserControl = typeof(UCrl_CrossSectionScene) };
      wUCrlCrossSectionScene.SchemeData = wUCrlCrossSectionSchemeData;
      // These are set on the Section object that the scheme data already holds, so setting them
      // after SchemeData is assigned still reaches the scene.
      wUCrlCrossSectionSchemeData.Section.DrawingGroup = inDrawingGroup;
      wUCrlCrossSectionSchemeData.Section.Name = inIDSection;
      return wUCrlCrossSectionScene;
    }
  }
}
