/*
 * Draws the structural members analysed by the member wizard, plus its selected nodes, into a 2D
 * scene. Each member's 1D elements are drawn as red lines in a 3D scene with a name label. That 3D
 * scene is placed in the 2D scene under a fixed camera. The selected nodes are then drawn by a
 * connection presenter that receives the set of member ids already drawn.
 */
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using CI.DataModel;
using CI.Geometry3D;
using CI.SceneDrw2D;
using CI.SceneDrw2D.Icons;
using CI.SceneDrw3D;

using PrideZa.MaterialCatalogPublic;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel;
using CI.ControlLibraryWpf.Controls;
using CI.Geometry;
using CI.Geometry2D;
using CI.Material;
using GALVENO.Services.Common.Results.ResultLogic;
using GALVENO.Services.Common.Results;
using GALVENO.Services.Common;
using CI.Geometry2DUI.SceneObjectCreators;
using ProjectAdapters;
using PrideZa.Configurator.ViewModels;
using PrideZa.StructuralDesignUI.ViewModels;
using CI.Geometry2DUI.SceneObjects;
using GALVENO.Services.Common.Numbers;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace PrideZa.Configurator.ViewModels
{
    class SMemberScene2DPrezenter
    {
        private Scene2DAutoZoom scene2D;
        public SMemberScene2DPrezenter()
        {
            this.scene2D = new Scene2DAutoZoom();
        }

        internal void UpdateScene2D(Scene2D scene, IServiceInputParam serviceInputParam, BIMWizardVMSMember bIMWizardVMSMember)
        {
            // Members are looked up by the id of each beam view model in the service input's
            // member container, so only members present in that model are drawn.
            var smContainer = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>();
            Scene2D.Pen basePen = new Scene2D.Pen(Colors.Black.Opacity(0.6), -0.0006);
            Scene2D.Pen connectPen = new Scene2D.Pen(Colors.Gray.Opacity(0.6), -0.0002);
            Scene3D scene3D = new Scene3D();
            HashSet<int> drawnItems = new HashSet<int>();
            Scene2D.Pen pen = new Scene2D.Pen(Colors.Red.Opacity(1.0), -0.001);

            foreach (DesignMemberBIM memberBIM in bIMWizardVMSMember.AnylysedDesignMembers)
            {
                foreach (BeamVM linearBoxVM in memberBIM.ModelItemsProp)
                { 
                    IMember1D mb;
                    smContainer.GetElements().TryGetValue(linearBoxVM.Member1D.Id, out mb);
                    // A beam whose member is not in the container is skipped and not recorded as
                    // drawn.
                    if (mb == null)
                    {
                        continue;
                    }
                    DrawMember1D(serviceInputParam, scene3D, linearBoxVM, mb, pen);

                    // Records the member id. The set is later passed by reference to the node
                    // presenter.
                    drawnItems.Add(mb.Id);

                    Scene2D.FontPattern sceneFontPattern = new Scene2D.FontPattern(Scene2D.FontPattern.Default.FontFamily, Scene2D.FontPattern.Default.Color, Scene2D.FontPattern.Default.Style, Colors.White);
                    Scene2D.TextAlign textAlign = default(Scene2D.TextAlign);
                    // The label is anchored at the point that GeomOperation.GetPointOnPolyLine
                    // returns for 0.35 on the member geometry. It uses the default font pattern
                    // values with white added.
                    IPoint3D ptOnpl = GeomOperation.GetPointOnPolyLine(mb.Geometry, 0.35);
                    Point3D pt = new Point3D(
                        ptOnpl.X,
                        ptOnpl.Y,
                        ptOnpl.Z
                        );
                    scene3D.AddBilboardText(mb.Name, -0.0035, pt, null, 0, textAlign: textAlign, fontPattern: sceneFontPattern);
                }
            }
            // The whole 3D scene is inserted once, after all members are added. It uses a view
            // matrix from MatrixHelper.GlobeViewMatrixD with angles -30 and 20, at scale 1.
            Matrix3D camera = MatrixHelper.GlobeViewMatrixD(-30, 20);
            scene.AddBlockInsert3D(scene3D, camera, arg_scale: 1, 0);

            // One node presenter draws every selected node, and Finish is called once after the
            // loop to complete its output on the scene.
            var nodePrezenter = new ConnectionScene2DPrezenter(false);
            foreach (NodeVM sn in bIMWizardVMSMember.SelectedNodes)
            {
                nodePrezenter.UpdateScene2D(scene, serviceInputParam, sn, null, bIMWizardVMSMember.SelectedItem, ref drawnItems);
            }
            nodePrezenter.Finish(scene);
        }

        /// <summary>
        /// For each 1D element, adds its start and end points, then a line between them tagged with
        /// the beam view model. Returns the created line items, or an empty list for a null member.
        /// </summary>
        private List<IScene3DItem> DrawMember1D(IServiceInputParam serviceInputParam, Scene3D scene3D, BeamVM mb, IMember1D mbSM, Scene2D.Pen pen)
        {

            if (mbSM == null)
                return new List<IScene3DItem>();
            List<IScene3DItem> items = new List<IScene3DItem>();
            foreach (IElement1D el in mbSM.Elements1D)
            {
                Point3D ndP = new Point3D(el.LineSegment.StartPoint.X, el.LineSegment.StartPoint.Y, el.LineSegment.StartPoint.Z);
                AddPointToScene(items, scene3D, (el.LineSegment.StartPoint as IModelItem).Id, ndP);

                ndP = new Point3D(el.LineSegment.EndPoint.X, el.LineSegment.EndPoint.Y, el.LineSegment.EndPoint.Z);
                AddPointToScene(items, scene3D, (el.LineSegment.EndPoint as IModelItem).Id, ndP);

                IScene3DItem scene3DItem = scene3D.AddLine(
                    new Point3D(el.LineSegment.StartPoint.X, el.LineSegment.StartPoint.Y, el.LineSegment.StartPoint.Z),
                    new Point3D(el.LineSegment.EndPoint.X, el.LineSegment.EndPoint.Y, el.LineSegment.EndPoint.Z),
                    pen,
                    mb);
                items.Add(scene3DItem);
            }
            return items;
        }
        private void AddPointToScene(List<IScene3DItem> items, Scene3D scene3D, int id, Point3D ndP)
        {
        }

    }
}
