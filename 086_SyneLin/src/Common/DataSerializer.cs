using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace SyneLin.Common
{
    /// <summary>
    /// Writes an object of a given type into bytes and reads it back (a data contract in binary
    /// XML), the form in which parameters and service arguments travel; the values of
    /// <see cref="WsDataRecord"/>s travel with them.
    /// </summary>
    public static class DataSerializer
    {
        // The classes marked [WsDataRecord]: they travel as the object values of WsDataRecords.
        private static readonly Lazy<Type[]> recordTypes = new Lazy<Type[]>(FindRecordTypes);

        /// <summary>
        /// A serializer of the type that also knows the kinds of record values (the marked classes and
        /// those registered in <see cref="WsDataRecorderTypeTable"/>).
        /// </summary>
        private static DataContractSerializer Serializer(Type type)
        {
            return new DataContractSerializer(type, recordTypes.Value.Concat(WsDataRecorderTypeTable.RegisteredTypes).Distinct());
        }

        private static Type[] FindRecordTypes()
        {
            Type[] types;
            try
            {
                types = typeof(WsDataRecordAttribute).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(t => t != null).ToArray();
            }

            return types.Where(t => !t.IsGenericTypeDefinition && t.IsDefined(typeof(WsDataRecordAttribute), false)).ToArray();
        }

        /// <summary>The bytes of the object, or null for null.</summary>
        public static byte[] WriteBIN(object value, Type type)
        {
            if (value == null)
                return null;
            using (var stream = new MemoryStream())
            {
                using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(stream))
                    Serializer(type).WriteObject(writer, value);
                return stream.ToArray();
            }
        }

        /// <summary>The object the bytes hold, or null for no bytes.</summary>
        public static object ReadBIN(byte[] data, Type type)
        {
            if (data == null || data.Length == 0)
                return null;
            using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(data, XmlDictionaryReaderQuotas.Max))
                return Serializer(type).ReadObject(reader);
        }

        /// <summary>Writes the object as XML into the stream.</summary>
        public static void WriteXML(Stream stream, object value, Type type)
        {
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false }))
                Serializer(type).WriteObject(writer, value);
        }

        /// <summary>The object the stream's XML holds.</summary>
        public static object ReadXML(Stream stream, Type type)
        {
            using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { CloseInput = false }))
                return Serializer(type).ReadObject(reader);
        }
    }

    /// <summary>
    /// <see cref="DataSerializer"/> for one type.
    /// </summary>
    public static class DataSerializer<T>
    {
        public static byte[] WriteBIN(T value) => DataSerializer.WriteBIN(value, typeof(T));

        public static T ReadBIN(byte[] data) => (T)DataSerializer.ReadBIN(data, typeof(T));

        public static void WriteBIN(Stream stream, T value)
        {
            byte[] bytes = WriteBIN(value);
            if (bytes != null)
                stream.Write(bytes, 0, bytes.Length);
        }

        public static T ReadBIN(Stream stream)
        {
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            return ReadBIN(bytes.ToArray());
        }

        public static void WriteXML(Stream stream, T value) => DataSerializer.WriteXML(stream, value, typeof(T));

        public static void WriteXML(string path, T value)
        {
            using (var stream = File.Create(path))
                WriteXML(stream, value);
        }

        public static T ReadXML(Stream stream) => (T)DataSerializer.ReadXML(stream, typeof(T));

        public static T ReadXML(string path)
        {
            using (var stream = File.OpenRead(path))
                return ReadXML(stream);
        }
    }
}
