/*
 * Places one clipping-box item into the 3D scene data model, or leaves none. ExecuteTask first
 * removes whatever it added on the previous run, which it tracks in the cache list. If clipping is
 * enabled, it looks up the active clipping-box data and resolves the plate it is attached to. It
 * then sizes the box from the plate's thickness and its 2D shape boundary, widened by the box's
 * own offsets. GetPlateForClippingBox finds that plate either directly by operation id or through
 * a beam id plus an index into that beam's plates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CI.DataModel;
using CI.Geometry3D;

using ConModeler.ConnectionPlugIn;

using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.ConnectionPresenter.Connection;

using ConModeler.ConnectionPlugIn.Service;

using SyneLin.Presentation.Scene3D;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    /// <summary>
    /// Virtual clipping box add task.
    /// </summary>
    public class AddClippingBox : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Execute task.
        /// </summary>
        /// <param name="source">Source connection data repository.</param>
        /// <param name="setup">Connection scene drawing setup.</param>
        /// <param name="target">Scene target.</param>
        /// <param name="cache">Internal storage for data.</param>
        public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // Clearing the previous item comes before the enable check, so switching clipping off
            // or choosing an unknown box id leaves the scene with no clipping box.
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            if (!setup.DrawSetup.IsClippingBox)
            {
                return;
            }

            if (source.DataWs.ClippingBox.TryGetValue(setup.DrawSetup.ActualClippingBoxId, out ClippingBoxData clbx))
            {
                var plate = GetPlateForClippingBox(clbx.PlateIdent, source.ConnectionOperations.ConnectionModel);
                if (plate != null)
                {
                    // The box frame reuses the plate origin but with unit-length X and Y axes.
                    Matrix44 lcs = new Matrix44(plate.LCS.Origin, plate.LCS.AxisX.Normalize, plate.LCS.AxisY.Normalize);
                    var boundary = plate.GetShape().MakeBoundary();

                    // Front and Back are measured from the plate mid-plane. For example, thickness
                    // 0.02 with Front offset 0.01 gives Front 0.02, and Back offset 0.005 gives
                    // Back -0.015. Left and Bottom subtract their offsets while Right and Top add
                    // theirs, so positive offsets grow the box outward. Capping is on unless
                    // transparency is high, except in the ClippingBoxCheck presentation, where it
                    // is always on.
                    var boundaries = new ClippingBoxVM()
                    {
                        Id = setup.DrawSetup.ActualClippingBoxId,
                        LCS = lcs,
                        Front = (plate.Thickness * 0.5) + clbx.Front,
                        Back = -((plate.Thickness * 0.5) + clbx.Back),
                        Left = boundary.Left - clbx.Left,
                        Top = boundary.Top + clbx.Top,
                        Right = boundary.Right + clbx.Right,
                        Bottom = boundary.Bottom - clbx.Bottom,
                        Capping = setup.DrawSetup.Transparency != eConnectionTransparency.HighTransparency || setup.DrawSetup.SelectedPresentation == eSelectedPresentation.ClippingBoxCheck,
                        Reverse = clbx.Reverse,
                        Name = clbx.Name
                    };

                    target.AddDataElement(boundaries);
                    // Recording the item lets the next run remove it.
                    cache.Add(boundaries);
                }
            }
        }

        /// <summary>
        /// Get Plate for clipping box by Id.
        /// </summary>
        /// <param name="plateIdent">Plate Ident.</param>
        /// <param name="connectionModel">Conection model.</param>
        /// <returns>Founded plate or null.</returns>
        public static IPlate GetPlateForClippingBox(SelectOpCmdWithFilterSwitchProp plateIdent, IConnectionModel connectionModel)
        {
            if (plateIdent.PartType == RequiredPartType.AllPlates)
            {
                // For AllPlates the id names the plate's operation directly.
                return connectionModel.PartByOperationId(plateIdent.ActualId) as IPlate;
            }

            // Otherwise the id is split into a beam id and an edge sequence that serves as an
            // index into the beam's plates.
            LibCmdTools.ExtractBeamAndPlateOfBeamID(plateIdent.ActualId, out var beamId, out var edgeSeq);

            var beam = connectionModel.BeamByOperationId(beamId);
            if (beam != null && edgeSeq >= 0 && beam.Plates.Count > edgeSeq && edgeSeq > -1)
            {
                // The index follows the enumeration order of the Plates values. A missing beam or
                // an out-of-range index falls through to null.
                return beam.Plates.Values.ToList()[edgeSeq];
            }

            return null;
        }
    }
}
