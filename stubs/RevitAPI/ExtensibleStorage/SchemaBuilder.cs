// Stand-in for Revit's SchemaBuilder: collects a schema's name, vendor and fields, then registers it.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class SchemaBuilder
    {
        public SchemaBuilder(Guid guid) { Guid = guid; }

        internal Guid Guid { get; }
        internal string Name { get; private set; }
        internal string VendorId { get; private set; }
        internal string Documentation { get; private set; }
        internal List<FieldBuilder> Fields { get; } = new List<FieldBuilder>();

        public SchemaBuilder SetSchemaName(string name) { Name = name; return this; }
        public SchemaBuilder SetVendorId(string vendorId) { VendorId = vendorId; return this; }
        public SchemaBuilder SetApplicationGUID(Guid guid) => this;
        public SchemaBuilder SetDocumentation(string documentation) { Documentation = documentation; return this; }

        public FieldBuilder AddSimpleField(string name, Type type) => Add(new FieldBuilder(name, ContainerType.Simple, null, type));
        public FieldBuilder AddArrayField(string name, Type type) => Add(new FieldBuilder(name, ContainerType.Array, null, type));
        public FieldBuilder AddMapField(string name, Type keyType, Type valueType) => Add(new FieldBuilder(name, ContainerType.Map, keyType, valueType));

        public Schema Finish() => new Schema(this);

        private FieldBuilder Add(FieldBuilder field)
        {
            Fields.Add(field);
            return field;
        }
    }
}
