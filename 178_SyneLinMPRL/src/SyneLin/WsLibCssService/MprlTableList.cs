using System.Collections.Generic;

namespace SyneLin.WsLibCssService
{
	/// <summary>The MPRL library's tables of one kind, as <see cref="MprlSimpleService.GetFastenerTables"/> lists them.</summary>
	public class MprlTableList
	{
		public List<MprlCodeTableInfo> Tables { get; } = new List<MprlCodeTableInfo>();
	}
}
