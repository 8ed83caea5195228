// Stand-in for Tekla Structures' Part (host API, not served): a part of the stand-in model with its profile,
// material, coordinate system, solid (its faces as the host would give them), report properties and the
// objects attached to it (rebars, bolts, welds).
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class Part : ModelObject
    {
        public string Name { get; set; } = "";
        public string Class { get; set; } = "";
        public Profile Profile { get; set; } = new Profile();
        public Material Material { get; set; } = new Material();
        public Solid Solid { get; set; } = new Solid();
        public Hashtable ReportProperties { get; } = new Hashtable();
        public List<ModelObject> Children { get; } = new List<ModelObject>();

        public Solid GetSolid() => Solid;
        public Solid GetSolid(Solid.SolidCreationTypeEnum type) => Solid;
        public ModelObjectEnumerator GetChildren() => new ModelObjectEnumerator(Children);

        public bool GetDoubleReportProperties(ArrayList names, ref Hashtable values) => GetReportProperties(names, values);
        public bool GetStringReportProperties(ArrayList names, ref Hashtable values) => GetReportProperties(names, values);

        private bool GetReportProperties(ArrayList names, Hashtable values)
        {
            bool found = false;
            foreach (string name in names)
            {
                if (ReportProperties.ContainsKey(name))
                {
                    values[name] = ReportProperties[name];
                    found = true;
                }
            }
            return found;
        }
    }

    public class Profile
    {
        public string ProfileString { get; set; } = "";
    }

    public class Material
    {
        public string MaterialString { get; set; } = "";
    }

    public class Offset
    {
        public double Dx { get; set; }
        public double Dy { get; set; }
        public double Dz { get; set; }
    }
}
