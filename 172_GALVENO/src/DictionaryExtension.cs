using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace GALVENO
{
	/// <summary>
	/// Writes a dictionary of model items to XML in the form that a container reads back.
	/// </summary>
	public static class DictionaryExtension
	{
		/// <summary>
		/// One "Item" element per entry, its key in the Id attribute and its value serialized as
		/// TObject, all under an element of the given name.
		/// </summary>
		public static XElement WriteXElement<TKey, TValue, TObject>(IDictionary<TKey, TValue> dictionary, XmlSerializer ser, string xmlName)
			where TObject : class
		{
			ser = ser ?? new XmlSerializer(typeof(TObject));
			var root = new XElement(xmlName);
			foreach (KeyValuePair<TKey, TValue> pair in dictionary)
			{
				var document = new XDocument();
				using (XmlWriter writer = document.CreateWriter())
				{
					ser.Serialize(writer, pair.Value);
				}

				root.Add(new XElement("Item", new XAttribute("Id", pair.Key), document.Root));
			}

			return root;
		}
	}
}
