using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Relation = GALVENO.StructModel.Loading.Relation;

namespace SyneLin.WsBase
{
	/// <summary>
	/// A node of the load tree that the load group, combination and result class dialogs edit: a
	/// load case, load group, combination, result class or a folder of them, with its children.
	/// IdLc is the id of the model item the node stands for; Id is the same id under the name
	/// some callers use.
	/// </summary>
	[Serializable, DataContract]
	public class ContainerItem
	{
		public ContainerItem()
		{
			Items = new ObservableCollection<ContainerItem>();
			ItemsLC = new ObservableCollection<ContainerItem>();
			ItemsCombi_LC = new ObservableCollection<ContainerItem>();
			ContainerItemLoadGroup = new ContainerItemLoadGroup();
			ContainerItemLoadCase = new ContainerItemLoadCase();
		}

		public ContainerItem(string name, int id, TypeContainerItem typeContainerItem, Relation relation) : this()
		{
			Name = name;
			IdLc = id;
			TypeContainerItem = typeContainerItem;
			Relation = relation;
		}

		/// <summary>
		/// A load case or combination taken into a combination with its coefficient.
		/// </summary>
		public ContainerItem(string name, double coeff, int id, TypeContainerItem typeContainerItem) : this(name, id, typeContainerItem, Relation.None)
		{
			Coeff = coeff;
		}

		/// <summary>
		/// Copies the node's own values; its children are taken over only where asked.
		/// </summary>
		public ContainerItem(ContainerItem source, bool copyItems, bool copyItemsLC) : this(source.Name, source.Coeff, source.IdLc, source.TypeContainerItem)
		{
			Relation = source.Relation;
			ParentContainerItem = source.ParentContainerItem;
			TypeOfCombi_EC = source.TypeOfCombi_EC;
			TypeCombi = source.TypeCombi;
			ExBridgeLoadRatingType = source.ExBridgeLoadRatingType;
			Phase = source.Phase;
			TypeBridgeGroupType = source.TypeBridgeGroupType;
			ContainerItemLoadGroup = source.ContainerItemLoadGroup.Clone();
			ContainerItemLoadCase = source.ContainerItemLoadCase.Clone();
			if (copyItems)
				Items = new ObservableCollection<ContainerItem>(source.Items);
			if (copyItemsLC)
				ItemsLC = new ObservableCollection<ContainerItem>(source.ItemsLC);
		}

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public int IdLc { get; set; }

		public int Id
		{
			get { return IdLc; }
			set { IdLc = value; }
		}

		[DataMember]
		public TypeContainerItem TypeContainerItem { get; set; }

		[DataMember]
		public Relation Relation { get; set; }

		[DataMember]
		public double Coeff { get; set; }

		[DataMember]
		public ObservableCollection<ContainerItem> Items { get; set; }

		[DataMember]
		public ObservableCollection<ContainerItem> ItemsLC { get; set; }

		[DataMember]
		public ObservableCollection<ContainerItem> ItemsCombi_LC { get; set; }

		public ContainerItem ParentContainerItem { get; set; }

		[DataMember]
		public TypeOfCombi_EC_UI TypeOfCombi_EC { get; set; }

		[DataMember]
		public TypeCombi TypeCombi { get; set; }

		[DataMember]
		public bool ExBridgeLoadRatingType { get; set; }

		[DataMember]
		public ContainerPhase Phase { get; set; }

		/// <summary>
		/// The load group's bridge type: up to 50 the value of the model's LoadGroupBridgeType,
		/// above 50 the id of a user type of bridge.
		/// </summary>
		[DataMember]
		public int TypeBridgeGroupType { get; set; }

		[DataMember]
		public ContainerItemLoadGroup ContainerItemLoadGroup { get; set; }

		[DataMember]
		public ContainerItemLoadCase ContainerItemLoadCase { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
