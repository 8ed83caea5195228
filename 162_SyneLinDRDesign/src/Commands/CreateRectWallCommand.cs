/*
 * Creates a rectangular concrete wall. Execute draws a width-by-height contour anchored at (0,0)
 * and picks a concrete material from the parameter's material list. It then names the active 2D
 * model group after the parameter and passes all of this, with the cladding settings, to
 * Member2DHelper.CreateWall, whose Wall2D it returns.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using GALVENO.StructModel.CrossSections;
using GALVENO.StructModel.Geometry;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignDRModel2DClearSript;

namespace SyneLin.DRDesign.Commands
{
    [Guid("EB0453F3-965A-4340-9C82-34625DD90D6C")]
    public sealed class CreateRectWallCommand : DRDesignCommandBase
    {
        public override object ExecuteCommand(IScriptExecutionContext context, object param, IDRModel2D model)
        {
            return Execute(context, param, model);
        }

        public static Wall2D Execute(IScriptExecutionContext context, object param, IDRModel2D model)
        {
            var p = param as IRectWallParam;

            // The contour always starts at (0,0), so Width 5 and Height 3 give (0,0), (5,0),
            // (5,3), (0,3) and back to (0,0).
            var wallContour = new PolyLine2D();
            wallContour.StartPoint = new Point(0, 0);
            wallContour.Segments.Add(new LineSegment2D(new Point(p.Width, 0)));
            wallContour.Segments.Add(new LineSegment2D(new Point(p.Width, p.Height)));
            wallContour.Segments.Add(new LineSegment2D(new Point(0, p.Height)));
            wallContour.Segments.Add(new LineSegment2D(new Point(0, 0)));

            // The first IMatConcrete in Materials is used, and any other material kinds are
            // skipped.
            var mat = p.Materials?.FirstOrDefault(m => m is IMatConcrete);
            // When Materials is null or holds no IMatConcrete, id 0 is passed.
            DRMaterialConcrete mtrl = Common.CreateStructModelMaterial(context, model, mat == null ? 0 : mat.Id, MaterialType.Concrete) as DRMaterialConcrete;

            var parent = Common.GetActiveModel2DGroup(model.MainModelGroup, context, param);
            parent.Name = p.GroupName;

            return Member2DHelper.CreateWall(context, model, parent, mtrl, wallContour, p.CladdingThickness, p.CladdingMaterial, p.CladdingType, false);
        }
    }
}
