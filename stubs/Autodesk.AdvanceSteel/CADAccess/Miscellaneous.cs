// Stand-in for Advance Steel's CADAccess helpers (host API, not served): a beam's axis in world coordinates and
// a profile's local view direction, read from the objects of the stand-in database.
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;

namespace Autodesk.AdvanceSteel.CADAccess
{
    public static class Miscellaneous
    {
        /// <summary>The beam's start, its axis, the section's y and the normal, as its start system gives them.</summary>
        public static void GetBeamAxisWCS(ObjectHandle handle, ref Point3d insertPoint, ref Vector3d axis, ref Vector3d axisY, ref Vector3d normal)
        {
            if (!(FilerObject.GetFilerObjectByHandle(handle) is Beam beam)) return;
            beam.PhysCSStart.GetCoordSystem(out var origin, out var x, out var y, out var z);
            insertPoint = origin; axis = x; axisY = y; normal = z;
        }
    }
}

namespace Autodesk.AdvanceSteel.CADAccess.Profiles
{
    public static class ProfileParameter
    {
        /// <summary>The shift of the section's view from its centre: the reference axis offset of the beam's profile.</summary>
        public static void GetLocalViewDirection(Autodesk.AdvanceSteel.Profiles.ProfileType profileType, ObjectHandle handle, out Vector3d direction)
        {
            direction = new Vector3d();
            if (profileType != null && FilerObject.GetFilerObjectByHandle(handle) is Beam beam)
                profileType.GetDeviationByRefAxis(beam.RefAxis, ref direction);
        }
    }
}
