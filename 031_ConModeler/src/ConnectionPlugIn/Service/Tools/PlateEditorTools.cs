/*
 * Static helpers for the plate editor. They build read-only display data for a plate created by an
 * operation, and they convert user anchor positions between a connector grid's local system and
 * the plate's local system. Each method finds the operation's main parts through
 * PartByOperationProvider and picks a plate: partType 0 means the first part, and any other value
 * means the first plate of that part type. Bolt positions go from grid LCS to global coordinates
 * and then into plate LCS, keeping X and Y. Connector grid operations fall back to the first plate
 * connected to the operation's grid.
 */
using SyneLin.ConnectionService;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
  /// <summary>
  /// Represents utility methods vor Plate Editor <see cref="Plate"/>
  /// </summary>
  internal static class PlateEditorTools
  {
    /// <summary>
    /// Gets a data needed to display <see cref="SyneLin.Connections.Commands.PlateEditorCommand"/> in dead readonly mode
    /// </summary>
    /// <param name="ConnectionOperations">A current connection.</param>
    /// <param name="operationId">Id of operation that creates this plate.</param>
    /// <param name="partType">A Plate <see cref="SyneLin.Connections.Model.IPlate.PartType"/>.</param>
    /// <returns>Returns instance of <see cref="SyneLin.Connections.Data.PlateEditor.PlateEditorReadOnlyData"/>.</returns>
    public static SyneLin.Connections.Data.PlateEditor.PlateEditorReadOnlyData PlateEditorReadOnly(
        SyneLin.ConnectionService.IConnectionOperations ConnectionOperations, int operationId, int partType)
    {
      // Returns null when no operation in the sequence has this parameter ID; only the first match
      // is used.
      var operationData = ConnectionOperations.ConnectionData.Sequence.Operations.FirstOrDefault(o => o.ParameterId == operationId);
      if (operationData == null)
      {
        return null;
      }

      // A connector grid operation creates bolts rather than a plate, so its data is built from
      // the grid's connected plate instead.
      if (operationData.CommandId.Equals(ConnectionCmdTypes.ConnectorGridCommandGuid))
      {
        return PlateEditorReadOnlyForGeneralConnectionGrid(ConnectionOperations, operationId);
      }

      var partsPot = PartByOperationProvider.GetMainPartsGeneratedByOperation(ConnectionOperations.ConnectionData, ConnectionOperations.ConnectionModel, operationId);

      IPlate plate = null;
      // partType 0 takes the first generated part; otherwise the part whose PartType number equals
      // partType is taken. A chosen part that is not a plate also leads to the null return below.
      if (partType == 0)
      {
        plate = partsPot.FirstOrDefault() as IPlate;
      }
      else
      {
        plate = partsPot.FirstOrDefault(x => (int)((IPlate)x).PartType == partType) as IPlate;
      }
      if (plate == null)
        return null;

      // Used as the editor's view angle for this plate.
      double angle = ConnectionModelHelper.CalculatePlateAngle(plate);

      var bolts = new List<Tuple<int, List<BoltData>>>();
      var boltSize = new List<Tuple<int, double>>();
      // IDs of grids created by this operation, so the editor can tell its own bolts from bolts of
      // other grids on the plate.
      var actualBoltsGridIDs = new List<int>();

      var gridsX = ConnectionOperations.ConnectionModel.GetConnectorGridsConnectingThePlate(plate);

      var conectorGridByPlate = ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(plate);

      // With no connecting grids the bolt lists stay empty, and the plate is still returned with
      // its outline and edges.
      if (gridsX != null)
      {
        foreach (var grid in gridsX)
        {
          if (grid.OperationId == operationId)
          {
            actualBoltsGridIDs.Add(grid.Id);
          }
        }
        // Every connecting grid is listed, not only this operation's grids.
        foreach (var grid in gridsX)
        {
          if (grid is { })
          {
            // The bore hole of the first fastener stands for the whole grid; a grid with no
            // fasteners gets 0.05 and an empty bolt list.
            double boreHole = grid.Fasteners.Any() ? grid.Fasteners.First().Properties.BoreHole : 0.05;
            List<BoltData> fasteners = new List<BoltData>();
            var z = grid.Fasteners;
            if (conectorGridByPlate != null && conectorGridByPlate.Contains(grid))
            {
              z = grid.Fasteners;

            }
            foreach (var fasteners1 in z)
            {
              // The fastener position lies in the grid plane (Z = 0). It goes to global
              // coordinates, then into plate LCS, and the plate-plane X and Y become the 2D editor
              // node.
              var point3d1 = grid.LCS.TransformToGCS(new CI.Geometry3D.Point3D(fasteners1.PositionInGrid.X, fasteners1.PositionInGrid.Y, 0));
              var boltPoint = plate.LCS.TransformToLCS(point3d1);
              fasteners.Add(new SyneLin.Connections.Data.PlateEditor.BoltData { Node = new Point(boltPoint.X, boltPoint.Y) });
            }

            // Bolts and bore diameters are both keyed by grid ID, with one entry per grid.
            bolts.Add(new Tuple<int, List<SyneLin.Connections.Data.PlateEditor.BoltData>>(grid.Id, fasteners));
            boltSize.Add(new Tuple<int, double>(grid.Id, boreHole));
          }
        }
      }

      // Without plate editor source data the whole result is null, even when bolts were collected.
      var source = plate.GetPlateEditorSource();
      if (source == null)
        return null;

      // Welded edges of the source are merged into the supported edges, skipping ones already
      // present, so each edge appears once.
      var supportedEdges = PlateEditorHelper.GetSupportedEdges(plate, ConnectionOperations.ConnectionModel);
      foreach (var edge in source.WeldedEdges)
      {
        if (!supportedEdges.Contains(edge))
          supportedEdges.Add(edge);
      }

      return new SyneLin.Connections.Data.PlateEditor.PlateEditorReadOnlyData
      {
        Outline = source.Outline,
        WeldedEdges = supportedEdges,
        Bolts = bolts,
        BoreholeDiameter = boltSize,
        PlateThickness = plate.Thickness,
        ActualBoltsGridIDs = actualBoltsGridIDs,
        AngleOfView = angle
      };
    }

    /// <summary>
    /// Gets a data needed to display <see cref="SyneLin.Connections.Commands.PlateEditorCommand"/> in dead readonly mode
    /// </summary>
    /// <param name="ConnectionOperations">A current connection.</param>
    /// <param name="operationId">Id of operation that creates the grid.</param>
    /// <returns>Returns instance of <see cref="SyneLin.Connections.Data.PlateEditor.PlateEditorReadOnlyData"/>.</returns>
    private static SyneLin.Connections.Data.PlateEditor.PlateEditorReadOnlyData PlateEditorReadOnlyForGeneralConnectionGrid(
        SyneLin.ConnectionService.IConnectionOperations ConnectionOperations, int operationId)
    {
      // Only the first grid created by the operation is used, and its first connected part
      // supplies the plate.
      var connectionGrid = ConnectionOperations.ConnectionModel.ConnectorGrids.Values.FirstOrDefault(
          o => o.OperationId == operationId);

      var plate = connectionGrid.ConnectedParts.FirstOrDefault().Plate;
      double angle = ConnectionModelHelper.CalculatePlateAngle(plate);

      var bolts = new List<Tuple<int, List<SyneLin.Connections.Data.PlateEditor.BoltData>>>();
      var boltSize = new List<Tuple<int, double>>();
      // Here only this one grid counts as the operation's own grid.
      var actualBoltsGridIDs = new List<int>() { connectionGrid.Id };

      var source = plate.GetPlateEditorSource();

      // for backward compatibility
      if (source == null)
      {
        // A plate without editor source data gets a new source whose outline is the plate's
        // original shape, so this path still returns data.
        source = new PlateEditorSource();
        source.Outline = plate.GetOriginalShape();
      }

      var gridsX = ConnectionOperations.ConnectionModel.GetConnectorGridsConnectingThePlate(plate);

      foreach (var grid in gridsX)
      {
        if (grid is { })
        {
          double boreHole = grid.Fasteners.Any() ? grid.Fasteners.First().Properties.BoreHole : 0.05;
          List<SyneLin.Connections.Data.PlateEditor.BoltData> fasteners = new List<SyneLin.Connections.Data.PlateEditor.BoltData>();
          // The operation's own grid shows its original fasteners; other grids show their current
          // fasteners.
          IList<IConnector> z = grid.Fasteners;
          if (grid.OperationId == operationId)
          {
            z = grid.OriginalFasteners;
          }

          foreach (var fasteners1 in z)
          {
            var point3d1 = grid.LCS.TransformToGCS(new CI.Geometry3D.Point3D(fasteners1.PositionInGrid.X, fasteners1.PositionInGrid.Y, 0));
            var boltPoint = plate.LCS.TransformToLCS(point3d1);
            fasteners.Add(new SyneLin.Connections.Data.PlateEditor.BoltData { Node = new Point(boltPoint.X, boltPoint.Y) });
          }

          bolts.Add(new Tuple<int, List<SyneLin.Connections.Data.PlateEditor.BoltData>>(grid.Id, fasteners));
          boltSize.Add(new Tuple<int, double>(grid.Id, boreHole));
        }
      }

      // Unlike the other builder, welded edges of the source are not merged here; only supported
      // edges are returned.
      var supportedEdges = PlateEditorHelper.GetSupportedEdges(plate, ConnectionOperations.ConnectionModel);

      return new SyneLin.Connections.Data.PlateEditor.PlateEditorReadOnlyData
      {
        Outline = source.Outline,
        WeldedEdges = supportedEdges,
        Bolts = bolts,
        BoreholeDiameter = boltSize,
        PlateThickness = plate.Thickness,
        ActualBoltsGridIDs = actualBoltsGridIDs,
        AngleOfView = angle
      };
    }

    /// <summary>
    /// Transforms the <see cref="SyneLin.Connections.Data.PlateEditor.AnchoringEditorData2"/> (if exists a data) to LCS of the relevant plate.
    /// </summary>
    /// <param name="ConnectionOperations">A current connection.</param>
    /// <param name="operationId">Id of <see cref="SyneLin.Connections.Commands.AnchoringEditorCommand2"/>.</param>
    /// <param name="partType">A Plate <see cref="SyneLin.Connections.Model.IPlate.PartType"/>.</param>
    /// <param name="anchors"></param>
    /// <returns>The transformed data.</returns>
    public static SyneLin.Connections.Data.PlateEditor.AnchoringEditorData2 PlateEditorTransformAnchorsToPlateLCS(SyneLin.ConnectionService.IConnectionOperations ConnectionOperations,
        int operationId, int partType, AnchoringEditorData2 anchors)
    {
      // Edits the passed anchors in place: node coordinates are in grid LCS on entry and in plate
      // LCS on return. Returns null when there are no parts, or no suitable plate or grid is
      // found.
      var partsPot = PartByOperationProvider.GetMainPartsGeneratedByOperation(ConnectionOperations.ConnectionData, ConnectionOperations.ConnectionModel, operationId);

      if (partsPot == null)
      {
        return null;
      }

      IPlate plate = null;
      if (partType == 0)
      {
        plate = partsPot.FirstOrDefault() as IPlate;
      }
      else
      {
        plate = partsPot.FirstOrDefault(x => (int)((IPlate)x).PartType == partType) as IPlate;
      }

      IEnumerable<IFastenerGrid> boltGrids = null;
      // No plate among the parts, so the method falls back to the first grid created by the
      // operation and the plate of its first connected part.
      if (plate == null)
      {
        var grid = ConnectionOperations.ConnectionModel.ConnectorGrids.Values.FirstOrDefault(o => o.OperationId == operationId);
        if (grid == null)
          return null;

        IConnectorGridPart part = null;
        if (partsPot != null)
        {
          part = grid.ConnectedParts.FirstOrDefault();
        }

        if (part == null)
        {
          part = grid.ConnectedParts.FirstOrDefault();
        }

        plate = part.Plate;
        // Grids attached to that plate; when the result is null, the same first part is tried
        // again.
        boltGrids = ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(plate);
        if (boltGrids == null)
        {
          part = grid.ConnectedParts.FirstOrDefault();
          plate = part.Plate;
          boltGrids = ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(plate);
        }
      }
      else
      {
        // For a nonzero partType, finding no plate of that type with connector grids yields null;
        // partType 0 always goes on.
        bool findPlate = false;
        if (partType == 0)
        {
          boltGrids = ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(plate);
          findPlate = true;
        }
        else
        {
          // Every plate of the requested type is tried, and a later plate with grids replaces an
          // earlier one, so the last such plate wins.
          foreach (var partx in partsPot.Where(x => x is IPlate && (int)((IPlate)x).PartType == partType))
          {
            var bgx = ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(partx as IPlate);
            if (bgx != null)
            {
              boltGrids = bgx;
              plate = partx as IPlate;
              findPlate = true;
            }
          }
        }
        if (!findPlate)
          return null;
      }

      if (boltGrids != null)
      {
        // i advances only for grids created by this operation, so anchors.BoltGrids[k] pairs with
        // the k-th such grid in enumeration order. For example, grids from operations 5, 7 and 5
        // with operationId 5 map anchors 0 and 1 to the first and third grid. Grids beyond the
        // anchor count are skipped.
        int i = 0;
        foreach (var connectorGrid in boltGrids)
        {
          if (i < anchors.BoltGrids.Count && connectorGrid.OperationId == operationId)
          {
            var grid = anchors.BoltGrids[i];
            i++;

            foreach (var node in grid.UserBolts)
            {
              // The node goes from grid LCS through global coordinates into plate LCS; Z is
              // dropped.
              var point3d1 = connectorGrid.LCS.TransformToGCS(new CI.Geometry3D.Point3D(node.Node.X, node.Node.Y, 0));
              var nodeTransformedToPlate = plate.LCS.TransformToLCS(point3d1);

              node.Node = new Point(nodeTransformedToPlate.X, nodeTransformedToPlate.Y);
            }
          }
        }
      }

      // Also returned when boltGrids was null, in which case the anchors are unchanged.
      return anchors;
    }

    /// <summary>
    /// Transforms the <see cref="SyneLin.Connections.Data.PlateEditor.AnchoringEditorData2"/> (if exists a data) from LCS of the relevant plate to LCS of the connection grid.
    /// </summary>
    /// <param name="ConnectionOperations">A current connection.</param>
    /// <param name="operationId">Id of <see cref="SyneLin.Connections.Commands.AnchoringEditorCommand2"/>.</param>
    /// <param name="partType">A Plate <see cref="SyneLin.Connections.Model.IPlate.PartType"/>.</param>
    /// <param name="anchors"></param>
    /// <returns>The transformed data.</returns>
    public static SyneLin.Connections.Data.PlateEditor.AnchoringEditorData2 PlateEditorTransformAnchorsToGridLCS(
        SyneLin.ConnectionService.IConnectionOperations ConnectionOperations,
        int operationId, int partType, AnchoringEditorData2 anchors)
    {
      // The reverse of the plate transform: node coordinates go from plate LCS into the LCS of
      // each matching grid, again editing the anchors in place.
      var partsPot = PartByOperationProvider.GetMainPartsGeneratedByOperation(ConnectionOperations.ConnectionData, ConnectionOperations.ConnectionModel, operationId);

      IPlate plate = null;
      if (partType == 0)
      {
        plate = partsPot.FirstOrDefault() as IPlate;
      }
      else
      {
        plate = partsPot.FirstOrDefault(x => (int)((IPlate)x).PartType == partType) as IPlate;
      }

      IEnumerable<IFastenerGrid> boltGrids = null;
      if (plate == null)
      {
        var grid = ConnectionOperations.ConnectionModel.ConnectorGrids.Values.FirstOrDefault(o => o.OperationId == operationId);

        IConnectorGridPart part = null;
        if (partsPot != null)
        {
          // Prefers the first connected plate that has editor source data, and falls back to the
          // first connected part.
          part = grid.ConnectedParts.FirstOrDefault(x => x.Plate.GetPlateEditorSource() != null);
        }

        if (part == null)
        {
          part = grid.ConnectedParts.FirstOrDefault();
        }

        plate = part.Plate;
        boltGrids = ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(plate);
        if (boltGrids == null)
        {
          part = grid.ConnectedParts.FirstOrDefault();
          plate = part.Plate;
          boltGrids = ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(plate);
        }
      }
      else if (partType == 0)
      {
        boltGrids = ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(plate);
      }
      else
      {
        // The first plate of the requested type that has grids ends the search; plate itself stays
        // the first part matching partType found above.
        foreach (var partx in partsPot.Where(x => x is IPlate && (int)((IPlate)x).PartType == partType))
        {
          boltGrids = ConnectionOperations.ConnectionModel.GetConnectorGridByPlate(partx as IPlate);
          if (boltGrids != null)
          {
            break;
          }
        }
      }

      if (boltGrids != null)
      {
        int i = 0;
        foreach (var grid1 in boltGrids)
        {
          // Anchors pair with grids by the same order rule as in the plate transform.
          if (anchors.BoltGrids.Count > i && grid1.OperationId == operationId)
          {
            var grid = anchors.BoltGrids[i];
            i++;

            foreach (var node in grid.UserBolts)
            {
              // The plate-plane node goes to global coordinates and then into grid LCS; only X and
              // Y are kept.
              var point3d1 = plate.LCS.TransformToGCS(new CI.Geometry3D.Point3D(node.Node.X, node.Node.Y, 0));
              var nodeTransformedToPlate = grid1.LCS.TransformToLCS(point3d1);

              node.Node = new Point(nodeTransformedToPlate.X, nodeTransformedToPlate.Y);
            }
          }
        }

        return anchors;
      }

      // Unlike the plate transform, this returns null when no bolt grids were found.
      return null;
    }
  }
}
