using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A member that a check works on, with the data of the check attached as attributes.
	/// </summary>
	[Serializable]
	public class CheckMember : ElementBase, ICheckMember
	{
		private List<object> attributes = new List<object>();

		/// <inheritdoc/>
		public void AddAttribute(object attribute)
		{
			this.attributes.Add(attribute);
			this.Modify();
		}

		/// <inheritdoc/>
		public void RemoveAttribute(object attribute)
		{
			if (this.attributes.Remove(attribute))
			{
				this.Modify();
			}
		}

		/// <inheritdoc/>
		public T GetAttribute<T>()
			where T : class
		{
			return this.attributes.OfType<T>().FirstOrDefault();
		}

		/// <inheritdoc/>
		public bool HasAttribute<T>()
			where T : class
		{
			return this.attributes.OfType<T>().Any();
		}

		/// <inheritdoc/>
		public IEnumerable<T> GetAttributesOfType<T>()
			where T : class
		{
			return this.attributes.OfType<T>();
		}

		/// <summary>Returns a copy of the member with its own list of the same attributes.</summary>
		/// <returns>The copy.</returns>
		public override object Clone()
		{
			var copy = (CheckMember)base.Clone();
			copy.attributes = new List<object>(this.attributes);
			return copy;
		}

		/// <summary>
		/// A zone of a check member that is checked with one set of data, carried as its attributes.
		/// </summary>
		public interface ICheckZone : IModelItem, IMemberAttributes
		{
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
