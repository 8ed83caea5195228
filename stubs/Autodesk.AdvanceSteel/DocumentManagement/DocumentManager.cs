// Stand-in for Advance Steel's DocumentManagement.DocumentManager (host API, not served): the current document;
// with no other user of the drawing, locking it changes nothing.
namespace Autodesk.AdvanceSteel.DocumentManagement
{
    public static class DocumentManager
    {
        public static void LockCurrentDocument() { }
        public static void UnlockCurrentDocument() { }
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
