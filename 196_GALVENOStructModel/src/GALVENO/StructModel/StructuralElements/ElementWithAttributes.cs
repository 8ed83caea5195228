using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;

namespace GALVENO.StructModel.StructuralElements
{
	/// <summary>
	/// A model item that carries attributes (data of other services) found by their type.
	/// </summary>
	[Serializable]
	public class ElementWithAttributes : ElementBase, IMemberAttributes
	{
		private List<object> attributes = new List<object>();

		public void AddAttribute(object attribute)
		{
			this.attributes.Add(attribute);
			this.Modify();
		}

		public void RemoveAttribute(object attribute)
		{
			if (this.attributes.Remove(attribute))
			{
				this.Modify();
			}
		}

		/// <summary>Sets the attribute in place of those of its type.</summary>
		public void SetAttribute(object attribute)
		{
			this.attributes.RemoveAll(a => a.GetType() == attribute.GetType());
			this.AddAttribute(attribute);
		}

		public T GetAttribute<T>()
			where T : class
		{
			return this.attributes.OfType<T>().FirstOrDefault();
		}

		public bool HasAttribute<T>()
			where T : class
		{
			return this.attributes.OfType<T>().Any();
		}

		public IEnumerable<T> GetAttributesOfType<T>()
			where T : class
		{
			return this.attributes.OfType<T>();
		}

		public override object Clone()
		{
			var copy = (ElementWithAttributes)base.Clone();
			copy.attributes = new List<object>(this.attributes);
			return copy;
		}

		/// <inheritdoc/>
		public bool GetAttribute<T>(out T attribute)
			where T : class
		{
			attribute = this.GetAttribute<T>();
			return attribute != null;
		}
	}
}
