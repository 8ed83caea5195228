// Stand-in for Revit's Element: an item of a document, with its id, name and the extensible
// storage entities written on it.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class Element
    {
        private readonly Dictionary<Guid, Entity> entities = new Dictionary<Guid, Entity>();

        protected Element(Document document)
        {
            Document = document;
            Id = document.Add(this);
        }

        public ElementId Id { get; }
        public Document Document { get; }
        public virtual string Name { get; set; } = "";
        public Location Location { get; set; }

        /// <summary>A copy of the entity of that schema; an invalid entity when there is none.</summary>
        public Entity GetEntity(Schema schema) =>
            entities.TryGetValue(schema.GUID, out var entity) ? new Entity(entity) : new Entity();

        public void SetEntity(Entity entity) => entities[entity.Schema.GUID] = new Entity(entity);

        public bool DeleteEntity(Schema schema) => entities.Remove(schema.GUID);

        internal Structure.AnalyticalModel AnalyticalModel { get; set; }
        internal Steel.SteelElementProperties SteelProperties { get; set; }

        public Structure.AnalyticalModel GetAnalyticalModel() => AnalyticalModel;

        internal bool HasEntity(Guid schemaGuid) => entities.ContainsKey(schemaGuid);

        public static ChangeType GetChangeTypeAny() => new ChangeType("any");
        public static ChangeType GetChangeTypeElementAddition() => new ChangeType("addition");
        public static ChangeType GetChangeTypeElementDeletion() => new ChangeType("deletion");
        public static ChangeType GetChangeTypeGeometry() => new ChangeType("geometry");
        public static ChangeType GetChangeTypeParameter(ElementId parameterId) => new ChangeType("parameter " + parameterId);
    }
}
