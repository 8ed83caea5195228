// Stand-in for the arguments of Revit's document events; the host that raises them is not rebuilt.
using System;

namespace Autodesk.Revit.DB.Events
{
    public class DocumentCreatedEventArgs : EventArgs
    {
        public DocumentCreatedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentOpenedEventArgs : EventArgs
    {
        public DocumentOpenedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentClosingEventArgs : EventArgs
    {
        public DocumentClosingEventArgs(Document document, int documentId) { Document = document; DocumentId = documentId; }
        public Document Document { get; }
        public int DocumentId { get; }
    }

    public class DocumentClosedEventArgs : EventArgs
    {
        public DocumentClosedEventArgs(int documentId) { DocumentId = documentId; }
        public int DocumentId { get; }
    }

    public class DocumentSavingEventArgs : EventArgs
    {
        public DocumentSavingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentSavingAsEventArgs : EventArgs
    {
        public DocumentSavingAsEventArgs(Document document, string pathName) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentChangedEventArgs : EventArgs
    {
        private readonly Document document;
        public DocumentChangedEventArgs(Document document, UndoOperation operation) { this.document = document; Operation = operation; }
        public UndoOperation Operation { get; }
        public Document GetDocument() => document;
    }
}
