/*
 * Sizes a sphere around a structural connection point and tests members against it.
 * GetSphereRadius derives the radius from the largest cross-section among the members meeting at
 * the point. The two test methods do not compute the radius: they read it from the point's
 * "sphereRadius" runtime value and test each 1D element against a sphere at the node position.
 */
using GALVENO;
using CI.Common.CheckMember;
using CI.CrossSection;
using CI.DataModel;
using CI.DataModel.CrossSection;
using CI.Geometry3D;
using CI.Geometry3D.Databag;
using CI.Geometry3D.Gts;
using CI.ServicesCommon;
using GALVENO.StructModel.Structure;
using System;
using System.Linq;



namespace StructuralModelTools
{
    public static class ConnectionPointSphereTool
    {
        public const double DefaultSphereRadius = 0.5;
        public const double SphereRadiusMultiplicator = 2d;

        public static double GetSphereRadius(IConnectionPoint connectionPoint)
        {
            var radius = DefaultSphereRadius;
            if (connectionPoint.ConMemberIntersections?.Count() > 0)
            {
                // Takes the largest bounding-box height or width of any element cross-section,
                // over every member intersection; a member whose model is not a design member
                // counts as zero.
                var max = connectionPoint.ConMemberIntersections.Max(m => { 
                    var ie = ((m.Member?.Model as IDesignMember)?.OfType<IMember1D>()?.SelectMany(mm => mm?.Elements1D));
                    return ie == null ? 0d : ie.Select(e => e?.CrossSection).Where(c => c!=null).MaxOrDefault(c => { var cr = c.BBox(); return Math.Max(cr.Height, cr.Width); });
                });
                // The multiplicator cancels the halving, so the radius equals the largest
                // dimension: 0.3 by 0.2 gives 0.3, and sizes up to 0.01 keep the 0.5 default.
                if (max > 0.01) radius = max / 2 * SphereRadiusMultiplicator;
            }
            return radius;
        }

        public static bool IsMemberInConnectionSphere(IConnectionPoint connectionPoint, IDesignMember designMember)
        {
            var radius = connectionPoint.RuntimeValue<double>("sphereRadius");
            var centre = connectionPoint.Node.Position();
            // True as soon as any element reports an intersection point with the sphere.
            if ((from m in designMember.OfType<IMember1D>() from e in m.Elements1D where e.IntersectionPoints3D(centre, radius)?.Count() > 0 select e).Any()) return true;
            return false;
        }

        public static bool IsMemberEndsInConnectionSphere(IConnectionPoint connectionPoint, IDesignMember designMember)
        {
            var radius = connectionPoint.RuntimeValue<double>("sphereRadius");
            var centre = connectionPoint.Node.Position();
            var ie = (from m in designMember.OfType<IMember1D>() from e in m.Elements1D select e);
            int countOfItersections = 0;
            ie.ForEach(e => countOfItersections += e.IntersectionPoints3D(centre, radius)?.Count() ?? 0);
            // Intersection points are summed over all elements, and only a total of exactly one
            // returns true, so zero or two or more return false.
            if (countOfItersections == 1) return true;
            return false;
        }
    }
}
