/*
 * Provides a mutable key-value class that XmlSerializer can write as KeyValue elements, since it
 * does not serialize the read-only properties of KeyValuePair. The extension method copies a
 * KeyValuePair into it. The parameterless constructor and public setters let the serializer
 * rebuild instances on read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// Serializable KeyValuePair.
    /// </summary>
    [XmlRoot("KeyValue")]
    [XmlType("KeyValue")]
    public class SerializableKeyValuePair<TKey, TValue>
    {
        public SerializableKeyValuePair() { }

        TKey key;
        public TKey Key { get => key; set => key = value; }
        TValue value;
        public TValue Value { get => value; set => this.value = value; }
    }

    /// <summary>
    /// Extensions for SerializableKeyValuePair
    /// </summary>
    public static class SerializableKeyValuePairExtensions
    {
        public static SerializableKeyValuePair<TKey, TValue> ToSerializablePair<TKey, TValue>(this KeyValuePair<TKey, TValue> pair)
        {
            return new SerializableKeyValuePair<TKey, TValue>()
            {
                Key = pair.Key,
                Value = pair.Value,
            };
        }
    }
}
