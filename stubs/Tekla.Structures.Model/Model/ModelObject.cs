// Stand-in for Tekla Structures' ModelObject (host API, not served): an object of the stand-in model,
// with its id, its children and the properties set on it.
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class Object
    {
        public Identifier Identifier { get; set; } = new Identifier();
    }

    public abstract class ModelObject : Object
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
        internal readonly List<ModelObject> Children = new List<ModelObject>();
        internal ModelObject Father;

        public static bool AreModelObjectsIdentical(ModelObject a, ModelObject b) =>
            a != null && b != null && a.Identifier.ID == b.Identifier.ID && a.Identifier.GUID == b.Identifier.GUID;

        public virtual bool Insert() => Model.Objects.Insert(this);
        public virtual bool Modify() => Identifier.ID > 0;
        public virtual bool Delete() => Model.Objects.Delete(this);
        public virtual bool Select() => Model.Objects.Find(Identifier) != null;

        public virtual CoordinateSystem GetCoordinateSystem() => new CoordinateSystem();
        public ModelObjectEnumerator GetChildren() => new ModelObjectEnumerator(Children);
        public ModelObject GetFatherComponent() => Father;

        /// <summary>Adds a child (a bolt, weld, boolean or rebar) that belongs to this object.</summary>
        public void AddChild(ModelObject child) { child.Father = this; Children.Add(child); }

        public bool GetDoubleReportProperties(ArrayList names, ref Hashtable values) => Collect<double>(names, ref values);
        public bool GetStringReportProperties(ArrayList names, ref Hashtable values) => Collect<string>(names, ref values);
        public bool GetAllReportProperties(ArrayList stringNames, ArrayList doubleNames, ArrayList integerNames, ref Hashtable values)
        {
            var s = Collect<string>(stringNames, ref values);
            var d = Collect<double>(doubleNames, ref values);
            var i = Collect<int>(integerNames, ref values);
            return s | d | i;
        }

        private bool Collect<T>(ArrayList names, ref Hashtable values)
        {
            if (values == null) values = new Hashtable();
            var found = false;
            foreach (string name in names ?? new ArrayList())
                if (Properties.TryGetValue(name, out var v) && v is T)
                {
                    values[name] = v;
                    found = true;
                }
            return found;
        }
    }
}
