using SyneLin.WsLib;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// A bolt assembly of a project: its id and the MPRL fastener it points at.
	/// </summary>
	[DataContract]
	public class BoltAssemblyData : WsLibData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public FastenerMprlData MprlId { get; set; }

		/// <summary>
		/// The MPRL name, or the library item name of an assembly with no MPRL link.
		/// </summary>
		public string ReadName()
		{
			return MprlId?.Name ?? LibData?.ShortName;
		}

		public new BoltAssemblyData Clone()
		{
			BoltAssemblyData copy = new BoltAssemblyData { Id = Id };
			if (MprlId != null)
			{
				copy.MprlId = new FastenerMprlData { Name = MprlId.Name, TableId = MprlId.TableId, Type = MprlId.Type, CountryCode = MprlId.CountryCode, UserEdit = MprlId.UserEdit };
			}
			Copy(this, copy);
			return copy;
		}
	}
}
