// Stand-in for Advance Steel's Profiles (host API, not served): profile types found by name in the stand-in
// profile table, with their dimension values.
using System.Collections.Generic;

namespace Autodesk.AdvanceSteel.Profiles
{
    public class ProfileName
    {
        public ProfileName(string name) { Name = name; }
        public string Name { get; }
    }

    public class ProfileType
    {
        internal readonly Dictionary<eCommonData, double> Values = new Dictionary<eCommonData, double>();

        public ProfileType(string name) { Name = name; }
        public ProfileType(ProfileName name) : this(name.Name) { if (ProfilesManager.Table.TryGetValue(name.Name, out var known)) foreach (var v in known.Values) Values[v.Key] = v.Value; }
        public string Name { get; }
        public string RunName => Name;
        public double GetOutsideDimension(eCommonData key) => GetDoubleValue(key);
        public object GetGeometricalData(eCommonData key) => Values.TryGetValue(key, out var v) ? (object)v : null;

        /// <summary>The box of the section around its centre: half the width and half the height each way.</summary>
        public void GetGeomExtents(out Geometry.Point3d min, out Geometry.Point3d max)
        {
            var w = GetDoubleValue(eCommonData.kWidth) / 2;
            var h = GetDoubleValue(eCommonData.kHeight) / 2;
            min = new Geometry.Point3d(-w, -h, 0);
            max = new Geometry.Point3d(w, h, 0);
        }

        /// <summary>The shift from the section's centre to the reference axis (a 3x3 grid of the section's box).</summary>
        public void GetReferenceAxisOffset(Modelling.Beam.eRefAxis axis, out Geometry.Vector3d offset)
        {
            var i = (int)axis;
            offset = new Geometry.Vector3d((i % 3 - 1) * GetDoubleValue(eCommonData.kWidth) / 2, (1 - i / 3) * GetDoubleValue(eCommonData.kHeight) / 2, 0);
        }

        public void GetDeviationByRefAxis(Modelling.Beam.eRefAxis axis, ref Geometry.Vector3d deviation)
        {
            GetReferenceAxisOffset(axis, out var o);
            deviation = new Geometry.Vector3d(0, o.x, o.y);
        }
        public void SetValue(eCommonData key, double value) => Values[key] = value;
        public double GetDoubleValue(eCommonData key) => Values.TryGetValue(key, out var v) ? v : 0;

        public enum eCommonData
        {
            kHeight, kWidth, kWebThickness, kFlangeThickness, kFilletRadius, kFlangeSlopeD, kRad1, kRad2, kRad3,
            kThick1, kThick2, kCrossSectionDim, kCrossSectionGeometry, kDefineInMemberAxis, kDefineInSectionAxis, eHot,
        }
    }

    public static class ProfilesManager
    {
        internal static readonly Dictionary<string, ProfileType> Table = new Dictionary<string, ProfileType>();

        /// <summary>Puts a profile into the stand-in profile table (the host's profile database).</summary>
        public static void AddProfileType(ProfileType type) => Table[type.Name] = type;
        public static ProfileType GetProfileType(ProfileName name) => name != null && Table.TryGetValue(name.Name, out var t) ? t : null;
    }
}
