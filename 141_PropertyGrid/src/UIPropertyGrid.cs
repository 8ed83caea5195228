using System;
using System.Collections.Generic;
using PropertyGrid.Interfaces;

namespace PropertyGrid
{
	/// <summary>
	/// The top of a grid of input items: the items under it read the data model, the connection
	/// model and the description it holds (the description's public fields are the items).
	/// </summary>
	public class UIPropertyGrid : IItem, IDisposable
	{
		/// <summary>
		/// The converters from a connection model's type to a data model's type, by the pair of types.
		/// </summary>
		public static IDictionary<Tuple<Type, Type>, Action<object, object>> Converters { get; } = new Dictionary<Tuple<Type, Type>, Action<object, object>>();

		/// <summary>The model the items read and write.</summary>
		public object DataModel { get; set; }

		/// <summary>The generated (connection) model, or null when the grid is tied to the design model only.</summary>
		public object ConnectionModel { get; set; }

		/// <summary>The object whose public fields are the grid's items.</summary>
		public object Description { get; set; }

		public Dictionary<IItem, bool> VisibleWhen { get; set; }

		/// <summary>
		/// The converter from the connection model's type to the data model's type, or null when none is
		/// registered for the pair.
		/// </summary>
		public static Action<object, object> FindConverter(Type connectionModelType, Type modelType)
		{
			Converters.TryGetValue(Tuple.Create(connectionModelType, modelType), out var converter);
			return converter;
		}

		/// <summary>
		/// Lets go of the models and the description.
		/// </summary>
		public void Dispose()
		{
			this.DataModel = null;
			this.ConnectionModel = null;
			this.Description = null;
			this.VisibleWhen = null;
		}
	}
}
