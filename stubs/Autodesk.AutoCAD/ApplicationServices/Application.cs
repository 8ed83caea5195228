// Stand-in for AutoCAD's ApplicationServices (host API, not served): the application with its open documents,
// system variables and message hook, as plain in-process state.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static Version Version { get; set; } = new Version(24, 0);
        private static readonly Dictionary<string, object> SystemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public static object GetSystemVariable(string name) => SystemVariables.TryGetValue(name, out var v) ? v : null;
        public static void SetSystemVariable(string name, object value) => SystemVariables[name] = value;
        public static void UpdateScreen() { }

        public static event PreTranslateMessageEventHandler PreTranslateMessage;

    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; } = new Document(new Database());
    }

    public class Document
    {
        public Document(Database database) { Database = database; }
        public Database Database { get; }
        public string Name => Database.Filename;
        public DatabaseServices.TransactionManager TransactionManager => Database.TransactionManager;
        public DocumentWindow Window { get; } = new DocumentWindow();
        public EditorInput.Editor Editor { get; } = new EditorInput.Editor();
    }

    public class DocumentWindow
    {
        public IntPtr Handle { get; set; } = IntPtr.Zero;
    }

    public delegate void PreTranslateMessageEventHandler(object sender, PreTranslateMessageEventArgs e);

    public class PreTranslateMessageEventArgs : EventArgs
    {
        public PreTranslateMessageEventArgs(System.Windows.Interop.MSG message) { Message = message; }
        public System.Windows.Interop.MSG Message { get; }
        public bool Handled { get; set; }
    }
}
