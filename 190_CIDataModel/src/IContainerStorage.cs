using System;
using System.Collections.Generic;
using System.IO;

namespace CI.DataModel
{
	/// <summary>
	/// Holds one container for each type of model item.
	/// </summary>
	public interface IContainerStorage
	{
		/// <summary>Gets the container of the type, made on first use.</summary>
		IContainer<T> GetContainer<T>()
			where T : class;

		/// <summary>Gets the container of the type, made on first use.</summary>
		IContainer GetContainer(Type type);

		/// <summary>Finds the container of the type where it was made already.</summary>
		bool TryGetContainer<T>(out IContainer<T> container)
			where T : class;

		/// <summary>Tells whether a container of the type was made.</summary>
		bool IsContainer<T>()
			where T : class;

		/// <summary>Begins a transaction.</summary>
		void BeginTransaction(TransactionType transactionType = TransactionType.ReadWrite);

		/// <summary>Ends the transaction begun last.</summary>
		void EndTransaction();

		/// <summary>Stores the items changed since the last commit.</summary>
		void Commit();

		/// <summary>Gets the container under its id (its item type's GUID), null when there is none.</summary>
		IContainer GetContainer(Guid containerId);

		/// <summary>Writes an image of the items of every container, by item type, into the stream.</summary>
		void CopyTo(Stream stream);

		/// <summary>The model's named objects (its settings and the like), by name.</summary>
		IDictionary<string, object> NamedInstanceMap { get; }
	}
}
