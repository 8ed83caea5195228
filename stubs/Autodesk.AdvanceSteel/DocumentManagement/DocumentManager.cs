// Stand-in for Advance Steel's DocumentManagement.DocumentManager (host API, not served): locks the current
// document around changes.
namespace Autodesk.AdvanceSteel.DocumentManagement
{
    public static class DocumentManager
    {
        public static int LockCount { get; private set; }
        public static void LockCurrentDocument() => LockCount++;
        public static void UnlockCurrentDocument() { if (LockCount > 0) LockCount--; }
        public static Document GetCurrentDocument() => Document.Current;
    }

    public class Document
    {
        public static Document Current { get; set; } = new Document();
        public Database CurrentDatabase { get; } = new Database();
    }

    public class Database
    {
        public UidDictionary getUidDictionary() => new UidDictionary();

        /// <summary>The drawing's file: the one the host's active document has open.</summary>
        public string getFileName() => Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.Filename;
    }

    public class UidDictionary
    {
        /// <summary>The handle of the object with the given unique id, or null.</summary>
        public string GetHandle(System.Guid uid)
        {
            foreach (var o in Autodesk.AdvanceSteel.CADAccess.DatabaseManager.Objects.All)
                if (o.UniqueId == uid) return o.Handle;
            return null;
        }
    }
}
