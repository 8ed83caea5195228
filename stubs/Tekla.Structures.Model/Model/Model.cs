// Stand-in for Tekla Structures' Model (host API, not served): the connection to the running model. All
// instances share one in-process store of objects (the model the host has open).
using System.Collections.Generic;
using System.Linq;

namespace Tekla.Structures.Model
{
    public class Model
    {
        internal static readonly ModelStore Objects = new ModelStore();

        public bool GetConnectionStatus() => Objects.Info != null;
        public ModelInfo GetInfo() => Objects.Info ?? new ModelInfo();
        public ModelObject SelectModelObject(Identifier id) => Objects.Find(id);
        public WorkPlaneHandler GetWorkPlaneHandler() => Objects.WorkPlane;
        public bool CommitChanges() => GetConnectionStatus();
    }

    internal class ModelStore
    {
        private readonly List<ModelObject> objects = new List<ModelObject>();
        private int lastId;
        internal ModelInfo Info;
        internal readonly WorkPlaneHandler WorkPlane = new WorkPlaneHandler();
        internal readonly List<ModelObject> Selected = new List<ModelObject>();

        internal IEnumerable<ModelObject> All => objects;

        internal bool Insert(ModelObject o)
        {
            if (Info == null || objects.Contains(o)) return false;
            o.Identifier = new Identifier(++lastId) { GUID = System.Guid.NewGuid() };
            objects.Add(o);
            return true;
        }

        internal bool Delete(ModelObject o) { Selected.Remove(o); return objects.Remove(o); }

        internal ModelObject Find(Identifier id) =>
            id == null ? null : objects.FirstOrDefault(o => o.Identifier.ID == id.ID) ?? objects.SelectMany(o => o.Children).FirstOrDefault(o => o.Identifier.ID == id.ID);

        internal void Open(string path, string name)
        {
            objects.Clear();
            Selected.Clear();
            Info = new ModelInfo { ModelPath = path, ModelName = name };
        }

        internal void Close() { objects.Clear(); Selected.Clear(); Info = null; }
    }
}
