// Stand-in for Advance Steel's Profiles (host API, not served): a profile type is the host's profile table entry
// of its name; its dimensions and reference-axis offsets are what the model sets there.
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
        private static readonly Dictionary<string, ProfileType> Table = new Dictionary<string, ProfileType>();

        public ProfileType(ProfileName name)
        {
            Name = name.Name;
            if (!Table.TryGetValue(Name, out var entry)) Table[Name] = entry = this;
            this.entry = entry;
            Values = entry.Values ?? new Dictionary<eCommonData, double>();
            ReferenceAxisOffsets = entry.ReferenceAxisOffsets ?? new Dictionary<Modelling.Beam.eRefAxis, Geometry.Vector3d>();
        }

        private readonly ProfileType entry;
        private string sectionClass = "", sectionSubClass = "";
        private bool isSymmetric;
        private Geometry.Polyline3d outerPolygon;

        public string Name { get; }
        public string RunName => Name;

        /// <summary>The profile's dimensions, as the model sets them.</summary>
        public Dictionary<eCommonData, double> Values { get; }

        /// <summary>The shift of each reference axis from the section's centre, as the model sets it; none set is no shift.</summary>
        public Dictionary<Modelling.Beam.eRefAxis, Geometry.Vector3d> ReferenceAxisOffsets { get; }

        public double GetGeometricalData(eCommonData key) => GetDoubleValue(key);

        /// <summary>The box of the section around its centre: half the width and half the height each way.</summary>
        public void GetGeomExtents(out Geometry.Point3d min, out Geometry.Point3d max)
        {
            var w = GetDoubleValue(eCommonData.kWidth) / 2;
            var h = GetDoubleValue(eCommonData.kHeight) / 2;
            min = new Geometry.Point3d(-w, -h, 0);
            max = new Geometry.Point3d(w, h, 0);
        }

        public void GetReferenceAxisOffset(Modelling.Beam.eRefAxis axis, out Geometry.Vector3d offset) =>
            offset = ReferenceAxisOffsets.TryGetValue(axis, out var o) ? o : new Geometry.Vector3d();

        public void GetRefOffset(Modelling.Beam.eRefAxis axis, out Geometry.Vector3d offset) => GetReferenceAxisOffset(axis, out offset);

        /// <summary>The profile's class ("I", "U", ...) and sub class, as the model sets them on its table entry.</summary>
        public string SectionClass { get => entry.sectionClass; set => entry.sectionClass = value; }
        public string SectionSubClass { get => entry.sectionSubClass; set => entry.sectionSubClass = value; }

        /// <summary>Whether the section is symmetric, as the model sets it on its table entry.</summary>
        public bool IsSymmetric { get => entry.isSymmetric; set => entry.isSymmetric = value; }
        public void GetSectionClass(out string sectionClass, out string subClass) { sectionClass = SectionClass; subClass = SectionSubClass; }

        /// <summary>The section's outer outline as the model sets it; none set is the box of the section.</summary>
        public Geometry.Polyline3d OuterPolygon { get => entry.outerPolygon; set => entry.outerPolygon = value; }
        public void GetOuterAugPolygon(bool addFillets, double tolerance, bool inner, out Geometry.Polyline3d polygon)
        {
            if (OuterPolygon != null) { polygon = new Geometry.Polyline3d(OuterPolygon.Vertices, OuterPolygon.VertexInfo, true, true); return; }
            GetGeomExtents(out var min, out var max);
            polygon = new Geometry.Polyline3d(new[] { min, new Geometry.Point3d(max.x, min.y, 0), max, new Geometry.Point3d(min.x, max.y, 0) }, null, true, true);
        }

        private double GetDoubleValue(eCommonData key) => Values.TryGetValue(key, out var v) ? v : 0;

        public enum eCommonData
        {
            kHeight, kWidth, kWebThickness, kFlangeThickness, kFilletRadius, kFlangeSlopeD, kRad1, kRad2, kRad3,
            kThick1, kThick2, kCrossSectionDim, kCrossSectionGeometry, kDefineInMemberAxis, kDefineInSectionAxis, eHot,
        }
    }

    public static class ProfilesManager
    {
        public static ProfileType GetProfileType(ProfileName name) => name == null ? null : new ProfileType(name);
    }
}
