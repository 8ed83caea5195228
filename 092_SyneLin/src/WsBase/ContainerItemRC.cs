using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace SyneLin.WsBase
{
	/// <summary>
	/// A result class node of the load tree, with the result classes it groups.
	/// </summary>
	[Serializable, DataContract]
	public class ContainerItemRC
	{
		public ContainerItemRC()
		{
			ItemsRC = new ObservableCollection<ContainerItemRC>();
		}

		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public ObservableCollection<ContainerItemRC> ItemsRC { get; set; }
	}
}
