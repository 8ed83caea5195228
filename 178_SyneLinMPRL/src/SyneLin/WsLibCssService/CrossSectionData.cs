using SyneLin.WsLib;
using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// A cross-section of a project: the library that builds it (LibraryId), the library item
	/// data it is built from and the name it carries.
	/// </summary>
	[DataContract]
	public class CrossSectionData : WsLibData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public Guid LibraryId { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public MaterialType CssType { get; set; }

		public LibItemData ReadData()
		{
			return LibData;
		}

		public void WriteData(LibItemData data)
		{
			LibData = data;
		}

		/// <summary>
		/// The name stored with the section; empty when the section keeps only its library name.
		/// </summary>
		public string ReadDataName()
		{
			return Name;
		}

		public string ReadLibDataShortName()
		{
			return LibData?.ShortName;
		}

		/// <summary>
		/// The stored name, or the library item name when none is stored.
		/// </summary>
		public string ReadFullName()
		{
			return string.IsNullOrEmpty(Name) ? ReadLibDataShortName() : Name;
		}

		public new CrossSectionData Clone()
		{
			CrossSectionData copy = new CrossSectionData { Id = Id, LibraryId = LibraryId, Name = Name, CssType = CssType };
			Copy(this, copy);
			return copy;
		}
	}
}
