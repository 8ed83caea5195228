// Stand-in for Revit's extensible storage schema: a named set of fields, registered for the
// session by its GUID.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> registered = new Dictionary<Guid, Schema>();
        private readonly List<Field> fields;

        internal Schema(SchemaBuilder builder)
        {
            GUID = builder.Guid;
            SchemaName = builder.Name;
            VendorId = builder.VendorId;
            Documentation = builder.Documentation;
            fields = builder.Fields.Select(f => f.Build()).ToList();
            lock (registered)
                registered[GUID] = this;
        }

        public Guid GUID { get; }
        public string SchemaName { get; }
        public string VendorId { get; }
        public string Documentation { get; }

        public static Schema Lookup(Guid guid)
        {
            lock (registered)
                return registered.TryGetValue(guid, out var schema) ? schema : null;
        }

        public Field GetField(string fieldName) => fields.FirstOrDefault(f => f.FieldName == fieldName);
        public IList<Field> ListFields() => fields.ToList();
    }
}
