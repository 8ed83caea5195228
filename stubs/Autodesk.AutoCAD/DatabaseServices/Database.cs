// Stand-in for AutoCAD's DatabaseServices (host API, not served): a drawing database of entities, transactions
// that open them, and object ids.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Database
    {
        internal readonly Dictionary<long, DBObject> Objects = new Dictionary<long, DBObject>();

        public Database() { TransactionManager = new TransactionManager(this); }
        public string Filename { get; set; } = "";
        public TransactionManager TransactionManager { get; }

        /// <summary>Adds an object under the given id (what drawing it in the host does).</summary>
        public ObjectId Add(long oldId, DBObject obj) { Objects[oldId] = obj; obj.ObjectId = new ObjectId(new IntPtr(oldId)); return obj.ObjectId; }
    }

    public struct ObjectId
    {
        private readonly IntPtr id;
        public ObjectId(IntPtr oldId) { id = oldId; }
        public bool IsNull => id == IntPtr.Zero;
        public long OldIdPtr => id.ToInt64();
        public override string ToString() => $"({id})";
    }

    public enum OpenMode { ForWrite }

    public abstract class DBObject : IDisposable
    {
        public ObjectId ObjectId { get; internal set; }
        public void Dispose() { }
    }

    public class Entity : DBObject
    {
        public void Highlight() { }
        public void Unhighlight() { }
    }

    public class TransactionManager
    {
        private readonly Database database;
        internal TransactionManager(Database database) { this.database = database; }
        public Transaction StartTransaction() => new Transaction(database);
    }

    public class Transaction : IDisposable
    {
        private readonly Database database;
        internal Transaction(Database database) { this.database = database; }
        public bool Committed { get; private set; }

        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false, false);
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer) =>
            database.Objects.TryGetValue(id.OldIdPtr, out var o) ? o : throw new InvalidOperationException("eInvalidObjectId");

        public void Commit() => Committed = true;
        public void Dispose() { }
    }
}
