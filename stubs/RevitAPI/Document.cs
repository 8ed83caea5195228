// Stand-in for Revit's Document: holds its elements by id. New elements take the next number.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        private readonly Dictionary<ElementId, Element> elements = new Dictionary<ElementId, Element>();
        private int nextId = 1;
        private ProjectInfo projectInformation;

        public Document(ApplicationServices.Application application, bool isFamilyDocument = false,
            IDictionary<BuiltInCategory, Category> categories = null)
        {
            Application = application;
            IsFamilyDocument = isFamilyDocument;
            Settings = new Settings(categories ?? new Dictionary<BuiltInCategory, Category>());
        }

        public ApplicationServices.Application Application { get; }
        public bool IsFamilyDocument { get; }
        public bool IsValidObject { get; internal set; } = true;
        public string PathName { get; set; } = "";
        public Settings Settings { get; }

        public ProjectInfo ProjectInformation => projectInformation ?? (projectInformation = new ProjectInfo(this));

        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;
        public event EventHandler<DocumentSavingEventArgs> DocumentSaving;
        public event EventHandler<DocumentSavingAsEventArgs> DocumentSavingAs;

        internal ElementId Add(Element element)
        {
            var id = new ElementId(nextId++);
            elements.Add(id, element);
            return id;
        }

        public Element GetElement(ElementId id) =>
            id != null && elements.TryGetValue(id, out var element) ? element : null;

        public Element GetElement(Reference reference) => GetElement(reference?.ElementId);

        public ICollection<ElementId> Delete(ElementId id) =>
            elements.Remove(id) ? new List<ElementId> { id } : new List<ElementId>();

        internal IEnumerable<Element> Elements => elements.Values;
    }
}
