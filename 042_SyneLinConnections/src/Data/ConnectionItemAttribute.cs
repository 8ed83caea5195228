using System;

namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Marks a stored reference to an item of the connection model and names the item's type (by
	/// full name).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ConnectionItemAttribute : Attribute
	{
		public ConnectionItemAttribute(string itemType)
		{
			ItemType = itemType;
		}

		public string ItemType { get; }
	}
}
