/*
 * Places one point-load marker for each segment force record in the selected load case, and
 * replaces whatever this task drew on its previous run. Each segment found in the connection model
 * is turned into a LoadInPoint carrying its six force components. The marker is placed a short
 * distance along the segment's local X axis from a reference-line end, or from the connection
 * point in transparent view. A LoadInPointVM then sets how the marker is presented, from the
 * connection flags, the view type and the beam's support code, before it is added to the target
 * model and to the cache.
 */
using System.Collections.Generic;
using System.Linq;

using ConModeler.ConnectionPlugIn;
using SyneLin.Presentation.Scene3D;
using SyneLin.ConnectionCalculator;
using StructuralModelTools.ConnectionSupport;
using SyneLin.OpenModel;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using SyneLin.ConnectionPresenter;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
  class AddLoads : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
  {
    public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
    {
      // clear all items from previous execution
      if (cache.Count > 0)
      {
        target.RemoveDataElements(cache);
        cache.Clear();
      }

      IConnectionModel connectionModel = source.ConnectionOperations.ConnectionModel;
      // With no connection model the method ends with the old markers already removed.
      if (connectionModel == null)
      {
        return;
      }

      double k = 0.03;
      ConnectionCalcCase loadCase = source.GetLoadCase(setup.DrawSetup.ActualIdLoadCase);

      // create load objects
      if (loadCase != null)
      {
        bool isCheckConnection = source.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CheckConnection;
        bool IsBearingCheck = source.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.CheckBearing;


        foreach (InternalForceOnSegmentData forcesOn in loadCase.ForcesOnSegments)
        {
          
          IConnectedBeam tmpSegment;
          if (forcesOn != null && connectionModel.Beams.TryGetValue(forcesOn.BeamSegmentId, out tmpSegment))
          if (tmpSegment != null)
          {
            #region load init
            // In a connection check, only beams marked as bearing in DataWs.Beams get a marker.
            if (isCheckConnection && !(source.DataWs.Beams[((IConnectionPart)tmpSegment).OperationId].IsBearing))
              continue;

            ILoadInPoint load = new LoadInPoint();
            load.ImpulsDataGroup = 0;
            load.Fx = forcesOn.N;
            load.Fy = forcesOn.Qy;
            load.Fz = forcesOn.Qz;
            load.Mx = forcesOn.Mx;
            load.My = forcesOn.My;
            load.Mz = forcesOn.Mz;
            // The id packs the beam's operation id and the force position. For example, operation
            // id 3 at position 1 gives 3 * 1024 + 1 = 3073. It stays unique only while Position is
            // below 1024.
            load.Id = ((IConnectionPart)tmpSegment).OperationId * 1024 + forcesOn.Position;
            bool isConnectedByEndPoint = ConnectedBeamTools.IsConnectedByEndPoint(tmpSegment);

            Matrix44 newLCS = ((ICompoundConnectionPart)tmpSegment).LCS as Matrix44; // we can't use simple conversion to Matrix44 because of static castLast
            IPoint3D loadLocation = null;
            IList<IPoint3D> pl = GeomOperation.GetPolylinePoints(tmpSegment.ReferenceLine);

            // The shift vector is the local point (±k, 0, 0) transformed to global coordinates,
            // minus the LCS origin, which is the local X axis scaled by ±k.
            CoordSystemByVector cs = new CoordSystemByVector(newLCS.AxisX, newLCS.AxisY, newLCS.AxisZ);
            #region calculation of location
            // location in the center of the node
            if (isConnectedByEndPoint)
            {
              // A beam connected by its end point, and a position-0 record, are both shifted by
              // -k, measured from the last and the first polyline point respectively. Any other
              // position is shifted by +k from the last point.
              IPoint3D locationLCS = new Point3D(-k, 0, 0);
              locationLCS = newLCS.TransformToGCS(locationLCS);
              Vector3D loadShift = GeomOperation.Subtract(locationLCS, newLCS.Origin);
              loadLocation = GeomOperation.Add(pl[pl.Count - 1], loadShift);

            }
            else if (forcesOn.Position == 0)
            {
              IPoint3D locationLCS = new Point3D(-k, 0, 0);
              locationLCS = newLCS.TransformToGCS(locationLCS);
              Vector3D loadShift = GeomOperation.Subtract(locationLCS, newLCS.Origin);
              loadLocation = GeomOperation.Add(pl[0], loadShift);
            }
            else
            {
              IPoint3D locationLCS = new Point3D(k, 0, 0);
              locationLCS = newLCS.TransformToGCS(locationLCS);
              Vector3D loadShift = GeomOperation.Subtract(locationLCS, newLCS.Origin);
              loadLocation = GeomOperation.Add(pl[pl.Count - 1], loadShift);
            }


            #endregion
            #region locaiton evaluation
            // In transparent view the marker sits 0.05 along local X from the connection point, on
            // the negative side for position 0, instead of at the end-based location.
            if (setup.DrawSetup.Transparency == eConnectionTransparency.Transparent)
            {
              IPoint3D locationInLCS = new Point3D(.05D, 0, 0);
              if (forcesOn.Position == 0)
                locationInLCS = new Point3D(-.05D, 0, 0);

              Matrix44 st = new Matrix44(newLCS);
              GeomOperation.SetOrigin(st, new System.Windows.Media.Media3D.Point3D(tmpSegment.ConnectionPoint.X, tmpSegment.ConnectionPoint.Y, tmpSegment.ConnectionPoint.Z));
              locationInLCS = st.TransformToGCS(locationInLCS);
              
              Point3D point3D = new Point3D(locationInLCS);
              load.Geometry = point3D;
            }
            else
            {
              Point3D point3D = new Point3D(loadLocation);
              load.Geometry = point3D;
            }

            #endregion


            LoadInPointVM loadVM = new LoadInPointVM(load, cs, string.Empty);

            // Both branches yield the same result, so the presentation is inverted exactly when
            // Position is 0.
            loadVM.InvertedPresentation = isConnectedByEndPoint ? forcesOn.Position == 0 : (forcesOn.Position == 0) ;

            // The direction is reversed only for a beam connected by its end point at position 0.
            loadVM.OppositeDirection = isConnectedByEndPoint ? forcesOn.Position == 0 : false ;
            loadVM.Is3DArrows = false;
            loadVM.SupportedEdge = false;

            loadVM.DisplayLoadLabel = true;


            // Markers are drawn disabled in every view except the connection-check view.
            if (setup.DrawSetup.ActualViewType != TaskIdent.TagCheckConnection)
              loadVM.IsDisabled = true;

            ConnectedBeam selStep = tmpSegment as ConnectedBeam;
            if (selStep != null)
            {
              IBeamProperties beamProps = selStep.GetBeamProperties();

              // This matches the supported-end rule used for the moment diagrams. Supported ends
              // take their label setting from DisplayLoad, while other ends always show their
              // label.
              if ((beamProps.SupportCode == 1 && forcesOn.Position == 0) || (beamProps.SupportCode == 2 && forcesOn.Position == 1) || beamProps.SupportCode == 3)
              {
                // Every supported end is marked as a supported edge, except position 1 of a code-3
                // beam during a bearing check.
                if (!IsBearingCheck || beamProps.SupportCode != 3 || forcesOn.Position != 1)
                  loadVM.SupportedEdge = true;
                loadVM.DisplayLoadLabel = setup.DrawSetup.DisplayLoad;


              }
              loadVM.StaticBehavior = selStep.StaticBehavior;
            }
            #endregion

            target.AddDataElement(loadVM);
            cache.Add(loadVM);
          }

        }
      }
    }
  }
}
