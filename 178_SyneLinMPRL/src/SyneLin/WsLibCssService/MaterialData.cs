using SyneLin.WsLib;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// A material of a project: its id and the MPRL material it points at. The library data, when
	/// set, carries the values the user changed.
	/// </summary>
	[DataContract]
	public class MaterialData : WsLibData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public MaterialMprlData IdMprl { get; set; }

		/// <summary>The MPRL library's record of the material, serialized, as the library gave it.</summary>
		[DataMember]
		public byte[] Data { get; set; }

		/// <summary>The material's MPRL identification, which carries its kind (the library items' material filters read it).</summary>
		public MaterialMprlData MaterialType => IdMprl;

		public bool HasValue()
		{
			return IdMprl != null || LibData != null;
		}

		public string ReadMprlName()
		{
			return IdMprl?.Name;
		}

		/// <summary>
		/// The MPRL name, or the library item name of a material with no MPRL link.
		/// </summary>
		public string ReadName()
		{
			return IdMprl?.Name ?? LibData?.ShortName;
		}

		public LibItemData ReadData()
		{
			return LibData;
		}

		public void WriteData(LibItemData data)
		{
			LibData = data;
		}

		public new MaterialData Clone()
		{
			MaterialData copy = new MaterialData { Id = Id, IdMprl = MaterialMprlData.Copy(IdMprl), Data = Data };
			Copy(this, copy);
			return copy;
		}
	}
}
