namespace AnalysisModelCreator
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using AnalysisModel;
  using AnalysisModelMesher;
  using CI.DataModel;
  using CI.Geometry3D;
  using GALVENO.StructModel;
  using GALVENO.StructModel.Loading;
  using GALVENO.StructModel.Structure;

  /// <summary>
  /// Class for converting BIM Structural model to analysis model.
  /// </summary>
  public partial class StructuralAnalysisDispatch
  {
    /// <summary>
    /// Adds line load with sign of loadVector.
    /// </summary>
    /// <param name="xyz">X, Y or Z oriented vector, values X=0, Y=1, Z=2.</param>
    /// <param name="sructImpuls">The structural impulse.</param>
    /// <param name="loadVector">The load vector.</param>
    /// <param name="relbeg">The relative begining.</param>
    /// <param name="relend">The relative ending.</param>
    /// <param name="analysisLoadCase">The analysis load case.</param>
    /// <param name="femElem">The fem element.</param>
    protected void AddLineImpuls(int xyz, ILoadOnLine sructImpuls, Vector3D loadVector, double relbeg, double relend, SolverLoadCase analysisLoadCase, NodesFemElem2DEdge femElem)
    {
      var iplbeg = 0.0;
      var iplend = 0.0;
      // Values of xyz other than 0, 1 or 2 leave both impulses at zero, so no load is added.
      switch (xyz)
      {
        case 0:
          iplbeg = sructImpuls.ImpulseBegin.X;
          iplend = sructImpuls.ImpulseEnd.X;
          break;

        case 1:
          iplbeg = sructImpuls.ImpulseBegin.Y;
          iplend = sructImpuls.ImpulseEnd.Y;
          break;

        case 2:
          iplbeg = sructImpuls.ImpulseBegin.Z;
          iplend = sructImpuls.ImpulseEnd.Z;
          break;
      }

      // A surface load is created only when at least one end impulse differs from zero by more
      // than 1e-10. Edges with zero load in the chosen axis therefore add no empty load.
      if (!iplbeg.AlmostEqual(0.0, 1e-10) || !iplend.AlmostEqual(0.0, 1e-10))
      {
        LoadSurface laSurfC = new LoadSurface();
        laSurfC.AddToLoadCase(ConvertToAnalysis.Convert(analysisLoadCase));
        laSurfC.SetMember(ConvertToAnalysis.Convert(femElem.Elem.NativeId));
        // Action type 301 is passed through unchanged. Its meaning is defined by the analysis
        // model.
        laSurfC.SetActionType(301);
        // The direction comes from loadVector, while the magnitudes come from the chosen axis
        // component. Together they set the sign of the load.
        laSurfC.NthGlobalDirection.X = loadVector.X;
        laSurfC.NthGlobalDirection.Y = loadVector.Y;
        laSurfC.NthGlobalDirection.Z = loadVector.Z;
        // The begin impulse goes to the edge's first node and the end impulse to the second, so
        // the edge orientation must match the load's begin and end.
        SetImpulsAtNode(this, femElem.Node1, laSurfC, iplbeg);
        SetImpulsAtNode(this, femElem.Node2, laSurfC, iplend);
        analysisLoadCase.LoadSurfaces.Add(laSurfC);
      }
    }

    /// <summary>
    /// Sets the impulse of the loading surface corresponsing to the index.
    /// </summary>
    /// <param name="order">The index of loading surface.</param>
    /// <param name="loadSurface">The loading surface.</param>
    /// <param name="impuls">The load impulse.</param>
    protected void SetFem2DNodeImpuls(int order, LoadSurface loadSurface, double impuls)
    {
      // Only four node slots exist. Any other order is silently ignored.
      switch (order)
      {
        case 0: loadSurface.ConcentratedLoad1 = impuls; break;
        case 1: loadSurface.ConcentratedLoad2 = impuls; break;
        case 2: loadSurface.ConcentratedLoad3 = impuls; break;
        case 3: loadSurface.ConcentratedLoad4 = impuls; break;
        default: break;
      }
    }

    /// <summary>
    /// Gets the information about converted mesh.
    /// </summary>
    /// <param name="analysisModel">The analysis model.</param>
    /// <returns>Information string.</returns>
    public string MeshInfo(IAnalysisModel analysisModel)
    {
      // Each statistic is formatted with a leading line break argument and then joined with the
      // comma separator.
      string node1 = string.Format(SR.MeshStatsNodes, Environment.NewLine, analysisModel.NodeList.Count);
      string memb1 = string.Format(SR.MeshStatsMembers, Environment.NewLine, analysisModel.MemberList.Count);
      string mesh1 = string.Format(SR.MeshStatsRestraints, Environment.NewLine, analysisModel.MemberFiniteElementsList.Count);
      return string.Concat(node1, SR.commaWithWhiteSpace, memb1, SR.commaWithWhiteSpace, mesh1);
    }

    /// <summary>
    /// Adds the fem elements 2d to analysis model.
    /// </summary>
    /// <param name="analysisModel">The analysis model.</param>
    /// <param name="structuralStorage">The structural storage.</param>
    public void AddFemElements2D(AnalysisModelK2 analysisModel, CI.DataModel.IContainerStorage structuralStorage)
    {
      System.Collections.Generic.IEnumerable<IInitialImperfectionOfPoint> imperfections = null;
      // Imperfections are passed only when members are interpolated with bolts and the storage
      // holds that container. Otherwise null is passed.
      if (analysisModel.InterpolateMemberWithBolts)
      {
        if (structuralStorage.IsContainer<IInitialImperfectionOfPoint>())
          imperfections = structuralStorage
            .GetContainer<IInitialImperfectionOfPoint>()
            .GetValues();
      }

      // Bolts are divided with the connection mesh before any central plane is created for the 2D
      // members.
      Basics.DivideBoltsWithConnectionMesh(
        this,
        Queries.ConnectionNodes(analysisModel),
        Queries.Fem2D(analysisModel),
        structuralStorage,
        analysisModel.Fem2DConnectionMeshSize,
        imperfections);

      IContainer<IMember2D> guidMember2D = structuralStorage.GetContainer<IMember2D>();
      // Without a 2D member container, only the bolt division above takes effect.
      if (guidMember2D == null)
      {
        return;
      }

      using (System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, IMember2D>> container2DWalker = guidMember2D.GetEnumerator())
      {
        while (container2DWalker.MoveNext())
        {
          IMember2D member = container2DWalker.Current.Value;

          // Each 2D member gets a central plane meshed with both the connection size and the
          // general 2D mesh size.
          CreateCentralPlane(this, member, analysisModel, analysisModel.Fem2DConnectionMeshSize, analysisModel.Fem2DMeshSize, null, null);
        }
      }
    }

    /// <summary>
    /// Collects the binded point positions on the segments.
    /// </summary>
    /// <param name="analysisModel">The analysis model.</param>
    /// <param name="structuralStorage">The structural storage.</param>
    /// <param name="segmentBoltsTags">The segment bolts tags.</param>
    private void CollectLoadPointSegments(IAnalysisModel analysisModel, IContainerStorage structuralStorage, IDictionary<ISegment3D, IList<BindedPointPosition>> segmentBoltsTags = null)
    {
      int fem2DMeshSize = analysisModel.Fem2DMeshSize;
      int fem2DConnectionMeshSize = analysisModel.Fem2DConnectionMeshSize;

      IDictionary<ISegment3D, IList<BindedPointPosition>> bindedPoints = new Dictionary<ISegment3D, IList<BindedPointPosition>>();

      //Bolt Tags
      if (segmentBoltsTags != null)
      {
        foreach (var segment in segmentBoltsTags)
        {
          // The lists are added by reference, so points added later also appear in the caller's
          // dictionary.
          bindedPoints.Add(segment);
        }
      }

      //Haunches
      var colElem = structuralStorage.GetContainer<IElement1D>();
      // Tapered elements contribute only the start position 0.0 of their start segment.
      AddTaperedElementPoints(colElem, fem2DConnectionMeshSize, bindedPoints);

      // Real loads
      IContainer<ILoadCase> loadCases = structuralStorage.GetContainer<ILoadCase>();
      // The order of these calls decides which source adds a position first to each segment's
      // list.
      ApplyLineLoads(loadCases, fem2DMeshSize, bindedPoints);
      AddPointOnLineSegments(structuralStorage.GetContainer<IPointLoadOnLine>(), fem2DMeshSize, bindedPoints);
      AddLoadInPointSegments(loadCases, fem2DMeshSize, bindedPoints);
      AddPointOnLineSegments(structuralStorage.GetContainer<IPointOnLine>(), fem2DMeshSize, bindedPoints);

      IEnumerable<IInitialImperfectionOfPoint> imperfections = null;
      if (analysisModel.InterpolateMemberWithBolts)
      {
        if (structuralStorage.IsContainer<IInitialImperfectionOfPoint>())
          imperfections = structuralStorage
            .GetContainer<IInitialImperfectionOfPoint>()
            .GetValues();
      }

      this.CreateSegmentsForecastField(
        bindedPoints,
        analysisModel.Fem2DConnectionMeshSize,
        imperfections);

      // Restraint points are created after the forecast field, from the same connection mesh size.
      this.CreatePointsForRestraints(analysisModel.Fem2DConnectionMeshSize, analysisModel.MemberList);
    }

    /// <summary>
    /// Inserts evenly spaced binded points between the existing ones.
    /// </summary>
    /// <param name="seginsize">The seginsize.</param>
    /// <param name="segment">The segment.</param>
    /// <param name="positions">The binded point positions.</param>
    private void SubdivideBindings(int seginsize, ISegment3D segment, IList<BindedPointPosition> positions)
    {
      double segmentLength = 1d / seginsize;
      // Positions are treated as relative coordinates along the segment. Sorting a copy leaves the
      // original list's order intact so that new points can be inserted into it by index.
      var segmentPositions = positions.OrderBy(x => (double)x).ToList();

      for (int tmpi = 1; tmpi < segmentPositions.Count; tmpi++)
      {
        double begPoint = segmentPositions[tmpi - 1];
        double modif = segmentPositions[tmpi] - begPoint;

        if (modif.AlmostGreatherThan(segmentLength, 1e-10))
        {
          double segnum = Math.Round(modif / segmentLength, 0);
          var bindpoints = positions.IndexOf(segmentPositions[tmpi]);
          for (int tmpj = 0; tmpj < segnum - 1d; tmpj++)
          {
            // The gap is split into segnum equal parts. For example, with modif 0.2 and segnum 2,
            // one point is inserted at begPoint + 0.1. Only points strictly between the two
            // neighbours are created.
            BindedPointPosition newbind = new BindedPointPosition(begPoint + ((tmpj + 1) * (modif / segnum)), null);
            // Each insert goes before the upper neighbour's current index. Incrementing the index
            // afterwards keeps later inserts in ascending order.
            positions.Insert(bindpoints, newbind);
            bindpoints++;
          }
        }
      }
    }

    /// <summary>
    /// Adds the points of the tapered elements.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <param name="seginsize">The seginsize.</param>
    /// <param name="boltPointPositions">The bolt point positions.</param>
    private void AddTaperedElementPoints(IEnumerable<IElement1D> container, int seginsize, IDictionary<ISegment3D, IList<BindedPointPosition>> boltPointPositions)
    {
      foreach (var coel in container)
      {
        if (coel is ITaperedElement)
        {
          AddBindedPosition(seginsize, coel.StartSegment, 0.0, null, boltPointPositions);
        }
      }
    }

    /// <summary>
    /// Adds the points of the loads in points lying on lines.
    /// </summary>
    /// <param name="loadCases">The load cases.</param>
    /// <param name="seginsize">The seginsize.</param>
    /// <param name="boltPositions">The bolt positions.</param>
    private void AddLoadInPointSegments(IEnumerable<ILoadCase> loadCases, int seginsize, IDictionary<ISegment3D, IList<BindedPointPosition>> boltPositions)
    {
      double relativeActionPosition = 0;
      int relativePositionRefSeg = 0;

      foreach (var loadCase in loadCases)
      {
        foreach (var loadInPoint in loadCase.GetLoadInPoints())
        {
          // The exact type is compared, so subclasses of PointOnLine are skipped here.
          if (loadInPoint.Point.GetType() == typeof(PointOnLine))
          {
            var pOL = loadInPoint.Point as IPointOnLine;
            // A null result means no segment was found for the point pair, and no binding is
            // added.
            ISegment3D actionSegment = GetPointOnLine(pOL.FirstPoint, pOL.LastPoint, out relativeActionPosition, out relativePositionRefSeg);

            if (actionSegment != null)
            {
              AddBindedPosition(seginsize, actionSegment, relativeActionPosition, null, boltPositions);
            }
          }
        }
      }
    }

    /// <summary>
    /// Adds the points of the line supports.
    /// </summary>
    /// <param name="lineSupports">The line supports.</param>
    /// <param name="seginsize">The seginsize.</param>
    /// <param name="boltPositions">The bolt positions.</param>
    private void AddLineSupportPoints(IEnumerable<ILineSupportSegment> lineSupports, int seginsize, IDictionary<ISegment3D, IList<BindedPointPosition>> boltPositions)
    {
      // Segments without existing bindings are split into this many equal parts. This adds 6
      // interior points at multiples of 1/7.
      int num = 7;

      double step = 1d / num;

      foreach (var lineSupport in lineSupports)
      {
        var segLine = lineSupport.Segment;
        if (segLine == null)
          continue;

        IList<BindedPointPosition> positions;

        if (boltPositions.TryGetValue(segLine, out positions))
        {
          double begIntervalPosition = 0;
          // The loop walks a snapshot, because AddBindedPosition may add to this same list while
          // it is being iterated.
          foreach (var pos in positions.ToList())
          {
            double widthInterval = pos - begIntervalPosition;
            // An interval is refined only when it spans at least 1.5 base steps. For example, with
            // step 1/7 and a width of 0.5, the ratio is 3.5, so subdivisions is 4 and step2 is 0.125.
            // Points are then added at +0.125, +0.25 and +0.375 from the interval start.
            if (widthInterval / step >= 1.5)
            {
              int subdivisions = (int)(widthInterval / step) + 1;
              double step2 = widthInterval / subdivisions;
              for (int j = 1; j < subdivisions; j++)
              {
                double actionPosition = j * step2 + begIntervalPosition;
                AddBindedPosition(seginsize, segLine, actionPosition, null, boltPositions);
              }
            }

            // The next interval starts at this existing point. Because the snapshot order is used
            // as given, the result assumes the positions are stored in ascending order.
            begIntervalPosition = pos;
          }
        }
        else
        {
          for (int j = 1; j < num; j++)
          {
            double actionPosition = j * step;
            AddBindedPosition(seginsize, segLine, actionPosition, null, boltPositions);
          }
        }
      }
    }

    /// <summary>
    /// Adds the points lying on lines.
    /// </summary>
    /// <param name="pointLoads">The point loads.</param>
    /// <param name="seginsize">The seginsize.</param>
    /// <param name="boltPositions">The bolt positions.</param>
    private void AddPointOnLineSegments(IEnumerable<IPointOnLine> pointLoads, int seginsize, IDictionary<ISegment3D, IList<BindedPointPosition>> boltPositions)
    {
      // A null container is allowed and adds nothing.
      if (pointLoads == null)
        return;

      double relativeActionPosition = 0;
      int relativePositionRefSeg = 0;

      foreach (var pointLoad in pointLoads)
      {
        ISegment3D actionSegment = GetPointOnLine(pointLoad.FirstPoint, pointLoad.LastPoint, out relativeActionPosition, out relativePositionRefSeg);

        if (actionSegment != null)
        {
          // Unlike the load points, the IPointOnLine itself is stored with the binding.
          AddBindedPosition(seginsize, actionSegment, relativeActionPosition, pointLoad, boltPositions);
        }
      }
    }
  }
}
