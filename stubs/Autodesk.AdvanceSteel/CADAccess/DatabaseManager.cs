// Stand-in for Advance Steel's CADAccess database access (host API, not served): one in-process store of the
// drawing's objects, transactions over it and the command line's messages.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.CADLink.Database;

namespace Autodesk.AdvanceSteel.CADAccess
{
    public static class DatabaseManager
    {
        internal static readonly ObjectStore Objects = new ObjectStore();

        public static FilerObject Open(ObjectId id) => FilerObject.GetFilerObject(id);
        public static FilerObject Open(ObjectId id, FilerObject.eOpenMode mode) => Open(id);
        public static ObjectId GetReprId(FilerObject obj) => obj?.ObjectId;
        public static void GetModelObjectIds(out ObjectId[] ids) => ids = Objects.All.Select(o => o.ObjectId).ToArray();
    }

    internal class ObjectStore
    {
        private readonly List<FilerObject> objects = new List<FilerObject>();
        private long last;
        internal string NextHandle() => (++last).ToString("X");
        internal IEnumerable<FilerObject> All => objects;
        internal void Add(FilerObject o) { if (!objects.Contains(o)) objects.Add(o); }
        internal FilerObject Find(string handle) => objects.FirstOrDefault(o => o.Handle == handle);
    }

    public static class TransactionManager
    {
        public static Transaction StartTransaction() => new Transaction();
    }

    public class Transaction : IDisposable
    {
        public bool Committed { get; private set; }
        public void Commit() => Committed = true;
        public void Abort() => Committed = false;
        public void Dispose() { }
    }

    public static class UserInteraction
    {
        public static List<string> Messages { get; } = new List<string>();
        public static void PrintMess(string message) => Messages.Add(message);

        /// <summary>The user's selection: with no screen to pick on, the objects queued as picked.</summary>
        public static Queue<ObjectId[]> PickedObjects { get; } = new Queue<ObjectId[]>();
        public static Queue<Autodesk.AdvanceSteel.Geometry.Point3d> PickedPoints { get; } = new Queue<Autodesk.AdvanceSteel.Geometry.Point3d>();

        public static ObjectId[] SelectObjects(string prompt, int mode)
        {
            PrintMess(prompt);
            return PickedObjects.Count > 0 ? PickedObjects.Dequeue() : new ObjectId[0];
        }

        public static Autodesk.AdvanceSteel.Geometry.Point3d GetPoint(string prompt)
        {
            PrintMess(prompt);
            return PickedPoints.Count > 0 ? PickedPoints.Dequeue() : null;
        }
    }
}
