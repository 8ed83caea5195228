/*
 * Builds a closed rectangle from a rectangle-opening parameter and has
 * Member2DHelper.CreateOpening add it to the 2D model as an opening; ExecuteCommand only forwards
 * to the static Execute.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using GALVENO.StructModel.CrossSections;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using SyneLin.DRDesign.Commands.Support;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesignDRModel2DClearSript;


namespace SyneLin.DRDesign.Commands
{
    [Guid("7A1F1CB6-83C2-4A0F-9929-33C90E6876C9")]
    public sealed class CreateRectOpeningCommand : DRDesignCommandBase
    {
        public CreateRectOpeningCommand()
            : base()
        {
        }

        public override object ExecuteCommand(IScriptExecutionContext context, object param, IDRModel2D model)
        {
            return Execute(context, param, model);            
        }

        public static bool Execute(IScriptExecutionContext context, object param, IDRModel2D model)
        {
            var p = param as IRectangleOpeningParam;
            // A width or height within 1e-06 of zero returns false before the model is touched.
            if (p.Width.IsZero(1e-06) || p.Height.IsZero(1e-06))
                return false;

            // Origin (1,2), Width 3, Height 4 gives corners (1,2), (4,2), (4,6), (1,6), and the
            // fourth segment returns to (1,2) to close the loop.
            var openingContour = new PolyLine2D();
            openingContour.StartPoint = new Point(p.Origin.X, p.Origin.Y);
            var sides = openingContour.Segments;
            sides.Add(new LineSegment2D() { EndPoint = new Point(p.Origin.X + p.Width, p.Origin.Y) });
            sides.Add(new LineSegment2D() { EndPoint = new Point(p.Origin.X + p.Width, p.Origin.Y + p.Height) });
            sides.Add(new LineSegment2D() { EndPoint = new Point(p.Origin.X, p.Origin.Y + p.Height) });
            sides.Add(new LineSegment2D() { EndPoint = new Point(p.Origin.X, p.Origin.Y) });

            // The parameter and its LockControl go to the helper, and the helper's boolean result
            // is inverted before being returned.
            return !Member2DHelper.CreateOpening(context, model, openingContour, null, p, p.LockControl, typeof(Nonconformity.Issues.IssueOpeningOutsideModel));
        }
    }
}
