// Stand-in for Revit's updater registry: keeps the updaters and their triggers that an add-in
// registers. The host that would fire them is not rebuilt.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class AddInId
    {
        public AddInId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
    }

    public class UpdaterId
    {
        public UpdaterId(AddInId addInId, Guid guid) { AddInId = addInId; Guid = guid; }
        public AddInId AddInId { get; }
        public Guid Guid { get; }
        public override bool Equals(object obj) => obj is UpdaterId other && other.Guid == Guid;
        public override int GetHashCode() => Guid.GetHashCode();
    }

    public class ChangeType
    {
        internal ChangeType(string kind) { Kind = kind; }
        internal string Kind { get; }
    }

    public enum ChangePriority { FloorsRoofsStructuralWalls }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        UpdaterId GetUpdaterId();
        ChangePriority GetChangePriority();
        string GetUpdaterName();
        string GetAdditionalInformation();
    }

    public class UpdaterData
    {
        private readonly ICollection<ElementId> added, modified, deleted;

        public UpdaterData(Document document, ICollection<ElementId> added, ICollection<ElementId> modified, ICollection<ElementId> deleted)
        {
            this.document = document; this.added = added; this.modified = modified; this.deleted = deleted;
        }

        private readonly Document document;
        public Document GetDocument() => document;
        public ICollection<ElementId> GetAddedElementIds() => added;
        public ICollection<ElementId> GetModifiedElementIds() => modified;
        public ICollection<ElementId> GetDeletedElementIds() => deleted;

        public bool IsChangeTriggered(ElementId id, ChangeType change) =>
            change.Kind == "addition" ? added.Contains(id)
            : change.Kind == "deletion" ? deleted.Contains(id)
            : modified.Contains(id);
    }

    public static class UpdaterRegistry
    {
        private static readonly Dictionary<UpdaterId, IUpdater> updaters = new Dictionary<UpdaterId, IUpdater>();
        private static readonly Dictionary<UpdaterId, List<KeyValuePair<ElementFilter, ChangeType>>> triggers =
            new Dictionary<UpdaterId, List<KeyValuePair<ElementFilter, ChangeType>>>();

        public static void RegisterUpdater(IUpdater updater, bool isOptional)
        {
            updaters.Add(updater.GetUpdaterId(), updater);
            triggers[updater.GetUpdaterId()] = new List<KeyValuePair<ElementFilter, ChangeType>>();
        }

        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change) =>
            triggers[id].Add(new KeyValuePair<ElementFilter, ChangeType>(filter, change));

        public static bool IsUpdaterRegistered(UpdaterId id) => updaters.ContainsKey(id);

        public static void UnregisterUpdater(UpdaterId id)
        {
            updaters.Remove(id);
            triggers.Remove(id);
        }
    }
}
