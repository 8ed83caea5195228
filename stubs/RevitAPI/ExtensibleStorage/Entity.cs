// Stand-in for Revit's extensible storage entity: the values of one schema's fields, as given.
// A field never set reads as its type's empty value (an empty list or map for those fields).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Entity
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Entity() { }
        public Entity(Schema schema) { Schema = schema; }
        public Entity(Guid schemaGuid) : this(Schema.Lookup(schemaGuid)) { }
        public Entity(Entity other)
        {
            Schema = other.Schema;
            values = new Dictionary<string, object>(other.values);
        }

        public Schema Schema { get; }
        public Guid SchemaGUID => Schema?.GUID ?? Guid.Empty;
        public bool IsValid() => Schema != null;

        public T Get<T>(string fieldName)
        {
            if (values.TryGetValue(fieldName, out var value))
                return (T)value;
            Field field = Schema.GetField(fieldName) ?? throw new ArgumentException($"No field {fieldName} in schema {Schema.SchemaName}.");
            if (field.ContainerType == ContainerType.Array)
                return (T)Activator.CreateInstance(typeof(List<>).MakeGenericType(field.ValueType));
            if (field.ContainerType == ContainerType.Map)
                return (T)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(field.KeyType, field.ValueType));
            if (typeof(T) == typeof(Entity))
                return (T)(object)new Entity();
            return default;
        }

        public T Get<T>(Field field) => Get<T>(field.FieldName);
        public T Get<T>(string fieldName, DisplayUnitType unit) => Get<T>(fieldName);
        public T Get<T>(Field field, DisplayUnitType unit) => Get<T>(field.FieldName);

        public void Set<T>(string fieldName, T value)
        {
            if (Schema.GetField(fieldName) == null)
                throw new ArgumentException($"No field {fieldName} in schema {Schema.SchemaName}.");
            values[fieldName] = value;
        }

        public void Set<T>(Field field, T value) => Set(field.FieldName, value);
        public void Set<T>(string fieldName, T value, DisplayUnitType unit) => Set(fieldName, value);
        public void Set<T>(Field field, T value, DisplayUnitType unit) => Set(field.FieldName, value);

        public void Clear(Field field) => values.Remove(field.FieldName);
    }
}
