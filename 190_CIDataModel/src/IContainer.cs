using System;
using System.Collections;
using System.Collections.Specialized;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace CI.DataModel
{
	/// <summary>
	/// A container of model items of one type, kept under their ids.
	/// </summary>
	public interface IContainer : ICollection, INotifyCollectionChanged
	{
		/// <summary>Gets the id of the container: the GUID of the type of its items.</summary>
		Guid ContainerId { get; }

		/// <summary>Adds the item under a new id, one above the highest, and returns the id.</summary>
		int Add(object item);

		/// <summary>Puts the item under the given id, in place of what was there.</summary>
		bool AddWithId(object item, int id);

		/// <summary>Removes all the items.</summary>
		void Clear();

		/// <summary>Copies the items of the source container into this one.</summary>
		void Copy(IContainer source);

		/// <summary>Gets the type of the items.</summary>
		Type GetContItemType();

		/// <summary>Tells the listeners that the content changed.</summary>
		void Refresh(bool completeRefresh = false);

		/// <summary>Removes the item stored under the id.</summary>
		bool Remove(int id);

		/// <summary>Finds the item stored under the id.</summary>
		bool TryGetValue(int id, out object value);

		/// <summary>Gets the name of the XML element of the container: the given one, or the type name plus "Container".</summary>
		string GetXmlName<TObject>(string name) where TObject : class;

		/// <summary>Reads the items from the XML element that WriteXElement wrote.</summary>
		void ReadXElement<TObject>(XElement source, XmlSerializer ser = null, string customName = null, bool clear = true) where TObject : class;

		/// <summary>Writes the items into an XML element, each under its id.</summary>
		XElement WriteXElement<TObject>(XmlSerializer ser = null, string customName = null) where TObject : class;
	}
}
