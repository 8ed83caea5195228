// Stand-in for Revit's extensible storage fields: a name, how values are held (one, a list or a
// map) and their type.
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum ContainerType { Simple, Array, Map }

    public class FieldBuilder
    {
        private readonly string name;
        private readonly ContainerType containerType;
        private readonly Type keyType, valueType;
        private Guid subSchemaGuid;
        private UnitType unitType = UnitType.UT_Custom;
        private string documentation;

        internal FieldBuilder(string name, ContainerType containerType, Type keyType, Type valueType)
        {
            this.name = name; this.containerType = containerType; this.keyType = keyType; this.valueType = valueType;
        }

        public FieldBuilder SetSubSchemaGUID(Guid guid) { subSchemaGuid = guid; return this; }
        public FieldBuilder SetUnitType(UnitType unitType) { this.unitType = unitType; return this; }
        public FieldBuilder SetDocumentation(string documentation) { this.documentation = documentation; return this; }

        internal Field Build() => new Field(name, containerType, keyType, valueType, subSchemaGuid, unitType, documentation);
    }

    public class Field
    {
        internal Field(string fieldName, ContainerType containerType, Type keyType, Type valueType, Guid subSchemaGuid, UnitType unitType, string documentation)
        {
            FieldName = fieldName; ContainerType = containerType; KeyType = keyType; ValueType = valueType;
            SubSchemaGUID = subSchemaGuid; UnitType = unitType; Documentation = documentation;
        }

        public string FieldName { get; }
        public ContainerType ContainerType { get; }
        public Type KeyType { get; }
        public Type ValueType { get; }
        public Guid SubSchemaGUID { get; }
        public UnitType UnitType { get; }
        public string Documentation { get; }
    }
}
