// Stand-in for Advance Steel's CADAccess database access (host API, not served): one in-process store of the
// drawing's objects, transactions over it and the command line.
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
        /// <summary>The host's command line: the console.</summary>
        public static void PrintMess(string message) => Console.WriteLine(message);

        /// <summary>The objects the user picks: with no screen to pick on, those the host puts here (none at first).</summary>
        public static List<ObjectId> PickedObjects { get; } = new List<ObjectId>();

        /// <summary>The point the user picks: the one the host puts here; none is a cancelled prompt.</summary>
        public static Geometry.Point3d PickedPoint { get; set; }

        public static ObjectId[] SelectObjects(string prompt, int mode)
        {
            PrintMess(prompt);
            return PickedObjects.ToArray();
        }

        public static List<ObjectId> SelectObjects() => PickedObjects.ToList();

        public static Geometry.Point3d GetPoint(string prompt)
        {
            PrintMess(prompt);
            if (PickedPoint == null) throw new Exception("*Cancel*");
            return new Geometry.Point3d(PickedPoint);
        }
    }

    /// <summary>The drawing's user coordinate system: the stand-in's drawing is always in world coordinates.</summary>
    public static class AcadCoordSysToolbox
    {
        public static bool IsWcs { get; private set; } = true;
        public static void SetWcsCoordSys() => IsWcs = true;
    }
}
